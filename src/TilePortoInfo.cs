/*
 * Each frame, writes the use count of the portable toilet last passed to SetPortoInfoShow, once
 * one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TilePortoInfo : MonoBehaviour 
{

	public Text amtUsedText;

	public PortableToilet portoProps;

	public void SetPortoInfoShow(PortableToilet tProps)
	{
		portoProps = tProps;
	}

	// Update is called once per frame
	void Update() 
	{
		if (portoProps) 
		{
			amtUsedText.text = "# Used: " + portoProps.AmtUsed;
		}
	}
}
