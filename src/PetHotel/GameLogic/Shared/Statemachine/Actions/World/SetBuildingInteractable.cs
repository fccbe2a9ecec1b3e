/*
 * On state entry, sets IsInteractable on each building controller whose record settings match the
 * configured settings.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Set Building Interactable")]
	public sealed class SetBuildingInteractable : AbstractSharedAction
	{
		[SerializeField]
		private BuildingSettings building;

		[SerializeField]
		private bool interactable;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			Singleton<BuildingManager>.Instance.ForEachBuilding(delegate(BuildingController b)
			{
				// Unlike the FindFirst lookups, every matching building is changed, so two
				// buildings that share settings both switch. The interactable field defaults to
				// false.
				if (b.Record.Settings == this.building)
				{
					b.IsInteractable = this.interactable;
				}
			});
		}
	}
}
