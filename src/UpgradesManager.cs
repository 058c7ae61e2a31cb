/*
 * Handles buying the five stages. BuyAStage checks cash against StagePrice and the static
 * stagesBought flags. It then hands the matching FestivalManager stage, price and name to
 * SetStage, opens the stage edit window, marks the stage bought and refreshes the timeline.
 * UpdatePurchasedStages re-syncs buttons and bought images from stagesBought through the static
 * upMan instance set in Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class UpgradesManager : MonoBehaviour
{
    public FestivalManager mFestManager;
	public PlayerManager mPlayManager;

	//stage prices
	public int StagePrice = 15000;

	/// <summary>
	/// Static, so shared by all instances and kept after this object is destroyed; indices match
	/// stageButtons, boughtImages and stageNames.
	/// </summary>
	public static bool[] stagesBought = new bool[5];
	public bool[] stagesBoughtDebug = new bool[5];

	public TimelineCoordinator timeCoord;

	//New Version
	//Was changed to direct access through function.
	public static UpgradesManager upMan;

	public Button[] stageButtons;
	public GameObject[] boughtImages;

	public string[] stageNames;

	int curType;

	public GameObject notEnoughMoney;

	void Start()
	{
		// UpdatePurchasedStages reaches the UI only through upMan, so it must not run before this
		// Start.
		upMan = this;
	}

	public static void UpdatePurchasedStages()
	{
		for( int i = 0; i < stagesBought.Length; ++i )
		{
			if( stagesBought[i] )
			{
				stagesBought[i] = true;
				upMan.stageButtons[i].interactable = false;
				upMan.boughtImages[i].SetActive(true);
			}
			else
			{
				stagesBought[i] = false;
				upMan.stageButtons[i].interactable = true;
				upMan.boughtImages[i].SetActive(false);
			}
		}
	}

	public void BuyAStage(int stageNumber)
	{
		curType = stageNumber;

		// A stage already owned also falls through to the not-enough-money popup, not only a lack
		// of cash.
		if( PlayerManager.mCurrentCash >= StagePrice && !stagesBought[stageNumber] )
		{
			if (curType == 0)
			{
				mFestManager.SetStage(mFestManager.stage_BigTop, StagePrice,stageNames[stageNumber]);
			}
			else if (curType == 1)
			{
				mFestManager.SetStage(mFestManager.stage_Funhouse, StagePrice, stageNames[stageNumber]);
			}
			else if (curType == 2)
			{
				mFestManager.SetStage(mFestManager.stage_Large, StagePrice, stageNames[stageNumber]);
			}
			else if (curType == 3)
			{
				mFestManager.SetStage(mFestManager.stage_Large_alt, StagePrice, stageNames[stageNumber]);
			}
			else if (curType == 4)
			{
				mFestManager.SetStage(mFestManager.stage_Funhouse_Alt, StagePrice, stageNames[stageNumber]);
			}

			mFestManager.StageEditWindow();
            stagesBought[stageNumber] = true;
            stageButtons[stageNumber].interactable = false;
			boughtImages[stageNumber].SetActive(true);

			timeCoord.UpdateStages();
		} 
		else {
			notEnoughMoney.SetActive(true);
		}
	}
	void Update()
	{
	}
}
