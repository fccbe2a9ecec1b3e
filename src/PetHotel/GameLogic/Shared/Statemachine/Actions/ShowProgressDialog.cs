/*
 * On state entry, opens the progress dialog singleton with an image, a live progress function and
 * back-button handling.
 */
using System;
using elbeRo.Attributes;
using elbeRo.Statemachine;
using PetHotel.UI.Dialogs;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	[AddComponentMenu("PetHotel/Shared/UI/Show Progress Dialog")]
	public sealed class ShowProgressDialog : AbstractSharedAction
	{
		[SerializeField]
		private ObjectParameter image;

		[SerializeField]
		private bool hideMenu;

		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private FloatParameter progress;

		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private FloatParameter target;

		[SerializeField]
		private TriggerParameter backButtonTrigger;

		[SerializeField]
		private bool enableBackButton = true;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// The lambda reads both parameters on every call, so the bar follows later changes.
			// For example, progress 3 and target 4 give 0.75, while a zero target gives infinity
			// or NaN because float division does not throw. An image that is not a Sprite becomes
			// null through the as cast.
			MonoBehaviourSingleton<UIProgressDialog>.Instance.Show(this.image.Value as Sprite, () => this.progress.Value / this.target.Value, this.hideMenu, this.enableBackButton, delegate
			{
				// The flag is checked again inside the callback, so the trigger is set only if the
				// back button is enabled at the moment the callback runs.
				if (this.enableBackButton)
				{
					this.backButtonTrigger.Value = true;
				}
			});
		}
	}
}
