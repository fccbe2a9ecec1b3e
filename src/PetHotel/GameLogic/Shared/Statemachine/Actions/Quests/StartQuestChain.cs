/*
 * On state entry, starts one quest chain, chosen by index, for the local player through
 * QuestManager.
 */
using elbeRo.Attributes;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Quests
{
	[AddComponentMenu("PetHotel/Shared/Quests/Start Quest Chain")]
	public sealed class StartQuestChain : AbstractSharedAction
	{
		/// <summary>
		/// The inspector offers only the indices 0, 1 and 2, and the chosen value is passed
		/// unchanged to StartQuestChain.
		/// </summary>
		[SerializeField]
		[IntPopup(new int[]
		{
			0,
			1,
			2
		})]
		private int questChain;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			QuestManager.StartQuestChain(LocalPlayer.Instance, questChain);
		}
	}
}
