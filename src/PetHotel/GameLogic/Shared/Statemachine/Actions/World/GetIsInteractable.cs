/*
 * On state entry, reads whether the building behind a record parameter is interactable and writes
 * the answer to a bool parameter reference.
 */
using System;
using elbeRo.Statemachine;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Get Is Interactable")]
	public sealed class GetIsInteractable : AbstractSharedAction
	{
		[SerializeField]
		private InstanceParameter buildingRecord;

		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private BoolParameter result = false;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// The value is read through the record's Building, not its Controller. With no
			// BuildingRecord or no building, result is left as it was, which is false unless it
			// was set earlier.
			if (this.buildingRecord.Value is BuildingRecord)
			{
				AbstractBuilding building = (this.buildingRecord.Value as BuildingRecord).Building;
				if (building != null)
				{
					this.result.Value = building.IsInteractable;
				}
			}
		}
	}
}
