/*
 * On state entry, turns dragging on or off for the UGUIDragDropItem on a referenced GameObject by
 * writing its IsDraggable flag.
 */
using elbeRo.Statemachine;
using elbeRo.Statemachine.Actions.UI;
using elbeRo.UI.UGUI;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	[AddComponentMenu("PetHotel/Shared/UI/Set Drag&Drop Interactable")]
	public class SetDragDropInteractable : AbstractSharedAction
	{
		[SerializeField]
		protected GameObjectParameter dragDropItem;

		[SerializeField]
		private bool interactable = true;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// There are two guards: the GameObject must exist, and it must carry a
			// UGUIDragDropItem. If either is missing, the action quietly does nothing.
			if (this.dragDropItem.Value)
			{
				UGUIDragDropItem component = this.dragDropItem.Value.GetComponent<UGUIDragDropItem>();
				if (component)
				{
					component.IsDraggable = this.interactable;
				}
			}
		}
	}
}
