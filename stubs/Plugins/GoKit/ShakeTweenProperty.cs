// Stands in for the GoKit tween library (not in the tree): ShakeTweenProperty, a random shake of a Transform that dies down.
using UnityEngine;

/// <summary>
/// Every frameMod-th step moves the chosen parts of the transform (position, scale, Euler angles) a random
/// amount, up to the magnitude on each axis, around the values they had when the tween started. The shake
/// fades linearly over the duration, whatever the ease, and the values are put back at either end.
/// </summary>
public class ShakeTweenProperty : AbstractTweenProperty
{
	readonly Vector3 _shakeMagnitude;
	readonly GoShakeType _shakeType;
	readonly int _frameMod;
	readonly bool _useLocalProperties;
	Vector3 _originalPosition;
	Vector3 _originalScale;
	Vector3 _originalEulers;
	int _stepCount;

	public ShakeTweenProperty(Vector3 shakeMagnitude, GoShakeType shakeType, int frameMod = 1, bool useLocalProperties = false)
	{
		_shakeMagnitude = shakeMagnitude;
		_shakeType = shakeType;
		_frameMod = frameMod < 1 ? 1 : frameMod;
		_useLocalProperties = useLocalProperties;
	}

	public override bool validateTarget(object target)
	{
		return target is Transform;
	}

	Transform Target { get { return (Transform)_ownerTween.target; } }

	bool Shakes(GoShakeType part) { return (_shakeType & part) == part; }

	public override void prepareForUse()
	{
		if (_ownerTween == null)
			return;
		var t = Target;
		_originalPosition = _useLocalProperties ? t.localPosition : t.position;
		_originalScale = t.localScale;
		_originalEulers = _useLocalProperties ? t.localEulerAngles : t.eulerAngles;
		_stepCount = 0;
	}

	public override void tick(float easedTime)
	{
		float time = _ownerTween.normalizedIterationTime;
		if (time <= 0f || time >= 1f)
		{
			Apply(Vector3.zero, Vector3.zero, Vector3.zero);
			return;
		}
		if (_stepCount++ % _frameMod != 0)
			return;
		float intensity = 1f - time;
		Apply(Offset(intensity), Offset(intensity), Offset(intensity));
	}

	Vector3 Offset(float intensity)
	{
		return Vector3.Scale(Random.insideUnitSphere, _shakeMagnitude) * intensity;
	}

	void Apply(Vector3 position, Vector3 scale, Vector3 eulers)
	{
		var t = Target;
		if (Shakes(GoShakeType.Position))
		{
			if (_useLocalProperties)
				t.localPosition = _originalPosition + position;
			else
				t.position = _originalPosition + position;
		}
		if (Shakes(GoShakeType.Scale))
			t.localScale = _originalScale + scale;
		if (Shakes(GoShakeType.Eulers))
		{
			if (_useLocalProperties)
				t.localEulerAngles = _originalEulers + eulers;
			else
				t.eulerAngles = _originalEulers + eulers;
		}
	}
}
