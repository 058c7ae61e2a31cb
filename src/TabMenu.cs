/*
 * Shows one tab panel at a time, picked by curSelected, with its button white and the others grey.
 * OnEnable resets to tab 0 unless overrideSelected is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabMenu : MonoBehaviour
{
	public int curSelected = 0;
	public Image[] btnImages;
	public GameObject[] tabItems;

	public bool overrideSelected = false;

	void OnEnable()
	{
		if(overrideSelected == false)
		{
			curSelected = 0;
		}
		UpdateTabItem();
	}

	void UpdateTabItem()
	{
		foreach(GameObject tab in tabItems)
		{
			tab.SetActive(false);
		}

		// curSelected must be a valid index into both tabItems and btnImages.
		tabItems[curSelected].SetActive(true);

		foreach(Image img in btnImages)
		{
			img.color = new Color32(100, 100, 100, 255);
		}

		btnImages[curSelected].color = Color.white;
	}

	public void UpdateTabSelected(int tab)
	{
		curSelected = tab;
		UpdateTabItem();
	}

}
