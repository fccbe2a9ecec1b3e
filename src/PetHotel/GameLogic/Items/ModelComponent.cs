/*
 * Item component that links an item to a GameObject model, which the editor check requires to be
 * set.
 */
using elbeRo;
using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    [AddComponentMenu("Model")]
    [DisallowMultipleComponent(typeof(ModelComponent))]
    public sealed class ModelComponent : AbstractItemComponent
    {
        [SerializeField]
        [VerifyNotNull]
        private GameObject model;
        public GameObject Model { get { return model; } }
    }
}
