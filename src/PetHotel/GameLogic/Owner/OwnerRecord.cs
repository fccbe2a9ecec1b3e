/*
 * Holds a saved owner: a reference to its OwnerSettings asset and the name chosen for it. Both
 * fields are data-contract members. The Settings property is excluded from the contract, so only
 * the reference is written. The name has no SerializeField, so Unity's own field serialization
 * skips it.
 */
namespace PetHotel.GameLogic.Owner {
    using elbeRo.Database;
    using elbeRo.Serialization;
    using System;
    using System.Runtime.Serialization;
    using UnityEngine;

    [DataContract]
    [Serializable]
    public sealed class OwnerRecord : SerializedUnique {
        [SerializeField]
        [DataMember]
        private AssetRef<OwnerSettings> ownerSettings;

        [DataMember]
        private string name;

        public OwnerRecord(OwnerSettings ownerSettings, string name) {
            this.ownerSettings = ownerSettings;
            this.name = name;
        }

        public string Name {
            get { return name; }
        }

        [IgnoreDataMember]
        public OwnerSettings Settings {
            get { return ownerSettings; }
        }
    }
}
