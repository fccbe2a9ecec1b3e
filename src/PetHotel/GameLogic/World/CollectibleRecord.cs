/*
 * Saved record of one collectible in the world: its item, the guid of the spawnpoint it came from,
 * its position and rotation, and an auto-collect flag. One constructor copies a spawnpoint's pose
 * and keeps its guid. The other takes a free pose and leaves the guid null.
 */
namespace PetHotel.GameLogic.World
{
    using System;
    using System.Runtime.Serialization;
    using PetHotel.GameLogic.Items;
    using elbeRo;
    using UnityEngine;
    using elbeRo.Serialization;

    [Serializable]
    [DataContract]
    public sealed class CollectibleRecord : SerializedUnique
    {
        [SerializeField]
        [DataMember]
        ItemRecord itemRecord;

        [SerializeField]
        [DataMember]
        string spawnpointSettingsId;

        /// <summary>
        /// Stored as serializable wrapper types; the properties below convert to and from Unity's
        /// Vector3 and Quaternion.
        /// </summary>
        [SerializeField]
        [DataMember]
        SerializedVector3 position;

        [SerializeField]
        [DataMember]
        SerializedQuaternion rotation;

        [SerializeField]
        [DataMember]
        bool autoCollect;

        /// <summary>
        /// Chains to the pose constructor first, which sets the guid to null, and then overwrites
        /// it with the spawnpoint's guid.
        /// </summary>
        public CollectibleRecord(World.Buildings.Spawnpoint spawnpoint, ItemRecord itemRecord, bool autoCollect) : this(spawnpoint.position, spawnpoint.rotation, itemRecord, autoCollect)
        {
            spawnpointSettingsId = spawnpoint.Guid;
        }

        public CollectibleRecord(Vector3 position, Quaternion rotation, ItemRecord itemRecord, bool autoCollect)
        {
            this.itemRecord = itemRecord;
            // Null marks a record with no spawnpoint; CollectiblesManager then respawns it at the
            // stored pose.
            this.spawnpointSettingsId = null;

            this.position = position;
            this.rotation = rotation;
            this.autoCollect = autoCollect;
        }

        [IgnoreDataMember]
        public string SpawnpointSettingsId { get { return spawnpointSettingsId; } }

        [IgnoreDataMember]
        public ItemRecord ItemRecord { get { return itemRecord; } }

        [IgnoreDataMember]
        public Vector3 Position { get { return (Vector3)position; } set { position = value; } }

        [IgnoreDataMember]
        public Quaternion Rotation { get { return (Quaternion)rotation; } set { rotation = value; } }

        [IgnoreDataMember]
        public bool AutoCollect { get { return autoCollect; } set { autoCollect = value; } }
    }
}
