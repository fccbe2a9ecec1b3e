// Stands in for the GoKit tween library (not in the tree): GoTween, a tween of properties of one target object.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives its properties on one target with the eased progress of its clock. The properties take the
/// target's values as their start the first time the tween sets the target (on its first step after the
/// delay, or the first goTo). A destroyed target stops the tween.
/// </summary>
public class GoTween : AbstractGoTween
{
	readonly object _target;
	readonly bool _isFrom;
	readonly List<AbstractTweenProperty> _tweenProperties = new List<AbstractTweenProperty>();
	bool _isPrepared;

	public GoTween(object target, float duration, GoTweenConfig config) : this(target, duration, config, false) { }

	/// <summary>With isFrom the properties' values are the start and the target's current values the end (Go.from).</summary>
	internal GoTween(object target, float duration, GoTweenConfig config, bool isFrom) : base(duration, config ?? new GoTweenConfig())
	{
		_target = target;
		_isFrom = isFrom;
		if (config == null)
			return;
		easeType = config.easeType;
		foreach (var property in config.tweenProperties)
			addTweenProperty(property);
	}

	public object target { get { return _target; } }

	public GoEaseType easeType { get; set; }

	/// <summary>The curve used when easeType is AnimationCurve, evaluated over 0..1; without one the ease is linear.</summary>
	public AnimationCurve easeCurve { get; set; }

	/// <summary>A property the target cannot take is left out with a warning.</summary>
	public void addTweenProperty(AbstractTweenProperty tweenProp)
	{
		if (tweenProp == null || _tweenProperties.Contains(tweenProp))
			return;
		if (!tweenProp.validateTarget(_target))
		{
			Debug.LogWarning("GoKit: " + tweenProp.GetType().Name + " cannot tween " + (_target ?? "null"));
			return;
		}
		tweenProp.init(this);
		if (_isFrom)
			tweenProp.setIsFrom();
		_tweenProperties.Add(tweenProp);
		if (_isPrepared && isValid())
			tweenProp.prepareForUse();
	}

	internal override bool isValid()
	{
		var unityObject = _target as Object;
		return ReferenceEquals(unityObject, null) || unityObject;
	}

	internal override void apply()
	{
		if (!isValid())
			return;
		if (!_isPrepared)
		{
			_isPrepared = true;
			foreach (var property in _tweenProperties)
				property.prepareForUse();
		}
		float easedTime = GoEasing.Evaluate(easeType, normalizedIterationTime, easeCurve);
		foreach (var property in _tweenProperties.ToArray())
			property.tick(easedTime);
	}
}
