/*
 * Counts ATM visits; NPCWaypoint calls Use when an attendee reaches this prop.
 */
using UnityEngine;

public class ATM_machine : MonoBehaviour
{
    public int amtUsed;

    // One attendee visit.
    public void Use()
    {
        amtUsed++;
    }
}
