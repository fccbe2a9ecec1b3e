/*
 * Marks the transform that UGUIDragDropItem uses as the parent for items being dragged.
 */
using UnityEngine;

namespace elbeRo.UI.UGUI
{
	public class UGUIDragDropRoot : WeakMonoBehaviourSingleton<UGUIDragDropRoot>
	{
	}
}
