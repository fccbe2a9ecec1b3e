/*
 * Field-less pooled event; listeners react to its type alone, with nothing to reset.
 */
using UnityEngine;

public class UpdateIAPItemsEvent : GameEvent
{
}
