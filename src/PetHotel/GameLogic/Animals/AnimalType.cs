using System;

namespace PetHotel.GameLogic.Animals
{
	/// <summary>
	/// The type of animal.
	/// </summary>
	[Flags]
	public enum AnimalType
	{
		/// <summary>
		/// No animal.
		/// </summary>
		None			= 0,

		/// <summary>
		/// Animal hamster.
		/// </summary>
		Hamster		= 1 << 0,

		/// <summary>
		/// Animal rat.
		/// </summary>
		Rat				= 1 << 1,

		/// <summary>
		/// Animal Chinchilla.
		/// </summary>
		Chinchilla	= 1 << 2,

		/// <summary>
		/// Animal Cat.
		/// </summary>
		Cat				= 1 << 3,

		/// <summary>
		/// Animal Dog.
		/// </summary>
		Dog				= 1 << 4,

		/// <summary>
		/// Animal Pony.
		/// </summary>
		Pony			= 1 << 5,

		/// <summary>
		/// Every animal.
		/// </summary>
		All				= Hamster | Rat | Chinchilla | Cat | Dog | Pony,
	}
}
