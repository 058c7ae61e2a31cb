/*
 * Drives the Town scene through the management panels and checks the prices, ticket and marketing
 * multipliers, hires, stage bookings and warnings that result. Every test but the tutorial one
 * calls Town first. Each then sends press, type, slide, drop and click commands through Run. It
 * reads the result from FestivalManager and other static state or from the printed look output.
 * Typed text that doesn't parse leaves the last value in place, and item prices are kept between 1
 * and 1000.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ManageTests : GameTest
{
	/// <summary>
	/// The advertisement multiplier only changes when UpdateAdvMultiplier accepts the spend; a
	/// rejected spend leaves the last accepted value.
	/// </summary>
	static float Adv => MarketingManager.Global_AdvertisementMultiplier;

	// Builds a hot dog stand at 300 -210 and an autograph tent at 300 -250, and types the stand's price.
	void Edit(string price)
	{
		// The mouse steps drag the tent from 300 -210, where the stand also sits, down to 300
		// -250, so that clicking 300 -210 afterwards picks the stand.
		Run("press OpenConstructWindow", "press SetVendor1", "press DoneSettingVendor", "press OpenConstructWindow", "press UpdateTabSelected1", "press SetVendor11",
			"mouse 300 -210 down", "mouse 300 -250 down", "mouse 300 -250 up", "press DoneSettingVendor");
		Run("click 300 -210", "press OpenEditPrices", "type itemInput " + price, "wait 0.1");
	}

	[Fact]
	public void TicketPricesAreEditedAndTextChangesNothing()
	{
		Town();
		// The last entry types "abc" for the car price, and the assert shows the car price stays
		// at 90.
		Run("press buttons9", "press UpdateTabSelected3", "type mTicketInputText 300", "type mTicketAllStar 120", "type mTicketBigBallas 500",
			"type mTicketRVTrailer 140", "type mTicketCar 90", "type mTicketCar abc");
		FestivalManager f = Fest;
		Assert.Equal(new[] { 300, 120, 500, 140, 90 }, new[] { f.mTicketRegularPrice, f.mTicketAllStarPrice, f.mTicketBigBallasPrice, f.mTicketRVTrailerPrice, f.mTicketCarPrice });
		// The asserts fit regular/1000 + (RV + car)/7000: 300/1000 = .3, and 140 + 90 = 230.
		Assert.Equal(.3 + 230 / 7000.0, FestivalManager.Global_FestivalTicketMultiplier, 4);
	}

	[Fact]
	public void TicketMultiplierCountsOnlyRegularRVAndCar()
	{
		Town();
		// Starting prices give .15 + 205/7000, so regular starts at 150 and RV plus car at 205;
		// All-Star and Big Ballas at 900 change nothing.
		Assert.Equal(.15 + 205 / 7000.0, FestivalManager.Global_FestivalTicketMultiplier, 4);
		Run("press buttons9", "press UpdateTabSelected3", "type mTicketAllStar 900", "type mTicketBigBallas 900");
		Assert.Equal(.15 + 205 / 7000.0, FestivalManager.Global_FestivalTicketMultiplier, 4);
		Run("type mTicketInputText 500");
		Assert.Equal(.5 + 205 / 7000.0, FestivalManager.Global_FestivalTicketMultiplier, 4);
		Run("type mTicketRVTrailer 700");
		// 780 is 700 plus the car's 80, so the RV price started at 125.
		Assert.Equal(.5 + 780 / 7000.0, FestivalManager.Global_FestivalTicketMultiplier, 4);
		Run("type mTicketCar 1400");
		// 500/1000 + (700 + 1400)/7000 = .5 + .3 = .8.
		Assert.Equal(.8, FestivalManager.Global_FestivalTicketMultiplier, 4);
	}

	[Fact]
	public void MarketingSetsTheSpendAndOverTheCashWarnsAndLocks()
	{
		Town();
		PlayerManager.mCurrentCash = 20000;
		// Social at 4 prints $ 4000, and the 4-3-1 spend fits the 20000 cash, giving a multiplier
		// of 8.
		Assert.Contains("socialTextAmt: $ 4000", Run("press buttons9", "press UpdateTabSelected0", "slide socialSlider 4", "slide teleSlider 3", "slide streetSlider 1", "press UpdateAdvMultiplier", "look"));
		Assert.Equal(8, Adv);
		// With social and tele at 10 the spend is over 20000, so the warning shows, StartFestival
		// is disabled and the multiplier keeps 8.
		string s = Run("slide socialSlider 10", "slide teleSlider 10", "press UpdateAdvMultiplier", "look");
		Assert.Contains("tooMuchAdvCost", s);
		Assert.Contains("StartFestival (disabled)", s);
		Assert.Equal(8, Adv);
	}

	[Fact]
	public void MarketingMayEqualTheCashAndAValidSpendUnlocksAgain()
	{
		Town();
		// 29999 is one short of the spend with all sliders at 10, so the start button locks; at
		// 30000 the same spend is allowed, so the cost may equal the cash.
		PlayerManager.mCurrentCash = 29999;
		Run("press buttons9", "press UpdateTabSelected0", "slide socialSlider 10", "slide teleSlider 10", "slide streetSlider 10", "press UpdateAdvMultiplier");
		Assert.False(Fest.festStartButton.interactable);
		PlayerManager.mCurrentCash = 30000;
		Run("press tooMuchAdvCostClose", "press UpdateAdvMultiplier");
		Assert.True(Fest.festStartButton.interactable);
		Assert.Null(GameObject.Find("tooMuchAdvCost"));
		Assert.Equal(30, Adv);
	}

	[Fact]
	public void TutorialMarketingWarnsOnceAllAreMovedAndAdvancesOnceAt1000()
	{
		SceneManager.LoadSceneNow("Town");
		GameTutorial tut = Find<GameTutorial>("Tutorial");
		// Disabling the script and setting stage 20 directly puts the tutorial at its marketing
		// step without playing the earlier stages.
		tut.enabled = false;
		tut.currentTutorialStage = 20;
		Run("wait 0.1");
		FestivalManager.isInGameTutorial = true;
		// Only two sliders have moved and street is untouched, so there is no youArentAt1000
		// warning yet.
		Run("press buttons9", "press UpdateTabSelected0", "slide socialSlider 1", "slide teleSlider 1", "press UpdateAdvMultiplier");
		Assert.Null(GameObject.Find("youArentAt1000"));
		// With all three moved but street at 3, the warning shows and the stage holds at 20.
		Run("slide streetSlider 3", "press UpdateAdvMultiplier");
		Assert.NotNull(GameObject.Find("youArentAt1000"));
		Assert.Equal(20, tut.currentTutorialStage);
		Run("press youArentAt1000Close", "slide streetSlider 1", "press UpdateAdvMultiplier");
		Assert.Equal(21, tut.currentTutorialStage);
		Assert.Null(GameObject.Find("youArentAt1000"));
		// The tutorial spend leaves cash at 50000.
		Assert.Equal(13, Adv);
		Assert.Equal(50000, PlayerManager.mCurrentCash);
		Run("press UpdateAdvMultiplier");
		// A second accept doesn't advance past 21.
		Assert.Equal(21, tut.currentTutorialStage);
	}

	[Fact]
	public void ActIsHiredAndPaidAndTooLittleCashWarns()
	{
		Town();
		Assert.Contains("talentNameText: Quiet Comets", Run("press buttons0", "press SelectATalent10", "look"));
		// Hiring acts 10, 9 and 8 takes cash from 50000 to 8000, so together they cost 42000.
		Run("press HireATalent", "press SelectATalent9", "press HireATalent", "press SelectATalent8", "press HireATalent");
		Assert.Equal(8000, PlayerManager.mCurrentCash);
		// Act 7 costs more than the 8000 left, so notEnoughMoney shows instead of hirePopup, and
		// the cash and the talentBought flags (true only at 8, 9 and 10) stay as they were.
		string s = Run("press SelectATalent7", "look");
		Assert.Contains("notEnoughMoney", s);
		Assert.DoesNotContain("hirePopup", s);
		Assert.Contains("SelectATalent10 (disabled)", s);
		Assert.Equal(new[] { false, false, false, false, false, false, false, false, true, true, true, false }, TimelineCoordinator.timeCoordThis.talentBought);
		Assert.Equal(8000, PlayerManager.mCurrentCash);
	}

	[Fact]
	public void HiredActIsBookedByDroppingItsTileOnABoughtStagesSlot()
	{
		Town();
		// Buys stage 0, whose stage1 slots map to stageInfo_BigTop, hires act 3 and spawns its
		// tile on the timeline tab.
		Run("press OpenConstructWindow", "press UpdateTabSelected2", "press BuyAStage0", "press DoneSettingStage", "press EnableDisableBottomTrue",
			"press buttons0", "press SelectATalent3", "press HireATalent", "press buttons4", "press buttons9", "press UpdateTabSelected2", "press SpawnNewTile3");
		// stage2 slots belong to a stage that wasn't bought, so the drop is refused and hasBand
		// stays false.
		Assert.Contains("stage2Images0 takes no drop", Run("drop stage2Images0"));
		Assert.False(FestivalManager.hasBand);
		Assert.Contains("stage1Texts3: Velvet Moth", Run("drop stage1Images3", "look"));
		Assert.Equal("Band", Fest.stageInfo_BigTop.eventTimeStrings[3]);
		Assert.Equal(3, Fest.stageInfo_BigTop.eventBandNumber[3]);
		Assert.True(FestivalManager.hasBand);
		// One booked band gives a band multiplier of 1.3.
		Assert.Equal(1.3, TimelineCoordinator.Global_BandMultiplier, 4);
		// The first drop used up the tile.
		Assert.Contains("no tile is being dragged", Run("drop stage1Images4"));
	}

	[Fact]
	public void VendorAndAutographTentPricesAreEdited()
	{
		Town();
		Edit("25");
		Assert.Contains("itemCostText: $25", Run("look"));
		// The tent's price is set through the same editor after clicking the tent's spot, and
		// CompleteEditing closes vendPopup.
		Run("press CompleteEditing", "click 300 -250", "press OpenEditPrices", "type itemInput 40", "wait 0.1", "press CompleteEditing");
		Assert.Equal(25, Object.FindObjectOfType<VendorProperties>().foodPrice);
		Assert.Equal(40, Object.FindObjectOfType<AutographTent>().autographPrice);
		Assert.Null(GameObject.Find("vendPopup"));
	}

	[Fact]
	public void PriceIsKeptIn1To1000AndTextKeepsTheLast()
	{
		Town();
		// 5000 is shown and stored as 1000.
		Edit("5000");
		VendorProperties v = Object.FindObjectOfType<VendorProperties>();
		Assert.Contains("itemCostText: $1000", Run("look"));
		Assert.Equal(1000, v.foodPrice);
		Run("type itemInput 0", "wait 0.1");
		Assert.Equal(1, v.foodPrice);
		// "abc" typed after 7 leaves the price at 7.
		Run("type itemInput 7", "type itemInput abc", "wait 0.1");
		Assert.Equal(7, v.foodPrice);
		// The tent clamps the same way: 1001 becomes 1000 and 0 becomes 1.
		Run("press CompleteEditing", "click 300 -250", "press OpenEditPrices", "type itemInput 1001", "wait 0.1");
		AutographTent a = Object.FindObjectOfType<AutographTent>();
		Assert.Equal(1000, a.autographPrice);
		Run("type itemInput 0", "wait 0.1");
		Assert.Equal(1, a.autographPrice);
	}
}
