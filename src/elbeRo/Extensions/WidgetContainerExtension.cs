/*
 * Lets code treat NGUI's UITable and UIGrid alike. Each helper tests the concrete type and
 * forwards the call to it, so other containers are ignored, and GetSorting returns None for them.
 * ClearItems hands the game object of each child component of type T to GameObjectPool.
 */
using UnityEngine;

using System;

namespace elbeRo.Extensions
{
	public static class WidgetContainerExtension
	{
		public static void ClearItems<T>(this UIWidgetContainer container, bool includeInactive = false) where T : Component
		{
			// The search includes the container's own object when it carries a T.
			T[] list = container.GetComponentsInChildren<T>(includeInactive);
			
			int count = list.Length;
			int i = 0;
			
			for(; i < count; i++)
			{
				GameObjectPool.ReturnToPool(list[i].gameObject);
			}
		}

		public static void Reposition(this UIWidgetContainer container)
		{
			if(container is UITable)
			{
				(container as UITable).Reposition();
			}
			else if(container is UIGrid)
			{
				(container as UIGrid).Reposition();
			}
		}

		public static void SetCustomSortMethod(this UIWidgetContainer container, Comparison<Transform> onCustomSort)
		{
			if(container is UITable)
			{
				UITable table = container as UITable;
				
				table.onCustomSort = onCustomSort;
			}
			else if(container is UIGrid)
			{
				(container as UIGrid).onCustomSort = onCustomSort;
			}
		}

		public static void SetSorting(this UIWidgetContainer container, UIGrid.Sorting sorting)
		{
			if(container is UITable)
			{
				UITable table = container as UITable;
				// The two Sorting enums are cast by their numeric values, so this relies on their
				// members keeping matching numbers.
				table.sorting = (UITable.Sorting) sorting;
			}
			else if(container is UIGrid)
			{
				(container as UIGrid).sorting = sorting;
			}
		}

		public static UIGrid.Sorting GetSorting(this UIWidgetContainer container)
		{
			if(container is UITable)
			{
				UITable table = container as UITable;
				return (UIGrid.Sorting) table.sorting;
			}
			else if(container is UIGrid)
			{
				return (container as UIGrid).sorting;
			}

			return UIGrid.Sorting.None;
		}
	}
}
