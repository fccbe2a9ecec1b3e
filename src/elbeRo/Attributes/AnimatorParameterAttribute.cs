using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    /// <summary>
    /// Shows a string field as a popup of an Animator's parameters of the given type; Target names
    /// the field that holds the Animator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AnimatorParameterAttribute : PropertyAttribute
    {
        public readonly AnimatorControllerParameterType type;

        public string Target { get; set; }

        public AnimatorParameterAttribute(AnimatorControllerParameterType type)
        {
            this.type = type;
        }
    }
}
