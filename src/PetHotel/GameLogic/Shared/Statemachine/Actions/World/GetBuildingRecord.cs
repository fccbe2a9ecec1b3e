/*
 * On state entry, stores the local player's first building whose settings have the configured
 * animal type into an instance parameter. The type defaults to Cat.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Get Building Record")]
	public sealed class GetBuildingRecord : AbstractSharedAction
	{
		[SerializeField]
		private InstanceParameter result;

		[SerializeField]
		private AnimalType type = AnimalType.Cat;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// This is exact enum equality, not the flag test used in StartMission. The result is
			// written even when nothing matches, replacing any earlier value.
			this.result.Value = LocalPlayer.Instance.Record.Buildings.FindFirst((BuildingRecord b) => b.Settings.AnimalType == this.type);
		}
	}
}
