/*
 * Works like SetWindowInteractable, but on state entry it passes the excluding GameObject along to
 * SetInteractableExcluding together with the interactable flag.
 */
using System;
using elbeRo.Attributes;
using elbeRo.Statemachine;
using elbeRo.UI.Menu;
using PetHotel.Extensions;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	[AddComponentMenu("PetHotel/Shared/UI/Set Window Interactable (Excluding)")]
	public class SetWindowInteractableExcluding : AbstractSharedAction
	{
		[SerializeField]
		[WindowField]
		protected string windowName;

		[SerializeField]
		private GameObjectParameter excluding;

		[SerializeField]
		private bool interactable = true;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// Only active IWindow components are searched, because GetComponentsInChildren without
			// includeInactive does not return inactive ones.
			IWindow[] componentsInChildren = MonoBehaviourSingleton<MenuManager>.Instance.GetComponentsInChildren<IWindow>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				// Only the first window whose name equals windowName exactly is changed; if no
				// window matches, no call is made.
				if (!(componentsInChildren[i].Object.name != this.windowName))
				{
					IWindowExtension.SetInteractableExcluding(componentsInChildren[i], this.interactable, this.excluding.Value);
					break;
				}
			}
		}
	}
}
