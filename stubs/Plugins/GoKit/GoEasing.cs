// Stands in for the GoKit tween library (not in the tree): the easing functions behind GoEaseType.
using System;
using UnityEngine;

/// <summary>
/// Maps a tween's normalized time (0 at the start, 1 at the end) to its progress. Every curve but Punch
/// runs from 0 to 1; Back and Elastic overshoot on the way, Punch starts and ends at 0.
/// </summary>
internal static class GoEasing
{
	const float HalfPi = Mathf.PI * 0.5f;
	const float BackOvershoot = 1.70158f;
	const float BackInOutOvershoot = BackOvershoot * 1.525f;

	internal static float Evaluate(GoEaseType easeType, float t, AnimationCurve curve = null)
	{
		switch (easeType)
		{
			case GoEaseType.Linear: return t;

			case GoEaseType.SineIn: return 1f - (float)Math.Cos(t * HalfPi);
			case GoEaseType.SineOut: return (float)Math.Sin(t * HalfPi);
			case GoEaseType.SineInOut: return 0.5f * (1f - (float)Math.Cos(t * Mathf.PI));

			case GoEaseType.QuadIn: return PowerIn(t, 2);
			case GoEaseType.QuadOut: return PowerOut(t, 2);
			case GoEaseType.QuadInOut: return PowerInOut(t, 2);
			case GoEaseType.CubicIn: return PowerIn(t, 3);
			case GoEaseType.CubicOut: return PowerOut(t, 3);
			case GoEaseType.CubicInOut: return PowerInOut(t, 3);
			case GoEaseType.QuartIn: return PowerIn(t, 4);
			case GoEaseType.QuartOut: return PowerOut(t, 4);
			case GoEaseType.QuartInOut: return PowerInOut(t, 4);
			case GoEaseType.QuintIn: return PowerIn(t, 5);
			case GoEaseType.QuintOut: return PowerOut(t, 5);
			case GoEaseType.QuintInOut: return PowerInOut(t, 5);

			case GoEaseType.ExpoIn: return ExpoIn(t);
			case GoEaseType.ExpoOut: return 1f - ExpoIn(1f - t);
			case GoEaseType.ExpoInOut: return InOut(ExpoIn, t);

			case GoEaseType.CircIn: return CircIn(t);
			case GoEaseType.CircOut: return 1f - CircIn(1f - t);
			case GoEaseType.CircInOut: return InOut(CircIn, t);

			case GoEaseType.ElasticIn: return ElasticIn(t);
			case GoEaseType.ElasticOut: return 1f - ElasticIn(1f - t);
			case GoEaseType.ElasticInOut: return InOut(ElasticIn, t);

			case GoEaseType.BackIn: return BackIn(t, BackOvershoot);
			case GoEaseType.BackOut: return 1f - BackIn(1f - t, BackOvershoot);
			case GoEaseType.BackInOut: return t < 0.5f
				? 0.5f * BackIn(2f * t, BackInOutOvershoot)
				: 1f - 0.5f * BackIn(2f - 2f * t, BackInOutOvershoot);

			case GoEaseType.BounceIn: return 1f - BounceOut(1f - t);
			case GoEaseType.BounceOut: return BounceOut(t);
			case GoEaseType.BounceInOut: return t < 0.5f
				? 0.5f * (1f - BounceOut(1f - 2f * t))
				: 0.5f + 0.5f * BounceOut(2f * t - 1f);

			case GoEaseType.Punch: return Punch(t);

			case GoEaseType.AnimationCurve: return curve != null ? curve.Evaluate(t) : t;

			default: return t;
		}
	}

	#region Curves

	static float PowerIn(float t, int power)
	{
		return (float)Math.Pow(t, power);
	}

	static float PowerOut(float t, int power)
	{
		return 1f - (float)Math.Pow(1f - t, power);
	}

	static float PowerInOut(float t, int power)
	{
		return t < 0.5f
			? 0.5f * (float)Math.Pow(2f * t, power)
			: 1f - 0.5f * (float)Math.Pow(2f - 2f * t, power);
	}

	/// <summary>The first half is the In curve squeezed into [0, 0.5], the second its mirror image.</summary>
	static float InOut(Func<float, float> easeIn, float t)
	{
		return t < 0.5f ? 0.5f * easeIn(2f * t) : 1f - 0.5f * easeIn(2f - 2f * t);
	}

	static float ExpoIn(float t)
	{
		return t <= 0f ? 0f : (float)Math.Pow(2.0, 10.0 * (t - 1.0));
	}

	static float CircIn(float t)
	{
		float c = Mathf.Clamp(t, -1f, 1f);
		return 1f - (float)Math.Sqrt(1f - c * c);
	}

	/// <summary>A sine with a period of 0.3 whose amplitude grows exponentially up to 1 at the end.</summary>
	static float ElasticIn(float t)
	{
		if (t <= 0f)
			return 0f;
		if (t >= 1f)
			return 1f;
		const double period = 0.3;
		double u = t - 1.0;
		return (float)(-Math.Pow(2.0, 10.0 * u) * Math.Sin((u - period / 4.0) * (2.0 * Math.PI) / period));
	}

	/// <summary>Pulls back by up to about 10% before moving forward.</summary>
	static float BackIn(float t, float overshoot)
	{
		return t * t * ((overshoot + 1f) * t - overshoot);
	}

	/// <summary>Four parabolic arcs, each bounce lower than the one before.</summary>
	static float BounceOut(float t)
	{
		const float n = 7.5625f;
		const float d = 2.75f;
		if (t < 1f / d)
			return n * t * t;
		if (t < 2f / d)
		{
			t -= 1.5f / d;
			return n * t * t + 0.75f;
		}
		if (t < 2.5f / d)
		{
			t -= 2.25f / d;
			return n * t * t + 0.9375f;
		}
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}

	/// <summary>
	/// Three damped swings around the start: the first reaches the full change at t = 1/12, each later one
	/// is smaller, and the value is back at 0 when t reaches 1.
	/// </summary>
	static float Punch(float t)
	{
		if (t <= 0f || t >= 1f)
			return 0f;
		return (float)Math.Sin(t * 6.0 * Math.PI) * (1f - t) * (12f / 11f);
	}

	#endregion
}
