/// <summary>
/// None is 0, so an unset field means no look-at target.
/// </summary>
public enum GoLookAtType
{
    None,
    NextPathNode,   // uses Position, EulerAngles or RotationAngles depending on whether those were set in addition to elapsedTime
    TargetTransform // uses Position, EulerAngles or RotationAngles
}
