/// <summary>
/// Four parts of the day, numbered 0 for Morning through 3 for Night.
/// </summary>
public enum TimeOfDay
{
    Morning = 0,
    Noon = 1,
    Evening = 2,
    Night = 3,
}
