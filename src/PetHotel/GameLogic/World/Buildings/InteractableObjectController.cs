/*
 * Links one interactable object record to its scene object, routes clicks on that object into the
 * running minigame and plays the interaction's effects. The constructor links both ways,
 * subscribes to pointer clicks and applies the unlock state. Dispose unsubscribes and unlinks, and
 * EnclosureController calls it for each controller it created. A click reaches TryInteraction,
 * which only hands the record to the current minigame; StartInteraction, given an animal, plays
 * the animations and the sound and sends the quest report.
 */
namespace PetHotel.GameLogic.World.Buildings
{
   using elbeRo;
   using elbeRo.UI.UGUI;
   using PetHotel.GameLogic.Animals;
   using PetHotel.GameLogic.Minigames;
   using PetHotel.GameLogic.Minigames.Statemachine;
   using PetHotel.GameLogic.Quests;
   using PetHotel.GameLogic.Quests.Goals;
   using System;
   using UnityEngine;
   
   public sealed class InteractableObjectController: IDisposable
   {
      public InteractableObjectController(InteractableObjectRecord record, InteractableObject interactableObject)
      {
         InteractableObject = interactableObject;
         Record = record;
         Record.Controller = this;
         InteractableObject.Controller = this;
         UGUIEventListener.Get(interactableObject.gameObject).onPointerClick += HandlePointerClickEvent;
         UpdateUnlocked(true);
      }
      
      public InteractableObject InteractableObject { get; private set; }
      
      public InteractableObjectRecord Record { get; private set; }
      
      public bool IsUnlocked
      {
         get
         {
            return Record.IsUnlocked;
         }
      }
      
      public EnclosureController EnclosureController
      {
         get
         {
            // Reached through the scene object's parent enclosure; the enclosure checks in
            // StartInteraction and the click handler depend on it.
            return InteractableObject.Enclosure.Controller;
         }
      }
      
      public MinigameRuntime CurrentMinigameRuntime { get; set; }
      
      public void TryInteraction()
      {
         // Without a running minigame nothing happens; otherwise the record is stored under the
         // Interactable name before the Interact trigger fires.
         if (MinigameRuntimeManager.Current)
         {
            MinigameRuntimeManager.Current.Controller.SetInstance("Interactable", Record);
            MinigameRuntimeManager.Current.Controller.SetTrigger("Interact");
         }
      }
      
      public void UpdateUnlocked(bool immediately)
      {
         InteractableObject.UpdateUnlocked(immediately);
      }
      
      public void StartInteraction(AnimalRecord animalRecord)
      {
         // Nothing happens for an empty enclosure. The animal may be null or have no controller;
         // then only the object animation plays and the sound is given no transform.
         if (!EnclosureController.IsEmpty)
         {
            if (animalRecord && animalRecord.Controller != null)
            {
               animalRecord.Controller.TriggerAnimation(Record.Settings.AnimalTrigger);
            }
            if (InteractableObject)
            {
               InteractableObject.TriggerAnimation(Record.Settings.ObjectTrigger);
            }
            AudioManager.Play(Record.Settings.Sound, animalRecord && animalRecord.Controller != null ? animalRecord.Controller.Agent.Transform : null);
            // Reports one unit of InteractionGoal progress, with the animal record and the object
            // settings as parameters.
            QuestManager.ReportQuestProgress(QuestProgress.Create<InteractionGoal>(1).AddParameter("record", animalRecord).AddParameter("asset", Record.Settings));
         }
      }
      
      public static implicit operator bool(InteractableObjectController obj)
      {
         return !object.ReferenceEquals(obj, null);
      }
      
      public static bool operator true(InteractableObjectController obj)
      {
         return !object.ReferenceEquals(obj, null);
      }
      
      public static bool operator false(InteractableObjectController obj)
      {
         return object.ReferenceEquals(obj, null);
      }
      
      public void Dispose()
      {
         if (InteractableObject)
         {
            // Unsubscribes from the same listener the constructor used, so a disposed controller
            // receives no more clicks.
            UGUIEventListener.Get(InteractableObject.cachedGameObject).onPointerClick -= HandlePointerClickEvent;
         }
         if (Record)
         {
            Record.Controller = null;
         }
         if (InteractableObject)
         {
            InteractableObject.Controller = null;
         }
      }

      // Private callbacks
      
      private void HandlePointerClickEvent(GameObject go)
      {
         // Clicks on an empty enclosure are ignored.
         if (!EnclosureController.IsEmpty)
         {
            TryInteraction();
         }
      }
   }
}
