/*
 * Implements the player's actions on top of a PlayerRecord: credits, items, animal care,
 * collectibles, missions, buildings, quests and the day cycle. Most methods forward to Record, so
 * Record must be set by a subclass before they are called. Care actions and mission denial also
 * report progress to QuestManager, each with a goal type and a "trigger" parameter. Ending a day
 * runs as a coroutine. It finishes every mission that can finish, one after another, then updates
 * the record and lets MissionManager start the next day. The methods are virtual, so subclasses
 * can intercept single steps, such as how a mission finishes.
 */
namespace PetHotel.GameLogic.Player {
    using Animals;
    using Items;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Missions;
    using Quests;
    using Quests.Records;
    using UI;
    using World;
    using World.Buildings;
    using World.Buildings.Statemachine;

    public abstract class AbstractPlayer : IPlayer {

        /// <summary>
        /// Linked both ways with PlayerRecord.Player. Only the Record setter keeps the two in step.
        /// </summary>
        private PlayerRecord playerRecord;

        protected AbstractPlayer() {
        }

        #region Properties

        public virtual PlayerRecord Record {
            get { return playerRecord; }
            // Unlinking the old record first means a replaced record no longer points back at this
            // player. Setting null leaves the player without a record and touches nothing else.
            protected set {
                // if this record has already been owned by a player, delete the reference
                // that this player is the owner of the player data.
                if (playerRecord != null) {
                    playerRecord.Player = null;
                }

                // assign the player record
                playerRecord = value;

                // set the reference of that player as the new player of the record
                if (playerRecord != null) {
                    playerRecord.Player = this;
                }
            }
        }

        public bool IsLocalPlayer {
            // A type test, so any subclass of LocalPlayer also counts as local.
            get { return this is LocalPlayer; }
        }

        #endregion Properties



        #region Credits

        public virtual void AddCredits(int credits) {
            Record.AddCredits(credits);
        }

        public virtual void SetCredits(int credits) {
            Record.SetCredits(credits);
        }

        /// <summary>
        /// Returns the record's result, so false means nothing was removed, for example when the
        /// player cannot afford the amount.
        /// </summary>
        public virtual bool RemoveCredits(int credits) {
            return Record.TryRemoveCredits(credits);
        }

        public virtual bool CanAfford(int costs) {
            return Record.CanAfford(costs);
        }

        #endregion Credits



        #region Items

        public virtual bool AddItem(ItemRecord itemRecord) {
            return Record.AddItem(itemRecord);
        }

        public virtual bool RemoveItem(ItemRecord itemRecord) {
            return Record.RemoveItem(itemRecord);
        }

        public List<ItemRecord> FindAllItems(System.Predicate<ItemRecord> predicate) {
            return Record.Items.FindAll(predicate);
        }

        public ItemRecord FindFirstItem(System.Predicate<ItemRecord> predicate) {
            return Record.Items.FindFirst(predicate);
        }

        public int GetNumberOfItems(Items.ItemSettings item) {
            return Record.Items.CountAll(i => i.ItemSettings == item);
        }

        #endregion Items



        #region Animals

        /// <summary>
        /// Consumes the first item whose TreatComponent's animal mask overlaps the animal's type.
        /// The item is removed from the player before the animal receives it. It returns false when
        /// the animal record fails the truth test, no treat matches, or removal fails, and then
        /// nothing is reported.
        /// </summary>
        public virtual bool GiveTreat(AnimalRecord animalRecord) {
            if (animalRecord) {
                ItemRecord itemRecord = FindFirstItem(item => {
                    TreatComponent treat = item.ItemSettings.GetComponent<TreatComponent>();
                    return treat != null && (treat.AnimalType & animalRecord.Settings.Type) != 0;
                });

                if (itemRecord && RemoveItem(itemRecord)) {
                    animalRecord.GiveTreat(itemRecord);
                    QuestManager.ReportQuestProgress(QuestProgress.Create<Quests.Goals.EnclosureGoal>(1).AddParameter("record", animalRecord.Enclosure).AddParameter("trigger", "treat"));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only acts on an empty food bowl. It consumes the first food item whose mask overlaps the
        /// enclosure's animal type. A filled bowl, or no matching food, returns false without using
        /// anything.
        /// </summary>
        public virtual bool GiveFood(EnclosureRecord enclosure) {
            if (enclosure.FoodBowlState == BowlState.Empty) {
                ItemRecord itemRecord = FindFirstItem(item => {
                    Items.FoodComponent food = item.ItemSettings.GetComponent<Items.FoodComponent>();
                    return food != null && (food.AnimalType & enclosure.AnimalType) != 0;
                });

                if (itemRecord && RemoveItem(itemRecord)) {
                    enclosure.FoodBowlState = BowlState.Filled;
                    QuestManager.ReportQuestProgress(QuestProgress.Create<Quests.Goals.EnclosureGoal>(1).AddParameter("record", enclosure).AddParameter("trigger", "food"));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Water needs no item. It only turns an empty bowl to Filled.
        /// </summary>
        public virtual bool GiveWater(EnclosureRecord enclosure) {
            if (enclosure.WaterBowlState == BowlState.Empty) {
                enclosure.WaterBowlState = BowlState.Filled;
                QuestManager.ReportQuestProgress(QuestProgress.Create<Quests.Goals.EnclosureGoal>(1).AddParameter("record", enclosure).AddParameter("trigger", "water"));
                return true;
            }
            return false;
        }

        public virtual bool CleanEnclosure(EnclosureRecord enclosure) {
            if (enclosure.IsDirty) {
                enclosure.IsDirty = false;
                QuestManager.ReportQuestProgress(QuestProgress.Create<Quests.Goals.EnclosureGoal>(1).AddParameter("record", enclosure).AddParameter("trigger", "clean"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// The SatisfactionGoal progress is reported only when the enclosure reports that its
        /// satisfaction was changed.
        /// </summary>
        public virtual void AddRemoveSatisfaction(EnclosureRecord enclosureRecord, int points) {
            if (enclosureRecord.AddRemoveSatisfaction(points)) {
                QuestManager.ReportQuestProgress(QuestProgress.Create<Quests.Goals.SatisfactionGoal>(1).AddParameter("record", enclosureRecord));
            }
        }

        #endregion Animals



        #region Collectibles

        public virtual bool AddCollectible(CollectibleRecord collectibleRecord) {
            return Record.AddCollectible(collectibleRecord);
        }

        public virtual bool RemoveCollectible(CollectibleRecord collectibleRecord) {
            return Record.RemoveCollectible(collectibleRecord);
        }

        public virtual bool Collect(CollectibleRecord collectibleRecord) {
            return Record.OnCollectedItem(collectibleRecord);
        }

        #endregion Collectibles



        #region Missions

        /// <summary>
        /// With the base AcceptMission, the callback runs before this method returns.
        /// </summary>
        public virtual bool TryAcceptMission(MissionRecord missionRecord, Action<MissionAcceptResult> callback) {
            MissionAcceptResult result = AcceptMission(missionRecord);
            if (callback != null) {
                callback(result);
            }
            return result == MissionAcceptResult.Accepted;
        }

        /// <summary>
        /// Works through the list from index 0 and removes each mission in its callback, whatever
        /// error it reports. This changes the caller's list. The inner loop yields a frame at a
        /// time until the callback fires. If an override never invokes the callback, the coroutine
        /// never ends and the day never ends.
        /// </summary>
        private IEnumerator FinishMissionsInternal(List<MissionRecord> missions) {
            while(missions.Count > 0) {
                bool waiting = true;
                MissionRecord mission = missions[0];
                TryFinishMission(mission, error => {
                    missions.Remove(mission);
                    waiting = false;
                });
                while(waiting) {
                    yield return null;
                }
            }
        }
       
        public virtual void TryFinishMission(MissionRecord missionRecord, Action<MissionFinishError> callback) {
            MissionFinishError error = FinishMission(missionRecord);

            if (callback != null) {
                callback(error);
            }
        }

        /// <summary>
        /// The mission's animals are added to the record and its enclosure only if
        /// Record.AddMission succeeds. A refused mission returns Failed and adds no animals.
        /// </summary>
        public virtual MissionAcceptResult AcceptMission(MissionRecord missionRecord) {
            if (Record.AddMission(missionRecord)) {
                missionRecord.ForEachAnimal(animalRecord => {
                    Record.AddAnimal(animalRecord);
                    missionRecord.Enclosure.AddAnimal(animalRecord);
                });
                return MissionAcceptResult.Accepted;
            } else {
                return MissionAcceptResult.Failed;
            }
        }

        /// <summary>
        /// Only reports quest progress and leaves the record unchanged.
        /// </summary>
        public virtual void DenyMission(MissionRecord missionRecord) {
            QuestManager.ReportQuestProgress(QuestProgress.Create<Quests.Goals.MissionGoal>(1).AddParameter("record", missionRecord).AddParameter("trigger", "deny"));
        }

        /// <summary>
        /// The returned value comes from CanFinish only. If RemoveMission returns false, no reward
        /// is paid and no animals are removed, yet the result stays None. Animals are removed from
        /// the record here, not from their enclosure.
        /// </summary>
        public virtual MissionFinishError FinishMission(MissionRecord missionRecord) {
            MissionFinishError error = missionRecord.CanFinish();
            if (error == MissionFinishError.None) {
                if (Record.RemoveMission(missionRecord)) {
                    AddMissionReward(missionRecord);
                    missionRecord.ForEachAnimal(animalRecord => {
                        Record.RemoveAnimal(animalRecord);
                    });
                }
            }
            return error;
        }

        /// <summary>
        /// Goes through AddCredits, so an override of AddCredits also affects mission rewards.
        /// </summary>
        public virtual void AddMissionReward(MissionRecord missionRecord) {
            AddCredits(missionRecord.GetReward());
        }

        /// <summary>
        /// No method of this class calls this hook.
        /// </summary>
        public virtual void OnMissionFinished(MissionRecord missionRecord) {
        }

        #endregion Missions



        #region Buildings
 
        public virtual void UnlockBuildings(AnimalType animalType) {
            Record.UnlockBuildings(animalType);
        }

        public virtual UpgradeError UpgradeBuilding(BuildingRecord record, UpgradeState state) {
            return Record.UpgradeBuilding(record, state);
        }

        #endregion Buildings



        #region Daycycle
        /// <summary>
        /// Each problem adds its own flag. Example: a dirty empty enclosure plus an occupied
        /// enclosure with an empty water bowl gives EnclosureIsDirty | AnimalNeedsWater. The dirt
        /// check covers empty enclosures too; the food and water checks skip them.
        /// </summary>
        public virtual CycleDayError CanCycleDay() {
            CycleDayError error = CycleDayError.None;

            if (Record.Buildings.FindFirstEnclosure(e => e.IsDirty) != null) {
                error |= CycleDayError.EnclosureIsDirty;
            }

            if (Record.Buildings.FindFirstEnclosure(e => !e.IsEmpty && e.FoodBowlState == BowlState.Empty) != null) {
                error |= CycleDayError.AnimalNeedsFood;
            }

            if (Record.Buildings.FindFirstEnclosure(e => !e.IsEmpty && e.WaterBowlState == BowlState.Empty) != null) {
                error |= CycleDayError.AnimalNeedsWater;
            }

            return error;
        }

        /// <summary>
        /// Calling this method will cycle the day and update the data according to the day progress.
        /// </summary>
        public virtual CycleDayError TryCycleDay() {
            // A None result means the day change has started, not that it has finished. Missions
            // are finished and the day ended later, by the coroutine.
            CycleDayError error = CanCycleDay();
            if(error == CycleDayError.None) {
                // A snapshot taken before any mission finishes. Each entry is finished through
                // TryFinishMission, so overrides apply.
                List<MissionRecord> finishableMissions = Record.Missions.FindAll(m => m.CanFinish() == MissionFinishError.None);
                Coroutine.Create(FinishMissionsInternal(finishableMissions), true, wasKilled => {
                    // end day
                    EndDayInternal();
                });
            }
            return error;
        }

        /// <summary>
        /// The record is updated for the day change before MissionManager is told of the new day.
        /// </summary>
        protected virtual void EndDayInternal() {
            Record.OnDayCycled();
            StartDayInternal();
        }

        protected virtual void StartDayInternal() {
            MissionManager.OnDayCycled(this);
        }

        #endregion Daycycle



        #region Quests

        public virtual bool AcceptQuest(QuestRecord questRecord) {
            return Record.AddQuest(questRecord);
        }

        /// <summary>
        /// Pays the quest's credits, then adds one new ItemRecord for each entry in RewardItems.
        /// </summary>
        public virtual void AddQuestReward(QuestRecord record) {
            QuestSettings settings = record.Settings;
            AddCredits(settings.RewardCredits);

            var rewardItems = settings.RewardItems;
            for(int i = 0; i < rewardItems.Count; ++i) {
                AddItem(new ItemRecord(rewardItems[i]));
            }
        }

        public virtual void OnQuestSucceeded(QuestRecord questRecord) {
        }

        /// <summary>
        /// The reward and the follow-up quest depend on RemoveQuest succeeding, so a quest the
        /// record does not hold yields false and grants nothing. The follow-up quest starts with
        /// the cycle count the record already holds for it.
        /// </summary>
        public virtual bool FinishQuest(QuestRecord questRecord) {
            if (Record.RemoveQuest(questRecord)) {
                AddQuestReward(questRecord);

                QuestSettings nextQuest = QuestDatabase.GetNextQuest(questRecord.Settings);
                if(nextQuest) {
                    int currentCycles = Record.Quests.GetQuestCycles(nextQuest);
                    AcceptQuest(new QuestRecord(nextQuest, currentCycles));
                }

                return true;
            }
            return false;
        }

        #endregion Quests
    }
}
