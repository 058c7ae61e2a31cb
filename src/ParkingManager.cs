using UnityEngine;

public class ParkingManager : MonoBehaviour
{
    public static int amountofparkinglots;
    public int amountofSpaces;

    // Where the cars drive in: the first lot's entrances.
    public Transform entrancePoint;
    public Transform entrancePoint2;

    // A new scene has no lots yet.
    void Awake()
    {
        amountofparkinglots = 0;
    }

    /// <summary>
    /// Called once a lot is placed: counts the lots and their spots.
    /// </summary>
    public void AddToParkingLot()
    {
        ParkingLot[] lots = FindObjectsOfType<ParkingLot>();
        amountofparkinglots = lots.Length;
        amountofSpaces = 0;
        foreach (ParkingLot lot in lots)
        {
            amountofSpaces += lot.spots.Length;
        }
        entrancePoint = lots[0].entrancePoint;
        entrancePoint2 = lots[0].entrancePoint2;
    }
}
