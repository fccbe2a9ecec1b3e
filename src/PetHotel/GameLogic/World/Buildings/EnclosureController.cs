/*
 * Binds a saved enclosure record to its scene enclosure and keeps the two in step. The constructor
 * links the record, the scene object and the controller both ways. It creates one
 * InteractableObjectController for each scene object that has settings, then pushes the record's
 * bowl, dirt and unlock state into the scene. Later the record calls the Update methods when its
 * values change, and Dispose undoes the links. TryInteraction is the entry point from the scene:
 * it starts the enclosure minigame, or for a locked building it runs the unlock dialog and
 * missions first.
 */
namespace PetHotel.GameLogic.World.Buildings
{
   using elbeRo;
   using PetHotel.GameLogic.Animals;
   using PetHotel.GameLogic.Minigames;
   using PetHotel.GameLogic.Minigames.Statemachine;
   using PetHotel.GameLogic.Missions;
   using PetHotel.GameLogic.Player;
   using PetHotel.UI.Dialogs;
   using System;
   using System.Collections.Generic;
   
   public sealed class EnclosureController: IMinigameTarget, IDisposable
   {
      public EnclosureController(EnclosureRecord record, Enclosure enclosure)
      {
         Enclosure = enclosure;
         Record = record;
         // Both back links let the record push later changes to this controller and let the scene
         // enclosure reach it; Dispose clears them again.
         Record.Controller = this;
         Enclosure.Controller = this;
         {
           for (int i = 0; i < enclosure.InteractableObjects.Length; i++)
            {
               var obj = enclosure.InteractableObjects[i];
               // Each object starts non-interactive here, before UpdateEnclosureState decides from
               // the animal count; objects without settings get neither a record nor a controller.
               obj.IsInteractable = false;
               if (obj.Settings)
               {
                  // Reuses the saved record with this settings id or creates one, so an object's
                  // unlock state survives a reload.
                  var interactableObjectRecord = record.LoadOrCreateInteractableObject(obj.Settings);
                  var interactableObjectController = new InteractableObjectController(interactableObjectRecord, obj);
                  interactableObjects.Add(interactableObjectController);
               }
            }
         }
         // The true flag applies the current saved state immediately, since the scene is being
         // built rather than reacting to a change.
         UpdateBowls(true);
         UpdateDirt(true);
         UpdateUnlocked(true);
         // Interactable objects are enabled only while the enclosure holds at least one animal.
         UpdateEnclosureState();
      }
      
      public Enclosure Enclosure { get; private set; }
      
      public EnclosureRecord Record { get; private set; }
      
      public bool IsUnlocked
      {
         get { return Record.IsUnlocked; }
      }
      
      public bool IsEmpty
      {
         get { return Record.IsEmpty; }
      }
      
      public bool IsDirty
      {
         get { return Record.IsDirty; }
      }
      
      public AnimalType AnimalType
      {
         get { return Enclosure.Settings.Building.AnimalType; }
      }
      
      public BowlState FoodBowlState
      {
         get { return Record.FoodBowlState; }
      }
      
      public BowlState WaterBowlState
      {
         get { return Record.WaterBowlState; }
      }
      
      public BuildingController BuildingController
      {
         get { return Enclosure.Building.Controller; }
      }
      
      public MinigameRuntime CurrentMinigameRuntime { get; set; }
      
      public bool IsInteractable
      {
         get { return Enclosure.IsInteractable; }
         set { Enclosure.IsInteractable = value; }
      }
      
      /// <summary>
      /// Starts the enclosure minigame with this controller as target when the building is
      /// unlocked; otherwise it shows the building's unlock dialog and continues in its callback.
      /// </summary>
      public void TryInteraction()
      {
         if (BuildingController.Record.IsUnlocked)
         {
            MinigameRuntimeManager.StartMinigame(MinigameDatabase.EnclosureMinigame, this);
         }
         else
         {
            MonoBehaviourSingleton<UIUnlockBuildingDialog>.Instance.Show(BuildingController.Record, () =>
            {
               // The callback checks the flag again rather than assuming the dialog unlocked the
               // building.
               if (BuildingController.Record.IsUnlocked)
               {
                  // The target is the first empty, unlocked enclosure of the whole building, which
                  // need not be this one; if none qualifies, nothing further happens.
                  var targetEnclosure = BuildingController.Record.FindFirst(e => e.IsEmpty && e.IsUnlocked);
                  if (targetEnclosure)
                  {
                     var missionManager = Singleton<MissionManager>.Instance;
                     var player = LocalPlayer.Instance;
                     var missions = new List<EnclosureRecord>();
                     missions.Add(targetEnclosure);
                     
                     // Missions run in a coroutine for that single enclosure; when they finish,
                     // interaction is retried on the target if it still has a controller.
                     Coroutine.Create(missionManager.StartMissions(player, missions, () =>
                     {
                        if (targetEnclosure.Controller)
                        {
                           targetEnclosure.Controller.TryInteraction();
                        }
                     }), true);
                  }
               }
            });
         }
      }
      
      public void EnableInteractableObjects(bool enable)
      {
         Enclosure.EnableInteractableObjects(enable);
      }
      
      /// <summary>
      /// Tests the reference only, so a controller reads as a plain null check in conditions; the
      /// true and false operators make the same test work with &amp;&amp; and ||.
      /// </summary>
      public static implicit operator bool(EnclosureController obj)
      {
         return !object.ReferenceEquals(obj, null);
      }
      
      public static bool operator true(EnclosureController obj)
      {
         return !object.ReferenceEquals(obj, null);
      }
      
      public static bool operator false(EnclosureController obj)
      {
         return object.ReferenceEquals(obj, null);
      }
      
      public void UpdateUnlocked(bool immediately)
      {
         Enclosure.UpdateUnlocked(immediately);
      }
      
      /// <summary>
      /// The record calls this whenever an animal is added or removed.
      /// </summary>
      public void UpdateEnclosureState()
      {
         EnableInteractableObjects(!IsEmpty);
      }
      
      public void UpdateDirt(bool immediately)
      {
         Enclosure.UpdateDirt(Record.IsDirty, immediately);
      }
      
      private void UpdateBowls(bool immediately)
      {
         UpdateFoodBowl(immediately);
         UpdateWaterBowl(immediately);
      }
      
      public void UpdateFoodBowl(bool immediately)
      {
         Enclosure.FoodBowl.UpdateState(Record.FoodBowlState, Record.IsUnlocked, immediately);
      }
      
      public void UpdateWaterBowl(bool immediately)
      {
         Enclosure.WaterBowl.UpdateState(Record.WaterBowlState, Record.IsUnlocked, immediately);
      }
      
      public void Dispose()
      {
         // Walks backwards so that RemoveAt never shifts an entry that has not been disposed yet;
         // the list ends empty.
         for (int i = interactableObjects.Count; --i >= 0; )
         {
            interactableObjects[i].Dispose();
            interactableObjects.RemoveAt(i);
         }
         // Only the back links are cleared; the record and the scene enclosure themselves are left
         // alone.
         if (Record)
         {
            Record.Controller = null;
         }
         if (Enclosure)
         {
            Enclosure.Controller = null;
         }
      }
      
      /// <summary>
      /// Scans the record's animals in order and returns the first whose controller exists and
      /// satisfies the predicate, or null when none matches or the enclosure is empty.
      /// </summary>
      public AnimalController FindFirst(Predicate<AnimalController> predicate)
      {
         for (int i = 0, count = Record.Animals.Count; i < count; i++)
         {
            var animalRecord = Record.Animals[i].Record;
            if (animalRecord.Controller != null && predicate(animalRecord.AnimalController))
            {
               return animalRecord.AnimalController;
            }
         }
         return null;
      }
      
      /// <summary>
      /// Reuses one list to avoid allocating per call. It starts with every spawnpoint, drops each
      /// one an animal already occupies and picks a random one of the rest. With spawnpoints A, B
      /// and C and animals on A and C, only B can come back; with all taken, the result is null.
      /// </summary>
      public Spawnpoint GetRandomFreeSpawnpoint()
      {
         cachedSpawnpointList.Clear();
         cachedSpawnpointList.AddRange(Enclosure.Spawnpoints);
         for (int i = 0, count = Record.Animals.Count; i < count; i++)
         {
            var animalRecord = Record.Animals[i].Record;
            var spawnpoint = animalRecord.Spawnpoint;
            if (spawnpoint != null)
            {
               cachedSpawnpointList.Remove(spawnpoint);
            }
         }
         return cachedSpawnpointList.Count > 0 ? cachedSpawnpointList.RandomElement() : null;
      }
      
      // Privates
      
      private List<InteractableObjectController> interactableObjects = new List<InteractableObjectController>();
      
      private List<Spawnpoint> cachedSpawnpointList = new List<Spawnpoint>();
   }
}
