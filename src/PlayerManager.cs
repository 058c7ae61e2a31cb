/*
 * Holds the player's cash in a static field shared across the game, writes it to the money text
 * every frame, and keeps lock flags for concession, misc and stage items. Start stores this
 * instance in playerMan, which the static UnlockItem depends on, so UnlockItem must not run before
 * Start. GetPlayerItemLocks applies loaded flags to the lock icons and buttons.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerManager : MonoBehaviour {

    public Text mMoneyText;

    /// <summary>
    /// Nothing in this class clamps the value, so spending more than the player has leaves it
    /// negative.
    /// </summary>
    public static int mCurrentCash;

    //Props Locked = concession food, stages, misc items.

    //left blank, won't be needed.
    public bool[] propsLocked;

    //left blank, won't be needed.
    public GameObject[] lockedIcons;

    public static PlayerManager playerMan;

    public bool[] lockStatus_Concession;

    public bool[] lockStatus_Misc;

    public bool[] lockStatus_Stages;

    public GameObject[] lockedIcons_Concession;
    public GameObject[] lockedIcons_Misc;
    public GameObject[] lockedIcons_Stages;

    public Button[] lockedBtns_Concession;
    public Button[] lockedBtns_Misc;
    public Button[] lockedBtns_Stages;

    void Start()
    {
        playerMan = this;
    }

    //Update Money when you have spent money
    public void UpdateMoney(int Amount, bool Add)
    {
        // Add true adds Amount and false subtracts it. For example, spending 1500 from 1000 cash
        // gives -500.
        if(Add)
        {
            mCurrentCash += Amount;
        }
        else
        {
            mCurrentCash -= Amount;
        }
    }

    private void Update()
    {
        mMoneyText.text = ("$ " + mCurrentCash.ToString()); 
    }

    /// <summary>
    /// Adds a signed amount, so a negative value spends money.
    /// </summary>
    public static void UpdateMoneyAmount(int amt)
    {
        mCurrentCash += amt;
    }

    //to set whether or not the player has access to stages, concession or misc items
    public void GetPlayerItemLocks(bool[] concession, bool[] misc,bool[] stages)
    {
        // The arrays are stored by reference, not copied, so UnlockItem later writes into the
        // caller's arrays.
        lockStatus_Concession = concession;
        lockStatus_Misc = misc;
        lockStatus_Stages = stages;

        // A true flag shows the lock icon and disables the button. The icon and button arrays must
        // be at least as long as each flag array.
        for(int i = 0; i < lockStatus_Concession.Length; i++)
        {
            lockedIcons_Concession[i].SetActive(lockStatus_Concession[i]);
            lockedBtns_Concession[i].interactable = InvertBool(lockStatus_Concession[i]);
        }

        for (int i = 0; i < lockStatus_Misc.Length; i++)
        {
            lockedIcons_Misc[i].SetActive(lockStatus_Misc[i]);
            lockedBtns_Misc[i].interactable = InvertBool(lockStatus_Misc[i]);
        }

        for (int i = 0; i < lockStatus_Stages.Length; i++)
        {
            lockedIcons_Stages[i].SetActive(lockStatus_Stages[i]);
            lockedBtns_Stages[i].interactable = InvertBool(lockStatus_Stages[i]);
        }
    }

    private bool InvertBool(bool val)
    {
        return !val;
    }

    //Useful for when you purchase stages, rides, concession food or other miscellaneous items.
    public static void UnlockItem(string val, int num)
    {
        // Only the exact strings Concession, Misc and Stage match. Any other value changes nothing
        // but the data is still saved. Icons and buttons are not refreshed here.
        if (val == "Concession")
        {
            playerMan.lockStatus_Concession[num] = false;
        }
        else
        {
            if (val == "Misc")
            {
                playerMan.lockStatus_Misc[num] = false;
            }
            else
            {
                if (val == "Stage")
                {
                    playerMan.lockStatus_Stages[num] = false;
                }
            }
        }
        SaveManager.SaveDataToDisk();
    }
}
