/*
 * Concrete AbstractBuilding with nothing added, offered in the Add Component menu.
 */
namespace PetHotel.GameLogic.World.Buildings
{
	[UnityEngine.AddComponentMenu("PetHotel/GameLogic/World/Buildings/World: Default Building")]
	public sealed class DefaultBuilding : AbstractBuilding
	{
	}
}
