/// <summary>
/// Orders in which an operation can run, from all at once to inward or outward.
/// </summary>
public enum OperationDirection
{
    AllAtOnce = 0,
    LeftToRight = 1,
    RightToLeft = 2,
    InsideOut = 3,
    OutsideIn = 4,
}
