namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Drag target enum.
	/// </summary>
	public enum DragTargetType
	{
		/// <summary>
		/// A focus point for food.
		/// </summary>
		Food,

		/// <summary>
		/// A focus point for water.
		/// </summary>
		Water,

		/// <summary>
		/// A focus point for an animal.
		/// </summary>
		Animal,

		/// <summary>
		/// A focus point for an enclosure.
		/// </summary>
		Enclosure,
	}
}
