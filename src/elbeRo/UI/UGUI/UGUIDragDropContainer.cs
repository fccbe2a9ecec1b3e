using UnityEngine;
using UnityEngine.EventSystems;

namespace elbeRo.UI.UGUI
{
	/// <summary>
	/// Drop target for UGUIDragDropItems: an item dropped here becomes its child instead of going back
	/// to its old parent.
	/// </summary>
	[AddComponentMenu("elbeRo/UI/UGUI/UGUI: DragDropContainer")]
	public class UGUIDragDropContainer : CachedMonoBehaviour, IDropHandler
	{
		public void OnDrop(PointerEventData eventData)
		{
			var item = eventData.pointerDrag ? eventData.pointerDrag.GetComponent<UGUIDragDropItem>() : null;
			if (item && item.IsDragging)
				item.cachedTransform.SetParent(cachedTransform, true);
		}
	}
}
