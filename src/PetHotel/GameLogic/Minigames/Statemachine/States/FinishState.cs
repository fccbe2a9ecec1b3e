/*
 * Marker state whose entry raises the finish event and reports quest progress.
 */
using UnityEngine;
using elbeRo.Database;
using elbeRo.Graphs;

namespace PetHotel.GameLogic.Minigames.Statemachine.States
{
	public sealed class FinishState : AbstractMinigameState
	{
	}
}
