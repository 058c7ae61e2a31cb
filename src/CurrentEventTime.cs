using UnityEngine;

// On each time slot of the timeline.
public class CurrentEventTime : MonoBehaviour
{
    public int currentStageNumber;  // 1 to 5
    public int currentTimeNumber;  // 0 to 11
}
