// Stands in for the GoKit tween library (not in the tree): PositionPathTweenProperty, a Transform's position along a GoSpline.
using UnityEngine;

/// <summary>Moves the transform along the path at an even speed; with isRelative the path is offset by the start position.</summary>
public class PositionPathTweenProperty : AbstractTweenProperty
{
	readonly GoSpline _path;
	readonly bool _useLocalPosition;
	Vector3 _offset;

	public PositionPathTweenProperty(GoSpline path, bool isRelative = false, bool useLocalPosition = false) : base(isRelative)
	{
		_path = path;
		_useLocalPosition = useLocalPosition;
	}

	public override bool validateTarget(object target)
	{
		return target is Transform && _path != null;
	}

	Transform Target { get { return (Transform)_ownerTween.target; } }

	public override void prepareForUse()
	{
		if (_ownerTween == null)
			return;
		_path.buildPath();
		_offset = _isRelative ? (_useLocalPosition ? Target.localPosition : Target.position) : Vector3.zero;
	}

	public override void tick(float easedTime)
	{
		var point = _offset + _path.getPointOnPath(_isFrom ? 1f - easedTime : easedTime);
		if (_useLocalPosition)
			Target.localPosition = point;
		else
			Target.position = point;
	}
}
