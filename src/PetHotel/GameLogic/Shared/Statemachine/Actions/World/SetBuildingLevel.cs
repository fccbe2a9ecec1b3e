/*
 * On state entry, sets the current level of the local player's first building built from the
 * configured settings.
 */
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Set Building Level")]
	public sealed class SetBuildingLevel : AbstractSharedAction
	{
		[SerializeField]
		private BuildingSettings building;

		/// <summary>
		/// Defaults to 1 and is passed unchecked to SetCurrentLevel, with the second argument set
		/// to true.
		/// </summary>
		[SerializeField]
		private int level = 1;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			BuildingRecord buildingRecord = LocalPlayer.Instance.Record.Buildings.FindFirst((BuildingRecord b) => b.Settings == this.building);
			// If no record matches, nothing changes. Later buildings with the same settings are
			// never touched.
			if (buildingRecord)
			{
				buildingRecord.SetCurrentLevel(this.level, true);
			}
		}
	}
}
