using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    /// <summary>
    /// Draws a float of seconds as a time span (days, hours, minutes, seconds).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TimeSpanAttribute : PropertyAttribute
    {
    }
}
