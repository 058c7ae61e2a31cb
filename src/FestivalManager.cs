/*
 * Runs a festival scene: placing stages and props before a day starts, opening info popups for
 * clicked objects, starting and ending festival days, and spawning attendees in waves while a day
 * runs. Start stores the scene instance in the static mThisManager, and the static entry points
 * (BeginFestival, AddDayToFestival, the destination registrars) reach the instance through it, so
 * they cannot run before Start. Placement runs from SetStage or SetVendor, which spawn a prefab
 * into mObjToRotate and hand it to the tile manager and camera, to DoneSettingStage or
 * DoneSettingVendor, which confirm it and clear mObjToRotate. A day runs from StartFestival
 * through BeginFestival, which sizes attendance and starts the spawn loop, to AddDayToFestival,
 * which resets the daily state and saves.
 */
using BE;
using PopulationEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FestivalManager : MonoBehaviour {
	[Header("Managers")]
	public PlayerManager		mPlayerManager;

	public Button               festStartButton;
	public GameObject			mStage;

	[Header("Tickets")]
	public int mTicketRegularPrice = 150;
	public int mTicketAllStarPrice = 100;
	public int mTicketBigBallasPrice = 400;
	public int mTicketRVTrailerPrice = 125;
	public int mTicketCarPrice = 80;

	public static bool isInGameTutorial;
	public static bool hasBand;

	/// <summary>
	/// Set true by BeginFestival and set false again by StartFestival and AddDayToFestival.
	/// </summary>
	public static bool waitedFestivalDay;

	/// <summary>
	/// SetStage sets this true, then SetStageButtonsOn clears it in the same call. Update offers
	/// prop popups only while it is false.
	/// </summary>
	private bool isMovingAStage;
	private bool isRotatingAStage;

	/// <summary>
	/// Set only by DoneSettingStage. StartFestival refuses to run unless this and hasBand are both
	/// true.
	/// </summary>
	public bool hasStage;

	[Header("Touching a Stage")]
	private TouchPhase touchPhase = TouchPhase.Ended;

	/// <summary>
	/// True from BeginFestival until AddDayToFestival. While it is true, OpenConstructWindow shows
	/// the refusal window and prop clicks offer no edit-move button.
	/// </summary>
	public static bool StartedFestival;

	public static FestivalManager mThisManager;

	/// <summary>
	/// The object being placed. While it is non-null, Update ignores all clicks, RotateStage turns
	/// it, and the camera follows it.
	/// </summary>
	public Transform mObjToRotate;

	[Header("Destinations")]
	public List<Transform> destinations = new List<Transform>();
	/// <summary>
	/// Rebuilt by CheckDestinations and appended to by AddRandomDestination.
	/// </summary>
	public List<Transform> randomDestinations = new List<Transform>();
	public List<Transform> stageDestinations = new List<Transform>();

	[Header("Camera")]
	public Camera				mCamera;
	public Transform			cameraTransform;
	[Header("UI")]
	public GameObject			mDoneSettingStageButton;
	public GameObject			mMoveStageButtons;
	public GameObject			mDoneSettingVendButton;

	// editable prices
	public InputField mTicketInput;
	public InputField mTicketAllStar;
	public InputField mTicketBigBallas;
	public InputField mTicketRVTrailer;
	public InputField mTicketCar;

	[Header("Vendors")]
	public GameObject			ConstructWindow;
	private Vector3				mVendPos;
	
	private bool				isMovingVendor;

	[Header("Vendors")]
	public List<VendorProperties>		currentVendorProperties;

	public GameObject cannotConstructWindow;

	public float[] festivalLocationMultipliers;

	public Transform parkingLotSpawnPoint;

	public bool isSmall;

	[Header("Attendees")]
	public PopulationGenerator popGenerator;
	/// <summary>
	/// Counts spawn waves in the current day. AddDayToFestival sets it back to zero.
	/// </summary>
	private int timesSpawned;
	
	/// <summary>
	/// People spawned so far today, compared against maxAttendees to end the wave loop.
	/// </summary>
	public int	totalSpawned;
	/// <summary>
	/// Set to the rounded daily attendance when a day begins.
	/// </summary>
	public static int totalCrowd;
	public Text mRatingText, mMoneyAdded;

	[Header("Audio")]
	public AudioSource			mAudSource;
	/// <summary>
	/// Attendance computed by BeginFestival. One fifth of it becomes maxAttendees.
	/// </summary>
	public float				dailyAttendance;
	public int					mActualCrowd;

	// Ticket Prices
	public InputField			mTicketInputText;
	/// <summary>
	/// Recomputed from ticket prices by UpdateTicketMultiplier and subtracted from 1 in the
	/// attendance formula, so higher prices lower attendance.
	/// </summary>
	public static float			Global_FestivalTicketMultiplier;
	public static float			Global_FestivalLocationMultiplier = 1f;

	// Stage Side Window
	public Toggle				mToggleStage;
	public GameObject			mStageInfo;
	public StageInformation		mStageInfoCurrent;
	public bool windowOpen;

	[Header("Other Stages")]
	public GameObject stage_Large;
	public GameObject stage_Large_alt;
	public GameObject stage_Funhouse;
	public GameObject stage_Funhouse_Alt;
	public GameObject stage_BigTop;
	private GameObject mStageActive;

	public Transform smallStagePos;
	public Transform largeStagePos;

	public string[] stageTypeValues;
	public int stageSelected;

	[Header("Props")]
	public GameObject Prop_Porta;
	public GameObject Prop_Tree;
	public GameObject Prop_VIPTent;	
	public GameObject Prop_LostFound;
	public GameObject Prop_Billboard;
	public GameObject Prop_Plus;
	public GameObject Prop_Deluxe;
	public GameObject Prop_RotBillboard;
	public GameObject Prop_Ferris;
	public GameObject Prop_Trash;
	public GameObject Prop_Dumpster;
	public GameObject Prop_FoodTruck;
	public GameObject Prop_ATM;
	public GameObject Prop_Trailer1;
	public GameObject Prop_CTents1;
	public GameObject parkingLot_Small;

	public GameObject campArea0;
	public GameObject Prop_AutographTent;
	public GameObject Prop_InfoTent;
	public GameObject Prop_Coaster;
	public GameObject Prop_FirstAidTent;
	public GameObject Prop_PavilionTent;
	public GameObject Prop_TarotTent;

	[Header("Concessions Props")]
	public GameObject Prop_HarrysHotDog;
	public GameObject Prop_CheesisBurger;
	public GameObject Prop_SuperSubs;
	public GameObject Prop_CrazyCookies;
	public GameObject Prop_DrinkStand;
	public GameObject Prop_Liquor;
	public GameObject Prop_GrillsAndCheeses;
	public GameObject Prop_GeekyGreek;
	public GameObject Prop_LegsAndThighs;
	public GameObject Prop_OrangeCarrot;
	public GameObject Prop_YogyYogurt;
	public GameObject Prop_DinkyDonuts;

	public Transform vendSpawn;
	public Transform campSpawn;
	bool settingMisc;	

	[SerializeField]
	private bool settingParkingLot;

	[Header("Stage Info Buttons")]
	public Image[] stageStartTimeBtns;
	public Image[] stagePlayTimeBtns;
    public Button[] buttonsToCancel;
	[SerializeField]
	private int debugFestivalDay;
	/// <summary>
	/// Starts at 1 and goes up by one in each AddDayToFestival.
	/// </summary>
	public static int currentFestivalDay = 1;

	public Text curFestDayText;
	public Text curFestDayStarted_Text;

	public Transform[] defaultDestinations;
	public Transform[] area1Destinations;
	public Transform[] area2Destinations;
	public Transform[] area3Destinations;

	[Header("NPC Things")]
	public PersonInfo personInfoScript;
	public Button[]	uiTurnOff;

	/// <summary>
	/// Goes up by one each time a prop of type 12 is bought.
	/// </summary>
	public static int currentTrashCanCount;

	[Header("Prop Money Values")]
	public int curProp;
	/// <summary>
	/// Indexed by the same prop type numbers as SetVendSpawn, in parallel with
	/// mPlayerManager.propsLocked.
	/// </summary>
	public int[] currentPropCosts;

	/// <summary>
	/// These flags gate the confirm step in DoneSettingStage and DoneSettingVendor.
	/// entranceByStreet is checked only when the first parking lot is placed.
	/// </summary>
	public static bool canPlaceObject = true;
	public static bool canPlaceParkingObject = true;
	public static bool entranceByStreet = true;

	// Rotate Object Scripts
	public TilesManager tileManager;

	public MobileRTSCam cameraScript;

	public ParkingManager parkingMan;

	public EmotionManager emoManager;

	// Info Scripts
	public TilePropInfo tilePropInfoScript;
	public TilePortoInfo tilePortoInfoScript;
	public GameObject tilePortoObject;
	public TileATMInfo tileATMInfoScript;
    public GameObject tileATMObject;
	public GameObject lockedNotifier;

	[Header("Layermasks")]
	public LayerMask vendMask;
	public bool objectSelected;
	public GameObject vendPopup, parkingPopup;
	public TilePropInfo_ParkingLot parkingLotInfoScript;
	public GameObject dumpsterPopup;
	public TilePropInfo_Dumpster dumpsterInfoScript;

	public GameObject RotateBtn;
	public GameObject noStagePopup;

	[Header("Stage Files")]
	public StageInformation stageInfo_BigTop;
	public StageInformation stageInfo_Carousel;
	public StageInformation stageInfo_Pendulum;
	public StageInformation stageInfo_Funhouse;
	public StageInformation stageInfo_Comedy;

	public AwardManager awardMan;

	public static bool startedWaitPeriodForFestival;

	public GameObject animatedCoinObject;

	public Transform[] gateEntrancePoints;

	[Header("Time and stuff")]

	public GameObject time_Construct, day_Construct, time_Started, day_Started;

	public Button finishBtn, finishBtnVendor;
	public Vector3 stageOffSetFollow, vendorOffsetFollow;

	/// <summary>
	/// Grows by five times each wave's size. The award thresholds read it, and AddDayToFestival
	/// does not reset it, so it keeps adding up across days.
	/// </summary>
	public static int totalAttendeePopulation;

	/// <summary>
	/// One fifth of dailyAttendance, rounded. Spawning continues only while totalSpawned is below
	/// it.
	/// </summary>
	int maxAttendees;

	public AudioClip[] musicSounds;

	public FoodManager foodMan;

	public Button advTab;

	/// <summary>
	/// Computes the ticket multiplier from the inspector default prices, so BeginFestival has a
	/// value even if no price field was ever edited.
	/// </summary>
	void Start() {
		mThisManager = this;
		UpdateTicketMultiplier();

		// Runs game time 20% faster, so every WaitForSeconds in this class takes about 1/1.2 of
		// its stated real time.
		Time.timeScale = 1.2f;
		curFestDayText.text = "Build your festival!";
	}

	public static void AddRandomDestination(Transform dest) {
		mThisManager.randomDestinations.Add(dest);
	}

    /// <summary>
    /// Rebuilds randomDestinations from scratch: the default points first, then the points of each
    /// enabled area in the order 1, 2, 3. Entries added earlier through AddRandomDestination are
    /// dropped by the Clear.
    /// </summary>
    public static void CheckDestinations(bool has1, bool has2, bool has3) {
        mThisManager.randomDestinations.Clear();

        for (int i = 0; i < mThisManager.defaultDestinations.Length; i++) {
            mThisManager.randomDestinations.Add(mThisManager.defaultDestinations[i]);
        }

        if (has1) {
            for (int i = 0; i < mThisManager.area1Destinations.Length; i++) {
                mThisManager.randomDestinations.Add(mThisManager.area1Destinations[i]);
            }
        }

        if (has2) {
            for (int i = 0; i < mThisManager.area2Destinations.Length; i++) {
                mThisManager.randomDestinations.Add(mThisManager.area2Destinations[i]);
            }
        }

        if (has3) {
            for (int i = 0; i < mThisManager.area3Destinations.Length; i++) {
                mThisManager.randomDestinations.Add(mThisManager.area3Destinations[i]);
            }
        }
    }

    /// <summary>
    /// Once a day has started, construction is refused. Otherwise the build window opens and the
    /// camera and bottom buttons are locked.
    /// </summary>
    public void OpenConstructWindow() {
		if (StartedFestival) {
			cannotConstructWindow.SetActive(true);
		}
		else {
			ConstructWindow.SetActive(true);
			EnableDisableBottom(false);
		}		
	}

	/// <summary>
	/// Passing true enables the camera and bottom buttons, and passing false disables them.
	/// </summary>
	public void EnableDisableBottom(bool enable) {
		// cameraCanMove is static, so this locks or frees the camera script for the whole scene.
		MobileRTSCam.cameraCanMove = enable;

		for(int i = 0; i < uiTurnOff.Length; i++) {
			uiTurnOff[i].interactable = enable;
		}		
	}

	public void CloseWindow() {
		windowOpen = false;
	}

	/// <summary>
	/// Spawns a new stage instance, hands it to the tile manager and camera for placement, and
	/// charges or reports mMoney to the player manager with the flag false. The chosen prefab is
	/// found by reference comparison with the stage fields, and curStageName picks which stageInfo_
	/// field points at the new instance.
	/// </summary>
	public void SetStage(GameObject mCurrentStage, int mMoney, string curStageName) {
		isMovingAStage = true;

		mStageActive = mCurrentStage;
		MobileRTSCam.cameraCanMove = true;
		festStartButton.interactable = false;
		windowOpen = false;

		cameraScript.targetOffsetFollow = stageOffSetFollow;

		// stage_Large is the only prefab spawned at smallStagePos. Every other stage uses
		// largeStagePos.
		if(mCurrentStage == stage_Large) {
			mStageActive = Instantiate(stage_Large, smallStagePos.position, smallStagePos.rotation);

			tileManager.objectToMove = mStageActive;
			tileManager.SetPropOffSet();
			tileManager.objToMoveScript = mStageActive.GetComponent<PlacingObject>();
			mStageActive.GetComponent<PlacingObject>().UpdateGroundCheck();
			mStageActive.GetComponent<PlacingObject>().tileMan = tileManager;
		}
		else if (mCurrentStage == stage_Funhouse) {
			mStageActive = Instantiate(stage_Funhouse, largeStagePos.position, largeStagePos.rotation);

			tileManager.objectToMove = mStageActive;
			tileManager.SetPropOffSet();
			tileManager.objToMoveScript = mStageActive.GetComponent<PlacingObject>();
			mStageActive.GetComponent<PlacingObject>().UpdateGroundCheck();
			mStageActive.GetComponent<PlacingObject>().tileMan = tileManager;
		}
		else if (mCurrentStage == stage_BigTop) {
			mStageActive = Instantiate(stage_BigTop, largeStagePos.position, largeStagePos.rotation);

			tileManager.objectToMove = mStageActive;
			tileManager.SetPropOffSet();
			tileManager.objToMoveScript = mStageActive.GetComponent<PlacingObject>();
			mStageActive.GetComponent<PlacingObject>().UpdateGroundCheck();
			mStageActive.GetComponent<PlacingObject>().tileMan = tileManager;
		}
		else if (mCurrentStage == stage_Funhouse_Alt) {
			mStageActive = Instantiate(stage_Funhouse_Alt, largeStagePos.position, largeStagePos.rotation);

			tileManager.objectToMove = mStageActive;
			tileManager.SetPropOffSet();
			tileManager.objToMoveScript = mStageActive.GetComponent<PlacingObject>();
			mStageActive.GetComponent<PlacingObject>().UpdateGroundCheck();
			mStageActive.GetComponent<PlacingObject>().tileMan = tileManager;
		}
		else {
			mStageActive = Instantiate(stage_Large_alt, largeStagePos.position, largeStagePos.rotation);

			tileManager.objectToMove = mStageActive;
			tileManager.SetPropOffSet();
			tileManager.objToMoveScript = mStageActive.GetComponent<PlacingObject>();
			mStageActive.GetComponent<PlacingObject>().UpdateGroundCheck();
			mStageActive.GetComponent<PlacingObject>().tileMan = tileManager;
		}

		// The match is exact and case-sensitive. A name outside the five listed changes none of
		// the stageInfo_ fields, but mStageInfoCurrent below is still set.
		if(curStageName == "BigTop") {
			stageInfo_BigTop = mStageActive.GetComponent<StageInformation>();
		}
		else if (curStageName == "Carousel") {
			stageInfo_Carousel = mStageActive.GetComponent<StageInformation>();
		}
		else if (curStageName == "Pendulum") {
			stageInfo_Pendulum = mStageActive.GetComponent<StageInformation>();
		}
		else if (curStageName == "Funhouse") {
			stageInfo_Funhouse = mStageActive.GetComponent<StageInformation>();
		}
		else if (curStageName == "Comedy") {
			stageInfo_Comedy = mStageActive.GetComponent<StageInformation>();
		}		

		mStageInfoCurrent = mStageActive.GetComponent<StageInformation>();

		StageEditWindow();

		mPlayerManager.UpdateMoney(mMoney, false);

		mObjToRotate = mStageActive.transform;
		cameraScript.targetToFollow = mObjToRotate;

		// Shows the stage done button and hides the vendor one, so confirming goes through
		// DoneSettingStage.
		SetStageButtonsOn();
	}

	public void StageEditWindow() {
		mMoveStageButtons.SetActive(true);
	}

	void SetStageButtonsOn() {
		isMovingAStage		= false;
		isRotatingAStage	= true;

		mDoneSettingStageButton.SetActive(true);
		mDoneSettingVendButton.SetActive(false);
	}
	
	/// <summary>
	/// Buys and spawns prop propType if the player has at least its cost and it is unlocked. Both
	/// arrays are indexed directly, so a type beyond their length throws. A refused purchase shows
	/// the same locked notifier whether the cash is short or the prop is locked.
	/// </summary>
	public void SetVendor(int propType) {
		if(PlayerManager.mCurrentCash >= currentPropCosts[propType] && !mPlayerManager.propsLocked[propType]) {
			mPlayerManager.UpdateMoney(currentPropCosts[propType], false);
			settingMisc = true;

			// Type 12 spawns Prop_Trash in SetVendSpawn.
			if (propType == 12) {
				currentTrashCanCount++;
			}

			ConstructWindow.SetActive(false);
			isMovingVendor = true;
			isRotatingAStage = false;
			mDoneSettingStageButton.SetActive(false);
			mDoneSettingVendButton.SetActive(true);

			// Type 18 spawns the small parking lot.
			if (propType == 18) {
				settingParkingLot = true;
			}

			// The rotate button is shown, then hidden again for parking lots, which SetVendSpawn
			// also never puts in rotation mode.
			RotateBtn.SetActive(true);
			if (settingParkingLot) {
				RotateBtn.SetActive(false);
			}

			StageEditWindow();
			SetVendSpawn(propType);
			MobileRTSCam.cameraCanMove = true;
		}
		else {
			EnableDisableBottom(true);
			lockedNotifier.SetActive(true);
			MobileRTSCam.cameraCanMove = true;
		}
	}

	void AddToVendorBoughtList(PlacingObject vend) {
		FoodManager.AddedVendorBought(vend.vendorNumber);
	}

	/// <summary>
	/// Each prop type from 0 to 32 instantiates one prefab into mObjToRotate. The concession types
	/// (1, 2, 3, 13 and 25 to 32) are also reported to FoodManager by vendor number. A type with no
	/// branch spawns nothing, so the setup below works on whatever mObjToRotate already held.
	/// </summary>
	void SetVendSpawn(int TypeOfObject) {
		cameraScript.targetOffsetFollow = vendorOffsetFollow;

		if (TypeOfObject == 0) {
			GameObject porta = Instantiate(Prop_Porta, vendSpawn.position, vendSpawn.rotation);	
			mObjToRotate = porta.transform;
		}

		if (TypeOfObject == 1) {
			GameObject hot = Instantiate(Prop_HarrysHotDog, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = hot.transform;
			AddToVendorBoughtList(hot.GetComponent<PlacingObject>());
		}

		if (TypeOfObject == 2) {
			GameObject cheese = Instantiate(Prop_CheesisBurger, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = cheese.transform;
			AddToVendorBoughtList(cheese.GetComponent<PlacingObject>());
		}
		
		if (TypeOfObject == 3) {
			GameObject sub = Instantiate(Prop_SuperSubs, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = sub.transform;
			AddToVendorBoughtList(sub.GetComponent<PlacingObject>());
		}

		if (TypeOfObject == 4) {
			GameObject tree = Instantiate(Prop_Tree, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = tree.transform;
		}

		if (TypeOfObject == 5) {
			GameObject firstAid = Instantiate(Prop_FirstAidTent, vendSpawn.position, vendSpawn.rotation);	
			mObjToRotate = firstAid.transform;
		}

		if (TypeOfObject == 6) {
			GameObject billboard = Instantiate(Prop_Billboard, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = billboard.transform;
		}
		
		if (TypeOfObject == 7) {
			GameObject rotBillboard = Instantiate(Prop_RotBillboard, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = rotBillboard.transform;
		}

		if (TypeOfObject == 8) {
			GameObject plus = Instantiate(Prop_Plus, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = plus.transform;
		}

		if (TypeOfObject == 9) {
			GameObject deluxe = Instantiate(Prop_Deluxe, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = deluxe.transform;
		}

		if (TypeOfObject == 10) {
			GameObject ferris = Instantiate(Prop_Ferris, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = ferris.transform;
		}

		if(TypeOfObject == 11) {
			GameObject paper = Instantiate(Prop_AutographTent, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = paper.transform;
		}

		if (TypeOfObject == 12) {
			GameObject trash = Instantiate(Prop_Trash, vendSpawn.position, vendSpawn.rotation);	
			mObjToRotate = trash.transform;
		}

		if (TypeOfObject == 13) {
			GameObject food = Instantiate(Prop_FoodTruck, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = food.transform;
			AddToVendorBoughtList(food.GetComponent<PlacingObject>());
		}

		if (TypeOfObject == 14) {
			GameObject tarot = Instantiate(Prop_TarotTent, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = tarot.transform;
		}

		if (TypeOfObject == 15) {
			GameObject lf = Instantiate(Prop_LostFound, vendSpawn.position, vendSpawn.rotation);	
			mObjToRotate = lf.transform;
		}

		if (TypeOfObject == 16) {
			GameObject dumpster = Instantiate(Prop_Dumpster, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = dumpster.transform;
		}

		if (TypeOfObject == 17) {
			GameObject atm = Instantiate(Prop_ATM, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = atm.transform;
		}

		if (TypeOfObject == 18) {
			// The parking lot spawns at its own point, not at vendSpawn.
			GameObject parking = Instantiate(parkingLot_Small, parkingLotSpawnPoint.position, parkingLotSpawnPoint.rotation);
			mObjToRotate = parking.transform;
		}

		if (TypeOfObject == 19) {
			GameObject trailer = Instantiate(Prop_Trailer1, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = trailer.transform;
		}

		if (TypeOfObject == 20) {
			GameObject camptrailer = Instantiate(Prop_CTents1, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = camptrailer.transform;
		}

		if (TypeOfObject == 21) {
			// The camp area spawns at campSpawn, and its position is then set to that same point
			// again.
			GameObject campbase = Instantiate(campArea0, campSpawn.position, campSpawn.rotation);
			campbase.transform.position = campSpawn.position;
			mObjToRotate = campbase.transform;
		}

		if (TypeOfObject == 22) {
			GameObject pavi = Instantiate(Prop_PavilionTent, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = pavi.transform;
		}

		if (TypeOfObject == 23) {
			GameObject info = Instantiate(Prop_InfoTent, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = info.transform;
		}

		if (TypeOfObject == 24) {
			GameObject coaster = Instantiate(Prop_Coaster, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = coaster.transform;
		}

		if (TypeOfObject == 25) {
			GameObject cookie = Instantiate(Prop_CrazyCookies, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = cookie.transform;
			AddToVendorBoughtList(cookie.GetComponent<PlacingObject>());
		}

		if (TypeOfObject == 26) {
			GameObject drink = Instantiate(Prop_DrinkStand, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = drink.transform;
			AddToVendorBoughtList(drink.GetComponent<PlacingObject>());
		}

		if (TypeOfObject == 27) {
			GameObject alc = Instantiate(Prop_Liquor, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = alc.transform;
			AddToVendorBoughtList(alc.GetComponent<PlacingObject>());
		}

		if (TypeOfObject == 28) {
			GameObject greek = Instantiate(Prop_GeekyGreek, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = greek.transform;
			AddToVendorBoughtList(greek.GetComponent<PlacingObject>());
		}

		if (TypeOfObject == 29) {
			GameObject leg = Instantiate(Prop_LegsAndThighs, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = leg.transform;
			AddToVendorBoughtList(leg.GetComponent<PlacingObject>());
		}

		if (TypeOfObject == 30) {
			GameObject carrot = Instantiate(Prop_OrangeCarrot, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = carrot.transform;
			AddToVendorBoughtList(carrot.GetComponent<PlacingObject>());
		}

		if (TypeOfObject == 31) {
			GameObject yogurt = Instantiate(Prop_YogyYogurt, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = yogurt.transform;
			AddToVendorBoughtList(yogurt.GetComponent<PlacingObject>());
		}

		if (TypeOfObject == 32) {
			GameObject dinky = Instantiate(Prop_DinkyDonuts, vendSpawn.position, vendSpawn.rotation);
			mObjToRotate = dinky.transform;
			AddToVendorBoughtList(dinky.GetComponent<PlacingObject>());
		}

		windowOpen = false;
		festStartButton.interactable = false;

		// The camera jumps to fixed world positions for the parking area, the camp area, or all
		// other props. The height is 100 in every case.
		if (settingParkingLot) {
			cameraTransform.position = new Vector3(685f, 100f, -170f);
		}
		else if(TypeOfObject == 21) {
			cameraTransform.position = new Vector3(825f, 100f, -169.7134f);
		}
		else {
			cameraTransform.position = new Vector3(305, 100, -209);
		}

		cameraScript.targetToFollow = mObjToRotate;

		// This is the same handoff to the tile manager that SetStage performs, so both placement
		// paths end in the same move and ground-check state.
		tileManager.objectToMove = mObjToRotate.gameObject;
		tileManager.SetPropOffSet();
		tileManager.objToMoveScript = mObjToRotate.GetComponent<PlacingObject>();
		mObjToRotate.GetComponent<PlacingObject>().UpdateGroundCheck();
		mObjToRotate.GetComponent<PlacingObject>().tileMan = tileManager;

		isMovingAStage		= false;

		if (!settingParkingLot) {
			isRotatingAStage = true;
		}
		
		mDoneSettingStageButton.SetActive(false);
		mDoneSettingVendButton.SetActive(true);
	}
	
	/// <summary>
	/// Switches the UI back into vendor placement mode without spawning anything.
	/// </summary>
	public void SetVendorPlacementOn () { 
		festStartButton.interactable = false;
		mDoneSettingStageButton.SetActive(false);
		mDoneSettingVendButton.SetActive(true); 
		mMoveStageButtons.SetActive(true);
	}

	/// <summary>
	/// Appends rather than replaces, so calling it twice for one motor duplicates every
	/// destination.
	/// </summary>
	public void AddDestinationsToNPC(NPCMotor motor) {
		for(int i = 0; i < destinations.Count; i++) {
			motor.currentPlacesTransforms.Add(destinations[i]);
		}
	}

	public static void AddObjectsToDestinations(Transform dest) {
		mThisManager.destinations.Add(dest);
	}

	public static void AddObjectsToStageDestinations(Transform dest) {
		mThisManager.stageDestinations.Add(dest);
	}

	public void CloseNPCThing() {
		objectSelected = false;
	}

	public void SetWindowOpenClose(bool type) {
		windowOpen = type;
	}

	/// <summary>
	/// Click selection runs only when nothing is selected, no window is open and no object is being
	/// placed. A click casts two rays: an unmasked one for stages, NPCs, coins, repairs and NPC
	/// problems, then one limited to vendMask for placed props. The second ray does not recheck
	/// objectSelected, so one click can act on both hits in the same frame.
	/// </summary>
	void Update () {
		if (!objectSelected && !windowOpen && !mObjToRotate) {

			if (Input.GetMouseButtonDown(0)) {
				Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;

				if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {					

					// A stage needs both the Stage tag and a collider name containing
					// StageSetParent.
					if (hit.collider.CompareTag("Stage") && hit.collider.name.Contains("StageSetParent")) {
						StageInformation mCurrentStageInfo = hit.collider.gameObject.GetComponent<StageInformation>();

						mStageInfoCurrent = mCurrentStageInfo;
						mStageInfo.GetComponent<StageInfoPopup>().mFireworks = mCurrentStageInfo.mFireworks;
						mStageInfo.GetComponent<StageInfoPopup>().stageInfo = mCurrentStageInfo;

						mStageInfo.SetActive(true);
						objectSelected = true;
					}

					if (hit.collider.CompareTag("PersonNPC")) { 
						hit.collider.gameObject.GetComponent<CharacterEmotion>().SetPersonScriptToGo(personInfoScript);
						objectSelected = true;
					}

					// Coins pay 100, play a coin effect and are deactivated. They do not set
					// objectSelected, so clicking continues.
					if (hit.collider.CompareTag("MoneyWhoop")) {
						PlayerManager.UpdateMoneyAmount(100);

						Instantiate(animatedCoinObject, hit.collider.transform.position, Quaternion.identity);

						hit.collider.gameObject.SetActive(false);
					}

					if (hit.collider.CompareTag("StageRepair")) {
						hit.collider.GetComponent<StageRepair>().RepairStage();
					}

					if (hit.collider.CompareTag("NPCProblem")) {
						hit.collider.GetComponent<NPCIssue>().SendHelpToNPC();
					}
				}
			}
			
			if (Input.GetMouseButtonDown (0) && !mObjToRotate) {
				Ray ray = mCamera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;

				if (Physics.Raycast (ray, out hit, Mathf.Infinity, vendMask)) {

					if(!isMovingAStage) {
						if (hit.collider.CompareTag ("Concessions")) {
							// Each popup is placed 20 units toward negative x and positive z from
							// the clicked object, at a fixed height of 31.
							vendPopup.transform.position = new Vector3 (hit.collider.transform.position.x - 20f, 31, hit.collider.transform.position.z + 20f);
							tilePropInfoScript.SetProperties(hit.collider.GetComponent<VendorProperties>());
							vendPopup.SetActive (true);

							// Moving a placed concession is offered only before the day starts.
							// The object moved is the collider's parent.
							if (!StartedFestival) {
								tileManager.editMoveBtn.SetActive(true);
								tileManager.objToEdit = hit.collider.transform.parent.gameObject;
							}

							objectSelected = true;
						}
						else if (hit.collider.CompareTag("ParkingLot")) {
							parkingPopup.transform.position = new Vector3(hit.collider.transform.position.x - 20f, 31, hit.collider.transform.position.z + 20f);
							// The lot component is looked up from the collider upward, so the
							// collider can sit on a child object.
							parkingLotInfoScript.SetParkingLotInfoShow(hit.collider.GetComponentInParent<ParkingLot>());
							parkingPopup.SetActive(true);
							objectSelected = true;
						}
						else if (hit.collider.CompareTag("Dumpster")) {
							dumpsterPopup.transform.position = new Vector3(hit.collider.transform.position.x - 20f, 31, hit.collider.transform.position.z + 20f);
							dumpsterInfoScript.SetDumpsterInfoShow(hit.collider.GetComponentInParent<DumpsterFill>());
							dumpsterPopup.SetActive(true);
							objectSelected = true;
						}
						else if(hit.collider.CompareTag("Autograph")) {
							vendPopup.transform.position = new Vector3 (hit.collider.transform.position.x - 20f, 31, hit.collider.transform.position.z + 20f);
							tilePropInfoScript.SetAutoProperties(hit.collider.GetComponent<AutographTent>());
							vendPopup.SetActive (true);
							objectSelected = true;
						}
						else if (hit.collider.CompareTag("PortoPotty")) {
							tilePortoObject.transform.position = new Vector3(hit.collider.transform.position.x - 20f, 31, hit.collider.transform.position.z + 20f);
							tilePortoInfoScript.SetPortoInfoShow(hit.collider.GetComponent<PortableToilet>());
							tilePortoObject.SetActive(true);
							objectSelected = true;
						}
						else if(hit.collider.CompareTag("ATM")) {
							tileATMObject.transform.position = new Vector3(hit.collider.transform.position.x - 20f, 31, hit.collider.transform.position.z + 20f);
							tileATMInfoScript.SetATMInfoShow(hit.collider.GetComponent<ATM_machine>());
							tileATMObject.SetActive(true);
							objectSelected = true;
						}
					}					
				}
			}
		}
	}

	/// <summary>
	/// Each close method hides its popup, clears the reference the info script held and clears
	/// objectSelected, which lets Update accept clicks again.
	/// </summary>
	public void CloseVendPopup() {
		windowOpen = false;
		vendPopup.SetActive (false);
		tilePropInfoScript.vendProps = null;
		tilePropInfoScript.autoProps = null;
		objectSelected = false;
	}

	public void ClosePortoProp() {
		tilePortoObject.SetActive(false);
		tilePortoInfoScript.portoProps = null;
		objectSelected = false;
	}

	public void CloseATMProp() {
		tileATMObject.SetActive(false);
		tileATMInfoScript.atmProps = null;
		objectSelected = false;
	}

	public void CloseParkingPopup() {
		parkingPopup.SetActive(false);
		parkingLotInfoScript.parkingProps = null;
		objectSelected = false;
	}

	public void CloseDumpsterPopup() {
		dumpsterPopup.SetActive(false);
		dumpsterInfoScript.dumpsterProps = null;
		objectSelected = false;
	}

	/// <summary>
	/// Uses mStageActive, which is the last stage spawned by SetStage, so it needs a stage to have
	/// been placed first.
	/// </summary>
	public void OpenStageInfo() {
		StageInformation mCurrentStageInfo = mStageActive.GetComponent<StageInformation>();

		mStageInfoCurrent = mCurrentStageInfo;
		mStageInfo.GetComponent<StageInfoPopup>().mFireworks = mCurrentStageInfo.mFireworks;
		mStageInfo.GetComponent<StageInfoPopup>().stageInfo = mCurrentStageInfo;

		mStageInfo.SetActive(true);
	}

	public void RotateStage() {
		// Turns a quarter turn about the vertical axis, so four calls bring the object back to
		// where it started. The ground check is rerun because the footprint has turned.
		mObjToRotate.transform.Rotate(0, -90, 0);
		mObjToRotate.GetComponent<PlacingObject>().UpdateGroundCheck();
	}

	/// <summary>
	/// Ends the current day. It raises the day number, grants the first-finished award once, saves,
	/// clears the events, satisfaction, attendance and food-sale data, and puts the UI back into
	/// construction mode. The first save runs before the daily counters are zeroed and the second
	/// runs after.
	/// </summary>
	public static void AddDayToFestival () {
		mThisManager.SetCameraMove(false);

		currentFestivalDay ++;
		mThisManager.debugFestivalDay = currentFestivalDay;
		mThisManager.curFestDayText.text = "Festival Day: " + currentFestivalDay.ToString();
		mThisManager.curFestDayStarted_Text.text = "Festival Day: " + currentFestivalDay.ToString();

		if(!AwardManager.gaveFinishedFirstFestivalAward) {
			AwardManager.GiveAward("FirstFestivalFinished");
		}

		SaveManager.SaveDataToDisk();
		EmployeeManager.LoadLog();

		StartedFestival = false;
		waitedFestivalDay = false;

		RandomEvents.RemoveAllNPCs();
		RandomEvents.EndRandomEvents();
		
		// Each new day starts with satisfaction at 1.
		EmotionManager.curSatisfactionAmt = 1f;
		mThisManager.emoManager.crowdEmotions.Clear();
		mThisManager.dailyAttendance = 0;
		mThisManager.maxAttendees = 0;
		mThisManager.totalSpawned = 0;
		mThisManager.timesSpawned = 0;

		mThisManager.advTab.interactable = true;

		// food sale reset
		for(int i = 0; i < mThisManager.foodMan.currentAmtsSold.Length; i++) {
			mThisManager.foodMan.currentAmtsSold[i] = 0;
		}
		for (int i = 0; i < mThisManager.foodMan.currentRevSold.Length; i++) {
			mThisManager.foodMan.currentRevSold[i] = 0;
		}
		for (int i = 0; i < mThisManager.foodMan.totalCostOfEach.Length; i++) {
			mThisManager.foodMan.totalCostOfEach[i] = 0;
		}

		for (int i = 0; i < mThisManager.foodMan.currentAmtSpentOnFood.Length; i++) {
			mThisManager.foodMan.currentAmtSpentOnFood[i] = 0;
		}

		mThisManager.festStartButton.gameObject.SetActive(true);
		mThisManager.day_Construct.SetActive(true);
		mThisManager.time_Construct.SetActive(true);
		mThisManager.day_Started.SetActive(false);
		mThisManager.time_Started.SetActive(false);		

		SaveManager.SaveDataToDisk();
	}

	/// <summary>
	/// If canPlaceObject is false, nothing happens and the stage stays in placement mode with its
	/// buttons shown.
	/// </summary>
	public void DoneSettingStage () {
		if (canPlaceObject) {
            festStartButton.interactable = true;
            EnableDisableBottom(true);
			mDoneSettingStageButton.SetActive(false);
			mMoveStageButtons.SetActive(false);
			isRotatingAStage = false;
			mStageActive.GetComponent<PlacingObject>().DisableScriptAndResetMat();
			// The Stage tag is given only on confirmation.
			mStageActive.tag = "Stage";
			hasStage = true;
			
			cameraScript.targetToFollow = null;
			mObjToRotate = null;
			isMovingAStage = false;
		}
	}

	/// <summary>
	/// The bands do not overlap, so only the award for the band holding the current total is
	/// considered, at most one per call. If the total jumps from 40 to 260 between checks, only the
	/// 250 award is tried and the 50 award is skipped.
	/// </summary>
	void CheckAmountOfFestivalGoers () {
		if (totalAttendeePopulation >= 25 && totalAttendeePopulation < 50 && !AwardManager.gaveAttendees_25) {
			AwardManager.GiveAward("25Attendees");
		}
		else if (totalAttendeePopulation >= 50 && totalAttendeePopulation < 250 && !AwardManager.gaveAttendees_50) {
			AwardManager.GiveAward("50Attendees");
		}
		else if (totalAttendeePopulation >= 250 && totalAttendeePopulation < 500 && !AwardManager.gaveAttendees_250) {
			AwardManager.GiveAward("250Attendees");
		}
		else if (totalAttendeePopulation >= 500 && totalAttendeePopulation < 1000 && !AwardManager.gaveAttendees_500) {
			AwardManager.GiveAward("500Attendees");
		}
		else if (totalAttendeePopulation >= 1000 && !AwardManager.gaveAttendees_1000) {
			AwardManager.GiveAward("1000Attendees");
		}
	}

	public void SetStageUnSelected() {
		objectSelected = false;
	}

	public void SetCameraMove (bool property) {
		MobileRTSCam.cameraCanMove = property;
	}

	public static void AddVendorToList(VendorProperties vendProps) {
		mThisManager.currentVendorProperties.Add(vendProps);
	}

	/// <summary>
	/// There are three confirm rules. The first parking lot needs canPlaceObject,
	/// canPlaceParkingObject and entranceByStreet. Later lots need the first two. Every other prop
	/// needs canPlaceObject. If the rule fails, nothing changes and placement continues. A
	/// confirmed lot is registered with the parking manager, and settingParkingLot is cleared.
	/// </summary>
	public void DoneSettingVendor () {
		if (settingParkingLot) {
			if (ParkingManager.amountofparkinglots == 0) {
				if (canPlaceObject && canPlaceParkingObject && entranceByStreet) {
					mDoneSettingVendButton.SetActive(false);
					mMoveStageButtons.SetActive(false);
					isRotatingAStage = false;
					isMovingVendor = false;
					mObjToRotate.GetComponent<PlacingObject>().DisableScriptAndResetMat();
					mObjToRotate.tag = "Vendor";
					
					mObjToRotate = null;
					tileManager.editingVendor = false;

					cameraScript.targetToFollow = null;
					
					if (settingParkingLot) {
						parkingMan.AddToParkingLot();
						settingParkingLot = false;
					}

					festStartButton.interactable = true;
					EnableDisableBottom(true);

					if (isInGameTutorial) {
						GameObject.Find("Tutorial").GetComponent<GameTutorial>().SelectNextStage();
					}
				}
			}
			else {
				if (canPlaceObject && canPlaceParkingObject) {
					mDoneSettingVendButton.SetActive(false);
					mMoveStageButtons.SetActive(false);
					isRotatingAStage = false;
					isMovingVendor = false;
					mObjToRotate.GetComponent<PlacingObject>().DisableScriptAndResetMat();
					mObjToRotate.tag = "Vendor";
					mObjToRotate = null;
					cameraScript.targetToFollow = null;

					if (settingParkingLot) {
						parkingMan.AddToParkingLot();
						settingParkingLot = false;
					}

					festStartButton.interactable = true;
					EnableDisableBottom(true);
				}
			}
		}
		else {
			if (canPlaceObject) {
				mDoneSettingVendButton.SetActive(false);
				mMoveStageButtons.SetActive(false);
				isRotatingAStage = false;
				isMovingVendor = false;
				mObjToRotate.GetComponent<PlacingObject>().DisableScriptAndResetMat();
				mObjToRotate.tag = "Vendor";
				mObjToRotate = null;
				cameraScript.targetToFollow = null;

				if (settingParkingLot) {
					parkingMan.AddToParkingLot();
					settingParkingLot = false;
				}

				festStartButton.interactable = true;
				EnableDisableBottom(true);

				if (isInGameTutorial) {
					GameObject.Find("Tutorial").GetComponent<GameTutorial>().SelectNextStage();
				}
			}
		}
	}

	/// <summary>
	/// Toggles the build window open or closed.
	/// </summary>
	public void OpenVendorWindow () {
		if(ConstructWindow.activeSelf)
			ConstructWindow.SetActive(false);
		else
			ConstructWindow.SetActive(true);
	}

	public void UpdateParkingLots() {
		if (totalSpawned / 2 >= parkingMan.amountofSpaces - 6) {
		}
	}

	/// <summary>
	/// Each pass waits 5 to 14 seconds (the int Range excludes 15). While under maxAttendees, it
	/// spawns a wave of 10 to 14 people, adds five times that to totalAttendeePopulation and starts
	/// itself again. With attendance 300, maxAttendees is 60 and waves continue until totalSpawned
	/// reaches 60 or more.
	/// </summary>
	IEnumerator RandomSpawnTime() {
		yield return new WaitForSeconds(UnityEngine.Random.Range(5, 15));
		if (totalSpawned < maxAttendees) {
			mAudSource.Play();

			int randomToSpawn = UnityEngine.Random.Range(10, 15);
			totalAttendeePopulation += randomToSpawn * 5;

			popGenerator.totalToSpawn = randomToSpawn;
			popGenerator.ManualGeneration();
			timesSpawned++;
			totalSpawned += randomToSpawn;

			ReportsManager.UpdateAttendees();

			emoManager.RefreshEmotionList();

			StartCoroutine("RandomSpawnTime");
			
		}
		else if (totalSpawned >= maxAttendees) {
			StopSpawning();
		}

		ReportsManager.UpdateAttendees();

		CheckAmountOfFestivalGoers();
		UpdateParkingLots();
	}

	public static void StopSpawning() {
		mThisManager.StopCoroutine("RandomSpawnTime");
	}

	/// <summary>
	/// Credits the regular ticket price to the player manager with the flag true.
	/// </summary>
	public static void AddMoneyTicket() {
		mThisManager.mPlayerManager.UpdateMoney(mThisManager.mTicketRegularPrice, true);
	}

	// This is where you start the day
	public static void BeginFestival() {
		StartedFestival = true;
		waitedFestivalDay = true;

		mThisManager.debugFestivalDay = currentFestivalDay;
		mThisManager.curFestDayText.text = "Festival Day: " + currentFestivalDay.ToString();
		mThisManager.curFestDayStarted_Text.text = "Festival Day: " + currentFestivalDay.ToString();

		// Each factor scales attendance linearly, so a zero band plus comedian sum, a zero location
		// or advertisement factor, or a ticket multiplier of exactly 1 makes attendance 0.
		// With ticket multiplier 0.2, band plus comedian 1, location 1 and advertisement 1, this
		// gives 0.8 * 100 / 4 = 20. A ticket multiplier above 1 makes the result negative.
		mThisManager.dailyAttendance = Mathf.RoundToInt((1f - Global_FestivalTicketMultiplier) * (TimelineCoordinator.Global_BandMultiplier + TimelineCoordinator.Global_ComedianMultiplier) * Global_FestivalLocationMultiplier * MarketingManager.Global_AdvertisementMultiplier * 100 / 4);

		// Zero attendance leaves maxAttendees at its previous value, which AddDayToFestival resets
		// to 0. Negative attendance gives a negative maximum, so no wave spawns.
		if (mThisManager.dailyAttendance != 0) {
			mThisManager.maxAttendees = Mathf.RoundToInt(mThisManager.dailyAttendance / 5);
		}

		// Rating
		int convertedAmt = Mathf.RoundToInt(mThisManager.dailyAttendance);

		int apprecRating = Mathf.RoundToInt(1.56f * convertedAmt);

		totalCrowd = convertedAmt;

		int starCount = 1;

		if(apprecRating >= 2500) {
			starCount = 5;
		}
		else if (apprecRating >= 1000 && apprecRating < 2500) {
			starCount = 4; 
		}
		else if (apprecRating >= 500 && apprecRating < 1000) {
			starCount = 3;
		}
		else if (apprecRating >= 250 && apprecRating < 500) {
			starCount = 2;
		}
		else if(apprecRating < 250) {
			starCount = 1;
		}

		mThisManager.mRatingText.text = "Rating: " + starCount.ToString();

		// The opening wave is counted before the coroutine first checks. With attendance 20,
		// maxAttendees is 4, so the first wave of at least 10 already exceeds it and the coroutine
		// stops spawning after its first delay.
		if (mThisManager.maxAttendees > 0) {
			// The int overload of Random.Range excludes the upper bound, so a wave is 10 to 14
			// people.
			int randomToSpawn = UnityEngine.Random.Range(10, 15);
			mThisManager.totalSpawned += randomToSpawn;
			totalAttendeePopulation += randomToSpawn * 5;
			mThisManager.StartCoroutine(mThisManager.RandomSpawnTime());
			// The generator is given the running total, which equals this wave's size when the day
			// began with totalSpawned reset to zero.
			mThisManager.popGenerator.totalToSpawn = mThisManager.totalSpawned;
			mThisManager.popGenerator.ManualGeneration();
		}
		ReportsManager.UpdateAttendees();
		RandomEvents.StartRandomEventCalling();
	}

	/// <summary>
	/// Starts the waiting period before a day, but only when a stage is placed and a band is set;
	/// otherwise it shows the no-stage popup. It switches the UI to started mode and notifies
	/// DayNightCycle. Attendance is computed later in BeginFestival, not here.
	/// </summary>
	public void StartFestival () {
		if(hasStage && hasBand) {
			if(!AwardManager.gaveStartFestivalAward) {
				AwardManager.GiveAward("FirstFestivalStarted");				
			}

			StartCoroutine("WaitForTrashCampAlerts");

			mThisManager.advTab.interactable = false;
			mObjToRotate = null;
			isMovingAStage = false;
			waitedFestivalDay = false;
			curFestDayText.text = "Wait for it...";
			curFestDayStarted_Text.text = "Wait for it...";
			DayNightCycle.SetNextFestivalDay();
			startedWaitPeriodForFestival = true;
			festStartButton.gameObject.SetActive(false);

			day_Construct.SetActive(false);
			time_Construct.SetActive(false);
			day_Started.SetActive(true);
			time_Started.SetActive(true);

			DayNightCycle.SetStages();
		}
		else {
			noStagePopup.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the trash-can hint after 40 scaled seconds and the campground hint 10 scaled seconds
	/// later, each only if not already shown. At time scale 1.2 that is about 33 and 8 real
	/// seconds.
	/// </summary>
	IEnumerator WaitForTrashCampAlerts() {
		yield return new WaitForSeconds(40f);
		if(!AwardManager.showedNeedTrashCans) {
			AwardManager.GiveAward("YouNeedTrashCans");
		}

		yield return new WaitForSeconds(10f);
		if(!AwardManager.showedNeedCampground) {
			AwardManager.GiveAward("YouNeedCampground");
		}
	}

	/// <summary>
	/// Hides the money-added text and stops its animation one second after starting.
	/// </summary>
	IEnumerator EndMoney () {
		yield return new WaitForSeconds(1f);
		mMoneyAdded.enabled = false;
		mMoneyAdded.GetComponent<Animation>().Stop();
	}

	// Numeric ticket edit actions calling UpdateTicketMultiplier
	public void EditTicketsRegular() {
		// int.Parse throws on empty or non-numeric text. The price and multiplier then keep their
		// old values.
		mTicketRegularPrice = int.Parse(mTicketInputText.text);
		UpdateTicketMultiplier();
	}

	public void EditTicketsAllStar() {
		mTicketAllStarPrice = int.Parse(mTicketAllStar.text);
		UpdateTicketMultiplier();
	}
	public void EditTicketsBigBallas() {
		mTicketBigBallasPrice = int.Parse(mTicketBigBallas.text);
		UpdateTicketMultiplier();
	}
	public void EditTicketsRVTrailer() {
		mTicketRVTrailerPrice = int.Parse(mTicketRVTrailer.text);
		UpdateTicketMultiplier();
	}
	public void EditTicketsCar() {
		mTicketCarPrice = int.Parse(mTicketCar.text);
		UpdateTicketMultiplier();
	}

	/// <summary>
	/// The regular price counts seven times as much per unit as the RV trailer and car prices. The
	/// defaults give 150/1000 + 125/7000 + 80/7000, about 0.179, so attendance is scaled by about
	/// 0.821.
	/// </summary>
	private void UpdateTicketMultiplier() {
		Global_FestivalTicketMultiplier = ((mTicketRegularPrice / 1000f) + (mTicketRVTrailerPrice / 7000f) + (mTicketCarPrice / 7000f));
	}
}
