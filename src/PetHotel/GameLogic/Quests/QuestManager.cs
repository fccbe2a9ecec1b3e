/*
 * Keeps a static list of quest controllers, one per active quest record. Initialize builds
 * controllers for the player's saved quests, AddQuest builds them for new quests, and Shutdown
 * disposes them all. ReportQuestProgress fans an event out to every controller and then returns
 * the event to its pool. StartQuestChain gives the player the first quest of a chain when the
 * player holds none of that chain's quests.
 */
using UnityEngine;
using System.Collections.Generic;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.Events.Quests;

namespace PetHotel.GameLogic.Quests
{
    sealed public class QuestManager : Singleton<QuestManager>
    {
        static List<QuestController> questControllers = new List<QuestController>();


        /// <summary>
        /// Initializes the questing system.
        /// </summary>
        public static void Initialize(IPlayer player)
        {
            var record = player.Record;
            foreach (var questRecord in record.Quests)
            {
                CreateController(questRecord);
            }
        }

        public static void Shutdown()
        {
            int i = questControllers.Count;
            // Walks from the end so that RemoveAt does not shift entries that have not been
            // visited yet.
            while (--i >= 0)
            {
                var controller = questControllers[i];
                controller.Dispose();
                questControllers.RemoveAt(i);
            }
        }

        public static bool AddQuest(QuestRecord questRecord)
        {
            // Returns false when the record already has a controller, since CreateController then
            // returns null.
            return CreateController(questRecord) != null;
        }

        public static bool RemoveQuest(QuestController controller)
        {
            var result = questControllers.Remove(controller);
            // Only a controller found in the list is disposed, so removing one twice has no
            // further effect.
            if (result)
            {
                controller.Dispose();
            }
            return result;
        }

        public static ReportProgressResult ReportQuestProgress(QuestProgress progress)
        {
            var result = ReportProgressResult.None;
            for (int i = 0; i < questControllers.Count; i++)
            {
                var controller = questControllers[i];
                result |= controller.ReportProgress(progress);
            }
            // The progress object goes back to the pool here, so callers must not touch it after
            // this call or report it twice.
            ObjectPoolManager.ReturnObject(progress);
            return result;
        }

        public static void StartAllQuestChains(IPlayer player)
        {
            var chains = QuestDatabase.GetNumberOfQuestChains();
            for(int i = 0; i < chains; ++i)
            {
                StartQuestChain(player, i);
            }
        }

        public static bool StartQuestChain(IPlayer player, int index)
        {
            // Check if the player already has a quest in the given chain
            var record = player.Record.Quests.FindFirst(q => q.Settings.Chain == index);
            // The lookup matches by chain alone, so any quest of that chain held in the player's
            // record blocks starting the chain again.
            if (!record)
            {
                // start quest chain
                var quest = QuestDatabase.GetQuestAt(index, 0);
                if(quest)
                {
                    return player.AcceptQuest(new QuestRecord(quest));
                }
            }
            return false;
        }

        private static QuestController CreateController(QuestRecord record)
        {
            QuestController controller = null;
            // The record's back-reference, set by the QuestController constructor, keeps a record
            // from getting two controllers.
            if (record.Controller == null)
            {
                controller = new QuestController(record);
                questControllers.Add(controller);
            }
            return controller;
        }
    }
}
