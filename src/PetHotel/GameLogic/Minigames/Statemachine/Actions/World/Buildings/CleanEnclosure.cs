using PetHotel.GameLogic.Player;
using elbeRo.Serialization;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.World.Buildings
{
	/// <summary>
	/// Cleans an enclosure.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Buildings/Clean Enclosure")]
	public sealed class CleanEnclosure : AbstractEnclosureAction
	{
		#region Statemachine events

		/// <summary>
		/// Executed when the state is entered.
		/// </summary>
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// Nothing is cleaned when the parameter holds no enclosure record.
			if ( EnclosureRecord )
			{
				LocalPlayer.Instance.CleanEnclosure( EnclosureRecord );
			}
		}

		#endregion
	}
}
