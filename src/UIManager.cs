/*
 * Toggles the settings panel on each SettingsMenu call; the misc popup has separate MiscMenu and
 * CloseMisc calls to open and close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public GameObject SettingsObject;
    /// <summary>
    /// Starts false, so the first SettingsMenu call activates the panel.
    /// </summary>
    bool settingsOpen = false;

	[Header("Misc")]
	public GameObject miscPopup;
	bool miscOpen = false;

	public void SettingsMenu()
    {
        settingsOpen = !settingsOpen;
        if (settingsOpen)
        {
            SettingsObject.SetActive(true);
        }
        else
        {
            SettingsObject.SetActive(false);
        }
    }


	public void MiscMenu()
	{
		miscOpen = true;
		miscPopup.SetActive(miscOpen);
	}


	public void CloseMisc()
	{
		miscOpen = false;
		miscPopup.SetActive(miscOpen);
	}
}
