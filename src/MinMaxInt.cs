using System;
using UnityEngine;

/// <summary>
/// A range of ints from min to max, serialized with its owner (see MinMaxRangeAttribute for the inspector).
/// </summary>
[Serializable]
public struct MinMaxInt
{
	public int min;
	public int max;

	public MinMaxInt(int min, int max)
	{
		this.min = min;
		this.max = max;
	}

	/// <summary>
	/// A random value from min to max; max itself only when inclusive is set (min when the range is empty).
	/// </summary>
	public int RandomRange(bool inclusive)
	{
		return UnityEngine.Random.Range(min, inclusive ? max + 1 : max);
	}

	public override string ToString()
	{
		return string.Format("[{0}, {1}]", min, max);
	}
}
