/*
 * Marker state whose entry makes the runtime raise its start event.
 */
using UnityEngine;
using elbeRo.Database;
using elbeRo.Graphs;
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames.Statemachine.States
{
	public sealed class StartState : AbstractMinigameState
	{
	}
}
