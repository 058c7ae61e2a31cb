/*
 * Writes FestivalManager's attendee count into a label through the static instance that Awake
 * registers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReportsManager : MonoBehaviour
{
    public static ReportsManager reportsMan;

    public Text attendeesText;

    void Awake()
    {
        reportsMan = this;
    }

    public static void UpdateAttendees()
    {
        reportsMan.attendeesText.text = "Attendees: " + FestivalManager.totalAttendeePopulation;
    }
}
