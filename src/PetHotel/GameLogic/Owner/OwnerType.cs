using System;

namespace PetHotel.GameLogic.Owner
{
	/// <summary>
	/// Flag marking the type of owner.
	/// </summary>
	[Flags]
	public enum OwnerType
	{
		/// <summary>
		/// A family.
		/// </summary>
		Family			= 1 << 0,

		/// <summary>
		/// A kid.
		/// </summary>
		Kid					= 1 << 1,

		/// <summary>
		/// An adult.
		/// </summary>
		Adult				= 1 << 2,

		/// <summary>
		/// An elder.
		/// </summary>
		Elder				= 1 << 3,

		/// <summary>
		/// A police.
		/// </summary>
		Police			= 1 << 4,

		/// <summary>
		/// A fireman.
		/// </summary>
		Fireman			= 1 << 5,

		/// <summary>
		/// A lifeguard.
		/// </summary>
		Lifeguard		= 1 << 6,
	}
}
