using elbeRo.Serialization;
using PetHotel.GameLogic.Minigames.Statemachine.Conditions;
using PetHotel.GameLogic.World.Buildings;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions.World.Buildings
{
	/// <summary>
	/// Validates the condition if an enclosure is unlocked.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Buildings/Is Enclosure Unlocked")]
	public sealed class IsEnclosureUnlocked : AbstractMinigameCondition
	{
		#region Serialized fields

		/// <summary>
		/// The enclosure record.
		/// </summary>
		[UnityEngine.SerializeField]
		private InstanceParameter
			enclosureRecord;

		#endregion

		#region Statemachine methods

		/// <summary>
		/// Validates the condition.
		/// </summary>
		/// <returns><c>true</c> if the condition is met; otherwise, <c>false</c>.</returns>
		public override bool Validate()
		{
			// A missing or wrongly typed record counts as unlocked, so the condition passes by
			// default.
			return !(enclosureRecord.Value is EnclosureRecord) || (enclosureRecord.Value as EnclosureRecord).IsUnlocked;
		}

		#endregion
	}
}
