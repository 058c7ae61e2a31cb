/*
 * Lets the player edit one price through a text field: either a vendor's food price or an
 * autograph tent's price. StartEdit or StartEditAutograph loads the current price and picks the
 * target. ChangeItemCost parses typed input into itemCost. While isEditing is set, Update clamps
 * that value to 1–1000 each frame and writes it back to the target, until CompleteEditing clears
 * isEditing.
 */
using BE;
using UnityEngine;
using UnityEngine.UI;

public class FoodVendorPrices : MonoBehaviour
{
    public InputField itemInput;
    public Text itemCostText;
    public int itemCost;
    public VendorProperties vendorProp;
    public AutographTent autoProps;

    public bool isEditing;

    public FestivalManager festMan;

    public bool isFood;
    public void StartEdit(VendorProperties vendP)
    {

        itemCost = vendP.foodPrice;
        itemCostText.text = "$" + itemCost.ToString();

        vendorProp = vendP;
        isFood = true;
        isEditing = true;
    }

    public void StartEditAutograph(AutographTent autoP)
    {

        itemCost = autoP.autographPrice;
        itemCostText.text = "$" + itemCost.ToString();

        autoProps = autoP;
        isFood = false;
        isEditing = true;
    }

    public void  CompleteEditing()
    {
        // During the in-game tutorial, closing the price popup counts as a step and advances the
        // GameTutorial stage.
        if (FestivalManager.isInGameTutorial)
        {
            GameObject.Find("Tutorial").GetComponent<GameTutorial>().SelectNextStage();
        }
        isEditing = false;
        vendorProp = null;
        festMan.CloseVendPopup();
    }


    /// <summary>
    /// Input that does not parse as an int, such as an empty field or "12a", leaves itemCost at its
    /// last value.
    /// </summary>
    public void ChangeItemCost()
    {
        int newCost;
        if (int.TryParse(itemInput.text, out newCost))
            itemCost = newCost;
    }

    private void Update()
    {

        if (isFood == true)
        {
            if (vendorProp && isEditing)
            {
                itemCostText.text = "$" + itemCost.ToString();

                // The label is set before clamping, so the clamped value reaches the label on the
                // next frame; typed 1500 is stored as 1000, and 0 or -5 becomes 1.
                if (itemCost >= 1000)
                {
                    itemCost = 1000;
                }
                else if (itemCost <= 0)
                {
                    itemCost = 1;
                }
                vendorProp.foodPrice = itemCost;
            }
        }
        else
        {
            if(autoProps && isEditing)
            {
                itemCostText.text = "$" + itemCost.ToString();

                if (itemCost >= 1000)
                {
                    itemCost = 1000;
                }
                else if (itemCost <= 0)
                {
                    itemCost = 1;
                }
                autoProps.autographPrice = itemCost;
            }
        }
    }
}
