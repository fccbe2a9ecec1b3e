using System;
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
    /// <summary>
    /// Contains necessary goodies for animals
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public sealed class AnimalAttributes
    {
        /// <summary>
        /// Satisfaction is meant to stay within 1 to 4; new animals start at the minimum.
        /// </summary>
        public const int MaxSatisfaction = 4;
        public const int MinSatisfaction = 1;

        /// <summary>
        /// The satisfaction level of the animal
        /// </summary>
        [UnityEngine.SerializeField, System.Runtime.Serialization.DataMember]
        public int satisfaction = MinSatisfaction;
    }
}
