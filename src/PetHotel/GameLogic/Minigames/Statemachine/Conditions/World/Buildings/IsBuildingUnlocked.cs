using elbeRo.Serialization;
using PetHotel.GameLogic.Minigames.Statemachine.Conditions;
using PetHotel.GameLogic.World.Buildings;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions.World.Buildings
{
	/// <summary>
	/// Validates the condition if a building is unlocked.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Buildings/Is Building Unlocked")]
	public sealed class IsBuildingUnlocked : AbstractMinigameCondition
	{
		#region Serialized fields
		
		/// <summary>
		/// The building record.
		/// </summary>
		[UnityEngine.SerializeField]
		private InstanceParameter
			buildingRecord;

		#endregion

		#region Statemachine methods
		
		/// <summary>
		/// Validates the condition.
		/// </summary>
		/// <returns><c>true</c> if the condition is met; otherwise, <c>false</c>.</returns>
		public override bool Validate()
		{
			// A missing or wrongly typed record counts as unlocked, so the condition passes rather
			// than blocking.
			return !(buildingRecord.Value is BuildingRecord) || (buildingRecord.Value as BuildingRecord).IsUnlocked;
		}

		#endregion
	}
}
