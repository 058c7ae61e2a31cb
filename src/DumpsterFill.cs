using UnityEngine;

/// <summary>
/// Fills from 0 to 1 with attendees' waste; when full it calls the garbage truck once.
/// </summary>
public class DumpsterFill : MonoBehaviour
{
    public float curAmt;
    bool calledTruck;

    public void AddWaste(float amt)
    {
        curAmt = Mathf.Min(curAmt + amt, 1f);
        if (curAmt >= 1f && !calledTruck)
        {
            calledTruck = true;
            FindObjectOfType<GarbageTruck>().TakeOutTrash(this, transform.position);
        }
    }

    // Called by the truck when it takes the trash.
    public void EmptyWaste()
    {
        curAmt = 0;
        calledTruck = false;
    }
}
