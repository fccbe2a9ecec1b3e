using System;
using UnityEngine;

namespace elbeRo
{
    /// <summary>
    /// Marks an array or list the inspector reports when it has null elements (gaps).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class VerifyContiguousAttribute : PropertyAttribute
    {
    }
}
