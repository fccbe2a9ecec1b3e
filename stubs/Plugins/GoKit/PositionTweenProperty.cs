// Stands in for the GoKit tween library (not in the tree): PositionTweenProperty, a Transform's position or localPosition.
using UnityEngine;

public class PositionTweenProperty : AbstractTweenProperty
{
	readonly Vector3 _value;
	readonly bool _useLocalPosition;
	Vector3 _startValue;
	Vector3 _endValue;

	/// <summary>With isRelative the value is an offset added to the start position.</summary>
	public PositionTweenProperty(Vector3 endValue, bool isRelative = false, bool useLocalPosition = false) : base(isRelative)
	{
		_value = endValue;
		_useLocalPosition = useLocalPosition;
	}

	public override bool validateTarget(object target)
	{
		return target is Transform;
	}

	Transform Target { get { return (Transform)_ownerTween.target; } }

	Vector3 Current
	{
		get { return _useLocalPosition ? Target.localPosition : Target.position; }
		set
		{
			if (_useLocalPosition)
				Target.localPosition = value;
			else
				Target.position = value;
		}
	}

	public override void prepareForUse()
	{
		if (_ownerTween == null)
			return;
		var current = Current;
		var given = _isRelative ? current + _value : _value;
		_startValue = _isFrom ? given : current;
		_endValue = _isFrom ? current : given;
	}

	public override void tick(float easedTime)
	{
		Current = _startValue + (_endValue - _startValue) * easedTime;
	}
}
