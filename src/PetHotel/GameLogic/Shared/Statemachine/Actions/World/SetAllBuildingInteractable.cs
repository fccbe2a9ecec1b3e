/*
 * On state entry, sets IsInteractable on every building controller that
 * BuildingManager.ForEachBuilding visits.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Set All Buildings Interactable")]
	public sealed class SetAllBuildingInteractable : AbstractSharedAction
	{
		/// <summary>
		/// The field has no initializer, so it defaults to false, and an unconfigured action makes
		/// every visited building non-interactable.
		/// </summary>
		[SerializeField]
		private bool interactable;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			Singleton<BuildingManager>.Instance.ForEachBuilding(delegate(BuildingController b)
			{
				b.IsInteractable = this.interactable;
			});
		}
	}
}
