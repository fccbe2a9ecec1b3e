/*
 * Serializable position and rotation pair that gets a unique identity from SerializedUnique.
 * FormerlySerializedAs keeps data saved under localPosition and localRotation loading into these
 * fields.
 */
namespace PetHotel.GameLogic.World.Buildings
{
    using System;
    using elbeRo.Serialization;
    using UnityEngine;
    using UnityEngine.Serialization;

    [Serializable]
    public sealed class Spawnpoint : SerializedUnique
    {
        [SerializeField]
        [FormerlySerializedAs("localPosition")]
        public Vector3 position = new Vector3(0, 0, 0);

        [SerializeField]
        [FormerlySerializedAs("localRotation")]
        public Quaternion rotation = Quaternion.identity;
    }
}
