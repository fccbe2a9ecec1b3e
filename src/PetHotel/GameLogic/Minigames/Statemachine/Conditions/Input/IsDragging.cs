using elbeRo.Statemachine.Conditions;
using elbeRo.Statemachine;
using elbeRo.UI.UGUI;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions.Input
{
	/// <summary>
	/// Checks whether any element is currently being dragged.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/Input/Is Dragging")]
	public sealed class IsDragging : AbstractMinigameCondition
	{
		#region Serialized fields

		/// <summary>
		/// if set to <c>true</c> [is dragging].
		/// </summary>
		[UnityEngine.SerializeField]
		private bool
			isDragging;

		#endregion

		#region Statemachine methods

		/// <summary>
		/// Validates the condition.
		/// </summary>
		/// <returns><c>true</c>, if condition is met, <c>false</c> otherwise.</returns>
		public override bool Validate()
		{
			// The flag chooses the polarity: false means the condition holds only while nothing is
			// dragged.
			return isDragging == UGUIDragDropItem.IsAnyDrag;
		}

		#endregion
	}
}
