/// <summary>
/// determines the state of a GoTween
/// </summary>
public enum GoTweenState
{
    /// <summary>
    /// Running is 0, so a default-valued state reads as Running.
    /// </summary>
    Running,
    Paused,
    Complete, // Used for one-shot GoTweens like Tasks and Tweens
    Destroyed
}
