namespace Prime31.ZestKit
{
	/// <summary>
	/// Chooses how a path is interpolated through its points, from plain lerping between them to
	/// curved smoothing.
	/// </summary>
	public enum SplineType
	{
		/// <summary>
		/// Sticks some points in and lerps between them (aka. lame sauce)
		/// </summary>
		StraightLine,

		/// <summary>
		/// WARNING: implementation in progress
		/// </summary>
		QuadraticBezier,

		/// <summary>
		/// WARNING: implementation in progress
		/// </summary>
		CubicBezier,

		/// <summary>
		/// Good for smoothing a bunch of points. If you use this won't get you very far.
		/// </summary>
		CatmullRom,

		/// <summary>
		/// ZestKit will use the midpoints as control points. WARNING: currently only works for 3 and 4 points...need to go recursive
		/// </summary>
		Bezier
	}
}
