/*
 * Passes the configured IntParameter to LocalPlayer.SetCredits on each state entry. Its sibling,
 * AddCredits, passes the same kind of field to AddCredits instead.
 */
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Player
{
	[AddComponentMenu("PetHotel/Shared/Player/Set Credits")]
	public sealed class SetCredits : AbstractSharedAction
	{
		[SerializeField]
		private IntParameter credits;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			LocalPlayer.Instance.SetCredits(credits);
		}
	}
}
