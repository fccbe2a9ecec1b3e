/*
 * Editor-authored settings asset for one enclosure: its owning building, whether it starts
 * unlocked, and the settings of its interactable objects. Food and treat items are read from the
 * building settings. OnEnable hides the asset from the hierarchy and makes sure the object list
 * exists, so the lookup by id always has a list to iterate.
 */
namespace PetHotel.GameLogic.World.Buildings
{
   using elbeRo.Database;
   using PetHotel.GameLogic.Animals;
   using PetHotel.GameLogic.Items;
   using System.Collections.Generic;
   using UnityEngine;
   
   public sealed class EnclosureSettings: IdAsset
   {
      [SerializeField]
      [HideInInspector]
      private BuildingSettings building;
      
      [SerializeField]
      [HideInInspector]
      private List<InteractableObjectSettings> interactableObjects;
      
      /// <summary>
      /// Copied into each new EnclosureRecord as its initial own unlock flag.
      /// </summary>
      [SerializeField]
      private bool isUnlocked;
      
      // API
      public EnclosureSettings()
      {
      }
      
      public BuildingSettings Building
      {
         get
         {
            return building;
         }
      }
      
      public List<InteractableObjectSettings> InteractableObjects
      {
         get { return interactableObjects; }
      }
      
      public bool IsUnlocked
      {
         get { return isUnlocked; }
      }
      
      public ItemSettings FoodItem
      {
         get { return building.FoodItem; }
      }
      
      public ItemSettings TreatItem
      {
         get { return building.TreatItem; }
      }
      
      private void OnEnable()
      {
         hideFlags = HideFlags.HideInHierarchy;
         if (interactableObjects == null)
         {
            interactableObjects = new List<InteractableObjectSettings>();
         }
      }

      public InteractableObjectSettings GetInteractableObjectSettingsById(string interactableObjectSettingsId)
      {
         for (int i = 0, count = interactableObjects.Count; i < count; i++)
         {
            var result = interactableObjects[i];
            // Null or destroyed entries are skipped by the Unity bool check; an id with no match
            // returns null.
            if (result && result.Id == interactableObjectSettingsId)
            {
               return result;
            }
         }
         return null;
      }
   }
}
