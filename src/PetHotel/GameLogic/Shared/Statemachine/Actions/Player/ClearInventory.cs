/*
 * Calls ClearInventory on the local player's record whenever its state is entered, with no
 * condition attached.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Player
{
	[AddComponentMenu("PetHotel/Shared/Player/Clear Inventory")]
	public sealed class ClearInventory : AbstractSharedAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			LocalPlayer.Instance.Record.ClearInventory();
		}
	}
}
