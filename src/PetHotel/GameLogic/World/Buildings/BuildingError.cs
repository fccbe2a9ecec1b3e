using System;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Errors for a building.
	/// </summary>
	[Flags]
	public enum BuildingError
	{
		/// <summary>
		/// No error has ocurred.
		/// </summary>
		None						= 0,

		/// <summary>
		/// The building is locked.
		/// </summary>
		Locked								= 1 << 0,

		/// <summary>
		/// There is no free enclosure.
		/// </summary>
		NoFreeEnclosure				= 1 << 1,
	}
}
