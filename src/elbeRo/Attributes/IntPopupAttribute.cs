/*
 * A field-only property attribute holding the int values passed to its params constructor; no
 * arguments gives an empty array.
 */
using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class IntPopupAttribute : PropertyAttribute
    {
        public readonly int[] values;

        public IntPopupAttribute(params int[] values)
        {
            this.values = values;
        }
    }
}
