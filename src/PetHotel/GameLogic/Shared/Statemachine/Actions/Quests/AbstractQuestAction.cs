/*
 * Base class for quest actions; it holds the QuestSettings asset that subclasses such as
 * AcceptQuest read when their state is entered.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Quests;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Quests
{
	public abstract class AbstractQuestAction : AbstractSharedAction
	{
		[SerializeField]
		protected QuestSettings quest;
	}
}
