/*
 * On state entry, sets IsInteractable on the controller of a single building record taken from a
 * parameter, whereas SetBuildingInteractable matches buildings by their settings.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Set Is Interactable")]
	public sealed class SetIsInteractable : AbstractSharedAction
	{
		[SerializeField]
		private InstanceParameter buildingRecord;

		[SerializeField]
		private BoolParameter interactable = true;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// A BuildingRecord with a controller is required; otherwise nothing changes. The
			// BoolParameter defaults to true.
			if (this.buildingRecord.Value is BuildingRecord)
			{
				BuildingController controller = (this.buildingRecord.Value as BuildingRecord).Controller;
				if (controller != null)
				{
					controller.IsInteractable = this.interactable;
				}
			}
		}
	}
}
