// Stands in for the GoKit tween library (not in the tree): ColorTweenProperty, a Color property or field of the target by name.
using UnityEngine;

/// <summary>
/// Tweens a named Color member through the accessor that validateTarget finds; if none is found,
/// prepareForUse and tick do nothing.
/// </summary>
public class ColorTweenProperty : AbstractTweenProperty
{
	readonly string _propertyName;
	readonly Color _value;
	GoMemberAccessor _accessor;
	Color _startValue;
	Color _endValue;

	public ColorTweenProperty(string propertyName, Color endValue, bool isRelative = false) : base(isRelative)
	{
		_propertyName = propertyName;
		_value = endValue;
	}

	public override bool validateTarget(object target)
	{
		_accessor = GoMemberAccessor.Find(target, _propertyName, typeof(Color));
		if (_accessor == null)
			Debug.LogWarning("GoKit: " + target + " has no Color property or field '" + _propertyName + "'");
		return _accessor != null;
	}

	public override void prepareForUse()
	{
		if (_ownerTween == null || _accessor == null)
			return;
		var current = (Color)_accessor.Get(_ownerTween.target);
		var given = _isRelative ? current + _value : _value;
		_startValue = _isFrom ? given : current;
		_endValue = _isFrom ? current : given;
	}

	public override void tick(float easedTime)
	{
		if (_accessor == null)
			return;
		_accessor.Set(_ownerTween.target, _startValue + (_endValue - _startValue) * easedTime);
	}
}
