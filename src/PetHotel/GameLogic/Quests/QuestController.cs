/*
 * Ties one quest record to one goal controller per goal and routes progress events through them.
 * The constructor builds the controllers and sets the record's back-reference, which QuestManager
 * checks so that no record gets a second controller; Dispose drops the controllers and clears that
 * reference. ReportProgress hands each event to every goal, applies accepted progress to the goal
 * records, and sends quest-changed and quest-succeeded events.
 */
using System;
using System.Collections.Generic;
using PetHotel.Events.Quests;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;
using elbeRo.Serialization;

namespace PetHotel.GameLogic.Quests
{
    public class QuestController : IDisposable
    {
        private List<IQuestGoalController> goalControllers;

        public QuestController(QuestRecord questRecord)
        {
            goalControllers = new List<IQuestGoalController>();

            Record = questRecord;
            Record.Controller = this;

            for (int i = 0; i < questRecord.Settings.Goals.Count; i++)
            {
                var goal = questRecord.Settings.Goals[i];
                // Null goal slots are skipped, so goalControllers can be shorter than the goal
                // list.
                if (goal)
                {
                    var goalController = goal.CreateController(questRecord, questRecord.CreateOrLoadGoalRecord(goal));
                    goalControllers.Add(goalController);
                }
            }
        }

        public QuestRecord Record
        {
            get;
            private set;
        }

        /// <summary>
        /// These operators test only for a null reference, so if (controller) is a plain null
        /// check.
        /// </summary>
        static public implicit operator bool(QuestController obj) { return (!object.ReferenceEquals(obj, null)); }

        static public bool operator true(QuestController obj) { return (!object.ReferenceEquals(obj, null)); }

        static public bool operator false(QuestController obj) { return (object.ReferenceEquals(obj, null)); }

        public void Dispose()
        {
            int i = goalControllers.Count;
            while (--i >= 0)
            {
                goalControllers.RemoveAt(i);
            }
            // Clearing the back-reference lets QuestManager create a new controller for this
            // record later.
            if(Record)
            {
                Record.Controller = null;
            }
        }

        public ReportProgressResult ReportProgress(QuestProgress progress)
        {
            var result = ReportProgressResult.None;
            // A quest that has already succeeded on entry gets no further progress and no events.
            if (!Record.GetIsSucceeded())
            {
                for (int i = 0; i < goalControllers.Count; i++)
                {
                    var goal = goalControllers[i];
                    // The same event goes to every goal, so one event can advance several goals of
                    // the quest.
                    if (goal.CheckProgressEvent(progress))
                    {
                        Debug.LogFormat("QuestGoalRecord.ReportProgress: progress reported: {0}, progress: {1}", progress.GoalType.Name, progress.Progress);
                        // apply progress
                        goal.Record.ReportProgress(progress.Progress);

                        result |= ReportProgressResult.Reported;

                        // check if goal needs to be finished
                        if (goal.Record.GetIsFinished())
                        {
                            // Checked after every accepted event, so the flag is set whenever the
                            // goal record reports finished at that point.
                            result |= ReportProgressResult.GoalFinished;
                        }
                    }
                }

                // Listeners are told once per call, however many goals accepted the event.
                if (result != ReportProgressResult.None)
                {

                    // Notify listeners
                    Singleton<global::EventSystem>.Instance.SendEvent<QuestChangedEvent>((@event) =>
                    {
                        @event.Quest = Record;
                    });

                    // Because quests that have already succeeded return early above, this event
                    // fires in the call where success is first seen.
                    if (Record.GetIsSucceeded())
                    {
                        Singleton<global::EventSystem>.Instance.SendEvent<QuestSucceeded>((@event) =>
                        {
                            @event.Quest = Record;
                        });
                    }
                }
            }
            
            return result;
        }
    }
}
