using System;
using UnityEngine;

/// <summary>
/// A range of floats from min to max, serialized with its owner (see MinMaxRangeAttribute for the inspector).
/// </summary>
[Serializable]
public struct MinMaxFloat
{
	public float min;
	public float max;

	public MinMaxFloat(float min, float max)
	{
		this.min = min;
		this.max = max;
	}

	/// <summary>
	/// A random value from min to max, both included.
	/// </summary>
	public float RandomRange()
	{
		return UnityEngine.Random.Range(min, max);
	}

	/// <summary>
	/// The value at t between min (t = 0) and max (t = 1); t is clamped to 0..1.
	/// </summary>
	public float Lerp(float t)
	{
		return Mathf.Lerp(min, max, t);
	}

	/// <summary>
	/// The value kept inside min..max.
	/// </summary>
	public float Clamp(float value)
	{
		return Mathf.Clamp(value, min, max);
	}
}
