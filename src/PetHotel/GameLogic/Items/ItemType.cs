namespace PetHotel.GameLogic.Items
{
	/// <summary>
	/// The type of the item.
	/// </summary>
	public enum ItemType
	{
		/// <summary>
		/// Either an animal entity or a building.
		/// </summary>
		Default,

		/// <summary>
		/// A decoration only.
		/// </summary>
		Reference,
	}
}
