/*
 * Component that only exposes a foodPlace Transform set in the Inspector.
 */
using UnityEngine;

public class VendorObject : MonoBehaviour
{
    public Transform foodPlace;
}
