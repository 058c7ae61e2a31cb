/*
 * Shows the fill level of the dumpster passed to SetDumpsterInfoShow as text and on a slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class TilePropInfo_Dumpster : MonoBehaviour {

	public Text titleNameUI;
	public Slider dumpsterFilledPercentSlider;
	public Text dumpsterFilledText;

	public DumpsterFill dumpsterProps;

	public void SetDumpsterInfoShow(DumpsterFill dProps)
	{
		dumpsterProps = dProps;
		titleNameUI.text = "Dumpster";
	}


	void Update () 
	{
		if(dumpsterProps)
		{
			float tempAmt = dumpsterProps.curAmt;
			// curAmt is treated as a 0–1 fraction: 0.456 shows "Filled: 46%" and sets the slider
			// to 0.456.
			dumpsterFilledText.text = "Filled: " + Mathf.Round(tempAmt*100) +"%" ;
			dumpsterFilledPercentSlider.value = tempAmt;
		}
	}
}
