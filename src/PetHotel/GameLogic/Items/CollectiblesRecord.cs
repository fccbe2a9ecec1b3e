/*
 * Serializable save record for a collectible that wraps an ItemRecord and a spawn point settings
 * id, both kept for DataContract and Unity serialization.
 */
using elbeRo.Serialization;
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    [DataContract]
    [Serializable]
    public sealed class CollectiblesRecord : SerializedUnique
    {
        [SerializeField]
        [DataMember]
        private ItemRecord itemRecord;

        [SerializeField]
        [DataMember]
        private string spawnpointSettingsId;


        /// <summary>
        /// Sets only the item record; the spawn point id keeps its default.
        /// </summary>
        public CollectiblesRecord(ItemRecord itemRecord)
        {
            this.itemRecord = itemRecord;
        }


        [IgnoreDataMember]
        public string SpawnpointSettingsId { get { return this.spawnpointSettingsId; } }
    }
}
