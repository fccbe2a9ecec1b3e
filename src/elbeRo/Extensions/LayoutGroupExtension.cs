/*
 * Empties a layout group by handing each matching component's GameObject to GameObjectPool rather
 * than destroying it; inactive items are skipped unless includeInactive is true.
 */
using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.Extensions
{
	public static class LayoutGroupExtension
	{
		public static void ClearItems<T>(this LayoutGroup layoutGroup, bool includeInactive = false) where T : Component
		{
			var items = layoutGroup.GetComponentsInChildren<T>(includeInactive);
			int count = items.Length;
			for (int i = 0; i < count; ++i)
				GameObjectPool.ReturnToPool(items[i].gameObject);
		}
	}
}
