// Stands in for the GoKit tween library (not in the tree): AnchoredPositionTweenProperty, a RectTransform's anchoredPosition.
using UnityEngine;

/// <summary>The studio's addition to GoKit: moves a RectTransform within its anchors.</summary>
public class AnchoredPositionTweenProperty : AbstractTweenProperty
{
	readonly Vector2 _value;
	Vector2 _startValue;
	Vector2 _endValue;

	/// <summary>With isRelative the value is an offset added to the start position.</summary>
	public AnchoredPositionTweenProperty(Vector2 endValue, bool isRelative = false) : base(isRelative)
	{
		_value = endValue;
	}

	public override bool validateTarget(object target)
	{
		return target is RectTransform;
	}

	RectTransform Target { get { return (RectTransform)_ownerTween.target; } }

	public override void prepareForUse()
	{
		if (_ownerTween == null)
			return;
		var current = Target.anchoredPosition;
		var given = _isRelative ? current + _value : _value;
		_startValue = _isFrom ? given : current;
		_endValue = _isFrom ? current : given;
	}

	public override void tick(float easedTime)
	{
		Target.anchoredPosition = _startValue + (_endValue - _startValue) * easedTime;
	}
}
