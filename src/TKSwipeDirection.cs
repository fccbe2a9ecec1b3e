/// <summary>
/// Bit flags; Horizontal, Vertical and All are unions, for example Horizontal = 1|2 = 3.
/// </summary>
[System.Flags]
public enum TKSwipeDirection
{
    Left = 1<<0,
    Right = 1<<1,
    Up = 1<<2,
    Down = 1<<4,
    
    Horizontal = Left | Right,
    Vertical = Up | Down,
    All = Left | Right | Up | Down
}
