using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps the festival in an XML file: SaveDataToDisk writes it, and the Town scene reads it back
/// when it starts.
/// </summary>
public class SaveManager : MonoBehaviour {
	public static bool didTutorial;

	// Cash of a new game, when there is no save file.
	public int startingCash;

	// Indexed by PlacingObject.objectNumber. Stages must be FestivalManager's stage prefabs.
	public GameObject[] placeablePrefabs;

	static SaveManager instance;
	static bool loading;
	SaveData data;

	[System.Serializable]
	public class SaveData {
		public int cash;
		public int festivalDay;
		public bool didTutorial;
		public bool[] stagesBought;
		public bool[] talentBought;
		public int[] currentFoodsBought;
		public bool[] lockStatus_Concession;
		public bool[] lockStatus_Misc;
		public bool[] lockStatus_Stages;
		// AwardManager flags, in the order of SaveDataToDisk.
		public bool[] awards;
		// Each tile's properties, in scene order.
		public List<TileProperty.myProp> tiles = new List<TileProperty.myProp>();
	}

	static string FilePath {
		get { return Path.Combine(Application.persistentDataPath, "festival.xml"); }
	}

	void Awake() {
		instance = this;

		if (File.Exists(FilePath)) {
			using (StreamReader reader = new StreamReader(FilePath)) {
				data = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(reader);
			}

			// Read here so a finished tutorial never reaches GameTutorial.Start.
			didTutorial = data.didTutorial;
			if (didTutorial) {
				GameObject.Find("Tutorial").SetActive(false);
			}
		}
		else {
			PlayerManager.mCurrentCash = startingCash;
		}
	}

	// The save is handed on a frame later, once every other Start has run.
	IEnumerator Start() {
		if (data == null) {
			yield break;
		}
		yield return null;

		// Placing objects and the load hooks below all save; nothing is written until the end.
		loading = true;
		FestivalManager fm = FestivalManager.mThisManager;

		PlayerManager.mCurrentCash = data.cash;
		FestivalManager.currentFestivalDay = data.festivalDay;
		FoodManager.foodMan.currentFoodsBought = data.currentFoodsBought;
		UpgradesManager.stagesBought = data.stagesBought;
		TimelineCoordinator.timeCoordThis.talentBought = data.talentBought;

		bool[] a = data.awards;
		AwardManager.gaveFirstInventoryZero = a[0];
		AwardManager.gaveFinishedFirstFestivalAward = a[1];
		AwardManager.gaveStartFestivalAward = a[2];
		AwardManager.gaveAttendees_25 = a[3];
		AwardManager.gaveAttendees_50 = a[4];
		AwardManager.gaveAttendees_250 = a[5];
		AwardManager.gaveAttendees_500 = a[6];
		AwardManager.gaveAttendees_1000 = a[7];
		AwardManager.showedNeedTrashCans = a[8];
		AwardManager.showedNeedCampground = a[9];
		AwardManager.gaveFirstStageBreakdown = a[10];

		TileProperty[] tiles = FindObjectsOfType<TileProperty>();

		// Only the middle tile under a placed object is saved as used, with the object's number
		// and pose.
		for (int i = 0; i < tiles.Length; i++) {
			TileProperty.myProp p = data.tiles[i];
			if (!p.tileObjectUsed) {
				continue;
			}

			GameObject prefab = placeablePrefabs[p.currentObjectOn];
			PlacingObject obj = prefab.GetComponent<PlacingObject>();

			if (obj.isStage) {
				// The stage flow fills the stageInfo_ slot and hasStage.
				fm.SetStage(prefab, 0, obj.stageName);
				obj = fm.mObjToRotate.GetComponent<PlacingObject>();
				obj.transform.position = p.currentObjectPosition;
				obj.transform.rotation = p.currentObjectOrientation;
				obj.UpdateGroundCheck();
				fm.DoneSettingStage();
			}
			else {
				// As DoneSettingVendor; food stock comes from the save, not AddedVendorBought.
				obj = Instantiate(prefab, p.currentObjectPosition, p.currentObjectOrientation).GetComponent<PlacingObject>();
				obj.tileMan = fm.tileManager;
				obj.UpdateGroundCheck();
				obj.DisableScriptAndResetMat();
				obj.tag = "Vendor";

				if (obj.isParkingLot) {
					fm.parkingMan.AddToParkingLot();
				}
			}
		}

		// A tile under a re-placed object keeps what the placement gave it; the rest take the save.
		for (int i = 0; i < tiles.Length; i++) {
			if (tiles[i].tileUsed) {
				continue;
			}
			tiles[i].properties = data.tiles[i];
			tiles[i].ReloadValues();
		}

		// Locks first, so a bought stage's button stays off.
		PlayerManager.playerMan.GetPlayerItemLocks(data.lockStatus_Concession, data.lockStatus_Misc, data.lockStatus_Stages);
		UpgradesManager.UpdatePurchasedStages();
		TimelineCoordinator.LoadStageStuff();

		loading = false;
	}

	/// <summary>
	/// Called from everywhere; writes nothing while loading or when the scene has no SaveManager.
	/// </summary>
	public static void SaveDataToDisk() {
		if (instance == null || loading) {
			return;
		}

		PlayerManager pm = PlayerManager.playerMan;
		SaveData d = new SaveData();

		d.cash = PlayerManager.mCurrentCash;
		d.festivalDay = FestivalManager.currentFestivalDay;
		d.didTutorial = didTutorial;
		d.stagesBought = UpgradesManager.stagesBought;
		d.talentBought = TimelineCoordinator.timeCoordThis.talentBought;
		d.currentFoodsBought = FoodManager.foodMan.currentFoodsBought;
		d.lockStatus_Concession = pm.lockStatus_Concession;
		d.lockStatus_Misc = pm.lockStatus_Misc;
		d.lockStatus_Stages = pm.lockStatus_Stages;
		d.awards = new bool[] {
			AwardManager.gaveFirstInventoryZero, AwardManager.gaveFinishedFirstFestivalAward,
			AwardManager.gaveStartFestivalAward, AwardManager.gaveAttendees_25,
			AwardManager.gaveAttendees_50, AwardManager.gaveAttendees_250,
			AwardManager.gaveAttendees_500, AwardManager.gaveAttendees_1000,
			AwardManager.showedNeedTrashCans, AwardManager.showedNeedCampground,
			AwardManager.gaveFirstStageBreakdown
		};

		foreach (TileProperty tile in FindObjectsOfType<TileProperty>()) {
			d.tiles.Add(tile.properties);
		}

		using (StreamWriter writer = new StreamWriter(FilePath)) {
			new XmlSerializer(typeof(SaveData)).Serialize(writer, d);
		}
	}
}
