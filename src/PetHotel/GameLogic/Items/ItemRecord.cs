/*
 * Save record for an owned item: it stores the asset id plus its own price and count, and it
 * resolves the ItemSettings asset lazily. The constructor unwraps reference items, so a record
 * always points at the referenced asset when one is set.
 */
using elbeRo.Database;
using elbeRo.Serialization;
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    [DataContract]
    [Serializable]
    public sealed class ItemRecord : SerializedUnique
    {
        /// <summary>
        /// Not serialized, so after loading it starts as null and is filled on the first
        /// ItemSettings read.
        /// </summary>
        [NonSerialized]
        [IgnoreDataMember]
        private ItemSettings cachedItem = null;


        [SerializeField]
        [DataMember]
        private string itemSettingsId = IdAsset.InvalidId;

        [SerializeField]
        [DataMember]
        private ItemAttributes attributes = new ItemAttributes();


        // ---


        [IgnoreDataMember]
        public string ItemSettingsId
        {
            get { return itemSettingsId; }
        }

        [IgnoreDataMember]
        public Sprite Icon
        {
            // Reads only the cache, so it stays null until the constructor or the ItemSettings
            // getter has filled it.
            get { return (cachedItem) ? cachedItem.Image : null; }
        }

        [IgnoreDataMember]
        public int Price
        {
            get { return attributes.price; }
            set { attributes.price = value; }
        }

        [IgnoreDataMember]
        public int Count
        {
            get { return attributes.count; }
            set { attributes.count = value; }
        }

        [IgnoreDataMember]
        public ItemSettings ItemSettings
        {
            get
            {
                // On a failed lookup the cache stays null, and the next read tries again.
                if (cachedItem == null)
                {
                    Data.TryGetAsset<ItemSettings>(ItemSettingsId, out cachedItem);
                }


                return cachedItem;
            }
        }


        // ---


        public ItemRecord(ItemSettings item)
        {
            // Records for a reference item store the target's id, so they resolve directly to the
            // underlying asset.
            if (item.Type == ItemType.Reference && item.Reference)
            {
                this.itemSettingsId = item.Reference.Id;
                this.cachedItem = item.Reference;
            }
            else
            {
                this.itemSettingsId = item.Id;
                this.cachedItem = item;
            }

            // Copies the wrapper item's own count, because ItemSettings.Count never follows the
            // reference.
            this.attributes.count = item.Count;
        }


        // ---


        public string GetLocalizedName()
        {
            // Name yields a localization key, and Localizer.Get turns it into display text.
            return Localizer.Get(ItemSettings.Name);
        }

        public string GetLocalizedDescriptionName()
        {
            return Localizer.Get(ItemSettings.Description);
        }
    }
}
