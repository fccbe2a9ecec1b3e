/*
 * On entering its state, runs the base enter logic and then hides the UIProgressDialog singleton,
 * the counterpart to the Show call in ShowProgressDialog.
 */
using System;
using elbeRo.Attributes;
using elbeRo.Statemachine;
using PetHotel.UI.Dialogs;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	[AddComponentMenu("PetHotel/Shared/UI/Hide Progress Dialog")]
	public sealed class HideProgressDialog : AbstractSharedAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			MonoBehaviourSingleton<UIProgressDialog>.Instance.Hide(null);
		}
	}
}
