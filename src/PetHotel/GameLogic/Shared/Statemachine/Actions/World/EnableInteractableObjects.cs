/*
 * On state entry, forwards the interactable flag to EnableInteractableObjects on the controller of
 * a building record held in a parameter.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Enable Interactable Objects")]
	public sealed class EnableInteractableObjects : AbstractSharedAction
	{
		[SerializeField]
		private InstanceParameter buildingRecord;

		[SerializeField]
		private BoolParameter interactable = true;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// Everything is skipped when the parameter holds no BuildingRecord or the record has
			// no controller, and both cases pass silently.
			if (this.buildingRecord.Value is BuildingRecord)
			{
				BuildingController controller = (this.buildingRecord.Value as BuildingRecord).Controller;
				if (controller != null)
				{
					controller.EnableInteractableObjects(this.interactable.Value);
				}
			}
		}
	}
}
