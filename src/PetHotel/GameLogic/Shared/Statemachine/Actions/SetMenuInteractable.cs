/*
 * On state entry, looks up a menu by the inherited menuName through MenuManager and sets whether
 * it is interactable.
 */
using elbeRo.Statemachine;
using elbeRo.Statemachine.Actions.UI;
using elbeRo.UI.Menu;
using elbeRo.UI.UGUI;
using PetHotel.Extensions;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	[AddComponentMenu("PetHotel/Shared/UI/Set Menu Interactable")]
	public sealed class SetMenuInteractable : AbstractMenuAction
	{
		/// <summary>
		/// The default is false, so an unconfigured action makes the menu non-interactable. If
		/// GetMenu returns nothing, nothing changes.
		/// </summary>
		[SerializeField]
		private BoolParameter interactable = false;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			Menu menu = MonoBehaviourSingleton<MenuManager>.Instance.GetMenu(this.menuName);
			if (menu)
			{
				IWindowExtension.SetInteractable(menu, this.interactable);
			}
		}
	}
}
