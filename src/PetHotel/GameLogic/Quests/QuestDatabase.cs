/*
 * Database of quest settings grouped into chains. Its static helpers fetch the registered quest
 * database on each call and answer chain lookups by index or by a quest's Chain value.
 */
using elbeRo;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace PetHotel.GameLogic.Quests
{
    sealed public class QuestDatabase : AbstractDatabase<QuestSettings>
    {
        [SerializeField, HideInInspector, VerifyContiguous]
        private QuestChain[] questChains;

        public static QuestSettings GetQuestAt(int chain, int index)
        {
            var db = default(AbstractDatabase<QuestSettings>);
            Data.TryGetDatabase(out db);
            // Every helper assumes the registered database is a QuestDatabase; the cast throws
            // InvalidCastException if it is another kind.
            var self = (QuestDatabase)db;
            // Both indices are bounds-checked: with 3 chains, GetQuestAt(3, 0) or a negative index
            // gives null instead of throwing.
            if (chain >= 0 && chain < self.questChains.Length && index >= 0 && index < self.questChains[chain].Count)
            {
                return self.questChains[chain][index];
            }
            return null;
        }

        public static int GetNumberOfQuestChains()
        {
            var db = default(AbstractDatabase<QuestSettings>);
            Data.TryGetDatabase(out db);
            var self = (QuestDatabase)db;
            return self.questChains.Length;
        }

        public static QuestSettings GetNextQuest(QuestSettings quest)
        {
            var db = default(AbstractDatabase<QuestSettings>);
            Data.TryGetDatabase(out db);
            var self = (QuestDatabase)db;
            // A quest whose Chain lies outside the chain array gets null; otherwise the chain
            // decides, including the skipping of invalid quests.
            if (quest.Chain >= 0 && quest.Chain < self.questChains.Length)
            {
                var chain = self.questChains[quest.Chain];
                return chain.GetNextQuest(quest);
            }
            return null;
        }

        public static QuestSettings GetPreviousQuest(QuestSettings quest)
        {
            var db = default(AbstractDatabase<QuestSettings>);
            Data.TryGetDatabase(out db);
            var self = (QuestDatabase)db;
            if (quest.Chain >= 0 && quest.Chain < self.questChains.Length)
            {
                var chain = self.questChains[quest.Chain];
                return chain.GetPreviousQuest(quest);
            }
            return null;
        }
    }
}
