/*
 * Adds the configured credit amount to the local player on each state entry. The IntParameter goes
 * straight to LocalPlayer.AddCredits, so re-entering the state adds it again.
 */
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Player
{
	[AddComponentMenu("PetHotel/Shared/Player/Add Credits")]
	public sealed class AddCredits : AbstractSharedAction
	{
		[SerializeField]
		private IntParameter credits;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			LocalPlayer.Instance.AddCredits(credits);
		}
	}
}
