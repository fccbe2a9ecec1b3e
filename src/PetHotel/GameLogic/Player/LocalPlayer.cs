/*
 * Runs the single local player. Each game action inherited from AbstractPlayer lets the base class
 * decide success, and on success adds quest progress, achievements, event-system notifications and
 * a save to player prefs. Initialize starts the building, animal, mission, collectible, tutorial,
 * camera and quest managers around one PlayerRecord held in Record. Shutdown stops all of them
 * except the camera, and also stops running minigames. Mission accept and finish pass through
 * confirmation dialogs first, and day cycling chains a day-cycle dialog, an interstitial ad and a
 * timed delay before the base end-of-day and start-of-day logic runs.
 */
using System;
using elbeRo;
using PetHotel.Camera;
using PetHotel.Events.Player;
using PetHotel.Events.Quests;
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Minigames.Statemachine;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Tutorial;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using PetHotel.Platform;
using PetHotel.Platform.Ads;
using PetHotel.Platform.Social.Achievements;
using PetHotel.UI.Dialogs;
using UnityEngine;

namespace PetHotel.GameLogic.Player
{
    public sealed class LocalPlayer : AbstractPlayer, ISingleton
    {
        /// <summary>
        /// Backing field for Instance. It is created on first read and is not cleared by Shutdown,
        /// so Load reuses the same object.
        /// </summary>
        private static LocalPlayer instance;

        /// <summary>
        /// Raised from Shutdown after every manager has been stopped and before PlayerShutdownEvent
        /// goes through the event system.
        /// </summary>
        public static event Action OnShutdown;

        public static event Action OnInitialized;

        /// <summary>
        /// Raised only when the base RemoveItem reports success, before the save.
        /// </summary>
        public static event Action<ItemRecord> OnItemRemoved;

        /// <summary>
        /// Raised only when the base AddItem reports success, before the save.
        /// </summary>
        public static event Action<ItemRecord> OnItemAdded;

        /// <summary>
        /// Creating the instance does not set IsInitialized, so Initialize or Load must still run
        /// before Record is used.
        /// </summary>
        public static LocalPlayer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LocalPlayer();
                }
                return instance;
            }
        }

        /// <summary>
        /// True between a completed Initialize and the next Shutdown. UnlockBuildings uses it to
        /// choose between the live Record and the stored copy.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// When true at day end, the interstitial is skipped. StartDayInternal resets it.
        /// </summary>
        public bool WatchedRewardedVideo { get; set; }

        /// <summary>
        /// Set once the interstitial callback fires. It shortens the start-of-day delay from 2
        /// seconds to 0 and is cleared in StartDayInternal.
        /// </summary>
        public bool WatchedOrWaitedForInterstitial { get; set; }

        /// <summary>
        /// Only a call on an uninitialized player takes effect; later calls ignore the argument and
        /// return the current Record. The passed object is not stored: the player keeps the result
        /// of record.Clone and returns that.
        /// </summary>
        public PlayerRecord Initialize(PlayerRecord record)
        {
            if (!IsInitialized)
            {
                Record = record.Clone<PlayerRecord>();
                // Record and its back-link to this player are set before any manager is
                // initialized with this player.
                Record.Player = this;
                InitializeWorld();
                // Any minigame start or stop triggers a save. Shutdown removes these same
                // handlers, so a later Initialize does not subscribe twice.
                MinigameRuntimeManager.OnMinigameStarted += OnMinigameChanged;
                MinigameRuntimeManager.OnMinigameStopped += OnMinigameChanged;
                // Set only after all managers are running, so PlayerInitializedEvent listeners see
                // IsInitialized as true.
                IsInitialized = true;
                Singleton<EventSystem>.Instance.SendEvent<PlayerInitializedEvent>(delegate(PlayerInitializedEvent e)
                {
                    e.Player = this;
                });
            }
            return Record;
        }

        /// <summary>
        /// Shared handler for minigame start and stop; it saves the whole record whichever minigame
        /// changed.
        /// </summary>
        private void OnMinigameChanged(MinigameRuntime runtime)
        {
            Save();
        }

        /// <summary>
        /// Passes this player to each manager in a fixed order, with the camera and quests last.
        /// </summary>
        public void InitializeWorld()
        {
            BuildingManager.Initialize(this);
            AnimalManager.Initialize(this);
            MissionManager.Initialize(this);
            CollectiblesManager.Initialize(this);
            TutorialManager.Initialize(this);
            CameraController.Initialize(this);
            QuestManager.Initialize(this);
        }

        /// <summary>
        /// Does nothing unless initialized. Handlers are detached and IsInitialized is cleared
        /// first, then the managers stop. The static OnShutdown event fires before
        /// PlayerShutdownEvent, and Record itself is not cleared here.
        /// </summary>
        public void Shutdown()
        {
            if (IsInitialized)
            {
                MinigameRuntimeManager.OnMinigameStarted -= OnMinigameChanged;
                MinigameRuntimeManager.OnMinigameStopped -= OnMinigameChanged;
                IsInitialized = false;
                MissionManager.Shutdown();
                AnimalManager.Shutdown();
                BuildingManager.Shutdown();
                // The minigame handlers were already detached above, so stopping minigames here
                // does not save through OnMinigameChanged.
                MinigameRuntimeManager.StopAllMinigames();
                CollectiblesManager.Shutdown();
                TutorialManager.Shutdown();
                QuestManager.Shutdown();
                if (OnShutdown != null)
                {
                    OnShutdown();
                }
                Singleton<EventSystem>.Instance.SendEvent<PlayerShutdownEvent>(delegate(PlayerShutdownEvent e)
                {
                    e.Player = this;
                });
            }
        }

        /// <summary>
        /// Returns true at once; the real outcome arrives through callback after the start dialog
        /// answers. Declining calls DenyMission and reports Denied. Accepting logs a type and
        /// defers to the base implementation.
        /// </summary>
        public override bool TryAcceptMission(MissionRecord missionRecord, Action<MissionAcceptResult> callback)
        {
            MonoBehaviourSingleton<UIMissionStartDialog>.Instance.Show(missionRecord, delegate(bool accepted)
            {
                if (accepted)
                {
                    // Only the animal at index 0 is logged, so a mission with several animals
                    // reports a single type.
                    Tracking.LogMissionStart(missionRecord.GetAnimal(0).Settings.Type);
                    base.TryAcceptMission(missionRecord, callback);
                }
                else
                {
                    DenyMission(missionRecord);
                    if (callback != null)
                    {
                        callback(MissionAcceptResult.Denied);
                    }
                }
            });
            return true;
        }

        public override void TryFinishMission(MissionRecord missionRecord, Action<MissionFinishError> callback)
        {
            // The dialog callback carries no answer, so the base finish runs whenever the dialog
            // calls back; there is no decline path here.
            MonoBehaviourSingleton<UIMissionFinishDialog>.Instance.Show(missionRecord, delegate
            {
                base.TryFinishMission(missionRecord, callback);
            });
        }

        public override void AddMissionReward(MissionRecord missionRecord)
        {
            base.AddMissionReward(missionRecord);
            // The quest progress amount is the mission's reward value, with the MissionReward
            // trigger. This override does not save by itself.
            QuestManager.ReportQuestProgress(QuestProgress.Create<PlayerGoal>(missionRecord.GetReward()).AddParameter("player", Instance).AddParameter("trigger", PlayerGoal.TriggerType.MissionReward));
        }

        public override MissionAcceptResult AcceptMission(MissionRecord missionRecord)
        {
            MissionAcceptResult result = base.AcceptMission(missionRecord);
            if (result == MissionAcceptResult.Accepted)
            {
                // Animals are spawned only when the enclosure and its controller exist; otherwise
                // the mission is accepted without spawning anything.
                if (missionRecord.Enclosure && missionRecord.Enclosure.Controller)
                {
                    missionRecord.ForEachAnimal(delegate(AnimalRecord animalRecord)
                    {
                        // Each animal asks for its own random free spawnpoint. When none is
                        // returned, that animal is not spawned and its Spawnpoint stays as it was.
                        Spawnpoint randomFreeSpawnpoint = missionRecord.Enclosure.Controller.GetRandomFreeSpawnpoint();
                        if (randomFreeSpawnpoint)
                        {
                            animalRecord.Spawnpoint = randomFreeSpawnpoint;
                            AnimalController animalController = AnimalManager.SpawnAnimal(missionRecord.Enclosure.Controller, animalRecord, randomFreeSpawnpoint);
                        }
                    });
                }
                // Saves on every Accepted result, whether or not any animal was spawned.
                Save();
            }
            return result;
        }

        public override MissionFinishError FinishMission(MissionRecord missionRecord)
        {
            MissionFinishError result = base.FinishMission(missionRecord);
            if (result == MissionFinishError.None)
            {
                // Only animals that currently have a controller are destroyed, which also covers
                // animals that were never spawned.
                missionRecord.ForEachAnimal(delegate (AnimalRecord animalRecord)
                {
                    if (animalRecord.Controller != null)
                    {
                        AnimalManager.DestroyAnimal((AnimalController)animalRecord.Controller);
                    }
                });
                Save();
            }
            return result;
        }

        public override void AddCredits(int credits)
        {
            // Saves on every call, unlike RemoveCredits, which saves only on success.
            base.AddCredits(credits);
            QuestManager.ReportQuestProgress(QuestProgress.Create<PlayerGoal>(credits).AddParameter("player", Instance).AddParameter("trigger", PlayerGoal.TriggerType.AddCredits));
            Save();
        }

        /// <summary>
        /// A failed removal returns false with no quest report and no save.
        /// </summary>
        public override bool RemoveCredits(int credits)
        {
            bool success = base.RemoveCredits(credits);
            if (success)
            {
                QuestManager.ReportQuestProgress(QuestProgress.Create<PlayerGoal>(credits).AddParameter("player", Instance).AddParameter("trigger", PlayerGoal.TriggerType.RemoveCredits));
                Save();
            }
            return success;
        }

        public override bool AddItem(ItemRecord itemRecord)
        {
            bool success = base.AddItem(itemRecord);
            if (success)
            {
                if (OnItemAdded != null)
                {
                    OnItemAdded(itemRecord);
                }
                Save();
            }
            return success;
        }

        public override bool RemoveItem(ItemRecord itemRecord)
        {
            bool success = base.RemoveItem(itemRecord);
            if (success)
            {
                if (OnItemRemoved != null)
                {
                    OnItemRemoved(itemRecord);
                }
                Save();
            }
            return success;
        }

        public override bool AddCollectible(CollectibleRecord collectibleRecord)
        {
            bool success = base.AddCollectible(collectibleRecord);
            if (success)
            {
                Save();
            }
            return success;
        }

        public override bool RemoveCollectible(CollectibleRecord collectibleRecord)
        {
            bool success = base.RemoveCollectible(collectibleRecord);
            if (success)
            {
                Save();
            }
            return success;
        }

        public override bool Collect(CollectibleRecord collectibleRecord)
        {
            bool success = base.Collect(collectibleRecord);
            if (success)
            {
                // On success, the order is: achievement, quest progress for one collectible,
                // removal from the world's CollectiblesManager, then save.
                AchievementsManager.TrackAchievement("Collect", 1f);
                QuestManager.ReportQuestProgress(QuestProgress.Create<CollectibleGoal>(1).AddParameter("player", Instance).AddParameter("item", collectibleRecord));
                MonoBehaviourSingleton<CollectiblesManager>.Instance.RemoveCollectible(collectibleRecord);
                Save();
            }
            return success;
        }

        public void FocusAnimal(AbstractAnimalAgent animal)
        {
            // AnimalVisible is cleared before the camera moves to the animal's transform.
            MonoBehaviourSingleton<CameraController>.Instance.Flag &= ~CameraStateFlag.AnimalVisible;
            MonoBehaviourSingleton<CameraController>.Instance.FocusObject(animal.transform);
        }

        public override UpgradeError UpgradeBuilding(BuildingRecord record, UpgradeState state)
        {
            UpgradeError result = base.UpgradeBuilding(record, state);
            if (result == UpgradeError.None)
            {
                Save();
            }
            return result;
        }

        /// <summary>
        /// Before initialization, the unlock goes to a record loaded from and written back to
        /// player prefs, leaving Record untouched. Afterwards it goes to the live Record and is
        /// saved. Achievements are tracked in both cases.
        /// </summary>
        public override void UnlockBuildings(AnimalType animalType)
        {
            if (!IsInitialized)
            {
                PlayerRecord record = LoadRecord();
                record.UnlockBuildings(animalType);
                SaveRecord(record);
            }
            else
            {
                base.UnlockBuildings(animalType);
                Save();
            }
            // AnimalType is treated as flags: each declared value whose bits overlap animalType
            // tracks "Unlock" plus its name. Example: animalType = Hamster | Rat tracks
            // UnlockHamster and UnlockRat. A declared zero value never matches.
            Array values = Enum.GetValues(typeof(AnimalType));
            int i = 0;
            while (i < values.Length)
            {
                AnimalType typeBit = (AnimalType)values.GetValue(i);
                if ((animalType & typeBit) != 0)
                {
                    // For each matching rodent bit, UnlockAllRodents is tracked once when Record
                    // has all three rodents unlocked. The check reads Record rather than the
                    // record loaded in the uninitialized branch, and is skipped when Record tests
                    // false.
                    if ((typeBit == AnimalType.Chinchilla || typeBit == AnimalType.Hamster || typeBit == AnimalType.Rat) && Record)
                    {
                        AnimalType unlockedAnimalTypes = Record.UnlockedAnimalTypes;
                        if ((unlockedAnimalTypes & AnimalType.Chinchilla) != 0 && (unlockedAnimalTypes & AnimalType.Hamster) != 0 && (unlockedAnimalTypes & AnimalType.Rat) != 0)
                        {
                            AchievementsManager.TrackAchievement("UnlockAllRodents", 1f);
                        }
                    }
                    AchievementsManager.TrackAchievement("Unlock" + typeBit, 1f);
                }
                i++;
            }
        }

        /// <summary>
        /// Writes Record under the PlayerRecord key, then flushes player prefs. Most successful
        /// actions in this class end here.
        /// </summary>
        public void Save()
        {
            SaveRecord(Record);
            PlayerPrefsManager.Save();
        }

        /// <summary>
        /// A running session is shut down first because Initialize ignores its argument while
        /// IsInitialized is true. Achievements are then checked against the newly loaded state.
        /// </summary>
        public void Load()
        {
            if (IsInitialized)
            {
                Shutdown();
            }
            Initialize(LoadRecord());
            MonoBehaviourSingleton<AchievementsManager>.Instance.CheckAllAchievements();
        }

        /// <summary>
        /// Reads the same key that SaveRecord writes. A new default PlayerRecord is built on each
        /// call and passed to GetObject as the second argument.
        /// </summary>
        public static PlayerRecord LoadRecord()
        {
            return PlayerPrefsManager.GetObject("PlayerRecord", new PlayerRecord(string.Empty, Gender.Male, 0));
        }

        public static void SaveRecord(PlayerRecord record)
        {
            PlayerPrefsManager.SetObject("PlayerRecord", record);
        }

        /// <summary>
        /// Only one hint is shown, with priority dirty enclosure, then food, then water. Example:
        /// EnclosureIsDirty | AnimalNeedsWater shows only the dirty-building message. The error
        /// value is returned unchanged in every case.
        /// </summary>
        public override CycleDayError TryCycleDay()
        {
            CycleDayError cycleDayError = base.TryCycleDay();
            if (cycleDayError != 0)
            {
                if ((cycleDayError & CycleDayError.EnclosureIsDirty) == CycleDayError.EnclosureIsDirty)
                {
                    // The first dirty building names the message. The enclosure to open is only
                    // looked up when the message calls back, so it reflects the state at that
                    // moment.
                    BuildingRecord firstBuilding = Record.Buildings.FindFirst((BuildingRecord b) => b.IsDirty);
                    if (firstBuilding)
                    {
                        string message = Localizer.Get("TutorialMessage.DayCycle.EnclosureDirty").Substitute("BUILDING", firstBuilding.Settings.GetLocalizedName());
                        MonoBehaviourSingleton<UITutorialMessage>.Instance.Show(message, false, 3f, true, true, delegate
                        {
                            EnclosureRecord enclosure = firstBuilding.FindFirst((EnclosureRecord e) => e.IsDirty);
                            if (enclosure)
                            {
                                if (enclosure && enclosure.Controller)
                                {
                                    enclosure.Controller.TryInteraction();
                                }
                            }
                            else
                            {
                                Debug.LogWarning("No dirty enclosure found but day cycle error says so.");
                            }
                        });
                    }
                    else
                    {
                        Debug.LogWarning("No dirty building found but day cycle error says so.");
                    }
                }
                else if ((cycleDayError & CycleDayError.AnimalNeedsFood) == CycleDayError.AnimalNeedsFood)
                {
                    // The hungry enclosure is chosen when the message is shown and reused in the
                    // callback. Its animal at index 0 supplies the pet type in the text.
                    EnclosureRecord enclosure = Record.Buildings.FindFirstEnclosure((EnclosureRecord e) => !e.IsEmpty && e.FoodBowlState == BowlState.Empty);
                    if (enclosure)
                    {
                        string message = Localizer.Get("TutorialMessage.DayCycle.AnimalHungry").Substitute("PETTYPE", Localizer.Get(AnimalSettings.GetAnimalTypeLocaId(enclosure.GetAnimal(0).Settings.Type)));
                        MonoBehaviourSingleton<UITutorialMessage>.Instance.Show(message, false, 3f, true, true, delegate
                        {
                            // The enclosure and its controller are tested again at callback time,
                            // and a missing controller skips the interaction.
                            if (enclosure && enclosure.Controller)
                            {
                                enclosure.Controller.TryInteraction();
                            }
                        });
                    }
                    else
                    {
                        Debug.LogWarning("No hungry animal found but day cycle error says so.");
                    }
                }
                else if ((cycleDayError & CycleDayError.AnimalNeedsWater) == CycleDayError.AnimalNeedsWater)
                {
                    // The same lookup as the food case, but it matches an empty water bowl in an
                    // occupied enclosure.
                    EnclosureRecord enclosure = Record.Buildings.FindFirstEnclosure((EnclosureRecord e) => !e.IsEmpty && e.WaterBowlState == BowlState.Empty);
                    if (enclosure)
                    {
                        string message = Localizer.Get("TutorialMessage.DayCycle.AnimalThirsty").Substitute("PETTYPE", Localizer.Get(AnimalSettings.GetAnimalTypeLocaId(enclosure.GetAnimal(0).Settings.Type)));
                        MonoBehaviourSingleton<UITutorialMessage>.Instance.Show(message, false, 3f, true, true, delegate
                        {
                            if (enclosure && enclosure.Controller)
                            {
                                enclosure.Controller.TryInteraction();
                            }
                        });
                    }
                    else
                    {
                        Debug.LogWarning("No thirsty animal found but day cycle error says so.");
                    }
                }
            }
            return cycleDayError;
        }

        /// <summary>
        /// A missing interstitial is preloaded before the dialog so it can be ready later. The
        /// dialog callback resets the camera and, unless a rewarded video was watched, shows the
        /// interstitial before the base end-of-day runs. The ad's success value is not checked, so
        /// the day ends either way.
        /// </summary>
        protected override void EndDayInternal()
        {
            if (!MonoBehaviourSingleton<SupersonicManager>.Instance.InterstitialAvailable && !MonoBehaviourSingleton<SupersonicManager>.Instance.IsPreloadingInterstitial)
            {
                MonoBehaviourSingleton<SupersonicManager>.Instance.PreloadInterstitial();
            }
            // DayCycle progress is reported once per day end, before the dialog appears.
            QuestManager.ReportQuestProgress(QuestProgress.Create<PlayerGoal>(1).AddParameter("player", Instance).AddParameter("trigger", PlayerGoal.TriggerType.DayCycle));
            MonoBehaviourSingleton<UIDayCycleDialog>.Instance.Show(delegate
            {
                MonoBehaviourSingleton<CameraController>.Instance.SetCameraState(MonoBehaviourSingleton<CameraController>.Instance.InitialState);
                if (!WatchedRewardedVideo)
                {
                    Coroutine.Create(MonoBehaviourSingleton<SupersonicManager>.Instance.PreloadAndShowInterstitial("DefaultInterstitial", delegate (bool success)
                    {
                        WatchedOrWaitedForInterstitial = true;
                        base.EndDayInternal();
                    }, 2f));
                }
                else
                {
                    base.EndDayInternal();
                }
            });
        }

        /// <summary>
        /// The delay is read before the flags are cleared, so this day uses it and the next day
        /// starts from false. Example: after an interstitial the dialog hides at once; otherwise it
        /// hides after 2 seconds. The base start-of-day and the save run only after the hide
        /// completes.
        /// </summary>
        protected override void StartDayInternal()
        {
            Coroutine.WaitForSeconds(WatchedOrWaitedForInterstitial ? 0f : 2f, delegate
            {
                MonoBehaviourSingleton<UIDayCycleDialog>.Instance.Hide(delegate
                {
                    base.StartDayInternal();
                    Save();
                });
            });
            WatchedOrWaitedForInterstitial = false;
            WatchedRewardedVideo = false;
        }

        /// <summary>
        /// Yes opens the app's market page for this bundle identifier, and both Yes and No set
        /// Review.Done and flush prefs. Later sets nothing, so the prompt appears again on the next
        /// call. Buttons are passed in the order No, Later, Yes.
        /// </summary>
        public static void ReviewRequest()
        {
            if (!PlayerPrefsManager.GetBool("Review.Done"))
            {
                UIMessageBoxDialog.ButtonCallback buttonYes = new UIMessageBoxDialog.ButtonCallback("MessageBox.Yes", delegate
                {
                    Application.OpenURL(string.Format("market://details?id={0}", RuntimePlayerSettings.BundleIdentifier));
                    PlayerPrefsManager.SetBool("Review.Done", true);
                    PlayerPrefsManager.Save();
                });
                UIMessageBoxDialog.ButtonCallback buttonLater = new UIMessageBoxDialog.ButtonCallback("MessageBox.Later", null);
                UIMessageBoxDialog.ButtonCallback buttonNo = new UIMessageBoxDialog.ButtonCallback("MessageBox.No", delegate
                {
                    PlayerPrefsManager.SetBool("Review.Done", true);
                    PlayerPrefsManager.Save();
                });
                MonoBehaviourSingleton<UIMessageBoxDialog>.Instance.Show("MessageBox.Headline.Review", "MessageBox.Text.Review", buttonNo, buttonLater, buttonYes);
            }
        }

        public override bool GiveTreat(AnimalRecord animalRecord)
        {
            bool success = base.GiveTreat(animalRecord);
            if (success)
            {
                // animalRecord.Enclosure must not be null here, because the treat flag is stored
                // on the enclosure.
                animalRecord.Enclosure.UsedTreat = true;
                AchievementsManager.TrackAchievement("Treat", 1f);
                Singleton<EventSystem>.Instance.SendEvent<PlayerGiveTreatEvent>(delegate(PlayerGiveTreatEvent @event)
                {
                    @event.Player = this;
                    @event.Animal = animalRecord;
                });
                Save();
            }
            return success;
        }

        /// <summary>
        /// Follows the same pattern as GiveWater and CleanEnclosure: base check, achievement, event
        /// carrying player and enclosure, then save.
        /// </summary>
        public override bool GiveFood(EnclosureRecord enclosure)
        {
            bool success = base.GiveFood(enclosure);
            if (success)
            {
                AchievementsManager.TrackAchievement("Food", 1f);
                Singleton<EventSystem>.Instance.SendEvent<PlayerGiveFoodEvent>(delegate(PlayerGiveFoodEvent @event)
                {
                    @event.Player = this;
                    @event.Enclosure = enclosure;
                });
                Save();
            }
            return success;
        }

        public override bool GiveWater(EnclosureRecord enclosure)
        {
            bool success = base.GiveWater(enclosure);
            if (success)
            {
                AchievementsManager.TrackAchievement("Water", 1f);
                Singleton<EventSystem>.Instance.SendEvent<PlayerGiveWaterEvent>(delegate(PlayerGiveWaterEvent @event)
                {
                    @event.Player = this;
                    @event.Enclosure = enclosure;
                });
                Save();
            }
            return success;
        }

        public override bool CleanEnclosure(EnclosureRecord enclosure)
        {
            bool success = base.CleanEnclosure(enclosure);
            if (success)
            {
                AchievementsManager.TrackAchievement("Clean", 1f);
                Singleton<EventSystem>.Instance.SendEvent<PlayerCleanEnclosureEvent>(delegate(PlayerCleanEnclosureEvent @event)
                {
                    @event.Player = this;
                    @event.Enclosure = enclosure;
                });
                Save();
            }
            return success;
        }

        public override bool AcceptQuest(QuestRecord questRecord)
        {
            bool success = base.AcceptQuest(questRecord);
            if (success)
            {
                // On success, the quest is registered with QuestManager before QuestStarted is
                // sent.
                QuestManager.AddQuest(questRecord);
                Singleton<EventSystem>.Instance.SendEvent<QuestStarted>(delegate(QuestStarted @event)
                {
                    @event.Quest = questRecord;
                });
                Save();
            }
            return success;
        }

        /// <summary>
        /// Saves after every reward, without a quest progress report.
        /// </summary>
        public override void AddQuestReward(QuestRecord record)
        {
            base.AddQuestReward(record);
            Save();
        }

        /// <summary>
        /// Sends QuestSucceeded and saves but leaves the quest registered; FinishQuest is where it
        /// is removed from QuestManager.
        /// </summary>
        public override void OnQuestSucceeded(QuestRecord questRecord)
        {
            base.OnQuestSucceeded(questRecord);
            Singleton<EventSystem>.Instance.SendEvent<QuestSucceeded>(delegate(QuestSucceeded @event)
            {
                @event.Quest = questRecord;
            });
            Save();
        }

        public override bool FinishQuest(QuestRecord questRecord)
        {
            bool success = base.FinishQuest(questRecord);
            if (success)
            {
                // Removes the quest's controller from QuestManager, the counterpart of the
                // AddQuest call in AcceptQuest.
                QuestManager.RemoveQuest(questRecord.Controller);
                Singleton<EventSystem>.Instance.SendEvent<QuestFinished>(delegate(QuestFinished @event)
                {
                    @event.Quest = questRecord;
                });
                Save();
            }
            return success;
        }

        /// <summary>
        /// The next spin time uses the local clock: now plus GameSettings.DailySpinInterval. For
        /// example, a spin at 18:00 with a 24-hour interval allows the next one at 18:00 the
        /// following day. One DailySpin progress is then reported and the record saved.
        /// </summary>
        public void OnDailySpin()
        {
            Record.NextSpinTime = DateTime.Now + GameSettings.DailySpinInterval;
            QuestManager.ReportQuestProgress(QuestProgress.Create<PlayerGoal>(1).AddParameter("player", Instance).AddParameter("trigger", PlayerGoal.TriggerType.DailySpin));
            Save();
        }
    }
}
