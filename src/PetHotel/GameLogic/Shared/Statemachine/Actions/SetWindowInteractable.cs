/*
 * Finds a window by GameObject name among the IWindow components under MenuManager and, on state
 * entry, sets whether it is interactable.
 */
using System;
using elbeRo.Attributes;
using elbeRo.Statemachine;
using elbeRo.UI.Menu;
using PetHotel.Extensions;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	[AddComponentMenu("PetHotel/Shared/UI/Set Window Interactable")]
	public class SetWindowInteractable : AbstractSharedAction
	{
		[SerializeField]
		[WindowField]
		protected string windowName;

		[SerializeField]
		private bool interactable = true;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// GetComponentsInChildren without includeInactive skips inactive objects, so a window
			// on a deactivated GameObject is not found.
			IWindow[] componentsInChildren = MonoBehaviourSingleton<MenuManager>.Instance.GetComponentsInChildren<IWindow>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				// Names must match exactly. The first match wins and the loop stops, so later
				// windows with the same name are left untouched.
				if (!(componentsInChildren[i].Object.name != this.windowName))
				{
					IWindowExtension.SetInteractable(componentsInChildren[i], this.interactable);
					break;
				}
			}
		}
	}
}
