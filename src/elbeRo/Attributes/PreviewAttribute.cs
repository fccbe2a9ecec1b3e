using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    /// <summary>
    /// Draws a preview of the assigned asset, shown as the given type (Sprite, Texture...).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PreviewAttribute : PropertyAttribute
    {
        public readonly Type type;

        public PreviewAttribute(Type type)
        {
            this.type = type;
        }
    }
}
