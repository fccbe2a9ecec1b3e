/*
 * A field-only property attribute that stores one int step given to its constructor.
 */
using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpinnerAttribute : PropertyAttribute
    {
        public readonly int step;

        public SpinnerAttribute(int step)
        {
            this.step = step;
        }
    }
}
