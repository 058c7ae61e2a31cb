/*
 * Info panel for either a vendor or an autograph tent. SetProperties and SetAutoProperties choose
 * which object is shown and toggle the matching text fields. Update then refreshes money,
 * productivity and, for vendors, inventory each frame. OpenEditPrices hands the same object to the
 * price editor and opens its window.
 */
using UnityEngine;
using UnityEngine.UI;

public class TilePropInfo : MonoBehaviour
{
	public Slider sliderUI;
	public Text titleNameUI;
    public Text moneyMadeUI;
    public Text moneyMadeVendUI;
    public Text inventoryVendUI;

    //Change or add a new 
    public VendorProperties vendProps;
    public AutographTent autoProps;
    public FoodVendorPrices vendPriceEditScript;
    public GameObject vendEditWindow;

	public FoodManager foodMan;

    // Update is called once per frame
    void Update()
    {
        //HappyTime for vendor props
        if (vendProps)
        {
            moneyMadeVendUI.text = "Money Made: $" + vendProps.MoneyMade;
            sliderUI.value = vendProps.productivity;
			// Inventory comes from FoodManager.currentFoodsBought at the vendor's vendorNumber
			// index.
			inventoryVendUI.text = "Inventory: " + (foodMan.currentFoodsBought[vendProps.vendorNumber]);
        }
        else if (autoProps)
        {
            moneyMadeUI.text = "Money Made: $" + autoProps.MoneyMade;
            sliderUI.value = autoProps.productivity;
        }
    }

    public void SetProperties(VendorProperties vend)
    {
        // autoProps is not cleared here; because Update and OpenEditPrices test vendProps first,
        // the vendor still takes precedence.
        vendProps = vend;

        titleNameUI.text = vend.title;

        moneyMadeVendUI.gameObject.SetActive(true);
        moneyMadeUI.gameObject.SetActive(false);
        inventoryVendUI.gameObject.SetActive(true);
    }

    public void SetAutoProperties(AutographTent tent)
    {
        // Cleared because vendProps is checked first everywhere and would otherwise hide the tent.
        vendProps = null;
        autoProps = tent;

        titleNameUI.text = autoProps.title;
        moneyMadeVendUI.gameObject.SetActive(false);
        moneyMadeUI.gameObject.SetActive(true);
        inventoryVendUI.gameObject.SetActive(false);
    }

    //Call edit prices;
    public void OpenEditPrices()
    {
        if (vendProps)
        {
            vendPriceEditScript.StartEdit(vendProps);
            vendEditWindow.SetActive(true);
        }
        else if (autoProps)
        {
            vendPriceEditScript.StartEditAutograph(autoProps);
            vendEditWindow.SetActive(true);
        }
    }
}
