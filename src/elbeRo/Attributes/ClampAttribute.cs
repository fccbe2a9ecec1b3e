/*
 * A field-only property attribute that just stores the float minimum and maximum given to its
 * constructor, unchecked.
 */
using System;
using UnityEngine;

namespace elbeRo
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ClampAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;

        public ClampAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
