/*
 * Shows a tutorial message through the UITutorialMessage singleton and, if asked to, keeps the
 * action unfinished until the message's completion callback runs.
 */
using elbeRo;
using elbeRo.Statemachine;
using PetHotel.UI.Dialogs;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	[AddComponentMenu("PetHotel/Shared/UI/Show Tutorial Message")]
	public sealed class ShowTutorialMessage : AbstractSharedAction
	{
		[SerializeField]
		[LocalizedString]
		private string message;

		[SerializeField]
		private bool waitForFinish;

		[SerializeField]
		private float time = 1f;

		[SerializeField]
		private bool sound = true;

		[SerializeField]
		private bool cancelPrevious = true;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// IsFinished is set before Show so that a callback fired during Show is not
			// overwritten. With waitForFinish false, the action counts as finished at once;
			// otherwise it finishes only when the callback runs.
			base.IsFinished = !this.waitForFinish;
			MonoBehaviourSingleton<UITutorialMessage>.Instance.Show(this.message, true, this.time, this.sound, this.cancelPrevious, delegate
			{
				base.IsFinished = true;
			});
		}
	}
}
