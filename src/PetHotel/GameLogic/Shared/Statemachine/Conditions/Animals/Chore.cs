namespace PetHotel.GameLogic.Shared.Statemachine.Conditions.Animals
{
	/// <summary>
	/// Chores that an animal does or that needs the animal interacting.
	/// </summary>
	public enum Chore
	{
		/// <summary>
		/// The need of an animal to be fed.
		/// </summary>
		Food,

		/// <summary>
		/// The need of an animal to get drink.
		/// </summary>
		Water,

		/// <summary>
		/// The need of an animal to get cleaned or that it cleans on its own.
		/// </summary>
		Clean,

		/// <summary>
		/// The need of an animal to get a treat or that it eats treats on its own.
		/// </summary>
		Treat,

		/// <summary>
		/// The need of an animal to get pet or get in in a level where it is free to pet.
		/// </summary>
		Pet,
	}
}
