/*
 * On state entry, shows the tutorial dialog singleton with the configured sprite and message.
 */
using elbeRo;
using elbeRo.Attributes;
using elbeRo.Statemachine;
using PetHotel.UI.Dialogs;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	[AddComponentMenu("PetHotel/Shared/UI/Show Tutorial Dialog")]
	public sealed class ShowTutorialDialog : AbstractSharedAction
	{
		/// <summary>
		/// Marked as a localized string and passed unchanged to Show; this class does no lookup of
		/// its own.
		/// </summary>
		[SerializeField]
		[LocalizedString]
		private string message;

		[SerializeField]
		[Preview(typeof(Sprite))]
		private Sprite image;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			MonoBehaviourSingleton<UITutorialDialog>.Instance.Show(this.image, this.message);
		}
	}
}
