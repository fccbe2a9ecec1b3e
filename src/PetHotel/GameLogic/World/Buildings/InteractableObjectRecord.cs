/*
 * Saved state of one interactable object: its settings id, its own unlock flag and a reference to
 * the enclosure record that owns it. Effective unlock chains through the enclosure to the
 * building, and the setter notifies the attached controller when the own flag changes. Settings
 * and controller are runtime-only; missing settings are resolved by id from the enclosure's
 * settings.
 */
namespace PetHotel.GameLogic.World.Buildings
{
   using elbeRo.Serialization;
   using elbeRo;
   using elbeRo.Database;
   using PetHotel.Database;
   using PetHotel.GameLogic.Animals;
   using System;
   using System.Runtime.Serialization;
   using UnityEngine;
   
   [Serializable]
   [DataContract]
   public sealed class InteractableObjectRecord: SerializedUnique
   {
      public InteractableObjectRecord(InteractableObjectSettings settings, EnclosureRecord enclosureRecord)
      {
         interactableSettingsId = settings.Id;
         cachedSettings = settings;
         enclosure.Record = enclosureRecord;
         // The initial own unlock flag comes from the settings.
         isUnlocked = settings.IsUnlocked;
      }
      
      [IgnoreDataMember]
      public bool IsUnlocked
      {
         get
         {
            // The own, enclosure and building flags must all be set, so an unlocked object in a
            // locked building reads as locked.
            return isUnlocked && EnclosureRecord.IsUnlocked;
         }
         set
         {
            // Only a change of the own flag notifies the controller; a change in the enclosure or
            // building flag does not pass through here.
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
      public EnclosureRecord EnclosureRecord
      {
         get
         {
            return enclosure.Record;
         }
         set
         {
            enclosure.Record = value;
            if (value != null)
            {
               // Reassigning the owner refreshes the settings cache by id; the lookup yields null
               // if the enclosure settings no longer list that id.
               cachedSettings = value.Settings.GetInteractableObjectSettingsById(interactableSettingsId);
            }
         }
      }
      
      [IgnoreDataMember]
      public string SettingsId
      {
         get { return interactableSettingsId; }
      }
      
      [IgnoreDataMember]
      public InteractableObjectSettings Settings
      {
         get
         {
            if (!cachedSettings)
            {
               // The cache is not serialized, so after loading it is filled here on first use;
               // this requires EnclosureRecord to be set.
               cachedSettings = EnclosureRecord.Settings.GetInteractableObjectSettingsById(interactableSettingsId);
            }
            return cachedSettings;
         }
      }
      
      [IgnoreDataMember]
      public InteractableObjectController Controller
      {
         get { return controller; }
         set { controller = value; }
      }

      [SerializeField]
      [DataMember]
      private EnclosureRecordRef enclosure = new EnclosureRecordRef();
      
      [SerializeField]
      [DataMember]
      private string interactableSettingsId = IdAsset.InvalidId;
      
      [SerializeField]
      [DataMember]
      private bool isUnlocked;
      
      [NonSerialized]
      [IgnoreDataMember]
      private InteractableObjectSettings cachedSettings;
      
      [NonSerialized]
      [IgnoreDataMember]
      private InteractableObjectController controller;
   }
}
