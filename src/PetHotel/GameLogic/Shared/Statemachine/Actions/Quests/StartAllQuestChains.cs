/*
 * Calls QuestManager.StartAllQuestChains for the local player whenever its state is entered.
 * Unlike StartQuestChain, it takes no configuration and passes no chain index.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Quests
{
	[AddComponentMenu("PetHotel/Shared/Quests/Start All Quest Chains")]
	public sealed class StartAllQuestChains : AbstractSharedAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			QuestManager.StartAllQuestChains(LocalPlayer.Instance);
		}
	}
}
