/*
 * Counts how many times attendees use this toilet; nothing here resets AmtUsed.
 */
using UnityEngine;

public class PortableToilet : MonoBehaviour
{
    public int AmtUsed;

    // One attendee visit.
    public void Use()
    {
        AmtUsed++;
    }
}
