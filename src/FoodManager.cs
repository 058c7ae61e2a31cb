using UnityEngine;

/// <summary>
/// Food stock and sales, one slot per food vendor number; sits on the object tagged "Manager".
/// </summary>
public class FoodManager : MonoBehaviour {
	public static FoodManager foodMan;

	// Stock a newly bought vendor starts with.
	public int startingStock = 50;

	public int[] currentFoodsBought = new int[12];
	public int[] currentAmtsSold = new int[12];
	public int[] currentRevSold = new int[12];
	public int[] totalCostOfEach = new int[12];
	public int[] currentAmtSpentOnFood = new int[12];

	void Awake() {
		foodMan = this;
	}

	public static void AddedVendorBought(int vendorNumber) {
		foodMan.currentFoodsBought[vendorNumber] = foodMan.startingStock;
		foodMan.UpdateCurrentQuantity();
	}

	/// <summary>
	/// One item sold at price amt.
	/// </summary>
	public static void RemoveFoodItem(int vendorNumber, int amt) {
		foodMan.currentFoodsBought[vendorNumber]--;
		foodMan.currentAmtsSold[vendorNumber]++;
		foodMan.currentRevSold[vendorNumber] += amt;
	}

	// Every placed vendor checks its stock again, so one with stock takes customers.
	public void UpdateCurrentQuantity() {
		foreach (VendorProperties vend in FestivalManager.mThisManager.currentVendorProperties) {
			vend.UpdateVendorBuy();
		}
	}
}
