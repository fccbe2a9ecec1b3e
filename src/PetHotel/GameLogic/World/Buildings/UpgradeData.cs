/*
 * Serializable upgrade entry that pairs a cost with a sku string and a localized description, all
 * read-only after authoring.
 */
namespace PetHotel.GameLogic.World.Buildings
{
    using elbeRo;
    using System;
    using UnityEngine;

    [Serializable]
    public class UpgradeData
    {
        [SerializeField]
        int costs;

        [SerializeField]
        string sku;

        /// <summary>
        /// Marked as a localization key, with a check that a localization is available for it.
        /// </summary>
        [SerializeField]
        [LocalizedString]
        [VerifyLocalizationAvailable]
        string description;

        public string Sku { get { return sku; } }

        public string Description { get { return description; } }

        public int Costs { get { return costs; } }
    }
}
