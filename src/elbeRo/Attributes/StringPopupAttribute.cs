/*
 * A field-only property attribute holding the strings passed to its params constructor; no
 * arguments gives an empty array.
 */
using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class StringPopupAttribute : PropertyAttribute
    {
        public readonly string[] options;

        public StringPopupAttribute(params string[] options)
        {
            this.options = options;
        }
    }
}
