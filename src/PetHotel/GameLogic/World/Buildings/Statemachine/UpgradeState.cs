/*
 * Statemachine state that describes one building upgrade: its level, costs, image, name,
 * description and an unlocked flag. All are serialized, hidden from the default inspector and
 * exposed read-only.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine
{
    using elbeRo.Attributes;
    using UnityEngine;

    public sealed class UpgradeState : BuildingState
    {
        [SerializeField]
        [HideInInspector]
        int level;

        [SerializeField]
        [HideInInspector]
        int costs;

        /// <summary>
        /// Serialized, but no property in this class exposes it.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        int costsFull;

        [SerializeField]
        [Preview(typeof(Sprite))]
        [HideInInspector]
        Sprite image;

        [SerializeField]
        [HideInInspector]
        string upgradeName;

        [SerializeField]
        [HideInInspector]
        string upgradeDescription;

        [SerializeField]
        [HideInInspector]
        bool unlocked;

        public int Costs { get { return costs; } }

        public Sprite Image { get { return image; } }

        public string UpgradeName { get { return upgradeName; } }

        public string UpgradeDescription { get { return upgradeDescription; } }

        public int Level { get { return level; } }

        /// <summary>
        /// Authored value on the state itself; IsUpgradeStateUnlocked reads the per-player
        /// UpgradeStateRecord instead.
        /// </summary>
        public bool Unlocked { get { return unlocked; } }
    }
}
