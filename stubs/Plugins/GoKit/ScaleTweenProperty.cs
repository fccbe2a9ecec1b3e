// Stands in for the GoKit tween library (not in the tree): ScaleTweenProperty, a Transform's localScale.
using UnityEngine;

public class ScaleTweenProperty : AbstractTweenProperty
{
	readonly Vector3 _value;
	Vector3 _startValue;
	Vector3 _endValue;

	/// <summary>With isRelative the value is added to the start scale.</summary>
	public ScaleTweenProperty(Vector3 endValue, bool isRelative = false) : base(isRelative)
	{
		_value = endValue;
	}

	public override bool validateTarget(object target)
	{
		return target is Transform;
	}

	Transform Target { get { return (Transform)_ownerTween.target; } }

	public override void prepareForUse()
	{
		if (_ownerTween == null)
			return;
		var current = Target.localScale;
		var given = _isRelative ? current + _value : _value;
		_startValue = _isFrom ? given : current;
		_endValue = _isFrom ? current : given;
	}

	public override void tick(float easedTime)
	{
		Target.localScale = _startValue + (_endValue - _startValue) * easedTime;
	}
}
