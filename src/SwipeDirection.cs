/// <summary>
/// One swipe direction out of four; unlike TKSwipeDirection, the values cannot be combined.
/// </summary>
public enum SwipeDirection
{
    Left,
    Right,
    Up,
    Down
}
