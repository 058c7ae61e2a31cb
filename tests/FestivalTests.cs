/*
 * Festival tests that build a ground through Run commands, start the day and advance simulated
 * seconds with "wait", then read scene objects, static manager fields and the UI text returned by
 * "look". Ground chains Town, Stage and Book, so a BigTop stands at 340 -200 with the act in the
 * given slots. Place and Props add the props, and Props also starts the festival, so the waits
 * that follow count from the start. The rule tests at the end call manager methods and set their
 * static multipliers directly instead of playing.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using PopulationEngine;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using O = UnityEngine.Object;

// Jobs 10-14 and 16-21 and their rules. 10:00 comes 16.7 s after the start, then 8.33 s an hour.
public class FestivalTests : GameTest
{
	/// <summary>
	/// This is the same BigTop purchase as in the building tests: the stage appears at 340 -160 and
	/// is dragged to 340 -200.
	/// </summary>
	void Stage() => Run("press OpenConstructWindow", "press UpdateTabSelected2", "press BuyAStage0", "mouse 340 -160 down",
		"mouse 340 -200 down", "mouse 340 -200 up", "press DoneSettingStage", "press EnableDisableBottomTrue");

	// Hires Halla Boys and books them into the slots.
	void Book(params int[] slots)
	{
		// Each slot gets its own SpawnNewTile0 press and a drop on stage1Images plus the slot
		// number, so Book(0, 1) fills slots 0 and 1.
		Run("press buttons0", "press SelectATalent0", "press HireATalent", "press buttons4", "press buttons9", "press ManageWindow/UpdateTabSelected2");
		foreach (int t in slots)
			Run("press SpawnNewTile0", "drop stage1Images" + t);
		Run("press buttons10");
	}

	// A BigTop at 340 -200 with the act booked.
	void Ground(params int[] slots)
	{
		Town(3);
		Stage();
		Book(slots);
	}

	// Buys prop n on construct tab and drags it to (x, z).
	void Place(int tab, int n, int x, int z) => Run("press OpenConstructWindow", "press UpdateTabSelected" + tab, "press SetVendor" + n,
		"mouse 300 -210 down", $"mouse {x} {z} down", $"mouse {x} {z} up", "press DoneSettingVendor");

	// Hot dogs, porta-potty, ATM, autograph tent, dumpster and a parking lot, then the start.
	void Props()
	{
		// Each prop appears at 300 -210 before Place drags it, so Place(0, 1, 300, -210) leaves
		// the hot-dog stand where it appears.
		Place(0, 1, 300, -210);
		Place(1, 0, 240, -190);
		Place(1, 17, 260, -190);
		Place(1, 11, 280, -190);
		Place(1, 16, 260, -210);
		Place(1, 18, 690, -130);
		// Props ends by starting the festival, so the waits that follow count from the start, and
		// then closes an award popup.
		Run("press StartFestival", "press awardPopupClose");
	}

	/// <summary>
	/// FindObjectOfType returns a single match, so the tests use it only for props placed once.
	/// </summary>
	static T One<T>() where T : O => O.FindObjectOfType<T>();

	static StageInformation Si => Fest.stageInfo_BigTop;

	/// <summary>
	/// Only the PersonNPC tag counts here: while a person's tag is NPCProblem, that person drops
	/// out of People.
	/// </summary>
	static GameObject[] People => GameObject.FindGameObjectsWithTag("PersonNPC");

	/// <summary>
	/// GameObject.Find gives null when no active object has the name, so a missing name throws
	/// here.
	/// </summary>
	static Vector3 Pos(string n) => GameObject.Find(n).transform.position;

	[Fact]
	public void DayRunsFromStartToMidnight()
	{
		Town(3);
		Assert.Contains("noStagePopup", Run("press StartFestival", "look"));
		Stage();
		Assert.Contains("noStagePopup", Run("press noStagePopupClose", "press StartFestival", "look"));
		Book(0);
		string s = Run("press noStagePopupClose", "press StartFestival", "look");
		Assert.Contains("Wait for it...", s);
		Assert.Contains("timeText: 08:00", s);
		Assert.Empty(People);
		// 17 s is just past the 16.7 s at which 10:00 strikes, when the first wave has spawned.
		s = Run("wait 17", "look");
		Assert.Contains("curFestDayStarted_Text: Festival Day: 1", s);
		Assert.Contains("timeText: 10:00", s);
		int first = People.Length;
		Assert.InRange(first, 10, 14);
		// At 52 s the clock is near 14:14; 82 s more makes 134 s, past the roughly 133 s midnight
		// (16 hours at 8.33 s) that ends the day.
		s = Run("wait 35", "press bottomButtons9", "look");
		Assert.True(People.Length > first);
		Assert.Contains("mRatingText: Rating: 2", s);
		Assert.Contains("attendeesText: Attendees: " + FestivalManager.totalAttendeePopulation, s);
		// The first check after a wave sees 100+, past the 25 band.
		Assert.False(AwardManager.gaveAttendees_25);
		Assert.True(AwardManager.gaveAttendees_50 && AwardManager.gaveAttendees_250);
		s = Run("wait 82", "look");
		Assert.Contains("curFestDayText: Festival Day: 2", s);
		Assert.Contains("awardText: First festival finished!", s);
		Assert.Contains("StartFestival", s);
		Assert.False(FestivalManager.StartedFestival);
		Assert.Empty(People);
		Assert.Equal(0, Fest.totalSpawned);
		// The end of the day saves festival.xml in the data folder, with the day already advanced
		// to 2.
		Assert.Contains("<festivalDay>2</festivalDay>", File.ReadAllText(Path.Combine(dataPath, "festival.xml")));
	}

	// Attendees standing at the stage's crowd area.
	static int Crowd(StageInformation s) => People.Count(p => Vector3.Distance(p.transform.position, s.AreasToGoTo.position) < 3);

	[Fact]
	public void BookedHourPlaysAndGathersTheCrowd()
	{
		Ground(0, 1);
		// A Carousel at 250 -150 with the comedian booked at 14:00.
		Run("press OpenConstructWindow", "press UpdateTabSelected2", "press BuyAStage1", "mouse 340 -160 down", "mouse 250 -150 down", "mouse 250 -150 up",
			"press DoneSettingStage", "press buttons0", "press TalentWindow/UpdateTabSelected1", "press SelectATalent11", "press HireATalent", "press buttons4",
			"press buttons9", "press ManageWindow/UpdateTabSelected2", "press SpawnNewTile11", "drop stage2Images2", "press buttons10");
		StageInformation carousel = Fest.stageDestinations[1].GetComponentInChildren<StageInformation>();
		Props();
		// At 8.33 s an hour from 08:00, 33 s is about 11:58 and 49 s about 13:53, inside a booked
		// BigTop hour; 51 s is past 14:00, and 58 s is near 14:58, the Carousel's hour.
		Run("wait 33");
		Assert.False(Si.bandObject.activeSelf);
		Assert.False(Si.lightObjects[0].GetComponent<Light>().enabled);
		Run("wait 16");
		Assert.True(Si.bandObject.activeSelf);
		Assert.True(Si.audSrc.isPlaying);
		Assert.All(Si.lightObjects, l => Assert.True(l.GetComponent<Light>().enabled && l.GetComponent<LeadLight>().following));
		// The idle Carousel's 13:00 left the BigTop's crowd at its show.
		Assert.False(carousel.bandObject.activeSelf);
		Assert.True(Crowd(Si) > 10);
		Run("wait 2");
		Assert.False(Si.bandObject.activeSelf || Si.audSrc.isPlaying);
		Assert.False(Si.lightObjects[1].GetComponent<Light>().enabled);
		Assert.DoesNotContain(Si.curNPCmotors, m => m.atEvent);
		Run("wait 7");
		Assert.True(carousel.bandObject.activeSelf);
		Assert.True(Crowd(carousel) > 10);
	}

	[Fact]
	public void PlayingWearsTheStageTillTheMarkerSendsRepair()
	{
		Ground(Enumerable.Range(0, 12).ToArray());
		Run("press StartFestival", "wait 40");
		// 40 s is near 12:48, so wear has begun; 125 s is 23:00, by which time health has reached
		// 0 and the act has stopped.
		Assert.InRange(Si.mStageHealth, 0.8f, 0.99f);
		Assert.True(Si.bandObject.activeSelf);
		string s = Run("wait 85", "look");
		Assert.Contains("alertText: BigTop needs repair!", s);
		Assert.True(Si.stageRepairMarker.activeSelf);
		Assert.False(Si.bandObject.activeSelf);
		Assert.Equal(0, Si.mStageHealth);
		// Clicking the broken stage sends repair without an alert popup: the marker hides, health
		// returns to 1 and the first maintenance worker sets off.
		Assert.DoesNotContain("alertPopup", Run("click 340 -200", "look"));
		Assert.False(Si.stageRepairMarker.activeSelf);
		Assert.Equal(1, Si.mStageHealth);
		Assert.True(NPCManager.currentMaintNPC[0].doingMaintainence);
		Run("wait 9");
		Assert.Equal(Si.repairMainManPosition.position, Pos("Maintenance"));
	}

	[Fact]
	public void FireworksShowForTheirTime()
	{
		Ground();
		Run("click 340 -200", "press SetFireworks");
		Assert.All(Si.mFireworks, f => Assert.True(f.activeSelf && f.GetComponent<ParticleSystem>().isPlaying));
		// The two waits bracket the show's length: the fireworks are still on at 8 s and all off
		// by 8.5 s.
		Run("wait 8");
		Assert.True(Si.mFireworks[0].activeSelf);
		Run("wait 0.5");
		Assert.DoesNotContain(Si.mFireworks, f => f.activeSelf);
	}

	// Clicks at (x, z) and returns the UI a moment later.
	string Click(string at) => Run("click " + at, "wait 1", "look");

	[Fact]
	public void ClicksOpenPanelsWithLiveFigures()
	{
		Ground(0);
		Props();
		int cash = PlayerManager.mCurrentCash;
		// Together, the two clicks at 380 -130 add 100 cash and leave a spawned coin object.
		Run("click 380 -130", "click 380 -130");
		Assert.Equal(cash + 100, PlayerManager.mCurrentCash);
		Assert.NotNull(GameObject.Find("animatedCoinObject(Clone)"));
		Run("wait 40");
		string s = Click("340 -200");
		Assert.Contains("mStageInfo", s);
		Assert.Equal(Si.mStageHealth, Find<UnityEngine.UI.Slider>("healthSlider").value, 0.001f);
		Assert.DoesNotContain("mStageInfo", Run("press SetStageUnSelected", "look"));
		// Someone north of z -180 stands clear of the prop rows at -190 and -210, so the click
		// lands on the person.
		GameObject p = People.First(g => g.transform.position.z > -180);
		Vector3 v = p.transform.position;
		s = Run($"click {v.x} {v.z}", "look");
		Assert.Contains("happinessText: Happiness: " + Mathf.RoundToInt(p.GetComponent<CharacterEmotion>().happiness * 100) + "%", s);
		Assert.DoesNotContain("personInfoScript", Run("press ClosePanel", "look"));
		Assert.Contains("amtUsedText: # Used: " + One<PortableToilet>().AmtUsed, Click("240 -190"));
		Assert.DoesNotContain("tilePortoObject", Run("press ClosePortoProp", "look"));
		Assert.Contains("amtUsedText: # Used: " + One<ATM_machine>().amtUsed, Click("260 -190"));
		Assert.DoesNotContain("tileATMObject", Run("press CloseATMProp", "look"));
		s = Click("300 -210");
		Assert.Contains("titleNameUI: HarrysHotDog", s);
		Assert.Contains("moneyMadeVendUI: Money Made: $" + One<VendorProperties>().MoneyMade, s);
		Assert.Contains("inventoryVendUI: Inventory: " + FoodManager.foodMan.currentFoodsBought[0], s);
		// The stage popup, opened and closed over the vendor's, frees the click for the tent.
		Run("press OpenStageInfo", "press SetStageUnSelected");
		Assert.Contains("moneyMadeUI: Money Made: $" + One<AutographTent>().MoneyMade, Click("280 -190"));
		Assert.DoesNotContain("vendPopup", Run("press CloseVendPopup", "look"));
		Assert.Contains("dumpsterFilledText: Filled: " + Mathf.Round(One<DumpsterFill>().curAmt * 100) + "%", Click("260 -210"));
		Assert.DoesNotContain("dumpsterPopup", Run("press CloseDumpsterPopup", "look"));
		// 25% matches one parked car in the lot, as the car test checks.
		Assert.Contains("parkingSpacesTakenText: Filled: 25%", Click("690 -130"));
		Assert.DoesNotContain("parkingPopup", Run("press CloseParkingPopup", "look"));
	}

	[Fact]
	public void CrowdUsesThePropsTillTheVendorSellsOut()
	{
		Ground(0);
		Place(1, 4, 220, -190);
		Props();
		int cash = PlayerManager.mCurrentCash;
		Run("wait 90");
		VendorProperties v = One<VendorProperties>();
		AutographTent t = One<AutographTent>();
		// With the default stock the stand earns 400 before selling out, and cash must rise by
		// exactly the stand's and the tent's takings plus the tickets.
		Assert.Equal(400, v.MoneyMade);
		Assert.Equal(0, FoodManager.foodMan.currentFoodsBought[0]);
		Assert.False(v.canGotoVendor);
		Assert.True(AwardManager.gaveFirstInventoryZero);
		Assert.True(t.MoneyMade > 0);
		// Each attendee also paid a $150 ticket at the gate.
		Assert.Equal(cash + 400 + t.MoneyMade + 150 * O.FindObjectsOfType<NPCWaypoint>().Length, PlayerManager.mCurrentCash);
		Assert.True(One<PortableToilet>().AmtUsed > 0 && One<ATM_machine>().amtUsed > 0 && One<DumpsterFill>().curAmt > 0);
		// The tree adds 0.05 to each newcomer's 0.5-0.8.
		float[] h = O.FindObjectsOfType<CharacterEmotion>().Select(e => e.happiness).ToArray();
		Assert.All(h, x => Assert.InRange(x, 0.55f, 0.85f));
		// The satisfaction figure is the plain mean of every attendee's happiness.
		Assert.Equal(h.Average(), EmotionManager.curSatisfactionAmt, 4);
	}

	[Fact]
	public void PersonInTroubleIsFreedByThePolice()
	{
		Ground(11);
		Props();
		// A draw in which neither person stands under a prop, which would take the click.
		Run("seed 6", "wait 42");
		// The first troubled person appears by 42 s and a second by 72 s; Single throws unless
		// exactly one other exists.
		GameObject p = GameObject.FindGameObjectWithTag("NPCProblem");
		Run("wait 30");
		GameObject q = GameObject.FindGameObjectsWithTag("NPCProblem").Single(o => o != p);
		NavMeshAgent a = p.GetComponent<NavMeshAgent>(), b = q.GetComponent<NavMeshAgent>();
		Assert.True(a.isStopped);
		// The one officer goes to the first; the second click finds none free.
		Run($"click {p.transform.position.x} {p.transform.position.z}", $"click {q.transform.position.x} {q.transform.position.z}");
		Assert.Equal("PersonNPC", p.tag);
		Assert.Equal("NPCProblem", q.tag);
		NPCWander cop = NPCManager.currentPoliceNPC[0];
		Assert.True(cop.doingPolicework);
		// 20 s is long enough for the officer to free the first person and be free again, while
		// the second person still waits.
		Run("wait 20");
		Assert.False(cop.doingPolicework);
		Assert.False(a.isStopped);
		Assert.True(b.isStopped);
		Run($"click {q.transform.position.x} {q.transform.position.z}", "wait 20");
		Assert.False(b.isStopped);
	}

	// Runs up to s seconds, a tenth at a time, till the condition holds.
	bool Until(System.Func<bool> c, float s)
	{
		// The condition is checked before each tenth of a second and once more at the end, so a
		// limit of 80 allows up to 800 steps and the result reflects the final state.
		for (; s > 0 && !c(); s -= 0.1f)
			Run("wait 0.1");
		return c();
	}

	[Fact]
	public void TruckEmptiesTheFullDumpsterAndReturns()
	{
		Ground(0, 1, 2);
		Props();
		DumpsterFill d = One<DumpsterFill>();
		Transform truck = GameObject.Find("GarbageTruck").transform;
		Vector3 start = truck.position;
		// Once the dumpster is full the truck moves below x 540, and a second later it runs along
		// the road line at z -104.
		Assert.True(Until(() => truck.position.x < 540, 80));
		Assert.Equal(1, d.curAmt);
		Run("wait 1");
		Assert.Equal(-104, truck.position.z, 1f);
		Assert.True(Until(() => d.curAmt < 1, 10));
		Assert.True(Until(() => Vector3.Distance(truck.position, start) < 6, 15));
		// Filled again on the way out: the truck must come again.
		Assert.Equal(1, d.curAmt);
		Assert.True(Until(() => d.curAmt < 1, 30));
	}

	[Fact]
	public void CarLoopsTheRoadThenParksInTheLot()
	{
		Ground(0);
		Place(1, 18, 690, -130);
		Transform car = GameObject.Find("Car").transform;
		float x = car.position.x;
		bool wrapped = false;
		// Seven one-second samples are taken along z -104; a drop in x between two samples means
		// the car wrapped back to the start of its loop.
		for (int i = 0; i < 7; i++)
		{
			Run("wait 1");
			Assert.Equal(-104, car.position.z, 1);
			wrapped |= car.position.x < x;
			x = car.position.x;
		}
		Assert.True(wrapped);
		// Only after the festival starts does the car leave its loop for the lot.
		Run("press StartFestival", "wait 24");
		ParkingLot lot = One<ParkingLot>();
		Assert.Equal(0.25f, lot.curPercentFilled);
		Assert.True(Vector3.Distance(car.position, lot.spots[3].position) < 2);
		Assert.False(car.GetComponent<SimpleTraffic>().enabled);
	}

	[Fact]
	public void RainComesAndGoesWithTheMud()
	{
		Town(21);
		WeatherManager w = One<WeatherManager>();
		GameObject rain = w.rainObj.gameObject;
		Assert.False(rain.activeSelf);
		// Counted from the start of play: rain by 70 s, mud on every overlay by 84 s, rain gone by
		// 142 s and the mud gone by 153 s.
		Run("wait 70");
		Assert.True(rain.activeSelf);
		Run("wait 14");
		Assert.All(w.mudOverlayObjects, m => Assert.True(m.activeSelf));
		Run("wait 58");
		Assert.False(rain.activeSelf);
		Run("wait 11");
		Assert.DoesNotContain(w.mudOverlayObjects, m => m.activeSelf);
	}

	[Fact]
	public void StaffWanderBetweenRandomDestinations()
	{
		Town(3);
		Place(1, 5, 240, -190);
		Transform aid = GameObject.Find("Prop_FirstAidTent(Clone)").GetComponent<PlacingObject>().destinationPlace;
		Assert.Contains(aid, Fest.randomDestinations);
		Vector3 m = Pos("Maintenance"), p = Pos("Police");
		Run("wait 10");
		Assert.NotEqual(m, Pos("Maintenance"));
		Assert.NotEqual(p, Pos("Police"));
		foreach (NPCWander w in O.FindObjectsOfType<NPCWander>())
			Assert.Contains(Fest.randomDestinations, d => Vector3.Distance(d.position, w.GetComponent<NavMeshAgent>().destination) <= 25);
		// Each waits once where it arrives: its destination changes only there.
		NavMeshAgent a = GameObject.Find("Maintenance").GetComponent<NavMeshAgent>();
		// 300 tenths make 30 s; the destination may change between two steps only when the worker
		// is already within 3 units of the old one.
		for (int i = 0; i < 300; i++)
		{
			Vector3 d = a.destination;
			Run("wait 0.1");
			Assert.True(a.destination == d || Vector3.Distance(a.transform.position, d) < 3);
		}
		// With all three flags false, the random list falls back to exactly the default
		// destinations.
		FestivalManager.CheckDestinations(false, false, false);
		Assert.Equal(Fest.defaultDestinations, Fest.randomDestinations);
	}

	// Rules

	[Fact]
	public void AttendanceAndStarBands()
	{
		Town(3);
		// A zero ticket multiplier and a band multiplier of 1 leave advertisement as the only
		// input.
		FestivalManager.Global_FestivalTicketMultiplier = 0;
		TimelineCoordinator.Global_BandMultiplier = 1;
		// Attendance is 25 per advertisement point; stars from 1.56 x attendance at 250, 500, 1000, 2500.
		foreach ((int att, int stars) in new[] { (159, 1), (160, 2), (320, 2), (321, 3), (640, 3), (641, 4), (1602, 4), (1603, 5) })
		{
			// A multiplier of att / 25 gives attendance att, for example 6.36 for 159; each pair
			// sits one either side of a star boundary.
			MarketingManager.Global_AdvertisementMultiplier = att / 25f;
			FestivalManager.BeginFestival();
			Assert.Equal(att, Fest.dailyAttendance);
			Assert.Equal("Rating: " + stars, Fest.mRatingText.text);
		}
	}

	[Fact]
	public void AttendeeAwardsByBand()
	{
		Town(3);
		// The check is private, so it is called by reflection on the live FestivalManager.
		MethodInfo check = typeof(FestivalManager).GetMethod("CheckAmountOfFestivalGoers", BindingFlags.NonPublic | BindingFlags.Instance);
		UnityEngine.UI.Text text = AwardManager.awardMan.awardText;
		// Each population checked twice from no awards: its band's award the first time only.
		foreach ((int n, int band) in new[] { (24, 0), (25, 25), (49, 25), (50, 50), (249, 50), (250, 250), (499, 250), (500, 500), (999, 500), (1000, 1000), (9999, 1000) })
		{
			// Every public bool field is cleared with a null target, so these flags must be
			// static.
			foreach (FieldInfo f in typeof(AwardManager).GetFields())
				if (f.FieldType == typeof(bool))
					f.SetValue(null, false);
			// Each population expects its band's text and then "": 49 gives "25 attendees!" and
			// then nothing, and below 25 both are empty.
			FestivalManager.totalAttendeePopulation = n;
			foreach (string award in new[] { band + " attendees!", "" })
			{
				text.text = "";
				check.Invoke(Fest, null);
				Assert.Equal(band > 0 ? award : "", text.text);
			}
		}
		// The jump to 9999 skipped the lower bands.
		Assert.False(AwardManager.gaveAttendees_25 || AwardManager.gaveAttendees_50 || AwardManager.gaveAttendees_250 || AwardManager.gaveAttendees_500);
	}

	[Fact]
	public void SoldOutVendorWaitsForStockAndEachSalePaysItsPrice()
	{
		Ground(11);
		// A stock of 3, set before the stand is placed, sells out early; 40 s in, the stand has
		// made 24, and cash rises by that plus the tickets.
		FoodManager.foodMan.startingStock = 3;
		Place(0, 1, 300, -210);
		Run("press StartFestival");
		int cash = PlayerManager.mCurrentCash;
		VendorProperties v = One<VendorProperties>();
		Run("wait 40");
		Assert.Equal(24, v.MoneyMade);
		Assert.Equal(cash + 24 + 150 * O.FindObjectsOfType<NPCWaypoint>().Length, PlayerManager.mCurrentCash);
		Assert.Equal(24, FoodManager.foodMan.currentRevSold[0]);
		Assert.False(v.canGotoVendor);
		// While sold out, the stand's takings stay at 24; AddedVendorBought(0) restocks food 0 and
		// reopens the stand.
		Run("wait 10");
		Assert.Equal(24, v.MoneyMade);
		FoodManager.AddedVendorBought(0);
		Assert.True(v.canGotoVendor);
		Run("wait 10");
		Assert.True(v.MoneyMade > 24);
	}

	[Fact]
	public void BrokenStageSkipsItsHoursTillRepaired()
	{
		Ground(0, 1, 2);
		// 34 s is about 12:05; with health set near zero, the stage plays nothing at 42 s, in hour
		// 13.
		Run("press StartFestival", "wait 34");
		Si.mStageHealth = 0.001f;
		Run("wait 8");
		Assert.Equal(13, DayNightCycle.currentHourActual);
		Assert.False(Si.bandObject.activeSelf);
		int cash = PlayerManager.mCurrentCash;
		// Opened from the bottom bar, the popup shows and repairs the active stage.
		Assert.Contains("healthSlider = 1", Run("press OpenStageInfo", "press SetRepairStage", "wait 0.1", "look"));
		Run("press SetStageUnSelected");
		// The repair costs 1500, and the stage plays again by 50 s, about 14:00.
		Assert.Equal(cash - 1500, PlayerManager.mCurrentCash);
		Assert.False(Si.bandObject.activeSelf);
		Run("wait 8");
		Assert.True(Si.bandObject.activeSelf);
	}
}
