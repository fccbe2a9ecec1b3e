// Stands in for the GoKit tween library (not in the tree): RotationQuaternionTweenProperty, a Transform's rotation or localRotation.
using System;
using UnityEngine;

public class RotationQuaternionTweenProperty : AbstractTweenProperty
{
	readonly Quaternion _value;
	readonly bool _useLocalRotation;
	Quaternion _startValue;
	Quaternion _endValue;

	/// <summary>With isRelative the value is applied on top of the start rotation (start * value).</summary>
	public RotationQuaternionTweenProperty(Quaternion endValue, bool isRelative = false, bool useLocalRotation = false) : base(isRelative)
	{
		_value = endValue;
		_useLocalRotation = useLocalRotation;
	}

	public override bool validateTarget(object target)
	{
		return target is Transform;
	}

	Transform Target { get { return (Transform)_ownerTween.target; } }

	Quaternion Current
	{
		get { return _useLocalRotation ? Target.localRotation : Target.rotation; }
		set
		{
			if (_useLocalRotation)
				Target.localRotation = value;
			else
				Target.rotation = value;
		}
	}

	public override void prepareForUse()
	{
		if (_ownerTween == null)
			return;
		var current = Current;
		var given = _isRelative ? current * _value : _value;
		_startValue = _isFrom ? given : current;
		_endValue = _isFrom ? current : given;
	}

	public override void tick(float easedTime)
	{
		Current = SlerpUnclamped(_startValue, _endValue, easedTime);
	}

	/// <summary>Spherical interpolation along the shorter arc that also extrapolates past 0 and 1 (Back, Elastic).</summary>
	static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
	{
		double dot = Quaternion.Dot(a, b);
		if (dot < 0.0)
		{
			b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			dot = -dot;
		}
		double wa, wb;
		if (dot > 0.9995)
		{
			wa = 1.0 - t;
			wb = t;
		}
		else
		{
			double theta = Math.Acos(Math.Min(dot, 1.0));
			double sinTheta = Math.Sin(theta);
			wa = Math.Sin((1.0 - t) * theta) / sinTheta;
			wb = Math.Sin(t * theta) / sinTheta;
		}
		return new Quaternion(
			(float)(a.x * wa + b.x * wb),
			(float)(a.y * wa + b.y * wb),
			(float)(a.z * wa + b.z * wb),
			(float)(a.w * wa + b.w * wb)).normalized;
	}
}
