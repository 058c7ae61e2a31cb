/*
 * Builds the Town scene in code: a Manager object holding the game's managers, the camera, three
 * tile grids, the road with a car and a garbage truck, wandering staff, spawn points, weather, and
 * the prefabs that placing and saving use. It then calls UI to build the canvas. The static fields
 * fm, pm, tc, up, tut and mg are set here and read by UI, so UI must be called last. Each
 * placeable prefab gets an objectNumber equal to its index in the save's placeablePrefabs: props
 * at 0 to 32, stages at 33 to 37.
 */
using System;
using BE;
using PopulationEngine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

// The Town scene: managers, camera, tiles, road and traffic, staff, crowd, weather and prefabs.
public static partial class Scenes
{
	static FestivalManager fm;
	static PlayerManager pm;
	static TimelineCoordinator tc;
	static UpgradesManager up;
	static GameTutorial tut;
	static GameObject mg;

	// The 33 props of FestivalManager.SetVendSpawn, by index; the food vendors' vendor numbers.
	static readonly string[] props = { "Prop_Porta", "Prop_HarrysHotDog", "Prop_CheesisBurger", "Prop_SuperSubs", "Prop_Tree", "Prop_FirstAidTent", "Prop_Billboard", "Prop_RotBillboard", "Prop_Plus", "Prop_Deluxe", "Prop_Ferris", "Prop_AutographTent", "Prop_Trash", "Prop_FoodTruck", "Prop_TarotTent", "Prop_LostFound", "Prop_Dumpster", "Prop_ATM", "parkingLot_Small", "Prop_Trailer1", "Prop_CTents1", "campArea0", "Prop_PavilionTent", "Prop_InfoTent", "Prop_Coaster", "Prop_CrazyCookies", "Prop_DrinkStand", "Prop_Liquor", "Prop_GeekyGreek", "Prop_LegsAndThighs", "Prop_OrangeCarrot", "Prop_YogyYogurt", "Prop_DinkyDonuts" };
	/// <summary>
	/// Costs run parallel to props by index; costs[24], the coaster, is 20000.
	/// </summary>
	static readonly int[] costs = { 500, 1000, 1200, 1200, 200, 800, 300, 500, 700, 900, 100000, 1500, 100, 2000, 600, 400, 800, 1000, 2000, 1000, 800, 3000, 1500, 500, 20000, 1000, 800, 1500, 1200, 1200, 1000, 1000, 1000 };
	/// <summary>
	/// A food prop's position in this array is its vendor number: Prop_CrazyCookies, prop 25, is
	/// vendor 4. The concession tab's buttons follow the same order.
	/// </summary>
	static readonly int[] foodT = { 1, 2, 3, 13, 25, 26, 27, 28, 29, 30, 31, 32 };
	/// <summary>
	/// The other 21 prop indexes, in misc tab button order; position 20 holds prop 24, the coaster.
	/// </summary>
	static readonly int[] miscT = { 0, 4, 5, 6, 7, 12, 16, 17, 18, 21, 11, 8, 9, 10, 14, 15, 19, 20, 22, 23, 24 };
	// Stage prefabs in BuyAStage order, and the stage names (TimelineCoordinator's stages 1 to 5).
	static readonly string[] stages = { "stage_BigTop", "stage_Funhouse", "stage_Large", "stage_Large_alt", "stage_Funhouse_Alt" };
	static readonly string[] stageNames = { "BigTop", "Carousel", "Pendulum", "Funhouse", "Comedy" };
	/// <summary>
	/// Twelve acts with parallel costs. Index 11 is the comedian and goes to the talent window's
	/// second tab.
	/// </summary>
	static readonly string[] acts = { "Halla Boys", "Neon Owls", "Rust Valley", "Velvet Moth", "Tin Lanterns", "Static Bloom", "Iron Sparrow", "Low Orbit", "Sunday Fever", "Glass Harbor", "Quiet Comets", "Jake Scribb" };
	static readonly int[] actCosts = { 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 12000, 14000, 16000, 2000 };

	public static void Town()
	{
		mg = G("Manager");
		mg.tag = "Manager";
		fm = mg.A<FestivalManager>();
		pm = fm.mPlayerManager = mg.A<PlayerManager>();
		fm.foodMan = mg.A<FoodManager>();
		up = mg.A<UpgradesManager>();
		tc = mg.A<TimelineCoordinator>();
		fm.tileManager = mg.A<TilesManager>();
		fm.parkingMan = mg.A<ParkingManager>();
		fm.emoManager = mg.A<EmotionManager>();
		fm.awardMan = mg.A<AwardManager>();
		mg.A<ReportsManager>();
		mg.A<RandomEvents>();
		mg.A<NPCManager>();
		mg.A<EmployeeManager>();
		mg.A<DayNightCycle>();
		mg.A<MarketingManager>();
		mg.A<UIManager>();
		SaveManager sv = mg.A<SaveManager>();
		sv.startingCash = 50000;
		fm.mAudSource = mg.A<AudioSource>();
		tut = G("Tutorial").A<GameTutorial>();
		// Layer 10 is where the clickable selectors of props sit.
		fm.vendMask = 1 << 10;
		fm.currentPropCosts = costs;
		fm.musicSounds = new AudioClip[12];
		fm.stageOffSetFollow = fm.vendorOffsetFollow = new Vector3(0, 100, 0);

		// G takes x and z by position and y by name, so the camera sits at (305, 100, -209).
		GameObject cam = G("Main Camera", null, 305, -209, y: 100);
		cam.tag = "MainCamera";
		TilesManager tm = fm.tileManager;
		Objects touch = cam.A<Objects>();
		fm.mCamera = tm.mainCam = touch.mCamera = cam.A<Camera>();
		fm.cameraTransform = cam.transform;
		fm.cameraScript = tm.cameraScript = cam.A<MobileRTSCam>();
		tm.festMan = fm;
		// Tiles sit on layer 8, so tile picking and touch raycasts both use mask 256.
		tm.layMask = touch.mMask = 1 << 8;

		// Tiles on layer 8: the vendor and stage area, the parking area and the camp area.
		Material[] m = { Mat("normalOutline"), Mat("selectedOutline"), Mat("greenOutline"), Mat("redOutline") };
		// 20 by 20 tiles of size 10 cover x 210 to 400 and z -300 to -110. The two 10 by 10 grids
		// cover x 640 to 730 and x 780 to 870, both at z -210 to -120.
		Grid(m, 210, -300, 20, 20);
		Grid(m, 640, -210, 10, 10);
		Grid(m, 780, -210, 10, 10);
		GameObject ground = G("parkingGround", null, 755, -165, y: -2);
		// Layer 9 matches the placing objects' parkingMask, so parking probes hit this 250 by 110
		// box, which spans x 630 to 880 and z -220 to -110.
		ground.layer = 9;
		Box(ground, 250, 1, 110);

		// The road north of the parking area: its segments, the car's loop and the truck's route.
		Transform road = G("Road").transform;
		road.tag = "Road";
		// Makes 35 segments at z -108, from x 560 to 900 in steps of 10, each tagged Road.
		for (int x = 560; x <= 900; x += 10)
			G("Road", road, x, -108).tag = "Road";
		GameObject car = G("Car", null, 560, -104);
		SimpleTraffic st = car.A<SimpleTraffic>();
		car.A<Rigidbody>();
		st.agent = car.A<NavMeshAgent>();
		// The car's agent starts disabled; its three loop points lie at x 560, 730 and 900.
		st.agent.enabled = false;
		st.agent.speed = 20;
		st.pts = Arr(3, i => G("pts" + i, road, 560 + 170 * i, -104).transform);
		st.parkManager = fm.parkingMan;
		GameObject truck = G("GarbageTruck", null, 570, -95);
		GarbageTruck gt = truck.A<GarbageTruck>();
		gt.agent = truck.A<NavMeshAgent>();
		gt.agent.speed = 40;
		// Entry points run west from x 540 to 390 in steps of 25; exit points run back east from
		// 390 to 565.
		gt.entryPositions = Arr(7, i => G("entryPositions" + i, road, 540 - 25 * i, -104).transform);
		gt.exitPositions = Arr(8, i => G("exitPositions" + i, road, 390 + 25 * i, -104).transform);
		gt.startTransform = G("startTransform", road, 570, -95).transform;

		// Staff: a maintenance worker and a police officer wander between the destinations.
		fm.defaultDestinations = Arr(4, i => G("defaultDestinations" + i, null, 250 + 100 * (i % 2), -150 - 110 * (i / 2)).transform);
		// The four default points, (250, -150), (350, -150), (250, -260) and (350, -260), also
		// join the random destinations.
		fm.randomDestinations.AddRange(fm.defaultDestinations);
		for (int i = 0; i < 2; i++)
		{
			GameObject s = G(i == 0 ? "Maintenance" : "Police", null, 280 + 20 * i, -140);
			s.A<NPCWander>().isPolice = i == 1;
			s.A<NavMeshAgent>().speed = 10;
		}

		fm.gateEntrancePoints = Arr(2, i => G("gateEntrancePoints" + i, null, 300 + 20 * i, -115).transform);
		PopulationGenerator pg = fm.popGenerator = G("popGenerator").A<PopulationGenerator>();
		// The crowd spawns at the festival manager's gate points; both hold the same array object.
		pg.spawnPoints = fm.gateEntrancePoints;

		WeatherManager wm = mg.A<WeatherManager>();
		wm.rainObj = G("rainObj", null, 305, -209, y: 50).A<ParticleSystem>();
		// Four mud overlays start inactive at x 240, 280, 320 and 360.
		wm.mudOverlayObjects = Arr(4, i => G("mudOverlayObjects" + i, null, 240 + 40 * i, -250, false));

		GameObject coin = G("Coin", null, 380, -130, y: 1);
		coin.tag = "MoneyWhoop";
		Box(coin, 4, 2, 4);

		fm.vendSpawn = G("vendSpawn", null, 300, -210).transform;
		fm.campSpawn = G("campSpawn", null, 830, -170).transform;
		fm.parkingLotSpawnPoint = G("parkingLotSpawnPoint", null, 690, -130).transform;
		fm.smallStagePos = G("smallStagePos", null, 260, -160).transform;
		fm.largeStagePos = G("largeStagePos", null, 340, -160).transform;

		// Prefabs, under an inactive holder.
		Transform pf = G("Prefabs", on: false).transform;
		// Children of an inactive holder are inactive in the hierarchy, so these prefabs do not
		// run and are missed by searches that skip inactive objects.
		GameObject person = G("peoplePrefabs0", pf);
		person.tag = "PersonNPC";
		// A 2-unit box with its centre raised by 1, so its base sits at the object's origin.
		Box(person, 2, 2, 2, 1);
		NavMeshAgent ag = person.A<NavMeshAgent>();
		ag.speed = 8;
		ag.stoppingDistance = 1;
		person.A<NPCMotor>();
		person.A<NPCWaypoint>();
		person.A<CharacterEmotion>();
		person.A<NPCIssue>();
		pg.peoplePrefabs = new[] { person };
		fm.animatedCoinObject = G("animatedCoinObject", pf);
		GameObject tile = tc.spawnTile = G("spawnTile", pf);
		tile.A<Image>();
		tile.A<ItemDragHandler>();
		Txt(tile.transform, "text");

		// Holds 38 entries: the 33 props, then the 5 stages.
		GameObject[] placeable = new GameObject[38];
		// F stores each prefab in the FestivalManager field named after the prop, and the same
		// object goes into the save list.
		for (int i = 0; i < 33; i++)
			F(fm, props[i], placeable[i] = Prop(pf, i));
		for (int k = 0; k < 5; k++)
			F(fm, stages[k], placeable[33 + k] = Stage(pf, k));
		sv.placeablePrefabs = placeable;

		UI();
	}

	static void Grid(Material[] m, int x0, int z0, int nx, int nz)
	{
		// Each grid gets its own Tiles holder.
		Transform h = G("Tiles").transform;
		for (int i = 0; i < nx * nz; i++)
		{
			// Tiles go row by row: with nx 20, tile 23 is column 3 of row 1, at (x0 + 30, z0 +
			// 10).
			GameObject g = G("Tile", h, x0 + 10 * (i % nx), z0 + 10 * (i / nx));
			g.layer = 8;
			Box(g, 10, 1, 10);
			TileProperty tp = g.A<TileProperty>();
			tp.rendererProp = g.A<MeshRenderer>();
			tp.normalOutline = m[0];
			tp.selectedOutline = m[1];
			tp.greenOutline = m[2];
			tp.redOutline = m[3];
		}
	}

	/// <summary>
	/// Four probe points 5 above the centre, with x and z at (-h, -h), (h, -h), (-h, h) and (h, h).
	/// </summary>
	static Vector3[] Corners(float h) => Arr(4, i => new Vector3(i % 2 == 0 ? -h : h, 5, i < 2 ? -h : h));

	// A placeable object: a 1 x 1 prop probes its tile at corners h from its centre; a wider object
	// probes each of its 3 x 3 tiles, the centre one (middleProp) carrying it in the save.
	// A destination in front unless dest is false.
	static PlacingObject Place(Transform pf, string n, int num, float h, bool dest)
	{
		GameObject g = G(n, pf);
		PlacingObject p = g.A<PlacingObject>();
		p.objectNumber = num;
		p.mMask = 1 << 8;
		p.parkingMask = 1 << 9;
		// Half-width 14 gives nine probes 10 apart, one for each tile of a 3 by 3 block, with
		// index 4 at the centre. Half-width 4 gives four corners inside a single 10-unit tile.
		Vector3[] probes = h > 5 ? Arr(9, i => new Vector3(10 * (i % 3 - 1), 5, 10 * (i / 3 - 1))) : Corners(h);
		F(p, "vertexPositions", probes);
		// rayCastOn and tileProps hold one entry per probe, so their lengths follow
		// vertexPositions.
		F(p, "rayCastOn", new bool[probes.Length]);
		F(p, "tileProps", new TileProperty[probes.Length]);
		p.middleProp = probes.Length == 9 ? 4 : 0;
		// The destination lies 2 past the front edge: local z -6 for a 1 x 1 prop and -16 for a 3
		// x 3 object.
		if (dest)
			p.destinationPlace = G("destinationPlace", g.transform, 0, -h - 2).transform;
		return p;
	}

	static GameObject Prop(Transform pf, int i)
	{
		// Index 18 is the parking lot and 21 the camp area. Both get the 3 by 3 footprint and no
		// destination.
		bool lot = i == 18, camp = i == 21;
		PlacingObject p = Place(pf, props[i], i, lot || camp ? 14 : 4, !lot && !camp);
		GameObject g = p.gameObject;
		int v = Array.IndexOf(foodT, i);
		// Food props take the Concessions tag and five others take their own tag; the rest get no
		// selector.
		string tag = v >= 0 ? "Concessions" : i == 0 ? "PortoPotty" : i == 11 ? "Autograph" : i == 16 ? "Dumpster" : i == 17 ? "ATM" : lot ? "ParkingLot" : null;
		if (tag != null)
		{
			// The selector that a click on the prop hits, on the vend layer, on once placed.
			GameObject s = G("boxColSelector", g.transform);
			s.layer = 10;
			s.tag = tag;
			// The selector is 8 by 8, or 28 by 28 for the lot so that it nearly spans its 30-unit
			// block. Its centre is raised by 3, so the 6-unit height starts at the base.
			p.boxColSelector = Box(s, lot ? 28 : 8, 6, lot ? 28 : 8, 3);
			p.boxColSelector.enabled = false;
			if (v >= 0)
			{
				VendorProperties vp = s.A<VendorProperties>();
				vp.vendorNumber = p.vendorNumber = v;
				// Drops the five-letter Prop_ prefix: Prop_HarrysHotDog becomes HarrysHotDog.
				vp.title = props[i].Substring(5);
				p.vendPropsToAdd = new[] { vp };
				p.isVendor = true;
			}
			else if (i == 0)
				s.A<PortableToilet>();
			else if (i == 11)
				s.A<AutographTent>();
			else if (i == 16)
				s.A<DumpsterFill>();
			else if (i == 17)
				s.A<ATM_machine>();
		}
		// Marks the tree, the Ferris wheel, the pavilion tent and the coaster.
		p.happinessIncreaser = i == 4 || i == 10 || i == 22 || i == 24;
		// The first-aid and info tents add their front point as a destination; both were built
		// with dest set, so destinationPlace exists.
		if (i == 5 || i == 23)
		{
			p.addDestination = true;
			p.randomAddDestination = p.destinationPlace;
		}
		if (lot || camp)
		{
			p.isParkingLot = lot;
			p.isCampGround = camp;
			// A second set of four probes at the 14-unit corners checks the parking layer.
			F(p, "vertexPositionParking", Corners(14));
			F(p, "rayCastOnParking", new bool[4]);
			p.rendererObjects = new[] { g.A<MeshRenderer>() };
			p.parkingLotMatFinished = Mat("parkingLotMatFinished");
		}
		if (lot)
		{
			// Cars come in at the north edge, by the road.
			ParkingLot pl = g.A<ParkingLot>();
			// Four spots 6 apart, at local x -9, -3, 3 and 9, each with an approach point straight
			// ahead at z 0.
			pl.spots = Arr(4, k => G("spots" + k, g.transform, -9 + 6 * k, -8).transform);
			pl.goToSpots = Arr(4, k => G("goToSpots" + k, g.transform, -9 + 6 * k, 0).transform);
			pl.entrancePoint = G("entrancePoint", g.transform, 0, 20).transform;
			pl.entrancePoint2 = G("entrancePoint2", g.transform, 0, 8).transform;
			p.parkEntranceCheck = G("parkEntranceCheck", g.transform, 0, 16).A<ParkingLotEntrance>();
		}
		return g;
	}

	// A stage: the root named with StageSetParent holds the placing, the schedule and a collider.
	static GameObject Stage(Transform pf, int k)
	{
		// Stage k gets objectNumber 33 + k, its slot in placeablePrefabs, and the 3 by 3
		// footprint.
		PlacingObject p = Place(pf, stages[k] + "_StageSetParent", 33 + k, 14, true);
		GameObject g = p.gameObject;
		Transform t = g.transform;
		p.isStage = true;
		p.stageName = stageNames[k];
		p.stageArrowDirection = G("stageArrowDirection", t);
		// The 30 by 10 collider is raised by 5 so that it rests on the base, and it starts
		// disabled.
		Box(g, 30, 10, 30, 5).enabled = false;
		StageInformation si = g.A<StageInformation>();
		si.stageName = stageNames[k];
		si.audSrc = g.A<AudioSource>();
		si.bandObject = G("bandObject", t, on: false);
		// Two lights at x -6 and 6, 12 in front and 8 up, each with a LeadLight that follows the
		// band object.
		si.lightObjects = Arr(2, i => G("lightObjects" + i, t, 12 * i - 6, 12, y: 8));
		foreach (GameObject l in si.lightObjects)
		{
			l.A<Light>();
			l.A<LeadLight>().band = si.bandObject.transform;
		}
		// The positional order is x, z, on, y: two inactive fireworks at x -8 and 8, 12 up.
		si.mFireworks = Arr(2, i => G("mFireworks" + i, t, 16 * i - 8, 0, false, 12));
		foreach (GameObject f in si.mFireworks)
			f.A<ParticleSystem>();
		si.AreasToGoTo = G("AreasToGoTo", t, 0, -24).transform;
		si.repairMainManPosition = G("repairMainManPosition", t, 0, -17).transform;
		// The repair marker starts inactive, 12 above the stage centre. It is tagged and given a
		// box, and its StageRepair points back to this stage's information.
		GameObject mark = si.stageRepairMarker = G("stageRepairMarker", t, 0, 0, false, 12);
		mark.tag = "StageRepair";
		Box(mark, 6, 2, 6);
		mark.A<StageRepair>().stageInfo = si;
		return g;
	}
}
