using System;
using UnityEngine;

namespace elbeRo
{
    /// <summary>
    /// Hides the field in the inspector while the named field of the same object has the given
    /// value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HideIfAttribute : PropertyAttribute
    {
        public readonly string field;
        public readonly bool value;

        public HideIfAttribute(string field, bool value)
        {
            this.field = field;
            this.value = value;
        }
    }
}
