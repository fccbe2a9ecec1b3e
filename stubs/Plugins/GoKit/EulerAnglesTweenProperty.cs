// Stands in for the GoKit tween library (not in the tree): EulerAnglesTweenProperty, a Transform's Euler angles, world or local.
using UnityEngine;

/// <summary>
/// Tweens the three angles one by one. An absolute end angle is reached the short way round; a relative one
/// is added as given, so 360 makes a full turn.
/// </summary>
public class EulerAnglesTweenProperty : AbstractTweenProperty
{
	readonly Vector3 _value;
	readonly bool _useLocalEulers;
	Vector3 _startValue;
	Vector3 _endValue;

	public EulerAnglesTweenProperty(Vector3 endValue, bool isRelative = false, bool useLocalEulers = false) : base(isRelative)
	{
		_value = endValue;
		_useLocalEulers = useLocalEulers;
	}

	public override bool validateTarget(object target)
	{
		return target is Transform;
	}

	Transform Target { get { return (Transform)_ownerTween.target; } }

	Vector3 Current
	{
		get { return _useLocalEulers ? Target.localEulerAngles : Target.eulerAngles; }
		set
		{
			if (_useLocalEulers)
				Target.localEulerAngles = value;
			else
				Target.eulerAngles = value;
		}
	}

	public override void prepareForUse()
	{
		if (_ownerTween == null)
			return;
		var current = Current;
		var given = _isRelative
			? current + _value
			: current + new Vector3(Mathf.DeltaAngle(current.x, _value.x), Mathf.DeltaAngle(current.y, _value.y), Mathf.DeltaAngle(current.z, _value.z));
		_startValue = _isFrom ? given : current;
		_endValue = _isFrom ? current : given;
	}

	public override void tick(float easedTime)
	{
		Current = _startValue + (_endValue - _startValue) * easedTime;
	}
}
