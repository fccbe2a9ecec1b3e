/*
 * On state entry, wraps the inherited quest setting in a new QuestRecord with a second argument of
 * 0 and hands it to the local player's AcceptQuest. Each entry builds a fresh record.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Quests
{
	[AddComponentMenu("PetHotel/Shared/Quests/Accept Quest")]
	public sealed class AcceptQuest : AbstractQuestAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();
			LocalPlayer.Instance.AcceptQuest(new QuestRecord(quest, 0));
		}
	}
}
