using PetHotel.GameLogic.Player;
using elbeRo.Statemachine;
using elbeRo.Serialization;
using PetHotel.GameLogic.World.Buildings;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.World.Buildings
{
	/// <summary>
	/// Adds or removes player satisfaction.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Buildings/Add or Remove Satisfaction")]
	public sealed class AddRemoveSatisfaction : AbstractEnclosureAction
	{
		#region Serialized fields

		/// <summary>
		/// The points.
		/// </summary>
		[UnityEngine.SerializeField]
		private IntParameter
			points = 1;

		#endregion

		#region Statemachine events

		/// <summary>
		/// Executed when the state is entered.
		/// </summary>
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// Skips silently when no enclosure record is set, so a misconfigured parameter awards
			// nothing instead of throwing.
			if ( EnclosureRecord )
			{
				LocalPlayer.Instance.AddRemoveSatisfaction( EnclosureRecord,
				                                           points.Value );
			}
		}

		#endregion
	}
}
