using UnityEngine;

/// <summary>
/// The spots of one lot. Cars drive to entrancePoint, then entrancePoint2 (a child of the lot),
/// then to a free spot's goToSpot and the spot itself.
/// </summary>
public class ParkingLot : MonoBehaviour
{
    public Transform[] spots;
    public Transform[] goToSpots;
    public bool[] spotsTaken;
    public float curPercentFilled;

    public Transform entrancePoint;
    public Transform entrancePoint2;

    void Awake()
    {
        spotsTaken = new bool[spots.Length];
    }

    public void SetSpotTaken(int spot)
    {
        spotsTaken[spot] = true;

        int taken = 0;
        foreach (bool t in spotsTaken)
        {
            if (t)
                taken++;
        }
        curPercentFilled = (float)taken / spots.Length;
    }
}
