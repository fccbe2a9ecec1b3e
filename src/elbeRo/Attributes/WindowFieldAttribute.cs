using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    /// <summary>
    /// Shows a string field as a popup of the names of the menus and dialogs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class WindowFieldAttribute : PropertyAttribute
    {
    }
}
