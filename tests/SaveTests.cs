/*
 * Builds a stage, a stand and a misc item, then hires and books an act. It then restarts on the
 * same data folder and checks what the second run loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void SecondRunLoadsCashPlacedObjectsBoughtStageAndHiredAct()
	{
		Town();
		// The stage is dragged from its spawn spot to 340 -200 and the misc item to 690 -130; the
		// timeline is closed with buttons10 after the drop.
		Run("press OpenConstructWindow", "press UpdateTabSelected2", "press BuyAStage0", "mouse 340 -160 down", "mouse 340 -200 down", "mouse 340 -200 up", "press DoneSettingStage", "press EnableDisableBottomTrue",
			"press OpenConstructWindow", "press SetVendor1", "press DoneSettingVendor",
			"press OpenConstructWindow", "press UpdateTabSelected1", "press SetVendor18", "mouse 690 -170 down", "mouse 690 -130 down", "mouse 690 -130 up", "press DoneSettingVendor",
			"press buttons0", "press SelectATalent0", "press HireATalent", "press buttons4",
			"press buttons9", "press UpdateTabSelected2", "press SpawnNewTile0", "drop stage1Images0", "press buttons10");
		int cash = PlayerManager.mCurrentCash;
		string placed = Run("find Vendor", "find Stage");

		Restart();
		Town();
		Run("wait 0.1");
		Assert.Equal(cash, PlayerManager.mCurrentCash);
		Assert.Equal(placed, Run("find Vendor", "find Stage"));
		// find prints one line per object, so three objects were found.
		Assert.Equal(3, placed.Split('\n').Length - 1);
		Assert.True(UpgradesManager.stagesBought[0]);
		Assert.False(UpgradesManager.upMan.stageButtons[0].interactable);
		Assert.True(TimelineCoordinator.timeCoordThis.talentBought[0]);
		Assert.Equal(1, ParkingManager.amountofparkinglots);
		Assert.True(Fest.hasStage);
		// After the reload hasStage is true, yet starting shows noStagePopup; once the act's tile
		// is dropped again, StartFestival begins the wait period.
		Assert.Contains("noStagePopup", Run("press StartFestival", "look"));
		Run("press noStagePopupClose", "press buttons9", "press UpdateTabSelected2", "press SpawnNewTile0", "drop stage1Images0", "press buttons10", "press StartFestival");
		Assert.True(FestivalManager.startedWaitPeriodForFestival);
	}
}
