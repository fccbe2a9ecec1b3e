/*
 * On state entry, has the local player give food to the enclosure held in the inherited parameter;
 * it does nothing when that parameter holds no EnclosureRecord.
 */
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Give Food")]
	public sealed class GiveFood : AbstractEnclosureAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			if (base.EnclosureRecord)
			{
				LocalPlayer.Instance.GiveFood(base.EnclosureRecord);
			}
		}
	}
}
