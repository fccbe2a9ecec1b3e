/*
 * Holds the saved state of one quest: its settings asset, a visited flag, a repeat cycle count and
 * one goal record per goal. Goal records point back to this quest to compute their targets, and
 * the quest has succeeded when every goal record is finished. Changes are broadcast through the
 * event system as QuestChangedEvent or QuestSucceeded. Display text is built by localizing the
 * settings' name or description and replacing each token with a value read from its target goal's
 * record.
 */
using elbeRo.Database;
using elbeRo.Serialization;
using PetHotel.Events.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Tokens;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Records
{
	[Serializable]
	[DataContract]
	public sealed class QuestRecord : SerializedUnique
	{
		[SerializeField]
		[DataMember]
		private AssetRef<QuestSettings> quest;
		[SerializeField]
		[DataMember]
		private bool visited;
		[SerializeField]
		[DataMember]
		[OptionalField(VersionAdded = 2)]
		private int cycles;
		/// <summary>
		/// A runtime link only: it is not saved, so it has to be set again after loading.
		/// </summary>
		[NonSerialized]
		[IgnoreDataMember]
		private QuestController controller;
		[SerializeField]
		[DataMember]
		private List<QuestGoalRecord> questGoals = new List<QuestGoalRecord>();

		[IgnoreDataMember]
		public QuestSettings Settings
        {
            get
            {
				return quest;
            }
        }
		[IgnoreDataMember]
		public bool Visited
		{
            get
            {
				return visited;
            }
			set
			{
				// Only a real change raises QuestChangedEvent, so assigning the same value twice
				// sends nothing.
				if (visited != value)
				{
					visited = value;
					Singleton<EventSystem>.Instance.SendEvent(delegate(QuestChangedEvent @event)
					{
						@event.Quest = this;
					});
				}
			}
		}
		[IgnoreDataMember]
		public QuestController Controller
        {
			get
            {
				return controller;
            }
			set
			{
				controller = value;
			}
        }
		[IgnoreDataMember]
		public int Cycles
        {
			get
            {
				return cycles;
            }
        }

		public QuestRecord(QuestSettings questSettings, int cycles = 0)
        {
			quest = questSettings;
			this.cycles = cycles;
			List<AbstractQuestGoal> goals = questSettings.Goals;
			for (int i = 0; i < goals.Count; i++)
			{
				AbstractQuestGoal abstractQuestGoal = questSettings.Goals[i];
				// Each goal builds its own record type, and only records that test true are kept.
				QuestGoalRecord questGoalRecord = abstractQuestGoal.CreateRecord(this, cycles);
				if (questGoalRecord)
				{
					questGoals.Add(questGoalRecord);
				}
			}
		}

		public bool GetIsSucceeded()
        {
			bool flag = true;
			for (int i = 0; i < questGoals.Count; i++)
			{
				// Stops at the first unfinished goal, and a quest with no goal records counts as
				// succeeded.
				flag &= questGoals[i].GetIsFinished();
				if (!flag)
				{
					break;
				}
			}
			return flag;
		}

		/// <summary>
		/// Compiled in only when DEVELOPER_CONSOLE is defined; without it, calls to this method are
		/// removed.
		/// </summary>
		[Conditional("DEVELOPER_CONSOLE")]
		public void ReportProgress(int progress)
		{
			for (int i = 0; i < questGoals.Count; i++)
			{
				questGoals[i].ReportProgress(progress);
				Singleton<EventSystem>.Instance.SendEvent(delegate (QuestChangedEvent @event)
				{
					@event.Quest = this;
				});
				if (GetIsSucceeded())
				{
					Singleton<EventSystem>.Instance.SendEvent(delegate (QuestSucceeded @event)
					{
						@event.Quest = this;
					});
				}
			}
		}

		[Conditional("DEVELOPER_CONSOLE")]
		public void Restart()
		{
			for (int i = 0; i < questGoals.Count; i++)
			{
				questGoals[i].Restart();
				Singleton<EventSystem>.Instance.SendEvent(delegate (QuestChangedEvent @event)
				{
					@event.Quest = this;
				});
			}
		}

		[Conditional("DEVELOPER_CONSOLE")]
		public void Succeed()
		{
			for (int i = 0; i < questGoals.Count; i++)
			{
				questGoals[i].Succeed();
				Singleton<EventSystem>.Instance.SendEvent(delegate (QuestChangedEvent @event)
				{
					@event.Quest = this;
				});
				if (GetIsSucceeded())
				{
					Singleton<EventSystem>.Instance.SendEvent(delegate (QuestSucceeded @event)
					{
						@event.Quest = this;
					});
				}
			}
		}

		public bool TryGetGoalRecord(AbstractQuestGoal goal, out QuestGoalRecord record)
		{
			record = null;
			for (int i = 0; i < questGoals.Count; i++)
			{
				// Matches on asset id and returns the first hit.
				if (questGoals[i].AssetId == goal.Id)
				{
					record = questGoals[i];
					return true;
				}
			}
			return false;
		}

		public QuestGoalRecord CreateOrLoadGoalRecord(AbstractQuestGoal goal)
		{
			QuestGoalRecord record;
			if (!TryGetGoalRecord(goal, out record))
			{
				// The new record is appended, so later lookups for the same goal find it instead
				// of creating another.
				record = goal.CreateRecord(this, 0);
				questGoals.Add(record);
			}
			return record;
		}

		public string GetLocalizedName()
		{
			string text = Localizer.Get(Settings.Name, null);
			int count = Settings.Tokens.Count;
			for (int i = 0; i < count; i++)
			{
				AbstractToken abstractToken = Settings.Tokens[i];
				if (abstractToken != null)
				{
					QuestGoalRecord record = null;
					// A token whose goal has no record is left unsubstituted in the text.
					if (TryGetGoalRecord(abstractToken.TargetGoal, out record))
					{
						text = text.Substitute(abstractToken.Token, abstractToken.GetValue(record));
					}
				}
			}
			return text;
		}

		public string GetLocalizedDescription()
		{
			string text = Localizer.Get(Settings.Description, null);
			int count = Settings.Tokens.Count;
			for (int i = 0; i < count; i++)
			{
				AbstractToken abstractToken = Settings.Tokens[i];
				if (abstractToken != null)
				{
					QuestGoalRecord record = null;
					if (TryGetGoalRecord(abstractToken.TargetGoal, out record))
					{
						// Same substitution as for the name, applied to the description text.
						text = text.Substitute(abstractToken.Token, abstractToken.GetValue(record));
					}
				}
			}
			return text;
		}
	}
}
