using UnityEngine;

// A stage light; while following it turns toward the band.
public class LeadLight : MonoBehaviour
{
    public bool following;
    public Transform band;

    void Update()
    {
        if (following)
        {
            transform.LookAt(band);
        }
    }
}
