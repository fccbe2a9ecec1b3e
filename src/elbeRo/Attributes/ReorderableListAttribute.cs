/*
 * A field-only property attribute holding four switches for a reorderable list: dragging, header,
 * add button and remove button.
 */
using System;
using UnityEngine;

namespace elbeRo
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ReorderableListAttribute : PropertyAttribute
    {
        public readonly bool draggable;
        public readonly bool displayHeader;
        public readonly bool displayAddButton;
        public readonly bool displayRemoveButton;

        /// <summary>
        /// All four switches must be passed; none has a default value.
        /// </summary>
        public ReorderableListAttribute(bool draggable, bool displayHeader, bool displayAddButton,
            bool displayRemoveButton)
        {
            this.draggable = draggable;
            this.displayHeader = displayHeader;
            this.displayAddButton = displayAddButton;
            this.displayRemoveButton = displayRemoveButton;
        }
    }
}
