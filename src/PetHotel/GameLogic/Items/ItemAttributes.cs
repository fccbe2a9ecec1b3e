/*
 * Price and count pair, both clamped to zero or more, that is shared by item assets and save
 * records.
 */
using elbeRo;
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    [DataContract]
    [Serializable]
    public sealed class ItemAttributes
    {
        [SerializeField]
        [DataMember]
        [Clamp(0, int.MaxValue)]
        public int price;


        [SerializeField]
        [DataMember]
        [Clamp(0, int.MaxValue)]
        public int count = 1;
    }
}
