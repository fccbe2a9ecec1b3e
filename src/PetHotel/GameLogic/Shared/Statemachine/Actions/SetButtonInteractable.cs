/*
 * On state entry, sets the Interactable flag of the UGUIEventListener on a referenced button
 * GameObject.
 */
using elbeRo.Statemachine;
using elbeRo.Statemachine.Actions.UI;
using elbeRo.UI.UGUI;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	[AddComponentMenu("PetHotel/Shared/UI/Set Button Interactable")]
	public class SetButtonInteractable : AbstractSharedAction
	{
		[SerializeField]
		protected GameObjectParameter button;

		[SerializeField]
		private bool interactable = true;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// A missing or destroyed GameObject fails Unity's bool check, and the action then does
			// nothing.
			if (this.button.Value)
			{
				UGUIEventListener.Get(this.button.Value).Interactable = this.interactable;
			}
		}
	}
}
