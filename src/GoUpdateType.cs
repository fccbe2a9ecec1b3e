/// <summary>
/// determines the update type
/// </summary>
public enum GoUpdateType
{
    /// <summary>
    /// Update is 0, the default when no update type is assigned.
    /// </summary>
    Update,
    LateUpdate,
    FixedUpdate,
    TimeScaleIndependentUpdate
}
