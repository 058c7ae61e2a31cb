/*
 * Records one-time milestones in static flags and announces them in a popup. GiveAward maps a key
 * to its flag and message, then fills and shows the popup through the instance registered in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each award is given once; its flag is set and it shows in the award popup.
/// </summary>
public class AwardManager : MonoBehaviour
{
    /// <summary>
    /// These are static, so they outlive this object. SaveManager stores them as one array in a
    /// different order, with gaveFirstStageBreakdown last at index 10.
    /// </summary>
    public static bool gaveFirstInventoryZero;
    public static bool gaveFinishedFirstFestivalAward;
    public static bool gaveStartFestivalAward;
    public static bool gaveFirstStageBreakdown;
    public static bool gaveAttendees_25;
    public static bool gaveAttendees_50;
    public static bool gaveAttendees_250;
    public static bool gaveAttendees_500;
    public static bool gaveAttendees_1000;
    public static bool showedNeedTrashCans;
    public static bool showedNeedCampground;

    /// <summary>
    /// Set in Awake. GiveAward reaches the popup through it, so it needs an instance whose Awake
    /// has already run.
    /// </summary>
    public static AwardManager awardMan;

    public GameObject awardPopup;
    public Text awardText;

    void Awake()
    {
        awardMan = this;
    }

    /// <summary>
    /// The flag is not checked first, so calling this again for an award already given shows the
    /// popup again.
    /// </summary>
    public static void GiveAward(string award)
    {
        // An unknown key sets no flag and becomes the message itself; for example, "Bonus" shows
        // "Bonus".
        string text = award;
        switch (award)
        {
            case "FirstInventoryZero":
                gaveFirstInventoryZero = true;
                text = "A vendor sold out!";
                break;
            case "FirstFestivalFinished":
                gaveFinishedFirstFestivalAward = true;
                text = "First festival finished!";
                break;
            case "FirstFestivalStarted":
                gaveStartFestivalAward = true;
                text = "First festival started!";
                break;
            case "FirstStageBreakdown":
                gaveFirstStageBreakdown = true;
                text = "A stage broke down!";
                break;
            case "25Attendees":
                gaveAttendees_25 = true;
                text = "25 attendees!";
                break;
            case "50Attendees":
                gaveAttendees_50 = true;
                text = "50 attendees!";
                break;
            case "250Attendees":
                gaveAttendees_250 = true;
                text = "250 attendees!";
                break;
            case "500Attendees":
                gaveAttendees_500 = true;
                text = "500 attendees!";
                break;
            case "1000Attendees":
                gaveAttendees_1000 = true;
                text = "1000 attendees!";
                break;
            case "YouNeedTrashCans":
                showedNeedTrashCans = true;
                text = "You need trash cans.";
                break;
            case "YouNeedCampground":
                showedNeedCampground = true;
                text = "You need a campground.";
                break;
        }
        awardMan.awardText.text = text;
        awardMan.awardPopup.SetActive(true);
    }
}
