using PetHotel.GameLogic.Minigames.Statemachine.Conditions;
using elbeRo.Serialization;
using PetHotel.GameLogic.World.Buildings;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions.World.Buildings
{
	/// <summary>
	/// Checks if an enclosure is empty.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Buildings/Is Enclosure Empty")]
	public sealed class IsEnclosureEmpty : AbstractMinigameCondition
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
			// A missing or wrongly typed record counts as empty, so the condition passes by
			// default.
			return !(enclosureRecord.Value is EnclosureRecord) || (enclosureRecord.Value as EnclosureRecord).IsEmpty;
		}

		#endregion
	}
}
