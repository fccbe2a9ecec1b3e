/*
 * A field-only Unity property attribute that carries no data.
 */
using System;
using UnityEngine;

namespace elbeRo
{
    [AttributeUsage(AttributeTargets.Field)]
    public class VerifyNotNullOrEmptyAttribute : PropertyAttribute
    {
    }
}
