using System;
using UnityEngine;

/// <summary>
/// Shows a MinMaxFloat or MinMaxInt field as a range slider between min and max.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class MinMaxRangeAttribute : PropertyAttribute
{
    public readonly float min;
    public readonly float max;

    public MinMaxRangeAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
