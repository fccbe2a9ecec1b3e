/*
 * On state entry, sets the water bowl state of the enclosure held in the inherited parameter. The
 * state defaults to Filled.
 */
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Set Water Bowl State")]
	public sealed class SetWaterBowlState : AbstractEnclosureAction
	{
		[SerializeField]
		private BowlState state = BowlState.Filled;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// Skipped when the parameter holds no EnclosureRecord.
			if (base.EnclosureRecord)
			{
				base.EnclosureRecord.WaterBowlState = this.state;
			}
		}
	}
}
