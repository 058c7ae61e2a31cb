/*
 * Vendor component that finds PlayerManager and FoodManager on the object tagged Manager in Start.
 * Each sale adds to MoneyMade and passes the amount to the money and food-stock managers.
 * canGotoVendor is set from this vendor's entry in foodMan.currentFoodsBought.
 */
using UnityEngine;

public class VendorProperties : MonoBehaviour
{
    public string title;

    public float productivity;
    
    public int MoneyMade = 0;


    private PlayerManager playMoneyManager;
    private FoodManager foodMan;
    public Transform NPCDestination_Start;

    public int foodPrice = 8;
    public int vendorNumber;

    public NPCWaypoint[] npcsInLine;
    public bool[] lineSpotsUsed;
    public Transform[] lineSpots;


    public bool canGotoVendor = true;

    private void Start()
    {
        // Both managers must sit on the one tagged object, and Start must run before SetPurchase
        // or UpdateVendorBuy.
        playMoneyManager = GameObject.FindWithTag("Manager").GetComponent<PlayerManager>();
        foodMan = GameObject.FindWithTag("Manager").GetComponent<FoodManager>();
        MoneyMade = 0;
        productivity = 0.5f;
        UpdateVendorBuy();
    }

    public Transform lineExit;

    /// <summary>
    /// MoneyMade is the running total; each sale passes only its own amount to UpdateMoney.
    /// </summary>
    public void SetPurchase(int amt)
    {
        MoneyMade += amt;
        playMoneyManager.UpdateMoney(amt, true);
        FoodManager.RemoveFoodItem(vendorNumber, amt);
        foodMan.UpdateCurrentQuantity();

        // Stock at zero or below closes the vendor; the award is only requested while
        // gaveFirstInventoryZero is false.
        if(foodMan.currentFoodsBought[vendorNumber] <= 0)
        {
            canGotoVendor = false;

            if (!AwardManager.gaveFirstInventoryZero)
            {
                AwardManager.GiveAward("FirstInventoryZero");
            }
        }
        
    }

    public void UpdateVendorBuy()
    {
        int[] checkArray = foodMan.currentFoodsBought;

        // For example, a stock of 1 opens the vendor and a stock of 0 closes it.
        if(checkArray[vendorNumber] >= 1)
        {
            canGotoVendor = true;
        }
        else
        {
            canGotoVendor = false;
        }
    }
}
