using System;

namespace PetHotel.GameLogic.Player
{
	/// <summary>
	/// Flags for whether a new day can be started or not.
	/// </summary>
	[Flags]
	public enum CycleDayError
	{
		/// <summary>
		/// No error.
		/// </summary>
		None = 0,

		/// <summary>
		/// Can't end the day because the enclosure is still dirty.
		/// </summary>
		EnclosureIsDirty = 1 << 0, // 1

		/// <summary>
		/// Can't end the day because the animal needs water.
		/// </summary>
		AnimalNeedsWater = 1 << 1, // 2

		/// <summary>
		/// Can't end the day because the animal needs food.
		/// </summary>
		AnimalNeedsFood = 1 << 2, // 4
	}
}
