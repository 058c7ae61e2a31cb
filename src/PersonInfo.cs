using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The person panel; this object is the panel.
/// </summary>
public class PersonInfo : MonoBehaviour
{
	public Text happinessText;

	public void ClosePanel()
	{
		gameObject.SetActive(false);
		FestivalManager.mThisManager.CloseNPCThing();
	}
}
