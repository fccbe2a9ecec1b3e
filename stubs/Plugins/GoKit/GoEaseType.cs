// Stands in for the GoKit tween library (not in the tree): GoEaseType, the easing curves a tween can use.
/// <summary>
/// The shape of a tween's progress over its duration. In speeds up from the start, Out slows down into the
/// end, InOut does both. Punch leaves the start value, swings around it and returns to it; AnimationCurve
/// uses the tween's easeCurve.
/// </summary>
public enum GoEaseType
{
	Linear,
	SineIn,
	SineOut,
	SineInOut,
	QuadIn,
	QuadOut,
	QuadInOut,
	CubicIn,
	CubicOut,
	CubicInOut,
	QuartIn,
	QuartOut,
	QuartInOut,
	QuintIn,
	QuintOut,
	QuintInOut,
	ExpoIn,
	ExpoOut,
	ExpoInOut,
	CircIn,
	CircOut,
	CircInOut,
	ElasticIn,
	ElasticOut,
	ElasticInOut,
	BackIn,
	BackOut,
	BackInOut,
	BounceIn,
	BounceOut,
	BounceInOut,
	Punch,
	AnimationCurve
}
