/*
 * A field-only Unity property attribute that carries no data.
 */
using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class GuidAttribute : PropertyAttribute
    {
    }
}
