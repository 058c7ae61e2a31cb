/*
 * Enumerates border shapes: None set to -1, then Rect and Circle.
 */
namespace BE
{
    public enum BorderType
    {
        None = -1,
        Rect = 0,
        Circle = 1,
    }
}
