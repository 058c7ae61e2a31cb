/*
 * Runs a scripted tutorial that shows one tutorial object per stage and limits which UI controls
 * respond. Start shows stage 0, stops camera rotation and starts a coroutine that moves to stage 1
 * after 5 seconds and hooks SelectNextStage to the first button. From then on, SelectNextStage is
 * triggered by listeners it adds itself or called by other code such as
 * FoodVendorPrices.CompleteEditing. Each call increments currentTutorialStage, swaps the visible
 * object and rewires that stage's buttons. Stage 35 unlocks every control, saves that the tutorial
 * was done and plays a timed ending.
 */
using BE;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class GameTutorial : MonoBehaviour
{
    /// <summary>
    /// Index into tutorialObjects; stages run up to 35 and each is shown by direct index, so
    /// tutorialObjects needs at least 36 entries.
    /// </summary>
    public int currentTutorialStage;
    public GameObject[] tutorialObjects;

    public Button[] buttons;
    public Button[] bottomButtons;

    [Header("Talent")]
    public Button[] talentButtons;
    public Image[] talentImages;
    public Text[] talentTexts;
    public Image StagesButtonImage;
    public Image MiscButtonImage;
    public Image ConcessionButtonImage;
    public Image comedianButtonImage;

    public GameObject stageMarker;
    public GameObject vendMarker;
    public GameObject parkingMarker;

    public Button[] ConstructTabs;

    public Image[] stageTimes;

    public Button[] miscItems;
    public Button[] manageItems;
    public Button[] concessionItems;
    public FestivalManager festMan;

    public Button[] stageButtons;
    public PlayerManager playerScript;
    public Image[] allTabs;

    public Button hireButton;

    public Image advertImage;
    public Image staffImage;
    public Image ticketsImage;
    public GameObject final_Part;

    public Button talentHallaBoys;
    public Button jakeScribb;
    void Start()
    {
        currentTutorialStage = 0;
        UpdateCurrentTutorialStage();

        DisableAllBottom();

        foreach(Button btn in concessionItems)
            btn.interactable = false;

        // Rotation stays off for the whole tutorial; stage 35 turns it back on.
        MobileRTSCam.TurnRotateFunctions(false);
        // Started by name, so renaming the coroutine method would make this call find nothing.
        StartCoroutine("WaitForTutorialStage");
    }

    /// <summary>
    /// Hides every tutorial object, then shows only the one at currentTutorialStage; an index past
    /// the array end throws.
    /// </summary>
    private void UpdateCurrentTutorialStage()
    {
        foreach(GameObject obj in tutorialObjects)
        {
            obj.SetActive(false);
        }

        tutorialObjects[currentTutorialStage].SetActive(true);
    }

    IEnumerator WaitForTutorialStage()
    {
        // FoodVendorPrices.CompleteEditing reads this static flag to decide whether closing a
        // price popup advances the tutorial; stage 35 clears it.
        FestivalManager.isInGameTutorial = true;
        yield return new WaitForSeconds(5f);

        currentTutorialStage++;
        // Holds only if nothing advanced the stage during the 5 second wait; otherwise the stage
        // still increments and is shown, but buttons[0] gets no listener.
        if (currentTutorialStage == 1)
        {
            buttons[0].onClick.AddListener(SelectNextStage);
          
            DisableBottom(2);

        }
        UpdateCurrentTutorialStage();

       
    }


    /// <summary>
    /// Increments first, so every branch tests the new stage: a click at stage 4 runs the stage 5
    /// setup. Stages 32 and 34 have no branch and only swap the visible object. Listeners added
    /// with AddListener stay until removed, so a button still carrying an earlier SelectNextStage
    /// listener advances again on later clicks.
    /// </summary>
    public void SelectNextStage()
    {
        currentTutorialStage++;
        UpdateCurrentTutorialStage();

        if (currentTutorialStage == 2) //Hiring Talent
        {
            hireButton.onClick.AddListener(SelectNextStage);

            // Only talent 0 can be picked here; stages 3 and 4 switch this to talent 11, and
            // EnableAllTalentExceptTwo keeps both locked afterwards.
            DisableTalentButtons(0);
        }
        else if (currentTutorialStage == 3)
        {
            comedianButtonImage.color = Color.white;
            buttons[2].onClick.AddListener(SelectNextStage);

            DisableBottom(10);
            DisableTalentButtons(11);
        }
        else if (currentTutorialStage == 4) //Hiring talent fully
        {
            // hireButton still carries the listener from stage 2; clearing it first keeps one
            // advance per hire click.
            hireButton.onClick.RemoveAllListeners();
            hireButton.onClick.AddListener(SelectNextStage);
            DisableAllBottom();

            DisableTalentButtons(11);
        }
        else if (currentTutorialStage == 5) //Open Misc Tab
        {
            buttons[4].onClick.AddListener(SelectNextStage);
        }

        else if (currentTutorialStage == 6)
        {
            buttons[5].onClick.AddListener(SelectNextStage);

            DisableBottom(0);
        }
        else if (currentTutorialStage == 7)//Select main stage tab to place stage
        {
            buttons[6].onClick.AddListener(SelectNextStage);

            DisableBottom(11);
            StagesButtonImage.color = Color.white;
        }
        else if (currentTutorialStage == 8)//Confirm stage location
        {
            foreach (Button btn in stageButtons)
                btn.interactable = false;

            // After every stage button is locked, only the first is reopened, matching the
            // stageMarker shown next.
            stageButtons[0].interactable = true;
            stageMarker.SetActive(true);
            buttons[7].onClick.AddListener(SelectNextStage);

            DisableAllBottom();
        }
        else if (currentTutorialStage == 9)//Select Auto Tab
        {
            buttons[8].onClick.AddListener(SelectNextStage);
        }
        else if (currentTutorialStage == 10)//Close the tab
        {
            stageMarker.SetActive(false);

            // buttons[10] stays locked until stage 14 reopens it and gives it the next listener.
            buttons[10].interactable = false;

            buttons[9].onClick.AddListener(SelectNextStage);

            DisableBottom(1);
        }
        else if (currentTutorialStage == 11)//Choose talent schedule
        {
            jakeScribb.interactable = false;

            // Stage times are images, so they are gated by raycastTarget instead of interactable:
            // stage 11 accepts only slot 0, and stage 12 only slot 1.
            DisableStageTime(0);
        }
        else if (currentTutorialStage == 12)
        {
            DisableStageTime(1);
        }
        else if (currentTutorialStage == 13)
        {
            talentHallaBoys.interactable = false;
            jakeScribb.interactable = true;
            // From stage 13, every slot except 0 and 1 accepts clicks, and jakeScribb, not
            // talentHallaBoys, can be chosen.
            EnableStageTime();
        }
        else if (currentTutorialStage == 14)
        {
            jakeScribb.interactable = false;
            buttons[10].interactable = true;

            buttons[10].onClick.AddListener(SelectNextStage);
        }
        else if (currentTutorialStage == 15)//DISABLE ALL BOTTOM SHOW TAB BUTTON
        {
            buttons[11].onClick.RemoveAllListeners();

            buttons[11].onClick.AddListener(SelectNextStage);

            DisableBottom(0);
        }
        else if (currentTutorialStage == 16)//SHOW TIERS
        {
            bottomButtons[0].onClick.RemoveAllListeners();

            // All construct tabs are enabled, then tabs 1 and 2 are locked again; the loop must
            // come first or it would undo those two locks.
            foreach (Button btn in ConstructTabs)
                btn.interactable = true;

            ConstructTabs[0].GetComponent<Image>().color = Color.white;
            ConstructTabs[1].interactable = false;
            ConstructTabs[2].interactable = false;
        }
        else if (currentTutorialStage == 17)//SHOW PARKING
        {
            ConstructTabs[0].interactable = false;
            ConstructTabs[0].onClick.RemoveAllListeners();
            parkingMarker.SetActive(true);
            // Only misc item 8 stays usable while the parking marker is shown.
            DisableMiscItems(8);
        }
        else if (currentTutorialStage == 18)//DISABLE ALL BOTTOM BUT TAB ALLOW ME TO PRESS MANAGE
        {
            parkingMarker.SetActive(false);
            // DisableAllBottom also makes every talent button interactable; DisableBottom(1) then
            // reopens bottom button 1 alone.
            DisableAllBottom();
            DisableBottom(1);
        }
        else if (currentTutorialStage == 19)//DISABLE ALL EXCEPT MANAGE SHOW ADVERT
        {
            buttons[10].interactable = false;
            // Stages 19, 21 and 23 share one pattern: lock every manage item, reopen one (0, 1,
            // then 3), hook it to advance and whiten a matching image; the following stage locks
            // that item again.
            foreach (Button btn in manageItems)
                btn.interactable = false;

            manageItems[0].interactable = true;
            manageItems[0].onClick.AddListener(SelectNextStage);
            advertImage.color = Color.white;
        }
        else if (currentTutorialStage == 20)//DISABLE ADVERTS
        {
            manageItems[0].interactable = false;
        }
        else if (currentTutorialStage == 21)//SHOW STAFF
        {
            foreach (Button btn in manageItems)
                btn.interactable = false;

            manageItems[1].interactable = true;
            manageItems[1].onClick.AddListener(SelectNextStage);
            staffImage.color = Color.white;
        }
        else if (currentTutorialStage == 22)
        {
            manageItems[1].interactable = false;
        }
        else if (currentTutorialStage == 23)
        {
            foreach (Button btn in manageItems)
                btn.interactable = false;

            manageItems[3].interactable = true;
            manageItems[3].onClick.AddListener(SelectNextStage);
            ticketsImage.color = Color.white;

        }
        else if (currentTutorialStage == 24)
        {
            manageItems[3].interactable = false;
            buttons[10].interactable = true;
            buttons[10].onClick.RemoveAllListeners();
            buttons[10].onClick.AddListener(SelectNextStage);
        }
        else if (currentTutorialStage == 25)
        {
            DisableBottom(0);
            bottomButtons[0].onClick.AddListener(SelectNextStage);
        }
        else if (currentTutorialStage == 26)//SHOW CONCESSIONS
        {
            foreach (Button btn in concessionItems)
                btn.interactable = false;

            concessionItems[0].interactable = true;
            concessionItems[0].onClick.RemoveAllListeners();
            concessionItems[0].onClick.AddListener(SelectNextStage);
        }
        else if (currentTutorialStage == 27)//SHOW PLAYERS VEND SPOT TO EDIT
        {
            vendMarker.SetActive(true);
        }
        else if (currentTutorialStage == 28)//HIDE POP UP SET
        {
            DisableAllBottom();
            vendMarker.SetActive(false);
            festMan.windowOpen = false;
        }
        else if (currentTutorialStage == 29)
        {
            // Strips runtime listeners from buttons[5], buttons[12] and every bottom button,
            // including the one stage 25 added to bottomButtons[0], so they no longer advance the
            // tutorial.
            buttons[5].onClick.RemoveAllListeners();
            buttons[12].onClick.RemoveAllListeners();

            foreach (Button btn in concessionItems)
                btn.interactable = false;

            concessionItems[4].interactable = true;

            foreach (Button btn in bottomButtons)
            {
                btn.onClick.RemoveAllListeners();
            }

            DisableBottom(0);
           
 
        }
        else if (currentTutorialStage == 30)
        {
            DisableAllBottom();
        }
        else if (currentTutorialStage == 31)
        {
            // Stages 31 and 33 repeat one setup for misc items 5 and 6: within their groups, only
            // bottom button 0, the chosen misc item and construct tab 0 are usable, and that misc
            // item advances the tutorial.
            DisableBottom(0);
            DisableMiscItems(5);
            DisableConstructTabs(0);
            miscItems[5].onClick.AddListener(SelectNextStage);
            ConstructTabs[0].GetComponent<Image>().color = Color.white;

            foreach (Button btn in concessionItems)
                btn.interactable = false;
        }
        else if (currentTutorialStage == 33)
        {
            DisableBottom(0);
            DisableMiscItems(6);
            DisableConstructTabs(0);
            miscItems[6].onClick.AddListener(SelectNextStage);
            ConstructTabs[0].GetComponent<Image>().color = Color.white;

            foreach (Button btn in concessionItems)
                btn.interactable = false;
        }
        else if (currentTutorialStage == 35)
        {
            foreach (Button btn in bottomButtons)
                btn.interactable = true;

            foreach (Button btn in concessionItems)
                btn.interactable = true;

            foreach (Button btn in stageButtons)
                btn.interactable = true;

            foreach (Button btn in miscItems)
                btn.interactable = true;

            foreach (Button btn in manageItems)
                btn.interactable = true;

            foreach (Button btn in ConstructTabs)
                btn.interactable = true;

            foreach (Image img in allTabs)
                img.color = Color.white;

            // Completion is saved the moment stage 35 is reached, before listeners are cleared and
            // before the ending plays.
            SaveManager.didTutorial = true;
            SaveManager.SaveDataToDisk();

            //REMOVE ALL LISTENERS
            for (int i = 0; i < manageItems.Length; i++)
            {
                manageItems[i].onClick.RemoveAllListeners();
            }

            // RemoveAllListeners clears only listeners added in code, so listeners set up in the
            // Inspector keep working.
            for(int i = 0; i < buttons.Length; i++)
                buttons[i].onClick.RemoveAllListeners();

            for (int i = 0; i < miscItems.Length; i++)
                miscItems[i].onClick.RemoveAllListeners();

            for (int i = 0; i < concessionItems.Length; i++)
                concessionItems[i].onClick.RemoveAllListeners();

            for (int i = 0; i < talentButtons.Length; i++)
                talentButtons[i].onClick.RemoveAllListeners();

            hireButton.onClick.RemoveAllListeners();

            jakeScribb.interactable = true;
            talentHallaBoys.interactable = true;

            FestivalManager.isInGameTutorial = false;

            EnableAllTalentExceptTwo();
            MobileRTSCam.TurnRotateFunctions(true);

            StartCoroutine("FinishTutorial");
        }
    }

    /// <summary>
    /// Ending sequence: wait 5 s, hide all tutorial objects, wait 0.75 s, show final_Part for 3 s,
    /// then deactivate this GameObject, 8.75 s in all.
    /// </summary>
    IEnumerator FinishTutorial()
    {
        yield return new WaitForSeconds(5f);

        foreach (GameObject obj in tutorialObjects)
            obj.SetActive(false);

        yield return new WaitForSeconds(0.75f);
        final_Part.SetActive(true);

        yield return new WaitForSeconds(3f);
        final_Part.SetActive(false);
        gameObject.SetActive(false);

    }

    #region Disabling Buttons

    /// <summary>
    /// Locks every bottom button, then reopens one; DisableBottom(2) leaves only bottomButtons[2]
    /// usable, and an index outside bottomButtons throws.
    /// </summary>
    public void DisableBottom(int btnToEnable)
    {
        foreach (Button btn in bottomButtons)
            btn.interactable = false;

        bottomButtons[btnToEnable].interactable = true;
    }

    /// <summary>
    /// Besides locking every bottom button, this makes every talent button interactable, without
    /// restoring their colours.
    /// </summary>
    public void DisableAllBottom()
    {
        foreach (Button btn in bottomButtons)
            btn.interactable = false;

        foreach (Button btn in talentButtons)
            btn.interactable = true;
    }

    /// <summary>
    /// Greys and locks every talent button, image and text, then restores only the entry at
    /// btnToEnable; the three arrays must line up and be longer than btnToEnable.
    /// </summary>
    public void DisableTalentButtons(int btnToEnable)
    {
        foreach (Button btn in talentButtons)
            btn.interactable = false;
        foreach (Image img in talentImages)
            img.color = Color.grey;

        foreach (Text txt in talentTexts)
            txt.color = Color.grey;

        talentButtons[btnToEnable].interactable = true;
        talentImages[btnToEnable].color = Color.white;
        talentTexts[btnToEnable].color = Color.white;
    }

    public void DisableAllTalent()
    {
        foreach (Button btn in talentButtons)
            btn.interactable = false;

        foreach (Image img in talentImages)
            img.color = Color.grey;

        foreach (Text txt in talentTexts)
            txt.color = Color.grey;
    }

    /// <summary>
    /// Every talent button, image and text is enabled and white, except 0 and 11, the acts hired in
    /// the tutorial, which stay disabled and grey.
    /// </summary>
    public void EnableAllTalentExceptTwo()
    {
        foreach (Button btn in talentButtons)
            btn.interactable = true;

        foreach (Image img in talentImages)
            img.color = Color.white;

        foreach (Text txt in talentTexts)
            txt.color = Color.white;

        talentButtons[0].interactable = false;
        talentImages[0].color = Color.grey;
        talentTexts[0].color = Color.grey;

        talentButtons[11].interactable = false;
        talentImages[11].color = Color.grey;
        talentTexts[11].color = Color.grey;
    }

    /// <summary>
    /// Only the image at timeEnable keeps raycastTarget, so only that slot can receive clicks.
    /// </summary>
    public void DisableStageTime(int timeEnable)
    {
        foreach (Image img in stageTimes)
            img.raycastTarget = false;

        stageTimes[timeEnable].raycastTarget = true;
    }

    /// <summary>
    /// The reverse of DisableStageTime: every slot is clickable except 0 and 1.
    /// </summary>
    public void EnableStageTime()
    {
        foreach (Image img in stageTimes)
            img.raycastTarget = true;

        stageTimes[0].raycastTarget = false;
        stageTimes[1].raycastTarget = false;
    }

    public void DisableMiscItems(int itemEnable)
    {
        foreach (Button btn in miscItems)
            btn.interactable = false;

        miscItems[itemEnable].interactable = true;
    }

    public void DisableConstructTabs(int itemEnable)
    {
        foreach (Button btn in ConstructTabs)
            btn.interactable = false;

        ConstructTabs[itemEnable].interactable = true;
    }
    #endregion
}
