/*
 * Asks the local player to save each time its state is entered, so a state that is re-entered
 * saves again.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Player
{
	[AddComponentMenu("PetHotel/Shared/Player/Save")]
	public sealed class Save : AbstractSharedAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			LocalPlayer.Instance.Save();
		}
	}
}
