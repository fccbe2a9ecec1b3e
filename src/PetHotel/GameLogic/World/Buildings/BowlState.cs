using System.Runtime.Serialization;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// The states for the animal bowl.
	/// </summary>
	[DataContract]
	public enum BowlState
	{
		/// <summary>
		/// Empty state.
		/// </summary>
		[EnumMember]
		Empty,

		/// <summary>
		/// Filled state
		/// </summary>
		[EnumMember]
		Filled,

		/// <summary>
		/// Bowl is empty but was filled.
		/// </summary>
		[EnumMember]
		WasFilled,
	}
}
