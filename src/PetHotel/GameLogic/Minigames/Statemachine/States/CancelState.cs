/*
 * Marker state whose entry makes the runtime raise its cancel event.
 */
using UnityEngine;
using elbeRo.Database;
using elbeRo.Graphs;

namespace PetHotel.GameLogic.Minigames.Statemachine.States
{
	public sealed class CancelState : AbstractMinigameState
	{
	}
}
