using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    /// <summary>
    /// Adds space below the field in the inspector, as Space adds it above.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PostSpaceAttribute : PropertyAttribute
    {
        public readonly float height;

        public PostSpaceAttribute(float height)
        {
            this.height = height;
        }
    }
}
