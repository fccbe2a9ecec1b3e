/*
 * Plain minigame state with no behaviour beyond its base.
 */
using UnityEngine;
using elbeRo.Database;
using elbeRo.Graphs;

namespace PetHotel.GameLogic.Minigames.Statemachine.States
{
	public sealed class MinigameState : AbstractMinigameState
	{
	}
}
