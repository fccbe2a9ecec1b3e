using elbeRo.Serialization;
using PetHotel.GameLogic.Minigames.Statemachine.Conditions;
using PetHotel.GameLogic.World.Buildings;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions.World.Buildings
{
	/// <summary>
	/// Checks if an enclosure is the target of the minigame.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Buildings/Is Enclosure Target")]
	public sealed class IsEnclosureTarget : AbstractMinigameCondition
	{
		#region Serialized fields

		/// <summary>
		/// The enclosure record.
		/// </summary>
		[UnityEngine.SerializeField]
		private InstanceParameter
			enclosure;

		/// <summary>
		/// if set to <c>true</c> equals.
		/// </summary>
		[UnityEngine.SerializeField]
		private bool
			equals = true;

		#endregion

		#region Statemachine methods

		/// <summary>
		/// Gets the current runtime of the statemchine.
		/// </summary>
		/// <value>The runtime.</value>
		public MinigameRuntime Runtime
		{
			get
			{
				// Assumes the parent is a minigame state machine run by a StatemachineController;
				// any other parent throws when cast.
				return ((Parent.ParentStatemachine as MinigameStatemachine).Controller as StatemachineController).Runtime as MinigameRuntime;
			}
		}

		/// <summary>
		/// Validates the condition.
		/// </summary>
		/// <returns><c>true</c> if the condition is met; otherwise, <c>false</c>.</returns>
		public override bool Validate()
		{
			// Unlike the other checks, a missing enclosure always fails here, even when equals is
			// false. The object casts compare references and bypass Unity's overloaded equality.
			return enclosure.Value is EnclosureRecord && ((object)Runtime.Target == (object)(enclosure.Value as EnclosureRecord).Controller) == equals;
		}

		#endregion
	}
}
