/// <summary>
/// Each name must match the MoveInOut method that MakeMoveOut invokes by name.
/// </summary>
public enum MoveOutType
{
    LEFT_OUT,
    TOP_OUT,
    BOTTOM_OUT,
    RIGHT_OUT
}
