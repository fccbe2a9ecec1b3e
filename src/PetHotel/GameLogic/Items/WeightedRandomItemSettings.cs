/*
 * Serializable pairing of an ItemSettings with a positive weight, used as an entry in the
 * collectibles list that GameSettings draws from. The weight is exposed through IHasRandomWeight
 * for weighted selection.
 */
using elbeRo;
using System;
using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    [Serializable]
    public sealed class WeightedRandomItemSettings : IHasRandomWeight
    {
        [SerializeField]
        [VerifyNotNull]
        private ItemSettings itemSettings;


        [Positive]
        [SerializeField]
        private float randomWeight = 1;
        public float RandomWeight
        {
            get
            {
                // The modifier is fixed at 1, so the weight passes through unchanged: a weight of
                // 2.5 returns 2.5.
                float modifier = 1;
                return randomWeight * modifier;
            }
        }


        // ---


        public ItemSettings ItemSettings { get { return this.itemSettings; } }


        // ---

        public WeightedRandomItemSettings(ItemSettings itemSettings, float weight)
        {
            this.itemSettings = itemSettings;
            this.randomWeight = weight;
        }
    }
}
