/*
 * Holds the saved state of one building: its unlocked flag, one record per enclosure, and one
 * upgrade record per upgrade state of the building's state machine graph. Unity serialization and
 * DataContract both persist the fields. The scene-side BuildingController is attached afterwards
 * through Controller and is never saved, so runtime lookups return null until it is set. Upgrade
 * records are matched to graph states by hash, and the current level is the highest Level whose
 * record is unlocked. Unlocking and upgrades are announced through the global EventSystem.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PetHotel.Events.World;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	[Serializable]
	[DataContract]
	public sealed class BuildingRecord : AbstractStatemachineRecord
	{
		/// <summary>
		/// Reference to the building's settings asset; the settings graph and the default unlock
		/// flag come through it.
		/// </summary>
		[SerializeField]
		[DataMember]
		private elbeRo.Database.AssetRef<BuildingSettings> settings;
		[SerializeField]
		[DataMember]
		private bool isUnlocked;
		/// <summary>
		/// One record per enclosure, matched by settings id in LoadOrCreateEnclosure and by Guid in
		/// TryGetEnclosure.
		/// </summary>
		[SerializeField]
		[DataMember]
		private List<EnclosureRecord> enclosures = new List<EnclosureRecord>();
		/// <summary>
		/// One record per upgrade state of the settings graph, rebuilt by ResetStates and looked up
		/// by hash in TryGetUpgradeStateRecord.
		/// </summary>
		[SerializeField]
		[DataMember]
		private List<UpgradeStateRecord> upgradeStates = new List<UpgradeStateRecord>();
		
		/// <summary>
		/// Never saved; after loading it stays null until Controller is set, and until then
		/// Building, GetRuntime and the runtime lookups return null.
		/// </summary>
		[NonSerialized]
		[IgnoreDataMember]
		private BuildingController controller;
		
		public delegate void					EnclosureDelegate(EnclosureRecord enclosure);


		/// <summary>
		/// Starts with the settings' default unlock flag and fresh upgrade records; no controller
		/// is attached yet, so SetCurrentLevel inside ResetStates falls through to the record's own
		/// SetState.
		/// </summary>
		public							BuildingRecord(BuildingSettings settings) : base(settings)
		{
			this.settings = settings;

			isUnlocked = settings.IsUnlocked;

			ResetStates();
		}


		[IgnoreDataMember]
		public bool						IsUnlocked
		{
			get
			{
				return isUnlocked;
			}

			// Locking again wipes upgrade progress back to the defaults; the pens in the scene follow,
			// and the unlock event fires on every real change, in either direction, but not when the
			// value is unchanged.
			set
			{
				if (isUnlocked != value)
				{
					isUnlocked = value;

					if (!isUnlocked)
					{
						ResetStates();
					}
					if (controller)
					{
						controller.ForEachEnclosure(e => e.UpdateUnlocked(false));
					}

					Singleton<EventSystem>.Instance.SendEvent<BuildingUnlockEvent>((BuildingUnlockEvent eventData) =>
					{
						eventData.Building = this;
					});
				}
			}
		}

		[IgnoreDataMember]
		public bool						IsDirty
		{
			get
			{
				// True as soon as one enclosure is dirty; false when there are no enclosures.
				return FindFirst((EnclosureRecord e) => e.IsDirty) != null;
			}
		}

		[IgnoreDataMember]
		public bool						IsEmpty
		{
			get
			{
				// True when no enclosure reports itself non-empty, which includes a building with
				// zero enclosures.
				return FindFirst((EnclosureRecord e) => !e.IsEmpty) == null;
			}
		}

		[IgnoreDataMember]
		public int						NumUpgradeStates
		{
			get
			{
				return upgradeStates.Count;
			}
		}

		[IgnoreDataMember]
		public BuildingController		Controller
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
		public AbstractBuilding			Building
		{
			get
			{
				return controller != null ? controller.Building : null;
			}
		}

		[IgnoreDataMember]
		public BuildingSettings			Settings
		{
			get
			{
				return settings;
			}
		}


		public bool					TryGetEnclosure(string enclosureRecordGuid, out EnclosureRecord enclosureRecord)
		{
			enclosureRecord = null;

			for (int i = 0; i < enclosures.Count; i++)
			{
				var record = enclosures[i];

				// Returns the first record whose Guid matches; out is null when none does.
				if (record.Guid.Equals(enclosureRecordGuid))
				{
					enclosureRecord = record;

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the existing record whose setting id equals settings.Id; otherwise creates one
		/// owned by this building and appends it. Repeated calls with the same settings therefore
		/// yield the same record.
		/// </summary>
		public EnclosureRecord				LoadOrCreateEnclosure(EnclosureSettings settings)
		{
			for (int i = 0; i < enclosures.Count; i++)
			{
				var record = enclosures[i];

				if (record.EnclosureSettingId.Equals(settings.Id))
				{
					return record;
				}
			}

			var enclosureRecord = new EnclosureRecord(settings, this);

			enclosures.Add(enclosureRecord);

			return enclosureRecord;
		}

		public EnclosureRecord				FindFirst(Predicate<EnclosureRecord> predicate)
		{
			for (int i = 0; i < enclosures.Count; i++)
			{
				var record = enclosures[i];

				if (predicate(record))
				{
					return record;
				}
			}

			return null;
		}

		/// <summary>
		/// Appends matches to the caller's list in enclosure order without clearing it first.
		/// </summary>
		public void							FindAll(IList<EnclosureRecord> results, Predicate<EnclosureRecord> predicate)
		{
			for (int i = 0; i < enclosures.Count; i++)
			{
				var record = enclosures[i];

				if (predicate(record))
				{
					results.Add(record);
				}
			}
		}

		public void							ForEachEnclosure(EnclosureDelegate callback)
		{
			// Don't use foreach or IEnumerator because we may change the enclosures while iterating.
			int size = enclosures.Count;
			// Because of the snapshot, enclosures a callback adds are not visited in this pass,
			// and ones it removes are still visited.
			var enclosuresArray =  new EnclosureRecord[size];

			enclosures.CopyTo(enclosuresArray, 0);

			for (int i = 0; i < size; i++)
			{
				callback(enclosuresArray[i]);
			}
		}

		/// <summary>
		/// Scratch list shared by GetNextEnclosure and GetPreviousEnclosure, cleared and refilled
		/// on each call. It has no serialization attribute, so neither serializer stores it.
		/// </summary>
		private List<EnclosureRecord>		filteredEnclosures = new List<EnclosureRecord>();

		public EnclosureRecord				GetNextEnclosure(EnclosureRecord enclosure, bool unlockedOnly)
		{
			filteredEnclosures.Clear();
			filteredEnclosures.AddRange(enclosures);

			if (unlockedOnly)
			{
				// Walking backwards keeps the remaining indices valid while RemoveAt shifts later
				// items down.
				for (int i = filteredEnclosures.Count; --i >= 0; )
				{
					if (!filteredEnclosures[i].IsUnlocked)
					{
						filteredEnclosures.RemoveAt(i);
					}
				}
			}

			// A locked enclosure passed with unlockedOnly true has already been filtered out, so
			// IndexOf gives -1 and the method returns null.
			int index = filteredEnclosures.IndexOf(enclosure);

			if (index != -1)
			{
				index++;

				// The incremented index and the filtered count go to IntExtension.Mod; for
				// unlocked A, B, C with C given, the call is Mod(3, 3).
				return filteredEnclosures[IntExtension.Mod(index, filteredEnclosures.Count)];
			}

			return null;
		}

		public EnclosureRecord				GetPreviousEnclosure(EnclosureRecord enclosure, bool unlockedOnly)
		{
				filteredEnclosures.Clear();
				filteredEnclosures.AddRange(enclosures);

			if (unlockedOnly)
			{
				for (int i = filteredEnclosures.Count; --i >= 0; )
				{
					if (!filteredEnclosures[i].IsUnlocked)
					{
						filteredEnclosures.RemoveAt(i);
					}
				}
			}

			int index = filteredEnclosures.IndexOf(enclosure);

			if (index != -1)
			{
				index--;

				// Same lookup, stepping one back; for A, B, C with A given, the call is Mod(-1,
				// 3).
				return filteredEnclosures[IntExtension.Mod(index, filteredEnclosures.Count)];
			}

			return null;
		}


		/// <summary>
		/// Null until a controller with a runtime is attached; the two runtime getters below build
		/// on this.
		/// </summary>
		public BuildingRuntime				GetRuntime()
		{
			return Controller ? Controller.Runtime : null;
		}

		public BuildingStatemachine			GetRuntimeStatemachine()
		{
			var runtime = GetRuntime();

			return runtime ? runtime.BuildingStatemachine : null;
		}

		public BuildingSettings				GetRuntimeSettings()
		{
			var runtime = GetRuntime();

			// Returns the runtime's own BuildingInstance rather than the Settings asset.
			return runtime ? runtime.BuildingInstance : null;
		}


		/// <summary>
		/// Rebuilds the upgrade records from the settings graph, each taking its state's default
		/// Unlocked flag. It then sets level 0, which goes through the runtime when one is
		/// attached.
		/// </summary>
		public void							ResetStates()
		{
			this.upgradeStates.Clear();

			var upgradeStates = Settings.BuildingStatemachine.UpgradeStates;

			for (int i = upgradeStates.Count, j = 0; j < i; ++j)
			{
				var upgradeState = upgradeStates[j];
				var upgradeStateRecord = new UpgradeStateRecord(upgradeState.GuidHash, upgradeState.Unlocked);

				this.upgradeStates.Add(upgradeStateRecord);
			}

			SetCurrentLevel(0, true);
		}

		public bool							TryGetUpgradeStateRecord(UpgradeState state, out UpgradeStateRecord upgradeStateRecord)
		{
			return TryGetUpgradeStateRecord(state.GuidHash, out upgradeStateRecord);
		}

		/// <summary>
		/// Sorts the settings graph's upgrade state list by Level in place, then scans from the
		/// highest level down. It returns the first level whose record exists and is unlocked,
		/// skipping states without a record. Example: levels 0, 1, 2 with records for 0 and 1
		/// unlocked returns 1; with no unlocked record it returns 0.
		/// </summary>
		public int							GetCurrentLevel()
		{
			var upgradeStates = Settings.BuildingStatemachine.UpgradeStates;

			upgradeStates.Sort((UpgradeState a, UpgradeState b) =>
			{
				return a.Level.CompareTo(b.Level);
			});

			for (int i = upgradeStates.Count; --i >= 0; )
			{
				var upgradeState = upgradeStates[i];
				UpgradeStateRecord upgradeStateRecord;

				if (TryGetUpgradeStateRecord(upgradeState.GuidHash, out upgradeStateRecord) && upgradeStateRecord.Unlocked)
				{
					return upgradeState.Level;
				}
			}

			return 0;
		}
		

		/// <summary>
		/// With useRuntime true and a runtime attached, the state is applied through the runtime;
		/// otherwise the record's own SetState is used. The state is found by exact Level and is
		/// null when none matches.
		/// </summary>
		public void							SetCurrentLevel(int level, bool useRuntime = true)
		{
			var upgradeState = GetUpgradeState(level, useRuntime);
			var runtime = GetRuntime();

			if (useRuntime && runtime)
			{
				runtime.SetState(upgradeState);
			}
			else
			{
				SetState(upgradeState);
			}
		}

		public UpgradeState					GetUpgradeState(int level, bool useRuntime = true)
		{
			// With useRuntime true and no runtime there is no graph to search, so null is returned
			// even if the settings graph has that level.
			var stateMachine = useRuntime ? GetRuntimeStatemachine() : Settings.BuildingStatemachine;

			if (stateMachine)
			{
				var upgradeStates = stateMachine.UpgradeStates;

				for (int i = 0; i < upgradeStates.Count; ++i)
				{
					var upgradeState = upgradeStates[i];

					if (level == upgradeState.Level)
					{
						return upgradeState;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Sorts the same list in place and returns the last Level, or 0 when the graph has no
		/// upgrade states.
		/// </summary>
		public int							GetMaxLevel()
		{
			var upgradeStates = Settings.BuildingStatemachine.UpgradeStates;

			upgradeStates.Sort((UpgradeState a, UpgradeState b) =>
			{
				return a.Level.CompareTo(b.Level);
			});

			return upgradeStates.Count > 0 ? upgradeStates[upgradeStates.Count - 1].Level : 0;
		}

		public bool							TryGetUpgradeStateRecord(int stateGuid, out UpgradeStateRecord upgradeStateRecord)
		{
			upgradeStateRecord = null;

			// Records are matched on UniqueHash against a state's GuidHash, and the first match
			// wins.
			for (int i = upgradeStates.Count, j = 0; j < i; ++j)
			{
				var stateRecord = upgradeStates[j];

				if (stateRecord.UniqueHash == stateGuid)
				{
					upgradeStateRecord = stateRecord;

					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Hands the base class the runtime's BuildingInstance, or null while no controller or
		/// runtime is attached.
		/// </summary>
		public override elbeRo.Statemachine.StatemachineController	GetController()
		{
			var runtime = Controller ? Controller.Runtime : null;
			
			return runtime != null ? runtime.BuildingInstance : null;
		}

		/// <summary>
		/// Marks the record unlocked and announces it. It does not consult CanBeUpgraded, and it
		/// sends the event even when the record was already unlocked.
		/// </summary>
		public void							UnlockUpgrade(UpgradeStateRecord stateRecord)
		{
			stateRecord.Unlocked = true;

			Singleton<EventSystem>.Instance.SendEvent<BuildingUpgradeEvent>((BuildingUpgradeEvent eventData) =>
			{
				eventData.Building = this;
				eventData.Upgrade = stateRecord;
			});
		}

		/// <summary>
		/// Walks backwards through the runtime settings graph to the nearest other UpgradeState;
		/// the predicate excludes the start node because the search tests that node first. Returns
		/// true only when both records exist, the predecessor is unlocked and this one is not. A
		/// state with no upgrade predecessor, such as the first level, is therefore never
		/// upgradeable. Example: L0 unlocked and L1 locked gives true for L1.
		/// </summary>
		public bool							CanBeUpgraded(UpgradeState upgradeState)
		{
			var settings = GetRuntimeSettings();
			UpgradeStateRecord state;

			if (TryGetUpgradeStateRecord(upgradeState, out state))
			{
				var previousUpgradeState = settings.BreadthFirstBottomUp(upgradeState, (s) =>
				{
					return (s is UpgradeState) && ((UpgradeState)s) != upgradeState;
				}) as UpgradeState;
				UpgradeStateRecord previousState;

				if (previousUpgradeState && TryGetUpgradeStateRecord(previousUpgradeState, out previousState))
				{
					return previousState.Unlocked && !state.Unlocked;
				}
			}

			return false;
		}

		public bool							IsUpgradeUnlocked(UpgradeState upgradeState)
		{
			UpgradeStateRecord upgradeStateRecord;

			// Without a record matching its hash, the graph state's own default Unlocked flag is
			// used.
			if (TryGetUpgradeStateRecord(upgradeState, out upgradeStateRecord))
			{
				return upgradeStateRecord.Unlocked;
			}

			return upgradeState.Unlocked;
		}
	}
}
