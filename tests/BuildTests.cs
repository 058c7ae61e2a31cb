/*
 * Building tests that play the town through Run commands: buttons are pressed by name, the mouse
 * is held and moved in world x and z, and "look" and "find" return the UI and object lists that
 * the asserts search. Buy, Drag and Stage chain these commands into a purchase, a placement drag
 * and a finished BigTop at 340 -200. Each test then checks positions, tile outline materials,
 * tileUsed flags, cash and popups. Tiles sit every 10 units, so a stage, lot or campground covers
 * the 3 x 3 tiles round its centre.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests : GameTest
{
	// The tile at world (x, z), and its outline.
	static TileProperty T(float x, float z) => Object.FindObjectsOfType<TileProperty>().First(t => t.transform.position.x == x && t.transform.position.z == z);

	/// <summary>
	/// Gives the outline material's name: redOutline on a blocked tile, greenOutline on a free one
	/// under a moving object, normalOutline once placed.
	/// </summary>
	static string Mat(float x, float z) => T(x, z).rendererProp.material.name;

	// Opens the construct window on a tab and presses an item; a drag then holds the mouse from a to b.
	string Buy(int tab, string item) => Run("press OpenConstructWindow", "press UpdateTabSelected" + tab, "press " + item);

	/// <summary>
	/// The second "down", at b and with the button still held, is the move; the "up" at b drops the
	/// object there.
	/// </summary>
	void Drag(string a, string b) => Run($"mouse {a} down", $"mouse {b} down", $"mouse {b} up");

	void Stage()
	{
		Buy(2, "BuyAStage0");
		Drag("340 -160", "340 -200");
		Run("press DoneSettingStage", "press EnableDisableBottomTrue");
	}

	[Fact]
	public void StageIsBoughtDraggedRotatedAndPlaced()
	{
		Town();
		Buy(0, "SetVendor1");
		Run("press DoneSettingVendor");
		// This is one under the stage's price: cash later falls from 50000 to 35000, so a BigTop
		// costs 15000.
		PlayerManager.mCurrentCash = 14999;
		Assert.Contains("notEnoughMoney", Buy(2, "BuyAStage0") + Run("look"));
		Assert.Null(Fest.mObjToRotate);
		PlayerManager.mCurrentCash = 50000;
		Run("press notEnoughMoneyClose", "press BuyAStage0");
		Assert.Contains("Main Camera 340 100 -160", Run("find MainCamera"));
		// Centred on 310 -220, the stage's footprint runs 300 to 320 by -230 to -210, so its
		// corner lands on the hot-dog stand at 300 -210, turns red and keeps Done disabled.
		Drag("340 -160", "310 -220");
		Assert.Equal("redOutline", Mat(300, -210));
		Assert.Equal("greenOutline", Mat(320, -230));
		Assert.Contains("DoneSettingStage (disabled)", Run("look"));
		Drag("310 -220", "340 -200");
		Assert.Equal("greenOutline", Mat(330, -210));
		Assert.Contains("Main Camera 340 100 -200", Run("find MainCamera"));
		Run("press RotateStage", "press DoneSettingStage");
		Assert.Contains("stage_BigTop_StageSetParent(Clone) 340 0 -200", Run("find Stage"));
		Assert.Equal(270, Fest.stageInfo_BigTop.transform.eulerAngles.y, 3);
		Assert.Equal("normalOutline", Mat(330, -210));
		Assert.True(T(330, -210).tileUsed && Fest.hasStage);
		Assert.Equal(35000, PlayerManager.mCurrentCash);
		Run("press notEnoughMoneyClose");
		// A second BigTop asked for directly is turned away with the same popup and no charge,
		// though 35000 covers the price.
		UpgradesManager.upMan.BuyAStage(0);
		Assert.Contains("notEnoughMoney", Run("look"));
		Assert.Equal(35000, PlayerManager.mCurrentCash);
	}

	[Fact]
	public void VendorPropParkingAndCampAreBuiltButNotLockedOrDuringAFestival()
	{
		Town();
		Buy(0, "SetVendor2");
		Drag("300 -210", "300 -230");
		Run("press DoneSettingVendor");
		Buy(1, "SetVendor12");
		Drag("300 -210", "260 -210");
		Run("press DoneSettingVendor");
		Buy(1, "SetVendor18");
		Run("press DoneSettingVendor");
		Buy(1, "SetVendor21");
		Run("press DoneSettingVendor");
		// SetVendor18 and SetVendor21 were placed without a drag, so the lot and the campground
		// stay where each appears, at 690 -130 and 830 -170.
		string v = Run("find Vendor");
		foreach (string s in new[] { "CheesisBurger(Clone) 300 0 -230", "Trash(Clone) 260 0 -210", "parkingLot_Small(Clone) 690 0 -130", "campArea0(Clone) 830 0 -170" })
			Assert.Contains(s, v);
		Assert.Equal(1, ParkingManager.amountofparkinglots);
		Assert.Equal(43700, PlayerManager.mCurrentCash);
		// Locked items are refused in two ways: SetVendor24's button is not interactable, while
		// pressing SetVendor10 opens the locked notifier; neither charges.
		string ui = Buy(1, "SetVendor24") + Run("look");
		Assert.Contains("SetVendor24 is not interactable", ui);
		Assert.Contains("lockedIcons_Misc20", ui);
		Assert.Contains("lockedNotifier", Run("press SetVendor10", "look"));
		Assert.Equal(43700, PlayerManager.mCurrentCash);
		Run("press lockedNotifierClose");
		Stage();
		Run("press buttons0", "press SelectATalent0", "press HireATalent", "press buttons4", "press buttons9", "press UpdateTabSelected2",
			"press SpawnNewTile0", "drop stage1Images0", "press buttons10", "press StartFestival", "wait 20", "press OpenConstructWindow");
		Assert.NotNull(GameObject.Find("cannotConstructWindow"));
		Assert.Null(GameObject.Find("ConstructWindow"));
	}

	[Fact]
	public void PlacedVendorIsMoved()
	{
		Town();
		Buy(0, "SetVendor1");
		Run("press DoneSettingVendor", "click 300 -210", "press EditObjectPlacement");
		Drag("300 -210", "300 -250");
		Run("press DoneSettingVendor", "press CloseVendPopup");
		Assert.Contains("Prop_HarrysHotDog(Clone) 300 0 -250", Run("find Vendor"));
		Assert.False(T(300, -210).tileUsed);
		Assert.True(T(300, -250).tileUsed);
		Assert.Contains("titleNameUI: HarrysHotDog", Run("click 300 -250", "look"));
		Assert.Equal(49000, PlayerManager.mCurrentCash);
	}

	[Fact]
	public void PlacedStageIsDraggedByTouch()
	{
		Town();
		Stage();
		Run("touch began 340 -200", "touch moved 320 -230", "touch moved 300 -260", "touch ended 300 -260");
		Assert.Contains("StageSetParent(Clone) 300 0 -260", Run("find Stage"));
	}

	[Fact]
	public void LotsNeedFreeParkingGroundTheFirstARoadAndCampNeedsParkingGround()
	{
		Town();
		Buy(1, "SetVendor18");
		// At 690 -170 the Done press does not complete the first lot: the count stays 0 and the
		// next drag still moves it, while at 690 -130 it counts.
		Drag("690 -130", "690 -170");
		Run("press DoneSettingVendor");
		Assert.Equal(0, ParkingManager.amountofparkinglots);
		Drag("690 -170", "300 -200");
		Assert.Contains("DoneSettingVendor is not interactable", Run("press DoneSettingVendor"));
		Drag("300 -200", "690 -130");
		Run("press DoneSettingVendor");
		Assert.Equal(1, ParkingManager.amountofparkinglots);
		// At 690 -150 the second lot's rows, -160 to -140, overlap the first's, -140 to -120, so
		// it is refused; at 690 -170, the spot the first lot could not use, it is clear and
		// accepted.
		Buy(1, "SetVendor18");
		Drag("690 -130", "690 -150");
		Assert.Contains("DoneSettingVendor is not interactable", Run("press DoneSettingVendor"));
		Drag("690 -150", "690 -170");
		Run("press DoneSettingVendor");
		Assert.Equal(2, ParkingManager.amountofparkinglots);
		Assert.True(T(680, -160).tileUsed);
		Buy(1, "SetVendor21");
		Drag("830 -170", "300 -250");
		Assert.Contains("DoneSettingVendor is not interactable", Run("press DoneSettingVendor"));
		Assert.False(T(290, -240).tileUsed);
		Drag("300 -250", "830 -170");
		Run("press DoneSettingVendor");
		Assert.True(T(820, -160).tileUsed);
	}

	[Fact]
	public void VendorNeedsItsCostAndAStageIsNotPlacedOnUsedTiles()
	{
		Town();
		PlayerManager.mCurrentCash = 999;
		// Below a vendor's price the item shows lockedNotifier rather than the notEnoughMoney
		// popup a stage gives; 1000 buys it exactly and leaves 0.
		Assert.Contains("lockedNotifier", Buy(0, "SetVendor1") + Run("look"));
		PlayerManager.mCurrentCash = 1000;
		Buy(0, "SetVendor1");
		Run("press DoneSettingVendor");
		Assert.Equal(0, PlayerManager.mCurrentCash);
		Assert.True(T(300, -210).tileUsed);
		PlayerManager.mCurrentCash = 15000;
		Buy(2, "BuyAStage0");
		Drag("340 -160", "310 -220");
		Fest.DoneSettingStage();
		Assert.False(Fest.hasStage);
		Assert.Null(GameObject.FindWithTag("Stage"));
		Assert.False(T(320, -230).tileUsed);
		Drag("310 -220", "340 -200");
		Run("press DoneSettingStage");
		Assert.True(Fest.hasStage);
	}

	// Every tile under the stage, the lot, the campground and a tree reads as used, and a tree
	// is refused on the stage's centre and corner.
	void Taken()
	{
		// For each centre, i runs from 0 to 8 over the 3 x 3 block; i = 5, for example, gives the
		// offsets +10 in x and 0 in z.
		foreach ((int x, int z) in new[] { (340, -200), (690, -130), (830, -170) })
			for (int i = 0; i < 9; i++)
				Assert.True(T(x + 10 * (i % 3 - 1), z + 10 * (i / 3 - 1)).tileUsed);
		Assert.True(T(300, -250).tileUsed);
		Buy(1, "SetVendor4");
		Drag("300 -210", "340 -200");
		Assert.Contains("DoneSettingVendor is not interactable", Run("press DoneSettingVendor"));
		Drag("340 -200", "330 -210");
		Assert.Contains("DoneSettingVendor is not interactable", Run("press DoneSettingVendor"));
	}

	[Fact]
	public void TilesUnderPlacedObjectsStayTakenInPlayAndAfterAReload()
	{
		Town();
		Stage();
		Buy(1, "SetVendor18");
		Run("press DoneSettingVendor");
		Buy(1, "SetVendor21");
		Run("press DoneSettingVendor");
		Buy(1, "SetVendor4");
		Drag("300 -210", "300 -250");
		Run("press DoneSettingVendor");
		Taken();
		Restart();
		Town();
		Taken();
	}
}
