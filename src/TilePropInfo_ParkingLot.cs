/*
 * Shows how full the parking lot passed to SetParkingLotInfoShow is, as text and on a slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class TilePropInfo_ParkingLot : MonoBehaviour {

	public Text titleNameUI;
	public Slider parkingSpacesTakenPercent;
	public Text parkingSpacesTakenText;

	public ParkingLot parkingProps;

	public void SetParkingLotInfoShow(ParkingLot pProps)
	{
		parkingProps = pProps;
		titleNameUI.text = "Parking Lot";
	}


	void Update () 
	{
		if(parkingProps)
		{
			float tempAmt = parkingProps.curPercentFilled;
			// curPercentFilled is treated as a 0–1 fraction: 0.25 shows "Filled: 25%" and sets the
			// slider to 0.25.
			parkingSpacesTakenText.text = "Filled: " + Mathf.Round(tempAmt*100) +"%" ;
			parkingSpacesTakenPercent.value = tempAmt;
		}
	}
}
