using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.Platform.IAP
{
	/// <summary>
	/// The purchase unlocks this building.
	/// </summary>
	public sealed class BuildingComponent : AbstractIAPItemComponent
	{
		[SerializeField]
		private BuildingSettings buildingSettings;

		public BuildingSettings BuildingSettings { get { return buildingSettings; } }
	}
}
