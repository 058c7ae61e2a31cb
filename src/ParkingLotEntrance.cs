using UnityEngine;

/// <summary>
/// Tells whether the lot's entrance is by a road (an object tagged "Road" within roadDistance).
/// </summary>
public class ParkingLotEntrance : MonoBehaviour
{
    public bool nearRoad;
    public float roadDistance = 10f;

    // Also checked at once, for a lot placed in the frame it is made (a loaded save).
    void Awake()
    {
        Update();
    }

    void Update()
    {
        nearRoad = false;
        foreach (GameObject road in GameObject.FindGameObjectsWithTag("Road"))
        {
            if (Vector3.Distance(transform.position, road.transform.position) <= roadDistance)
                nearRoad = true;
        }
        FestivalManager.entranceByStreet = nearRoad;
    }
}
