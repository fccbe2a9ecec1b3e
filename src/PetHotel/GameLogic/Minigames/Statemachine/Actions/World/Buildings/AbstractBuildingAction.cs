using PetHotel.GameLogic.Minigames.Statemachine.Actions.World;
using elbeRo.Serialization;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.Player;
using UnityEngine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.World.Buildings
{
	/// <summary>
	/// Common building functionality for world actions.
	/// </summary>
	public abstract class AbstractBuildingAction : AbstractAction
	{
	}
}
