using elbeRo.Serialization;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.World.Buildings
{
	/// <summary>
	/// Sets an enclosure to IsDirty, to trigger a building alert.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Buildings/Set Is Dirty")]
	public sealed class SetIsDirty : AbstractEnclosureAction
	{
		#region Serialized fields

		/// <summary>
		/// The dirty state to set.
		/// </summary>
		[UnityEngine.SerializeField]
		private BoolParameter
			isDirty;

		#endregion

		#region Statemachine events

		/// <summary>
		/// Handles the OnStateEnter event.
		/// </summary>
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			if ( EnclosureRecord )
			{
				// Nothing is written when no enclosure record is set.
				EnclosureRecord.IsDirty = isDirty;
			}
		}

		#endregion
	}
}
