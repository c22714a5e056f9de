/// <summary>
/// Each name must match the MoveInOut method that MakeMoveIn invokes by name.
/// </summary>
public enum MoveInType
{
    LEFT_IN,
    TOP_IN,
    BOTTOM_IN,
    RIGHT_IN
}
