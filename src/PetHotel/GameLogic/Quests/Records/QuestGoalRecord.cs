/*
 * Holds one player's progress toward a single quest goal: the goal's asset id, the owning quest
 * and a progress count. The target is not stored but recomputed from the quest settings on each
 * read, so a change to the settings or to the quest's cycle count shifts it.
 */
using elbeRo.Serialization;
using PetHotel.Database;
using PetHotel.GameLogic.Quests.Goals;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Records
{
	[Serializable]
	[DataContract]
	[KnownType(typeof(SatisfactionGoalRecord)), KnownType(typeof(UpgradeGoalRecord))]
	public class QuestGoalRecord : SerializedUnique
	{
		[SerializeField]
		[DataMember]
		private string assetId;
		[SerializeField]
		[DataMember]
		private int progress;
		[SerializeField]
		[DataMember]
		private QuestRecordRef quest = new QuestRecordRef();
		[IgnoreDataMember]
		public string AssetId
		{
            get
            {
				return assetId;
            }
		}
		[IgnoreDataMember]
		public QuestRecord Quest
		{
            get
            {
				return quest.Record;
            }
			set
			{
				quest.Record = value;
			}
		}
		[IgnoreDataMember]
		public int Progress
		{
            get
            {
				return progress;
            }
		}
		[IgnoreDataMember]
		public int Value
        {
            get
            {
				AbstractQuestGoal source;
				// An id missing from the quest settings gives a target of 0, which makes
				// GetIsFinished report true even with no progress.
				if (Quest.Settings.TryGetGuestGoal(assetId, out source))
				{
					float target = source.Value;
					int cycles = Quest.Cycles;
					// With Repeat on, the base value is scaled once per cycle: base 10 with
					// multiplier 1.2 over two cycles is 14.4, rounded to 14. With Repeat off, the
					// cycle count is ignored.
					while (Quest.Settings.Repeat && cycles-- > 0)
					{
						target *= Quest.Settings.Multiplier;
					}
					return Mathf.RoundToInt(target);
				}
				return 0;
			}
        }

		public QuestGoalRecord(QuestRecord quest, AbstractQuestGoal goal)
        {
			assetId = goal.Id;
			Quest = quest;
        }

		public bool GetIsFinished()
        {
			return progress >= Value;
        }

		public bool ReportProgress(int progress)
		{
			// Clamped into 0..Value: progress 8, target 10 and a report of 5 yield 10, and a
			// negative report cannot take progress below 0.
			this.progress = Mathf.Clamp(this.progress + progress, 0, Value);
			return true;
		}

		[Conditional("DEVELOPER_CONSOLE")]
		public void Restart()
		{
			progress = 0;
		}

		[Conditional("DEVELOPER_CONSOLE")]
		public void Succeed()
		{
			progress = Value;
		}
	}
}
