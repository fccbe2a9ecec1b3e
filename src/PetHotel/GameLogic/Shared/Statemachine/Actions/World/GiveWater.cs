/*
 * On state entry, has the local player give water to the enclosure held in the inherited
 * parameter; it does nothing when that parameter holds no EnclosureRecord.
 */
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Give Water")]
	public sealed class GiveWater : AbstractEnclosureAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			if (base.EnclosureRecord)
			{
				LocalPlayer.Instance.GiveWater(base.EnclosureRecord);
			}
		}
	}
}
