using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    /// <summary>
    /// Shows a string field as a popup of an Animator's states; Target names the field that holds
    /// the Animator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AnimatorStateAttribute : PropertyAttribute
    {
        public string Target { get; set; }
    }
}
