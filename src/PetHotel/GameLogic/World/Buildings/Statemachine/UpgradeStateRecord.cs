/*
 * Saved per-player entry for one upgrade state, holding the state's unique hash and whether it is
 * unlocked. The fields carry both Unity and DataContract attributes, while the properties are
 * excluded from data contracts, so only the fields are written.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine
{
    using System;
    using UnityEngine;
    using System.Runtime.Serialization;
    using elbeRo;

    [Serializable]
    [DataContract]
    public class UpgradeStateRecord
    {
        [SerializeField]
        [DataMember]
        int uniqueHash;

        [SerializeField]
        [DataMember]
        bool unlocked;

        public UpgradeStateRecord(int uniqueHash, bool unlocked)
        {
            this.uniqueHash = uniqueHash;
            this.unlocked = unlocked;
        }

        [IgnoreDataMember]
        public int UniqueHash { get { return uniqueHash; } }

        /// <summary>
        /// Only the unlock flag can change; the hash is fixed at construction.
        /// </summary>
        [IgnoreDataMember]
        public bool Unlocked {
            get {
                return unlocked;
            }
            set {
                unlocked = value;
            }
        }
    }
}
