/// <summary>
/// Swipe progress states: idle, running and finished.
/// </summary>
public enum SwipeState
{
    Idle,
    Running,
    Finished
}
