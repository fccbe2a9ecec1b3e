/*
 * Holds one player's saved game state and the operations that change it. That state covers name,
 * gender, credits, the day counter and timestamps, plus per-player databases of animals,
 * buildings, missions, items, collectibles, tutorials, animal settings and quests. After each
 * change, the methods notify others in one of three ways: credit and day changes send a pooled
 * PlayerRecordEvent, inventory changes send ItemAddedEvent or ItemRemovedEvent, and mission and
 * building changes report QuestProgress to QuestManager with named parameters such as "record" and
 * "trigger". ToByteArray and FromByteArray save and restore the whole object graph with
 * BinaryFormatter. The attached IPlayer is not saved.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using UnityEngine;

using PetHotel.Database;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Agent;
using PetHotel.Events.Player.Inventory;
using PetHotel.Events.Player;

namespace PetHotel.GameLogic.Player
{
	/// <summary>
	/// Carries both [Serializable], which the BinaryFormatter in ToByteArray requires, and
	/// [DataContract]. The backing fields carry DataMember; the public properties are marked
	/// IgnoreDataMember.
	/// </summary>
	[System.Serializable]
	[DataContract]
	[KnownType(typeof(AnimalRecord))]
	[KnownType(typeof(Gender))]
	public sealed class PlayerRecord : elbeRo.Serialization.SerializedUnique
	{

		#region Serialized variables

		[SerializeField]
		[DataMember]
		private string name = string.Empty;
		[SerializeField]
		[DataMember]
		private Gender gender = Gender.Male;
		[SerializeField]
		[DataMember]
		private int credits = 0;
		/// <summary>
		/// Day counter starts at 1. In this class only the constructor and OnDayCycled assign it.
		/// </summary>
		[SerializeField]
		[DataMember]
		private int days = 1;
		[SerializeField]
		[DataMember]
		private DateTime creationTime;
		[SerializeField]
		[DataMember]
		private DateTime timeStamp;
		[SerializeField]
		[DataMember]
		private DateTime nextCollectibleSpawnTime;
		[SerializeField]
		[DataMember]
		private DateTime nextSpinTime;
		[SerializeField]
		[DataMember]
		private AnimalRuntimeDatabase animals = new AnimalRuntimeDatabase();
		/// <summary>
		/// FIFO of animal types queued by UnlockBuildings through EnqueueNewAnimalType and exposed
		/// through NewAnimalTypes. The same type can appear more than once if its buildings are
		/// unlocked again.
		/// </summary>
		[SerializeField]
		[DataMember]
		private Queue<AnimalType> newAnimalTypes = new Queue<AnimalType>();
		[SerializeField]
		[DataMember]
		private BuildingRuntimeDatabase buildings = new BuildingRuntimeDatabase();
		[SerializeField]
		[DataMember]
		private MissionRuntimeDatabase missions = new MissionRuntimeDatabase();
		[SerializeField]
		[DataMember]
		private ItemRuntimeDatabase items = new ItemRuntimeDatabase();
		[SerializeField]
		[DataMember]
		private List<CollectibleRecord> collectibles = new List<CollectibleRecord>();
		[SerializeField]
		[DataMember]
		private TutorialRuntimeDatabase tutorials = new TutorialRuntimeDatabase();
		[SerializeField]
		[DataMember]
		private AnimalSettingsRuntimeDatabase animalSettings = new AnimalSettingsRuntimeDatabase();
		[SerializeField]
		[DataMember]
		private QuestRuntimeDatabase quests = new QuestRuntimeDatabase();

		/// <summary>
		/// OptionalField lets BinaryFormatter load data written before this field existed instead
		/// of failing on it; such records start with 0 collected items.
		/// </summary>
		[SerializeField]
		[DataMember]
		[OptionalField(VersionAdded = 2)]
		private int numCollectedItems;

		#endregion

		#region Private variables

		/// <summary>
		/// Runtime link to the owning player, excluded from both serializers. After FromByteArray
		/// it stays null until the Player setter is used, and every event sent before then carries
		/// a null Player.
		/// </summary>
		[NonSerialized]
		[IgnoreDataMember]
		IPlayer player = null;

		#endregion

		#region Constructors

		public PlayerRecord(string name = "", Gender gender = Gender.Male, int initialCredits=0)
		{
			days = 1;

			this.name = name;
			this.gender = gender;
			this.credits = initialCredits;
			// All four timestamps start at the same instant as creation.
			this.timeStamp = DateTime.Now;
			this.creationTime = DateTime.Now;
			this.nextSpinTime = DateTime.Now;
			this.nextCollectibleSpawnTime = DateTime.Now;

            // Subscribes this instance to PlayerPrefsEvent on the shared EventSystem.
            // BinaryFormatter does not run constructors, so a record returned by FromByteArray is
            // not subscribed.
            Singleton<EventSystem>.Instance.AddListener<PlayerPrefsEvent>(HandlePlayerPrefsEvent);
		}

		

		#endregion

		#region Public properties

		[IgnoreDataMember]
		public IPlayer Player { get { return this.player; } set { this.player = value; } }
		[IgnoreDataMember]
		public int Credits { get { return this.credits; } }
		[IgnoreDataMember]
		public int Days { get { return this.days; } }

		
	    [IgnoreDataMember]
	    public DateTime CreationTime { get { return creationTime; } }
	    [IgnoreDataMember]
	    public TimeSpan TotalPlaytime { get { return DateTime.Now - creationTime; } }
	    
	    [IgnoreDataMember]
		public AnimalRuntimeDatabase Animals { get { return this.animals; } }
		[IgnoreDataMember]
		public AnimalSettingsRuntimeDatabase AnimalSettings { get { return this.animalSettings;} }
		[IgnoreDataMember]
		public BuildingRuntimeDatabase Buildings { get { return this.buildings; } }
		[IgnoreDataMember]
		public MissionRuntimeDatabase Missions { get { return this.missions; } }
		[IgnoreDataMember]
		public ItemRuntimeDatabase Items { get { return this.items; } }
	    [IgnoreDataMember]
	    public AnimalType UnlockedAnimalTypes 
	    { 
	        get 
	        {
	            // Recomputed on every read by OR-ing the AnimalType flags of each building whose
	            // record is unlocked. For example, unlocked buildings typed A and B give A | B,
	            // and none unlocked gives 0. Each read calls LoadOrCreateRecord once per building
	            // in BuildingDatabase.
	            List<BuildingSettings> list = new List<BuildingSettings>();
	            BuildingDatabase.GetAllBuildings(list);

	            AnimalType retVal = 0;

	            for (int i = 0; i < list.Count; i++)
	            {
	                BuildingRecord bRecord = this.Buildings.LoadOrCreateRecord(list[i]);
	                if (bRecord.IsUnlocked)
	                    retVal |= list[i].AnimalType;
	            }

	            return retVal;
	        } 
	    }
	    [IgnoreDataMember]
	    public Queue<AnimalType> NewAnimalTypes { get { return this.newAnimalTypes; } }
		[IgnoreDataMember]
		public List<CollectibleRecord> Collectibles { get { return this.collectibles; } }
	    [IgnoreDataMember]
	    public DateTime NextCollectibleSpawn { get { return this.nextCollectibleSpawnTime; } set { this.nextCollectibleSpawnTime = value; } }
	    [IgnoreDataMember]
	    public bool CanAddCollectible { get { return this.Collectibles.Count < GameSettings.MaxCollectiblesSpawn; } }
	    
		[IgnoreDataMember]
		public TutorialRuntimeDatabase Tutorials { get { return this.tutorials; } }
		[IgnoreDataMember]
		public QuestRuntimeDatabase Quests { get { return this.quests; } }
		
		[IgnoreDataMember]
	    public DateTime NextSpinTime { get { return this.nextSpinTime; } set { this.nextSpinTime = value; } }
		
		[IgnoreDataMember]
		public int NumCollectedItems { get { return this.numCollectedItems; } }

		#endregion

		#region Credits

		/// <summary>
		/// Each credit-changing method sends a Credits PlayerRecordEvent after the field is
		/// updated, so listeners read the new balance.
		/// </summary>
		public void AddCredits(int credits)
		{
			this.credits += credits;

            SendEvent(PlayerRecordEvent.RecordChangeType.Credits);
		}
        public void SetCredits(int credits)
        {
            this.credits = credits;

            SendEvent(PlayerRecordEvent.RecordChangeType.Credits);
        }
        public bool TryRemoveCredits(int credits)
        {
            // Deducts only when the balance covers the whole amount. With 50 credits, removing 60
            // returns false and leaves 50, while removing 50 returns true and leaves 0.
            if(this.credits >= credits)
            {
                this.credits -= credits;

                SendEvent(PlayerRecordEvent.RecordChangeType.Credits);

                return true;
            }

            return false;
        }
        public bool CanAfford(int costs)
	    {
            return credits >= costs;
	    }

		

		#endregion

		#region Items

        public bool AddItem(ItemRecord itemRecord)
		{
            bool success = true;

            // Items with a CoinComponent never enter the inventory; they are turned into credits
            // at Count × Price. Three coins priced 10 add 30 credits, return true and raise a
            // Credits event instead of ItemAddedEvent.
            CoinComponent component = itemRecord.ItemSettings.GetComponent<CoinComponent>();

            if (component)
            {
                AddCredits(itemRecord.Count * itemRecord.ItemSettings.Price);
            }
            else
            {
                // For other items the result comes from ItemRuntimeDatabase.Add, and
                // ItemAddedEvent is sent only on success.
                success = this.items.Add(itemRecord);

                if(success)
                {
                    Singleton<EventSystem>.Instance.SendEvent(ObjectPoolManager.CreateObject<ItemAddedEvent>((ItemAddedEvent e) => 
                    {
                        e.Type = PlayerRecordEvent.RecordChangeType.Inventory; 
                        e.Player = this.Player;
                        e.Item = itemRecord;
                    }));
                }
            }

			return success;
		}
        public void ClearInventory()
        {
            this.items.Clear();
        }
        public bool RemoveItem(ItemRecord itemRecord)
		{
            // ItemRemovedEvent is sent only when the database reports a successful removal.
            bool success = this.items.Remove(itemRecord);

            if (success)
            {
                Singleton<EventSystem>.Instance.SendEvent(ObjectPoolManager.CreateObject<ItemRemovedEvent>((ItemRemovedEvent e) =>
                {
                    e.Type = PlayerRecordEvent.RecordChangeType.Inventory;
                    e.Player = this.Player;
                    e.Item = itemRecord;
                }));
            }

            return success;
		}

		#endregion

		#region Collectibles

		public bool AddCollectible(CollectibleRecord collectible)
		{
            // Rejected at the cap or when an equal record is already listed, so the same
            // collectible cannot be added twice.
            bool success = CanAddCollectible && !this.collectibles.Contains(collectible);

            if(success)
                this.collectibles.Add(collectible);

			return success;
		}
        public bool RemoveCollectible(CollectibleRecord collectible)
        {
            bool success = this.collectibles.Contains(collectible);

            if (success)
                success = this.collectibles.Remove(collectible);

            return success;
        }

        public bool OnCollectedItem(CollectibleRecord collectible)
        {
            // The && short-circuits: if the collectible is not listed, AddItem is never called. If
            // removal succeeds but AddItem fails, the collectible is already gone and the counter
            // is not incremented.
            bool success = RemoveCollectible(collectible) && AddItem(collectible.ItemRecord);
            if (success)
                numCollectedItems++;
            return success;
        }

		public bool TryGetCollectible(ItemRecord itemRecord, out CollectibleRecord collectibleRecord)
		{
			collectibleRecord = null;

			// Linear scan that returns the first collectible whose ItemRecord compares equal; the
			// out value is null when none matches.
			for (int i = 0; i < this.collectibles.Count; i++)
			{
                if (this.collectibles[i].ItemRecord == itemRecord)
				{
					collectibleRecord = this.collectibles[i];
					return true;
				}
			}

			return false;
		}
		public bool TryGetCollectible(string spawnpointGuid, out CollectibleRecord collectibleRecord)
		{
			collectibleRecord = null;

			for (int i = 0; i < this.collectibles.Count; i++)
			{
				// Same scan keyed by spawn point id; the strings are compared by value.
				if (this.collectibles[i].SpawnpointSettingsId == spawnpointGuid)
				{
					collectibleRecord = this.collectibles[i];
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Missions

		public bool AddMission(MissionRecord missionRecord)
		{
			bool success = this.Missions.Add(missionRecord);

            if (success)
            {
                // The "accept" trigger reported here and the "finish" trigger in RemoveMission are
                // the values MissionGoalController compares against a goal's Trigger. Both are
                // reported only when the database change succeeded.
                QuestManager.ReportQuestProgress(QuestProgress.Create<MissionGoal>(1)
                    .AddParameter("record", missionRecord)
                    .AddParameter("trigger", "accept"));
            }

            return success;
		}
        public bool RemoveMission(MissionRecord missionRecord)
        {
            bool success = this.Missions.Remove(missionRecord);

            if (success)
            {
                QuestManager.ReportQuestProgress(QuestProgress.Create<MissionGoal>(1)
                    .AddParameter("record", missionRecord)
                    .AddParameter("trigger", "finish"));
            }

            return success;
        }

		#endregion

		#region Utility

	    private void SendEvent(Events.Player.PlayerRecordEvent.RecordChangeType changeType)
	    {
            Singleton<EventSystem>.Instance.SendEvent(ObjectPoolManager.CreateObject<Events.Player.PlayerRecordEvent>((Events.Player.PlayerRecordEvent e) =>
			{
                e.Type = changeType;
			    e.Player = this.Player;
			}));
	    }
	    
		#endregion

		#region Conversion operators

		public static implicit operator bool(PlayerRecord record)
		{
			return !(record == null);
		}

		#endregion

        void HandlePlayerPrefsEvent(PlayerPrefsEvent @event)
        {

        }

        #region Buildings

        public void UnlockBuildings(AnimalType type)
        {
            List<BuildingSettings> buildings = new List<BuildingSettings>();
            // Selects buildings whose flags are all contained in type. With type = A | B,
            // buildings typed A, B or A | B match, but one typed A | C does not. A building typed
            // 0 matches any type.
            BuildingDatabase.FindAll(buildings, (b) => { return (b.AnimalType & type) == b.AnimalType; });

            for (int i = 0; i < buildings.Count; i++)
            {
                BuildingRecord record = this.buildings.LoadOrCreateRecord(buildings[i]);
                record.IsUnlocked = true;
                // Every matched building is marked unlocked, queued and reported, even if its
                // record was already unlocked.
                this.EnqueueNewAnimalType(buildings[i].AnimalType);

                QuestManager.ReportQuestProgress(QuestProgress.Create<UpgradeGoal>(1)
                    .AddParameter("record", record));
            }
        }

        public UpgradeError CanUpgradeBuilding(BuildingRecord record, UpgradeState state)
        {
            // Problems are OR-ed together rather than returned at the first failure. An upgrade
            // that is unlocked and unaffordable yields NotEnoughCredits | AlreadyUpgraded, and a
            // state with no record yields only UpgradeNotAvailable.
            var retVal = UpgradeError.None;
            UpgradeStateRecord upgradeStateRecord;

            if (record.TryGetUpgradeStateRecord(state, out upgradeStateRecord))
            {
                // check credits
                if (!this.CanAfford(state.Costs))
                    retVal |= UpgradeError.NotEnoughCredits;

                if (upgradeStateRecord.Unlocked)
                    retVal |= UpgradeError.AlreadyUpgraded;
            }
            else
            {
                retVal |= UpgradeError.UpgradeNotAvailable;
            }

            return retVal;
        }
        public UpgradeError UpgradeBuilding(BuildingRecord record, UpgradeState state)
        {
            UpgradeError result = this.CanUpgradeBuilding(record, state);
            UpgradeStateRecord upgradeStateRecord;

            // The upgrade state record is fetched again because the out value from
            // CanUpgradeBuilding is not shared. The lookup succeeds whenever the result is None.
            if (result == UpgradeError.None && record.TryGetUpgradeStateRecord(state, out upgradeStateRecord))
            {
                // Affordability was checked just above, so this deduction goes through and sends a
                // Credits event before the upgrade is unlocked and reported.
                this.TryRemoveCredits(state.Costs);

                record.UnlockUpgrade(upgradeStateRecord);

                QuestManager.ReportQuestProgress(QuestProgress.Create<UpgradeGoal>(1)
                    .AddParameter("record", record));
            }

            return result;
        }

        /// <summary>
        /// Should only be used in the editor or for testing.
        /// </summary>
        [System.Diagnostics.Conditional("DEVELOPER_CONSOLE")]
        public void UpgradeBuildingNoCheck(BuildingRecord record, UpgradeState state)
        {
            // Repeats UpgradeBuilding's steps without CanUpgradeBuilding. UnlockUpgrade runs even
            // when the credits are short (TryRemoveCredits then leaves them unchanged) or the
            // upgrade is already unlocked. Because of the Conditional attribute, calls compile
            // away unless DEVELOPER_CONSOLE is defined.
            UpgradeStateRecord upgradeStateRecord;

            if (record.TryGetUpgradeStateRecord(state, out upgradeStateRecord))
            {
                this.TryRemoveCredits(state.Costs);

                record.UnlockUpgrade(upgradeStateRecord);

                QuestManager.ReportQuestProgress(QuestProgress.Create<UpgradeGoal>(1)
                    .AddParameter("record", record));
            }
        }

        #endregion

        #region Animals


        public void EnqueueNewAnimalType(AnimalType animalType)
        {
            this.newAnimalTypes.Enqueue(animalType);
        }

        public bool AddAnimal(AnimalRecord animalRecord)
        {
            // Duplicates are detected by GUID, not by reference: a different object with an
            // existing GUID is rejected and returns false.
            AnimalRecord existingRecord = (AnimalRecord)this.animals.GetByGUID(animalRecord.Guid);

            // if animal with same GUID was not found
            if (!existingRecord)
            {
                this.animals.Add(animalRecord);
                return true;
            }

            return false;
        }
        public void UnlockAnimals(params AnimalSettings[] animals)
        {
            for (int i = 0; i < animals.Length; i++)
            {
                AnimalSettings setting = animals[i];
                // CreateOrLoad supplies the per-player settings record; settings for which it
                // yields no record are skipped silently.
                AnimalSettingsRecord record = this.animalSettings.CreateOrLoad(setting);

                if (record)
                {
                    record.Unlocked = true;
                }
            }
        }
        public bool IsAnimalUnlocked(AnimalSettings animal)
        {
            // An animal counts as unlocked if its settings are unlocked by default or the player's
            // per-animal record says so.
            return animal.Unlocked || this.animalSettings.IsUnlocked(animal);
        }
        public bool RemoveAnimal(AnimalRecord animalRecord)
        {
            // The animal is detached from its enclosure before it is removed from the database, so
            // the enclosure does not keep a reference to an animal the player no longer owns.
            EnclosureRecord enclosure = animalRecord.Enclosure;

            if (enclosure)
                enclosure.RemoveAnimal(animalRecord);

            return this.animals.Remove(animalRecord);
        }
        public bool TryRemoveAnimal(AnimalRecord animalRecord)
        {
            // Unique animals are never removed; the short-circuit skips RemoveAnimal for them and
            // returns false.
            return !animalRecord.Settings.Unique && this.RemoveAnimal(animalRecord);
        }

        #endregion

        #region Cloud save stuff

        public PlayerRecord MergeRecord(PlayerRecord cloudSave)
        {
            PlayerRecordEvent.RecordChangeType type = 0;

            string logMessage = string.Empty;

            Debug.Log("Merging with " + ( (cloudSave == null) ? "null" : "cloudsave" ));

            if (cloudSave != null)
            {
                logMessage = "Merging Cloud Data with Local Data...\n\n";

            }
            
            SendEvent(type);

            return this;
        }

        #endregion

        #region Serialization

        public byte[] ToByteArray()
        {
            var formatter = new BinaryFormatter();
            // Both ToByteArray and FromByteArray use a CustomSerializationBinder, so type
            // resolution when reading goes through the same binder type used when writing.
            formatter.Binder = new CustomSerializationBinder();
            
            var stream = new MemoryStream();

            formatter.Serialize(stream, this);

            return stream.ToArray();
        }
        public static PlayerRecord FromByteArray(byte[] serializedData)
        {
            var formatter = new BinaryFormatter();
            formatter.Binder = new CustomSerializationBinder();

            var stream = new MemoryStream(serializedData);

            try
            {
                // Only SerializationException is caught, logged and turned into a null result.
                // Other exceptions, such as an InvalidCastException when the root object is not a
                // PlayerRecord, propagate to the caller.
                return (PlayerRecord)formatter.Deserialize(stream);
            }
            catch (SerializationException e)
            {
                Debug.Log(e.Message);
            }

            return null;
        }

        #endregion

        public void OnDayCycled()
        {
            // Advances one day in a fixed order: enclosures in every building, then animals, then
            // missions. Only afterwards is the counter incremented and the Days event sent, so
            // listeners read the new day.
            this.Buildings.ForEach((building) =>
            {
                building.ForEachEnclosure((enclosure) =>
                {
                    enclosure.OnDayCycled();
                });
            });

            this.Animals.ForEach((animal) => { animal.OnDayCycled(); });
            this.Missions.ForEach((mission) => { mission.OnDayCycled(); });

            days++;

            this.SendEvent(Events.Player.PlayerRecordEvent.RecordChangeType.Days);
        }

        #region Quests

        public bool AddQuest(QuestRecord quest)
        {
            // The database's CanAddQuest is checked first, and Add is not attempted when it
            // refuses.
            return this.Quests.CanAddQuest(quest) && this.Quests.Add(quest);
        }
        public bool RemoveQuest(QuestRecord quest)
        {
            return this.Quests.Remove(quest);
        }

        public bool HasNewQuests()
        {
            return this.Quests.HasNewQuests();
        }
        public bool HasSucceededQuests()
        {
            return this.Quests.HasSucceededQuests();
        }

        #endregion
    }
}
