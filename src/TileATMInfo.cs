/*
 * Each frame, writes the use count of the ATM last passed to SetATMInfoShow, once one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TileATMInfo : MonoBehaviour {

	public Text amtUsedText;

	public ATM_machine atmProps;

	public void SetATMInfoShow(ATM_machine aProps)
	{
		atmProps = aProps;
	}

	// Update is called once per frame
	void Update ()
	{
		if(atmProps)
		{
			amtUsedText.text = "# Used: " + atmProps.amtUsed ;
		}
	}
}
