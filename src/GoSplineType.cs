/// <summary>
/// determines the 3D spline type used to draw the path
/// </summary>
public enum GoSplineType
{
    /// <summary>
    /// StraightLine is 0, the value used when no type is set.
    /// </summary>
    StraightLine,
    QuadraticBezier, // the spline lib does not support working in eulers for the bezier style splines
    CubicBezier,
    CatmullRom // the spline lib does not support working in eulers for the bezier style splines
}
