/*
 * Drives a schedule UI of five stages, each with parallel arrays of slot Texts, Images and used
 * flags, plus a talent roster with costs and multipliers. UpdateStages shades titles and slots
 * from UpgradesManager.stagesBought. A talent is placed by first recording the slot under the
 * pointer with EnterTimeSlot, after which UpdateSelectedTimeSlot writes the talent into that
 * stage's FestivalManager info. Talents are bought through SelectATalent and then HireATalent, and
 * every refresh of the bought view saves to disk. A static instance set in Awake lets
 * LoadStageStuff refresh both views.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimelineCoordinator : MonoBehaviour
{
    public FestivalManager festMan;
    public PlayerManager playerMan;
    public GameObject currentSelectedTimeSlot;
    [Header("BigTop")]
    public Text[] stage1Texts;
    public Image[] stage1Images;
    /// <summary>
    /// Texts, Images and TimeUsed of one stage share the time-slot index; UpdateStages loops over
    /// TimeUsed, so the other two arrays must be at least as long. Stages 2 to 5 follow the same
    /// layout.
    /// </summary>
    public bool[] stage1TimeUsed;

    [Header("Carousel")]
    public Text[] stage2Texts;
    public Image[] stage2Images;
    public bool[] stage2TimeUsed;

    [Header("Pendulum")]
    public Text[] stage3Texts;
    public Image[] stage3Images;
    public bool[] stage3TimeUsed;

    [Header("Funhouse")]
    public Text[] stage4Texts;
    public Image[] stage4Images;
    public bool[] stage4TimeUsed;

    [Header("Comedy")]
    public Text[] stage5Texts;
    public Image[] stage5Images;
    public bool[] stage5TimeUsed;


    [Header("Buying Talent")]
    public bool[] talentBought;
    public int[] talentCost;
    private int selectedTalent;

    public GameObject notEnoughMoney;
    public Image[] talentBoughtImages;
    public Button[] talentBoughtButtons;
    public Button[] talentDealershipButtons;
    public Text[] talentDealer_NameText;

    public string[] talentNameStrings;
    public float[] talentMultipliers;

    public int[] talentNumber;
    /// <summary>
    /// Static totals shared by every instance; this class only ever adds to them, in
    /// UpdateSelectedTimeSlot.
    /// </summary>
    public static float Global_BandMultiplier = 0;
    public static float Global_ComedianMultiplier;
    /// <summary>
    /// Instance copies of the two static totals, each refreshed when that total grows.
    /// </summary>
    public float debug_Band, debug_Comedian;

    #region Spawning Scene Objects
    public Transform spawnPos;
    public GameObject spawnTile;
    GameObject curSpawnedTile;
    #endregion
    /// <summary>
    /// Assigned in Awake; LoadStageStuff dereferences it, so calling LoadStageStuff before this
    /// Awake runs throws NullReferenceException.
    /// </summary>
    public static TimelineCoordinator timeCoordThis;
    public UpgradesManager upManager;

    public Text[] stageTitles;
    public HireTalent hireScript;

    /// <summary>
    /// Static sum of talentCost over talents scheduled so far, each talent counted once.
    /// </summary>
    public static int totalBandCosts;

    /// <summary>
    /// True once a talent has been placed in any slot, so its cost and multiplier are added only
    /// once, even if it fills several slots.
    /// </summary>
    public bool[] scheduledTalents;



    private void Awake()
    {
        timeCoordThis = this;
    }


    public static void LoadStageStuff()
    {
        timeCoordThis.UpdateStages();
        timeCoordThis.UpdateTalentBought();
    }

    public void UpdateStages()
    {
        

        // stageTitles[s] pairs with stagesBought[s], so stagesBought needs at least as many
        // entries as there are titles.
        for (int s = 0; s < stageTitles.Length; s++)
        {
            if (UpgradesManager.stagesBought[s])
            {
                stageTitles[s].color = Color.white;
            }
            else
            {
                stageTitles[s].color = Color.grey;
            }
        }

        // Stage 1 reads stagesBought[0]. On a bought stage a used slot is opaque white with its
        // text shown, and a free slot is clickable at alpha 0.075 with its text hidden. On an
        // unbought stage every slot drops to alpha 0.02 and stops taking clicks. A used slot keeps
        // whatever raycastTarget it had, which UpdateSelectedTimeSlot switched off.
        for (int i = 0; i < stage1TimeUsed.Length; i++)
        {
            if (UpgradesManager.stagesBought[0])
            {
                if (stage1TimeUsed[i])
                {
                    stage1Images[i].color = Color.white;
                }
                else
                {
                    stage1Images[i].raycastTarget = true;
                    stage1Images[i].color = new Color(1, 1, 1, 0.075f);
                }
                stage1Texts[i].enabled = stage1TimeUsed[i];
            }
            else
            {
                stage1Images[i].color = new Color(1, 1, 1, 0.02f);
                stage1Images[i].raycastTarget = false;
                stage1Texts[i].enabled = false;
            }
        }

        // Same rules as stage 1, checked against stagesBought[1]; the next three loops use indices
        // 2, 3 and 4.
        for (int i = 0; i < stage2TimeUsed.Length; i++)
        {
            if (UpgradesManager.stagesBought[1])
            {
                if (stage2TimeUsed[i])
                {
                    stage2Images[i].color = Color.white;
                }
                else
                {
                    stage2Images[i].raycastTarget = true;
                    stage2Images[i].color = new Color(1, 1, 1, 0.075f);
                }
                stage2Texts[i].enabled = stage2TimeUsed[i];
            }
            else
            {
                stage2Images[i].color = new Color(1, 1, 1, 0.02f);
                stage2Images[i].raycastTarget = false;
                stage2Texts[i].enabled = false;
            }
        }

        for (int i = 0; i < stage3TimeUsed.Length; i++)
        {
            if (UpgradesManager.stagesBought[2])
            {
                if (stage3TimeUsed[i])
                {
                    stage3Images[i].color = Color.white;
                }
                else
                {
                    stage3Images[i].raycastTarget = true;
                    stage3Images[i].color = new Color(1, 1, 1, 0.075f);
                }
                stage3Texts[i].enabled = stage3TimeUsed[i];
            }
            else
            {
                stage3Images[i].color = new Color(1, 1, 1, 0.02f);
                stage3Images[i].raycastTarget = false;
                stage3Texts[i].enabled = false;
            }
        }

        for (int i = 0; i < stage4TimeUsed.Length; i++)
        {
            if (UpgradesManager.stagesBought[3])
            {
                if (stage4TimeUsed[i])
                {
                    stage4Images[i].color = Color.white;
                }
                else
                {
                    stage4Images[i].raycastTarget = true;
                    stage4Images[i].color = new Color(1, 1, 1, 0.075f);
                }
                stage4Texts[i].enabled = stage4TimeUsed[i];
            }
            else
            {
                stage4Images[i].color = new Color(1, 1, 1, 0.02f);
                stage4Images[i].raycastTarget = false;
                stage4Texts[i].enabled = false;
            }
        }

        for (int i = 0; i < stage5TimeUsed.Length; i++)
        {
            if (UpgradesManager.stagesBought[4])
            {
                if (stage5TimeUsed[i])
                {
                    stage5Images[i].color = Color.white;
                }
                else
                {
                    stage5Images[i].raycastTarget = true;
                    stage5Images[i].color = new Color(1, 1, 1, 0.075f);
                }
                stage5Texts[i].enabled = stage5TimeUsed[i];
            }
            else
            {
                stage5Images[i].color = new Color(1, 1, 1, 0.02f);
                stage5Images[i].raycastTarget = false;
                stage5Texts[i].enabled = false;
            }
        }
        
    }

    /// <summary>
    /// Records the slot under the pointer; UpdateSelectedTimeSlot reads it and needs it to be
    /// non-null, and ExitTimeSlot clears it.
    /// </summary>
    public void EnterTimeSlot(GameObject other)
    {
        currentSelectedTimeSlot = other;
    }

    public void ExitTimeSlot()
    {
        currentSelectedTimeSlot = null;
    }


    public void UpdateSelectedTimeSlot(string objname, int num)
    {
        // The slot's CurrentEventTime supplies stageNum, which is matched against 1 to 5 below,
        // and timeNum, which indexes that stage's arrays.
        int stageNum = currentSelectedTimeSlot.GetComponent<CurrentEventTime>().currentStageNumber;
        int timeNum = currentSelectedTimeSlot.GetComponent<CurrentEventTime>().currentTimeNumber;


        if(scheduledTalents[num] == false)
        {
            scheduledTalents[num] = true;
            totalBandCosts += talentCost[num];
         
            // Talent numbers 0 to 10 feed the band multiplier and higher numbers feed the comedian
            // one; for example, talent 10 goes to the band total and talent 11 to the comedian
            // total.
            if (num <= 10)
            {

                Global_BandMultiplier += talentMultipliers[num];
                debug_Band = Global_BandMultiplier;
            }
            else
            {

                Global_ComedianMultiplier += talentMultipliers[num];
                debug_Comedian = Global_ComedianMultiplier;
            }
            
        }


        // Set for every call, whether or not stageNum matches one of the branches below.
        FestivalManager.hasBand = true;


        #region BigTOP
        // stageNum 1 to 5 selects BigTop, Carousel, Pendulum, Funhouse or Comedy together with the
        // stage1 to stage5 arrays; any other value writes no slot, although cost, multiplier and
        // hasBand are already updated. Turning raycastTarget off stops the filled slot from taking
        // clicks, and UpdateStages leaves it off because the slot is marked used.
        if (stageNum == 1)
        {
            festMan.stageInfo_BigTop.eventTimeStrings[timeNum] = "Band";
            festMan.stageInfo_BigTop.eventBandNumber[timeNum] = num;

            stage1TimeUsed[timeNum] = true;
            stage1Texts[timeNum].text = objname;
            stage1Images[timeNum].raycastTarget = false;
        }

        #endregion

        #region Carousel
        else if (stageNum == 2)
        {
            festMan.stageInfo_Carousel.eventTimeStrings[timeNum] = "Band";
            festMan.stageInfo_Carousel.eventBandNumber[timeNum] = num;


            stage2TimeUsed[timeNum] = true;
            stage2Texts[timeNum].text = objname;
            stage2Images[timeNum].raycastTarget = false;
        }
        #endregion

        #region Pendulum
        else if (stageNum == 3)
        {
            
            festMan.stageInfo_Pendulum.eventTimeStrings[timeNum] = "Band";
            festMan.stageInfo_Pendulum.eventBandNumber[timeNum] = num;

            stage3TimeUsed[timeNum] = true;
            stage3Texts[timeNum].text = objname;
            stage3Images[timeNum].raycastTarget = false;
        }
        #endregion

        #region Funhouse
        else if (stageNum == 4)
        {
            
            festMan.stageInfo_Funhouse.eventTimeStrings[timeNum] = "Band";
            festMan.stageInfo_Funhouse.eventBandNumber[timeNum] = num;

            stage4TimeUsed[timeNum] = true;
            stage4Texts[timeNum].text = objname;
            stage4Images[timeNum].raycastTarget = false;
        }
        #endregion

        #region Comedy
        else if (stageNum == 5)
        {
           
            festMan.stageInfo_Comedy.eventTimeStrings[timeNum] = "Band";
            festMan.stageInfo_Comedy.eventBandNumber[timeNum] = num;

            stage5TimeUsed[timeNum] = true;
            stage5Texts[timeNum].text = objname;
            stage5Images[timeNum].raycastTarget = false;
        }
        #endregion

        // Redraws every stage with the new slot. The spawned tile reference is dropped without
        // Destroy, so the next SpawnNewTile has nothing to remove.
        UpdateStages();
        if (curSpawnedTile != null)
        {
            curSpawnedTile = null;
        }
    }

    /// <summary>
    /// Checks the static PlayerManager.mCurrentCash against the talent's cost, then either shows
    /// the name through hireScript or shows notEnoughMoney. The bought view is refreshed, and so
    /// saved, in both cases.
    /// </summary>
    public void SelectATalent(int talentS)
    {
        
        selectedTalent = talentS;

        if(PlayerManager.mCurrentCash >= talentCost[selectedTalent])
        {
            hireScript.ShowName(talentS, talentNameStrings[talentS]);
        }
        else
        {
            notEnoughMoney.SetActive(true);
        }
        
        UpdateTalentBought();
    }

    /// <summary>
    /// Acts on the talent chosen by the last SelectATalent and does not check cash again. It
    /// disables and greys that dealership button, marks the talent bought and passes its cost to
    /// UpdateMoney with false, where sales in VendorProperties pass true.
    /// </summary>
    public void HireATalent()
    {
        talentDealershipButtons[selectedTalent].interactable = false;
        talentDealershipButtons[selectedTalent].GetComponent<Image>().color = Color.grey;
        talentBought[selectedTalent] = true;
        playerMan.UpdateMoney(talentCost[selectedTalent], false);
        UpdateTalentBought();
    }


    /// <summary>
    /// A bought talent gets a white, clickable image, an enabled button and a grey dealer name,
    /// while an unbought one gets the reverse. Each call writes save data, including the calls from
    /// SelectATalent, HireATalent and LoadStageStuff.
    /// </summary>
    private void UpdateTalentBought()
    {
        for(int x = 0; x < talentBought.Length; x++)
        {
            if (talentBought[x] == true)
            {
                talentBoughtImages[x].color = Color.white;
                talentBoughtImages[x].raycastTarget = true;
                talentBoughtButtons[x].interactable = true;

                talentDealer_NameText[x].color = Color.grey;
            }
            else
            {
                talentBoughtImages[x].color = Color.grey;
                talentBoughtImages[x].raycastTarget = false;
                talentBoughtButtons[x].interactable = false;
                talentDealer_NameText[x].color = Color.white;
            }
        }
        SaveManager.SaveDataToDisk();
    }


    #region New Talent
    /// <summary>
    /// Keeps at most one spawned tile by destroying any earlier one before instantiating at
    /// spawnPos. ItemDragHandler receives the name, spawnPos, this coordinator and the talent
    /// number. Zero offsets make the RectTransform fill its anchors.
    /// </summary>
    public void SpawnNewTile(string newItemSpawn, int num)
    {
        if (curSpawnedTile != null)
        {
            Destroy(curSpawnedTile);
        }

        curSpawnedTile = Instantiate(spawnTile, spawnPos.position, Quaternion.identity);
        curSpawnedTile.GetComponent<ItemDragHandler>().SetupTile(newItemSpawn, spawnPos, this, num);

        RectTransform rt = curSpawnedTile.GetComponent<Image>().rectTransform;

        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;

    }
    #endregion
}
