using UnityEngine;

/// <summary>
/// Fills from 0 to 1 with attendees' waste; while full, each visit calls the garbage truck.
/// </summary>
public class DumpsterFill : MonoBehaviour
{
    public float curAmt;

    // A call that finds the truck out on a run is dropped, so the next visit calls again.
    public void AddWaste(float amt)
    {
        curAmt = Mathf.Min(curAmt + amt, 1f);
        if (curAmt >= 1f)
        {
            FindObjectOfType<GarbageTruck>().TakeOutTrash(this, transform.position);
        }
    }

    // Called by the truck when it takes the trash.
    public void EmptyWaste()
    {
        curAmt = 0;
    }
}
