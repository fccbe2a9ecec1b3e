/*
 * Base class for item components: a hidden ScriptableObject that holds a serialized reference to
 * its owning ItemSettings.
 */
using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    public abstract class AbstractItemComponent : ScriptableObject
    {
        [SerializeField]
        [HideInInspector]
        private ItemSettings item;
        public ItemSettings Item { get { return item; } }

        protected virtual void OnEnable()
        {
            // Keeps component sub-assets out of the hierarchy view.
            base.hideFlags = HideFlags.HideInHierarchy;
        }
    }
}
