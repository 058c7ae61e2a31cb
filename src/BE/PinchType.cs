/*
 * Enumerates pinch kinds Zoom, Rotate and Up, with None as -1 and Max as 3.
 */
namespace BE
{
    public enum PinchType
    {
        None = -1,
        Zoom = 0,
        Rotate = 1,
        Up = 2,
        Max = 3,
    }
}
