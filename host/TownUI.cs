/*
 * Builds the Town canvas and connects each control to the managers that Town stored in the static
 * fields, so it must run after them. Controls are named the way Commands looks them up, and
 * several names repeat across windows, such as UpdateTabSelected0 and tabItems0. Windows start
 * inactive, so a lookup by name prefers the copy in the open window. Button and text arrays handed
 * to managers line up by index with TownScene's data: concessions with foodT, misc items with
 * miscT, stage buttons with stages, and talent controls with acts. The tutorial is wired last
 * because it reads the buttons and images made above.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The Town scene's canvas: the HUD, the bottom bar, the windows and popups, and the tutorial.
public static partial class Scenes
{
	// What each tutorial stage asks for.
	static readonly string[] tips = {
		"Welcome to your festival! Wait a moment.",
		"Open the talent agency: press buttons0.",
		"Hire a band: press SelectATalent0, then HireATalent.",
		"See the comedians: press UpdateTabSelected1.",
		"Hire the comedian: press SelectATalent11, then HireATalent.",
		"Close the agency: press buttons4.",
		"Build something: press OpenConstructWindow.",
		"Open the stages: press UpdateTabSelected2.",
		"Press BuyAStage0, drag the stage over free tiles (mouse X Z down), then press DoneSettingStage.",
		"Open the misc items: press UpdateTabSelected1.",
		"Manage your festival: press buttons9.",
		"Open the schedule (UpdateTabSelected2), press SpawnNewTile0 and drop it on stage1Images0.",
		"Book them again: press SpawnNewTile0 and drop it on stage1Images1.",
		"Book the comedian: press SpawnNewTile11 and drop it on another stage1Images slot.",
		"Close the manager: press buttons10.",
		"Press OpenConstructWindow.",
		"Open the misc items: press UpdateTabSelected1.",
		"Build parking: press SetVendor18, keep it by the road, press DoneSettingVendor.",
		"Manage again: press buttons9.",
		"Open advertising: press UpdateTabSelected0.",
		"Slide socialSlider, teleSlider and streetSlider to 1, then press UpdateAdvMultiplier.",
		"Open your staff: press UpdateTabSelected1.",
		"These keep your festival running. Press buttons9.",
		"Open the tickets: press UpdateTabSelected3.",
		"Close the manager: press buttons10.",
		"Press OpenConstructWindow.",
		"Buy a hot dog stand: press SetVendor1.",
		"Place it on free tiles and press DoneSettingVendor.",
		"Click your stand, press OpenEditPrices, then CompleteEditing.",
		"Press OpenConstructWindow, buy SetVendor25, place it and press DoneSettingVendor.",
		"Click it, press OpenEditPrices, then CompleteEditing.",
		"Press OpenConstructWindow, UpdateTabSelected1, then SetVendor12.",
		"Place the trash can and press DoneSettingVendor.",
		"Press OpenConstructWindow, UpdateTabSelected1, then SetVendor16.",
		"Place the dumpster and press DoneSettingVendor.",
		"Well done! The festival is yours.",
	};

	static void UI()
	{
		// Named Canvas because Commands starts every search and every look from the object with
		// that name.
		Transform c = G("Canvas").transform;
		TilesManager tm = fm.tileManager;
		FoodManager food = fm.foodMan;
		UIManager ui = mg.GetComponent<UIManager>();
		MarketingManager mk = mg.GetComponent<MarketingManager>();

		// HUD
		pm.mMoneyText = Txt(c, "mMoneyText");
		fm.day_Construct = G("day_Construct", c);
		fm.curFestDayText = Txt(fm.day_Construct.transform, "curFestDayText");
		fm.time_Construct = Txt(c, "time_Construct", "Construction").gameObject;
		// The festival-day label and the clock start inactive; the construction day and the
		// Construction label show.
		fm.day_Started = G("day_Started", c, on: false);
		fm.curFestDayStarted_Text = Txt(fm.day_Started.transform, "curFestDayStarted_Text");
		fm.time_Started = G("time_Started", c, on: false);
		mg.GetComponent<DayNightCycle>().timeText = Txt(fm.time_Started.transform, "timeText");
		// Off disables the text graphic, so look omits this line while the object stays active.
		fm.mMoneyAdded = Off(Txt(c, "mMoneyAdded"));
		fm.mMoneyAdded.gameObject.A<Animation>();
		GameObject m_Image = G("m_Image", c);
		m_Image.A<Image>();
		m_Image.A<FadeOut2>().m_Color2 = Color.black;
		// The reports panel starts inactive; bottomButtons9 toggles it.
		GameObject reports = G("Reports", c, on: false);
		fm.mRatingText = Txt(reports.transform, "mRatingText");
		mg.GetComponent<ReportsManager>().attendeesText = Txt(reports.transform, "attendeesText");
		fm.emoManager.satisfactionSlider = Sld(reports.transform, "satisfactionSlider", 1);

		Transform bar = G("BottomBar", c).transform;

		// The construct window: concessions, misc items and stages.
		GameObject cw = fm.ConstructWindow = G("ConstructWindow", c, on: false);
		Transform ct = cw.transform;
		TabMenu cMenu = cw.A<TabMenu>();
		Button foodTab = Btn(ct, "UpdateTabSelected0", () => cMenu.UpdateTabSelected(0));
		Button miscTab = Btn(ct, "UpdateTabSelected1", () => cMenu.UpdateTabSelected(1));
		Button stageTab = Btn(ct, "UpdateTabSelected2", () => cMenu.UpdateTabSelected(2));
		// Named after its second call: it hides the window, then turns the bottom bar back on.
		Button cClose = Btn(ct, "EnableDisableBottomTrue", () => cw.SetActive(false), () => fm.EnableDisableBottom(true));
		// Image order matches the tab index that each button passes to UpdateTabSelected.
		cMenu.btnImages = new[] { Img(foodTab), Img(miscTab), Img(stageTab) };
		Transform[] ctab = Arr(3, i => G("tabItems" + i, ct).transform);
		cMenu.tabItems = ctab.Select(t => t.gameObject).ToArray();
		// Concession button i is for prop foodT[i] and is named SetVendor plus the prop index, so
		// the fifth is SetVendor25.
		Button[] foodB = pm.lockedBtns_Concession = Arr(12, i => Vend(ctab[0], foodT[i]));
		Button[] miscB = pm.lockedBtns_Misc = Arr(21, i => Vend(ctab[1], miscT[i]));
		// Each lambda keeps its own i, so BuyAStage3 calls BuyAStage(3). The price in the label is
		// the value StagePrice has at this moment.
		up.stageButtons = pm.lockedBtns_Stages = Arr(5, i => Btn(ctab[2], "BuyAStage" + i, stageNames[i] + " $" + up.StagePrice, () => up.BuyAStage(i)));
		// Each stage button holds an inactive bought marker as its child.
		up.boughtImages = Arr(5, i => G("boughtImages" + i, up.stageButtons[i].transform, on: false));
		up.stageNames = stageNames;
		up.mFestManager = fm;
		up.mPlayManager = pm;
		up.timeCoord = tc;
		// Locks: the coaster is locked; propsLocked is left blank.
		pm.propsLocked = new bool[33];
		pm.lockStatus_Concession = new bool[12];
		pm.lockStatus_Misc = new bool[21];
		// Misc entry 20 maps through miscT to prop 24. Concessions and stages all start unlocked.
		pm.lockStatus_Misc[20] = true;
		pm.lockStatus_Stages = new bool[5];
		// Icons index the lock arrays by button, so each lock array must be at least as long as
		// its button array.
		pm.lockedIcons_Concession = Icons(foodB, "lockedIcons_Concession", pm.lockStatus_Concession);
		pm.lockedIcons_Misc = Icons(miscB, "lockedIcons_Misc", pm.lockStatus_Misc);
		pm.lockedIcons_Stages = Icons(up.stageButtons, "lockedIcons_Stages", pm.lockStatus_Stages);

		// The manage window: advertising, staff, schedule and tickets.
		GameObject mw = G("ManageWindow", c, on: false);
		Transform mt = mw.transform;
		TabMenu mMenu = mw.A<TabMenu>();
		// Each lambda keeps its own i, so button i opens tab i. Tab 0, advertising, is also the
		// festival manager's advTab.
		Button[] mi = tut.manageItems = Arr(4, i => Btn(mt, "UpdateTabSelected" + i, () => mMenu.UpdateTabSelected(i)));
		fm.advTab = mi[0];
		Button mClose = Btn(mt, "buttons10", () => mw.SetActive(false));
		mMenu.btnImages = mi.Select(Img).ToArray();
		Transform[] mtab = Arr(4, i => G("tabItems" + i, mt).transform);
		mMenu.tabItems = mtab.Select(t => t.gameObject).ToArray();
		Transform a = mtab[0];
		// Sliders run 0 to 10; the listeners drop the new value.
		mk.socialSlider = Sld(a, "socialSlider", 10, x => mk.ChangeSocial());
		mk.socialTextAmt = Txt(a, "socialTextAmt");
		mk.teleSlider = Sld(a, "teleSlider", 10, x => mk.ChangeInfomercial());
		mk.teleTextAmt = Txt(a, "teleTextAmt");
		mk.streetSlider = Sld(a, "streetSlider", 10, x => mk.ChangeStreet());
		mk.streetTextAmt = Txt(a, "streetTextAmt");
		Btn(a, "UpdateAdvMultiplier", mk.UpdateAdvMultiplier);
		mg.GetComponent<EmployeeManager>().logText = Txt(mtab[1], "logText");
		Transform sc = mtab[2];
		// Five titles, with stage names in order; each title parents its stage's slots.
		tc.stageTitles = Arr(5, s => Txt(sc, "stageTitles" + s, stageNames[s]));
		// Stages are numbered 1 to 5 here, while stageTitles and stageNames are indexed 0 to 4.
		for (int s = 1; s <= 5; s++)
		{
			Transform title = tc.stageTitles[s - 1].transform;
			int n = s;
			// Twelve slots per stage. Stage 2's slot 5 is named stage2Images5, and the path
			// stageTitles1/stage2Images5 also finds it.
			Image[] im = Arr(12, t => Slot(title, n, t));
			// F fills the coordinator's per-stage fields by built name, stage1Images through
			// stage5Images, plus their texts and used flags, each 12 long.
			F(tc, "stage" + s + "Images", im);
			F(tc, "stage" + s + "Texts", Arr(12, t => Off(Txt(im[t].transform, "stage" + n + "Texts" + t))));
			F(tc, "stage" + s + "TimeUsed", new bool[12]);
		}
		// Each lambda keeps its own i, so SpawnNewTile i passes acts[i] and i.
		Button[] spawnB = tc.talentBoughtButtons = Arr(12, i => Btn(sc, "SpawnNewTile" + i, acts[i], () => tc.SpawnNewTile(acts[i], i)));
		tc.talentBoughtImages = spawnB.Select(Img).ToArray();
		// Every schedule button starts not interactable, so press reports that until something
		// enables it.
		foreach (Button b in spawnB)
			b.interactable = false;
		tc.spawnPos = G("spawnPos", sc).transform;
		Transform tk = mtab[3];
		// Both manager fields refer to the same regular-price input. Each ticket listener ignores
		// the typed text and calls its own edit method.
		fm.mTicketInputText = fm.mTicketInput = Inp(tk, "mTicketInputText", "150", x => fm.EditTicketsRegular());
		fm.mTicketAllStar = Inp(tk, "mTicketAllStar", "100", x => fm.EditTicketsAllStar());
		fm.mTicketBigBallas = Inp(tk, "mTicketBigBallas", "400", x => fm.EditTicketsBigBallas());
		fm.mTicketRVTrailer = Inp(tk, "mTicketRVTrailer", "125", x => fm.EditTicketsRVTrailer());
		fm.mTicketCar = Inp(tk, "mTicketCar", "80", x => fm.EditTicketsCar());

		// The talent agency: bands and the comedian, and the hire popup.
		GameObject tw = G("TalentWindow", c, on: false);
		Transform tt = tw.transform;
		TabMenu tMenu = tw.A<TabMenu>();
		Button bandTab = Btn(tt, "UpdateTabSelected0", () => tMenu.UpdateTabSelected(0));
		Button comicTab = Btn(tt, "UpdateTabSelected1", () => tMenu.UpdateTabSelected(1));
		Button tClose = Btn(tt, "buttons4", () => tw.SetActive(false));
		tMenu.btnImages = new[] { Img(bandTab), Img(comicTab) };
		Transform[] ttab = Arr(2, i => G("tabItems" + i, tt).transform);
		tMenu.tabItems = ttab.Select(t => t.gameObject).ToArray();
		// i / 11 sends acts 0 to 10 to the band tab and act 11 to the comedian tab.
		Button[] deal = tc.talentDealershipButtons = Arr(12, i => Btn(ttab[i / 11], "SelectATalent" + i, () => tc.SelectATalent(i)));
		// Each label is the act name, a dollar sign and its cost.
		tc.talentDealer_NameText = Arr(12, i => Txt(deal[i].transform, "talentDealer_NameText" + i, acts[i] + " $" + actCosts[i]));
		// The hire popup lies inside the talent window, so it is active in the hierarchy only
		// while that window is open.
		GameObject hp = G("hirePopup", tt, on: false);
		HireTalent ht = tc.hireScript = hp.A<HireTalent>();
		ht.hirePopup = hp;
		ht.talentNameText = Txt(hp.transform, "talentNameText");
		// Hiring runs first, then the popup hides.
		Button hire = Btn(hp.transform, "HireATalent", tc.HireATalent, () => hp.SetActive(false));
		Btn(hp.transform, "hirePopupClose", () => hp.SetActive(false));
		tc.festMan = fm;
		tc.playerMan = pm;
		tc.upManager = up;
		tc.talentBought = new bool[12];
		tc.scheduledTalents = new bool[12];
		tc.talentCost = actCosts;
		tc.talentNameStrings = acts;
		// Multipliers rise by 0.1 per act: act 0 gets 1 and act 11 gets 2.1.
		tc.talentMultipliers = Arr(12, i => 1 + i * 0.1f);
		tc.talentNumber = Arr(12, i => i);

		// The bottom bar.
		Button build = Btn(bar, "OpenConstructWindow", fm.OpenConstructWindow);
		// Manage and talent show their windows directly; build goes through the festival manager.
		Button manage = Btn(bar, "buttons9", () => mw.SetActive(true));
		Button talent = Btn(bar, "buttons0", () => tw.SetActive(true));
		Button start = fm.festStartButton = Btn(bar, "StartFestival", fm.StartFestival);
		// Only the start button goes to the marketing manager.
		mk.buttonsToDisable = new[] { start };
		Button settings = Btn(bar, "SettingsMenu", ui.SettingsMenu);
		Button misc = Btn(bar, "MiscMenu", ui.MiscMenu);
		Button stageInfo = Btn(bar, "OpenStageInfo", fm.OpenStageInfo);
		Button report = Btn(bar, "bottomButtons9", () => reports.SetActive(!reports.activeSelf));
		// Lists the eight bottom-bar buttons in creation order.
		fm.uiTurnOff = new[] { build, manage, talent, start, settings, misc, stageInfo, report };
		// Settings is an inactive text, kept as the UI manager's settings object.
		ui.SettingsObject = Txt(c, "SettingsObject", "Settings", false).gameObject;
		ui.miscPopup = G("miscPopup", c, on: false);
		Txt(ui.miscPopup.transform, "text", "Misc");
		Btn(ui.miscPopup.transform, "CloseMisc", ui.CloseMisc);

		// Placing: move and rotate, and the finish buttons.
		fm.mMoveStageButtons = G("mMoveStageButtons", c, on: false);
		fm.RotateBtn = Btn(fm.mMoveStageButtons.transform, "RotateStage", fm.RotateStage).gameObject;
		// Each finish button is stored both as a Button and as its GameObject. Both start hidden
		// because Btn creates them active.
		fm.mDoneSettingStageButton = (fm.finishBtn = Btn(c, "DoneSettingStage", fm.DoneSettingStage)).gameObject;
		fm.mDoneSettingVendButton = (fm.finishBtnVendor = Btn(c, "DoneSettingVendor", fm.DoneSettingVendor)).gameObject;
		fm.mDoneSettingStageButton.SetActive(false);
		fm.mDoneSettingVendButton.SetActive(false);

		// Popups.
		fm.lockedNotifier = Pop(c, "lockedNotifier", "That item is locked or costs too much.");
		fm.noStagePopup = Pop(c, "noStagePopup", "You need a stage and a booked act.");
		fm.cannotConstructWindow = Pop(c, "cannotConstructWindow", "You can't build during a festival.");
		// Like every Pop popup it starts inactive with a close button named after it, here
		// notEnoughMoneyClose. The one object serves both the upgrades manager and the
		// coordinator.
		up.notEnoughMoney = tc.notEnoughMoney = Pop(c, "notEnoughMoney", "Not enough money.");
		mk.tooMuchAdvCost = Pop(c, "tooMuchAdvCost", "You can't afford that much marketing.");
		mk.youArentAt1000 = Pop(c, "youArentAt1000", "Set all three to $1000.");
		AwardManager aw = fm.awardMan;
		// Award and alert popups get no fixed message; their text objects are added next.
		aw.awardPopup = Pop(c, "awardPopup");
		aw.awardText = Txt(aw.awardPopup.transform, "awardText");
		RandomEvents re = mg.GetComponent<RandomEvents>();
		re.alertPopup = Pop(c, "alertPopup");
		re.alertText = Txt(re.alertPopup.transform, "alertText");

		// The prop popups that a click in the world opens.
		GameObject vp = fm.vendPopup = G("vendPopup", c, on: false);
		// The tile manager gets the popup's transform, and the festival manager its GameObject.
		Transform v = tm.vendPopup = vp.transform;
		TilePropInfo ti = fm.tilePropInfoScript = vp.A<TilePropInfo>();
		ti.titleNameUI = Txt(v, "titleNameUI");
		ti.moneyMadeUI = Txt(v, "moneyMadeUI");
		ti.moneyMadeVendUI = Txt(v, "moneyMadeVendUI");
		ti.inventoryVendUI = Txt(v, "inventoryVendUI");
		// Runs 0 to 1, like the parking, dumpster and health sliders below.
		ti.sliderUI = Sld(v, "sliderUI", 1);
		ti.foodMan = food;
		Btn(v, "OpenEditPrices", ti.OpenEditPrices);
		tm.editMoveBtn = Btn(v, "EditObjectPlacement", tm.EditObjectPlacement).gameObject;
		// The move button starts hidden inside the popup.
		tm.editMoveBtn.SetActive(false);
		Btn(v, "CloseVendPopup", fm.CloseVendPopup);
		GameObject ve = ti.vendEditWindow = G("vendEditWindow", c, on: false);
		FoodVendorPrices fp = ti.vendPriceEditScript = ve.A<FoodVendorPrices>();
		fp.festMan = fm;
		fp.itemCostText = Txt(ve.transform, "itemCostText");
		fp.itemInput = Inp(ve.transform, "itemInput", "", x => fp.ChangeItemCost());
		// The price script completes first, then the window hides.
		Btn(ve.transform, "CompleteEditing", fp.CompleteEditing, () => ve.SetActive(false));

		GameObject pp = fm.parkingPopup = G("parkingPopup", c, on: false);
		TilePropInfo_ParkingLot pi = fm.parkingLotInfoScript = pp.A<TilePropInfo_ParkingLot>();
		pi.titleNameUI = Txt(pp.transform, "titleNameUI");
		pi.parkingSpacesTakenText = Txt(pp.transform, "parkingSpacesTakenText");
		pi.parkingSpacesTakenPercent = Sld(pp.transform, "parkingSpacesTakenPercent", 1);
		Btn(pp.transform, "CloseParkingPopup", fm.CloseParkingPopup);

		GameObject dp = fm.dumpsterPopup = G("dumpsterPopup", c, on: false);
		TilePropInfo_Dumpster di = fm.dumpsterInfoScript = dp.A<TilePropInfo_Dumpster>();
		di.titleNameUI = Txt(dp.transform, "titleNameUI");
		di.dumpsterFilledText = Txt(dp.transform, "dumpsterFilledText");
		di.dumpsterFilledPercentSlider = Sld(dp.transform, "dumpsterFilledPercentSlider", 1);
		Btn(dp.transform, "CloseDumpsterPopup", fm.CloseDumpsterPopup);

		fm.tilePortoObject = G("tilePortoObject", c, on: false);
		fm.tilePortoInfoScript = fm.tilePortoObject.A<TilePortoInfo>();
		fm.tilePortoInfoScript.amtUsedText = Txt(fm.tilePortoObject.transform, "amtUsedText");
		Btn(fm.tilePortoObject.transform, "ClosePortoProp", fm.ClosePortoProp);
		fm.tileATMObject = G("tileATMObject", c, on: false);
		fm.tileATMInfoScript = fm.tileATMObject.A<TileATMInfo>();
		fm.tileATMInfoScript.amtUsedText = Txt(fm.tileATMObject.transform, "amtUsedText");
		Btn(fm.tileATMObject.transform, "CloseATMProp", fm.CloseATMProp);

		GameObject si = fm.mStageInfo = G("mStageInfo", c, on: false);
		StageInfoPopup sp = si.A<StageInfoPopup>();
		sp.playerMan = pm;
		sp.healthSlider = Sld(si.transform, "healthSlider", 1);
		Btn(si.transform, "SetRepairStage", sp.SetRepairStage);
		Btn(si.transform, "SetFireworks", sp.SetFireworks);
		// Unselects the stage before hiding the panel.
		Btn(si.transform, "SetStageUnSelected", fm.SetStageUnSelected, () => si.SetActive(false));

		GameObject person = G("personInfoScript", c, on: false);
		PersonInfo pinfo = fm.personInfoScript = person.A<PersonInfo>();
		pinfo.happinessText = Txt(person.transform, "happinessText");
		Btn(person.transform, "ClosePanel", pinfo.ClosePanel);

		// The tutorial, with the real buttons where its comments name them.
		tut.festMan = fm;
		tut.playerScript = pm;
		// Tutorial stage i shows tips[i], so tips must hold exactly 36 entries; all start
		// inactive.
		tut.tutorialObjects = Arr(36, i => Txt(c, "tutorialObjects" + i, tips[i], false).gameObject);
		// The markers print world points that match TownScene: 340 -160 is largeStagePos, 300 -210
		// is vendSpawn and 690 -130 is parkingLotSpawnPoint.
		tut.stageMarker = Txt(c, "stageMarker", "The stage goes here: 340 -160", false).gameObject;
		tut.vendMarker = Txt(c, "vendMarker", "Your stand: 300 -210", false).gameObject;
		tut.parkingMarker = Txt(c, "parkingMarker", "Parking by the road: 690 -130", false).gameObject;
		tut.final_Part = Txt(c, "final_Part", "Tutorial complete!", false).gameObject;
		// Thirteen entries; the build button sits at positions 5 and 11.
		tut.buttons = new[] { talent, deal[0], comicTab, deal[11], tClose, build, stageTab, fm.finishBtn, miscTab, manage, mClose, build, cClose };
		// Twelve entries that mix bottom-bar buttons with window tabs.
		tut.bottomButtons = new[] { build, manage, talent, start, settings, misc, bandTab, foodTab, stageInfo, report, comicTab, stageTab };
		tut.talentButtons = deal;
		tut.talentImages = deal.Select(Img).ToArray();
		tut.talentTexts = tc.talentDealer_NameText;
		tut.StagesButtonImage = Img(stageTab);
		tut.MiscButtonImage = Img(miscTab);
		tut.ConcessionButtonImage = Img(foodTab);
		tut.comedianButtonImage = Img(comicTab);
		tut.ConstructTabs = new[] { miscTab, foodTab, stageTab };
		// Reads the array that F stored on the coordinator in the loop above, so it must come
		// after that loop.
		tut.stageTimes = tc.stage1Images;
		tut.miscItems = miscB;
		tut.concessionItems = foodB;
		tut.stageButtons = up.stageButtons;
		// Nine tab images: the construct window's three, the manage window's four and the talent
		// window's two.
		tut.allTabs = cMenu.btnImages.Concat(mMenu.btnImages).Concat(tMenu.btnImages).ToArray();
		tut.hireButton = hire;
		tut.advertImage = Img(mi[0]);
		tut.staffImage = Img(mi[1]);
		tut.ticketsImage = Img(mi[3]);
		// The schedule buttons for the first act and for the comedian.
		tut.talentHallaBoys = spawnB[0];
		tut.jakeScribb = spawnB[11];
	}

	/// <summary>
	/// Disables only the text graphic; the object and its children stay active, and look still
	/// lists the children.
	/// </summary>
	static Text Off(Text t)
	{
		t.enabled = false;
		return t;
	}

	static Button Vend(Transform p, int t) => Btn(p, "SetVendor" + t, props[t] + " $" + costs[t], () => fm.SetVendor(t));

	// Lock icons on the buttons; a locked item's button is off.
	static GameObject[] Icons(Button[] b, string n, bool[] locked) => Arr(b.Length, i =>
	{
		// A locked entry gets a button that is not interactable and an active icon, named like
		// lockedIcons_Misc20; an unlocked entry gets the reverse.
		b[i].interactable = !locked[i];
		return G(n + i, b[i].transform, on: locked[i]);
	});

	// A time slot: stage s, the hour 12 + t; it takes drops once its stage is bought.
	static Image Slot(Transform p, int s, int t)
	{
		// Named stage{s}Images{t}, which is how drop addresses slots.
		GameObject g = G("stage" + s + "Images" + t, p);
		Image i = g.A<Image>();
		// Not a raycast target at first, so drop reports that the slot takes no drop and sends no
		// pointer events.
		i.raycastTarget = false;
		// The slot records its stage, 1 to 5, and its time index, 0 to 11.
		CurrentEventTime e = g.A<CurrentEventTime>();
		e.currentStageNumber = s;
		e.currentTimeNumber = t;
		// The trigger passes enter and exit, with this slot's object, to the coordinator.
		g.A<SlotTrigger>().timeCoord = tc;
		return i;
	}
}
