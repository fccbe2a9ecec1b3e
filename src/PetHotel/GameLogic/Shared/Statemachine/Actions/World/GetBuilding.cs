/*
 * On state entry, finds the local player's first building built from the configured settings and
 * writes its GameObject into a parameter reference.
 */
using System;
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Get Building")]
	public sealed class GetBuilding : AbstractSharedAction
	{
		[SerializeField]
		private BuildingSettings building;

		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private GameObjectParameter result;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// Settings are compared by reference, and only the first match counts.
			BuildingRecord buildingRecord = LocalPlayer.Instance.Record.Buildings.FindFirst((BuildingRecord b) => b.Settings == this.building);
			// If there is no record or no controller, result keeps its previous value rather than
			// being cleared, so a stale GameObject can remain.
			if (buildingRecord && buildingRecord.Controller)
			{
				this.result.Value = buildingRecord.Controller.Building.cachedGameObject;
			}
		}
	}
}
