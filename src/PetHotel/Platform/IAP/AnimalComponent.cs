using PetHotel.GameLogic.Animals;
using UnityEngine;

namespace PetHotel.Platform.IAP
{
	/// <summary>
	/// The purchase unlocks the buildings of these animal types.
	/// </summary>
	public sealed class AnimalComponent : AbstractIAPItemComponent
	{
		[SerializeField]
		private AnimalType type;

		public AnimalType Type { get { return type; } }
	}
}
