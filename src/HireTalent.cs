using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hire popup: shows the selected act; its hire button calls TimelineCoordinator.HireATalent.
/// </summary>
public class HireTalent : MonoBehaviour
{
    public GameObject hirePopup;
    public Text talentNameText;

    public void ShowName(int talentNum, string talentName)
    {
        talentNameText.text = talentName;
        hirePopup.SetActive(true);
    }
}
