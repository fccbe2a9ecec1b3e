/*
 * A field-only property attribute that stores one name string given to its constructor.
 */
using System;
using UnityEngine;

namespace elbeRo
{
    [AttributeUsage(AttributeTargets.Field)]
    public class NameAttribute : PropertyAttribute
    {
        public readonly string name;

        public NameAttribute(string name)
        {
            this.name = name;
        }
    }
}
