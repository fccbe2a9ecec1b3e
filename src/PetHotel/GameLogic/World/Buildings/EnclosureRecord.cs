/*
 * Holds an enclosure's saved state: unlock flag, dirt, bowl states, treat and petting flags, its
 * animals and the records of its interactable objects. DataMember fields are persisted, while the
 * controller link and cached settings are runtime-only. The unlock, dirt and bowl setters change
 * the field only when the value differs, then ask the attached controller, if any, to refresh that
 * part of the scene. OnDayCycled resets the daily state, and the animal methods keep each animal's
 * back link to this record in step with the list.
 */
namespace PetHotel.GameLogic.World.Buildings
{
   using elbeRo;
   using elbeRo.Database;
   using elbeRo.Serialization;
   using PetHotel.Database;
   using PetHotel.GameLogic.Animals;
   using System;
   using System.Collections.Generic;
   using System.Runtime.Serialization;
   using UnityEngine;
   
   [Serializable]
   [DataContract]
   public sealed class EnclosureRecord : SerializedUnique
   {
      /// <summary>
      /// Copies the settings id and caches the settings, links the owning building and takes the
      /// initial own unlock flag from the settings.
      /// </summary>
      public EnclosureRecord(EnclosureSettings settings, BuildingRecord buildingRecord)
      {
         enclosureSettingsId = settings.Id;
         cachedEnclosureSettings = settings;
         building.Record = buildingRecord;
         isUnlocked = settings.IsUnlocked;
      }
      
      [IgnoreDataMember]
      public bool IsUnlocked
      {
         get
         {
            // Effective unlock needs both this enclosure's own flag and its building's flag, so a
            // locked building keeps the enclosure locked whatever is stored here.
            return isUnlocked && BuildingRecord.IsUnlocked;
         }
         set
         {
            // Compares against the stored own flag, not the combined getter value, so setting true
            // inside a locked building still records it and notifies the controller.
            if (isUnlocked != value)
            {
               isUnlocked = value;
               if (Controller)
               {
                  Controller.UpdateUnlocked(false);
               }
            }
         }
      }
      
      [IgnoreDataMember]
      public bool IsEmpty
      {
         // Derived from the animal list alone; no separate flag is stored.
         get { return animals.Count == 0; }
      }
      
      [IgnoreDataMember]
      public bool IsDirty
      {
         get { return isDirty; }
         set
         {
            if (isDirty != value)
            {
               isDirty = value;
               if (Controller)
               {
                  Controller.UpdateDirt(false);
               }
            }
         }
      }
      
      [IgnoreDataMember]
      public bool UsedTreat
      {
         get { return usedTreat; }
         set
         {
            usedTreat = value;
         }
      }
      
      [IgnoreDataMember]
      public bool PetAnimal
      {
         get { return petAnimal; }
         set
         {
            petAnimal = value;
         }
      }
      
      [IgnoreDataMember]
      public EnclosureController Controller
      {
         get { return controller; }
         set { controller = value; }
      }
      
      [IgnoreDataMember]
      public Enclosure Enclosure
      {
         get { return controller != null ? controller.Enclosure : null; }
      }
      
      [IgnoreDataMember]
      public BuildingRecord BuildingRecord
      {
         get
         {
            return building.Record;
         }
         set
         {
            // Assigning a building also refreshes the cached settings from it by the stored id;
            // assigning null keeps the old cache.
            building.Record = value;
            if (value != null)
            {
               cachedEnclosureSettings = value.Settings.GetEnclosureSettingsById(enclosureSettingsId);
            }
         }
      }
      
      [IgnoreDataMember]
      public AnimalType AnimalType
      {
         get { return Settings.Building.AnimalType; }
      }
      
      [IgnoreDataMember]
      public string EnclosureSettingId
      {
         get { return enclosureSettingsId; }
      }
      
      [IgnoreDataMember]
      public EnclosureSettings Settings
      {
         get
         {
            // The cache is not serialized, so after loading it is empty and is filled here on
            // first use; this requires BuildingRecord to be set.
            if (!cachedEnclosureSettings)
            {
               cachedEnclosureSettings = BuildingRecord.Settings.GetEnclosureSettingsById(enclosureSettingsId);
            }
            return cachedEnclosureSettings;
         }
      }
      
      /// <summary>
      /// Gets or sets the state of the food bowl.
      /// </summary>
      /// <value>The state of the food bowl.</value>
      [IgnoreDataMember]
      public BowlState FoodBowlState
      {
         get
         {
            return foodBowlState;
         }
         set
         {
            if (foodBowlState != value)
            {
               foodBowlState = value;
               if (Controller)
               {
                  Controller.UpdateFoodBowl(false);
               }
            }
         }
      }
      
      /// <summary>
      /// Gets or sets the state of the water bowl.
      /// </summary>
      /// <value>The state of the water bowl.</value>
      [IgnoreDataMember]
      public BowlState WaterBowlState
      {
         get
         {
            return waterBowlState;
         }
         set
         {
            if (waterBowlState != value)
            {
               waterBowlState = value;
               if (Controller)
               {
                  Controller.UpdateWaterBowl(false);
               }
            }
         }
      }
      
      [IgnoreDataMember]
      public List<AnimalRecordRef> Animals
      {
         get { return animals; }
      }
      
      public void OnDayCycled()
      {
         // Fields are written directly, bypassing the setters and their change checks; afterwards
         // the controller applies all three states at once with the immediate flag.
         waterBowlState = BowlState.Empty;
         foodBowlState = BowlState.Empty;
         // An enclosure holding animals at the cycle becomes dirty; an empty one is marked clean.
         isDirty = !IsEmpty;
         usedTreat = false;
         petAnimal = false;
         if (Controller)
         {
            Controller.UpdateWaterBowl(true);
            Controller.UpdateFoodBowl(true);
            Controller.UpdateDirt(true);
         }
      }
      
      /// <summary>
      /// Matches by settings reference through each record's lazily resolved Settings; the out
      /// value stays null when nothing matches.
      /// </summary>
      public bool TryGetInteractableObject(InteractableObjectSettings settings, out InteractableObjectRecord intaractableObjectRecord)
      {
         intaractableObjectRecord = null;
         for (int i = 0; i < interactableObjects.Count; i++)
         {
            var iObj = interactableObjects[i];
            if (iObj.Settings == settings)
            {
               intaractableObjectRecord = iObj;
               return true;
            }
         }
         return false;
      }
      
      /// <summary>
      /// Matches by the stored settings id, which works even while a loaded record's settings cache
      /// is empty. A new record is created and kept only when no id matches, so repeated calls for
      /// the same settings return the same record.
      /// </summary>
      public InteractableObjectRecord LoadOrCreateInteractableObject(InteractableObjectSettings settings)
      {
         for (int i = 0; i < interactableObjects.Count; i++) {
            var obj = interactableObjects[i];
            if (obj.SettingsId.Equals(settings.Id)) {
               return obj;
            }
         }
         var interactable = new InteractableObjectRecord(settings, this);
         interactableObjects.Add(interactable);
         return interactable;
      }

      public bool AddAnimal(AnimalRecord animalRecord)
      {
         // A duplicate is refused with false and leaves the list unchanged.
         if (animals.Find(a => a.Record == animalRecord) != null)
         {
            return false;
         }
         animals.Add(new AnimalRecordRef(animalRecord));
         // The animal's back link is set only after it is in the list; RemoveAnimal clears it
         // again.
         animalRecord.Enclosure = this;
         if (Controller)
         {
            // Refreshes the scene so interactable objects follow the new emptiness state.
            Controller.UpdateEnclosureState();
         }
         return true;
      }
      
      public bool RemoveAnimal(AnimalRecord animalRecord)
      {
         bool r = false;
         AnimalRecordRef animalRef = animals.Find(a => a.Record == animalRecord);
         if (animalRef != null)
         {
            // The back link and scene refresh happen only if the entry was really removed; an
            // animal not in the list returns false.
            r = animals.Remove(animalRef);
            if (r)
            {
               animalRecord.Enclosure = null;
               if (Controller)
               {
                  Controller.UpdateEnclosureState();
               }
            }
         }
         return r;
      }

      public AnimalRecord GetAnimal(int index)
      {
         // Any index outside the list, negative included, returns null instead of throwing.
         if (index >= 0 && index < animals.Count)
         {
            return animals[index];
         }
         return null;
      }

      public delegate void AnimalDelegate(AnimalRecord animalRecord);
      
      /// <summary>
      /// Iterates a snapshot array, so the callback may add or remove animals, for example through
      /// RemoveAnimal, without breaking the loop; animals added during the walk are not visited.
      /// </summary>
      public void ForEachAnimal(AnimalDelegate callback)
      {
         int count = animals.Count;
         AnimalRecordRef[] tmp = new AnimalRecordRef[count];
         animals.CopyTo(tmp, 0);
         
         for (int i = 0; i < count; i++)
         {
            callback(tmp[i]);
         }
      }
      
      public bool AddRemoveSatisfaction(int points)
      {
         bool result = true;
         // The &= operator does not short-circuit, so every animal is updated even after one
         // reports false; the result is true only if all returned true, and true for an empty
         // enclosure.
         ForEachAnimal((AnimalRecord a) => { result &= a.AddRemoveSatisfaction(points); });
         return result;
      }
      
      /// <summary>
      /// Integer mean, truncated: satisfactions 3 and 4 give 7 / 2 = 3. An empty enclosure returns
      /// 0 instead of dividing by zero.
      /// </summary>
      public int GetAverageSatisfaction()
      {
         if (!IsEmpty)
         {
            int summ = 0;
            for (int i = 0; i < animals.Count; i++)
            {
               summ += animals[i].Record.Satisfaction;
            }
            return summ / animals.Count;
         }
         return 0;
      }
      
      // Private data and API
      
      [SerializeField]
      [DataMember]
      private BuildingRecordRef building = new BuildingRecordRef();
      
      [SerializeField]
      [DataMember]
      private string enclosureSettingsId = IdAsset.InvalidId;
      
      [SerializeField]
      [DataMember]
      private bool isUnlocked;
      
      [SerializeField]
      [DataMember]
      private bool isDirty;
      
      /// <summary>
      /// Marked optional with version 3, so saved data without this field still loads and leaves it
      /// false.
      /// </summary>
      [SerializeField]
      [DataMember]
      [OptionalField(VersionAdded = 3)]
      private bool usedTreat;
      
      [SerializeField]
      [DataMember]
      [OptionalField(VersionAdded = 3)]
      private bool petAnimal;
      
      [SerializeField]
      [DataMember]
      private BowlState waterBowlState;
      
      [SerializeField]
      [DataMember]
      private BowlState foodBowlState;
      
      /// <summary>
      /// Runtime-only link, set and cleared by EnclosureController; it is null while no controller
      /// exists for this record.
      /// </summary>
      [NonSerialized]
      [IgnoreDataMember]
      private EnclosureController controller;
      
      // Animals in enclosure
      
      [SerializeField]
      [DataMember]
      private List<AnimalRecordRef> animals = new List<AnimalRecordRef>();
      
      // Interactable objects in enclosure
      
      [SerializeField]
      [DataMember]
      private List<InteractableObjectRecord> interactableObjects = new List<InteractableObjectRecord>();
      
      /// <summary>
      /// Runtime-only cache, refilled by the BuildingRecord setter or lazily by Settings.
      /// </summary>
      [NonSerialized]
      [IgnoreDataMember]
      private EnclosureSettings cachedEnclosureSettings;
   }
}
