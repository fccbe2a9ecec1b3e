/// <summary>
/// used with GoSpline to determine what smoothing type to use
/// </summary>
public enum GoSmoothingType
{
    /// <summary>
    /// Lerp is 0 and so is the default for unset fields.
    /// </summary>
    Lerp,
    Slerp
}
