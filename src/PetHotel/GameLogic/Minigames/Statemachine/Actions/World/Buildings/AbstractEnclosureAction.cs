using elbeRo.Statemachine;
using PetHotel.GameLogic.World.Buildings;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.World.Buildings
{
	/// <summary>
	/// Common functionality for enclosure actions.
	/// </summary>
	public abstract class AbstractEnclosureAction : AbstractAction
	{
		#region Fields and Properties

		/// <summary>
		/// The enclosure record.
		/// </summary>
		[UnityEngine.SerializeField]
		private InstanceParameter
			enclosure;

		/// <summary>
		/// Gets the enclosure record.
		/// </summary>
		/// <value>The record.</value>
		protected EnclosureRecord EnclosureRecord
		{
			get
			{
				// Returns null when the parameter is empty or holds any other record type, so
				// subclasses test it before use.
				if ( enclosure.Value is EnclosureRecord )
				{
					return enclosure.Value as EnclosureRecord;
				}
				return null;
			}
		}

		#endregion
	}
}
