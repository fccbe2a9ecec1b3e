/*
 * Defines an item asset and the data behind it: name and description keys, sprites, sounds, price
 * and count, plus a list of component sub-assets. An item whose type is Reference and whose target
 * is set forwards most getters and its component list to that target. Count is the one value that
 * is always read from the item itself. The component queries all walk the resolved list, skip null
 * or destroyed entries and match subclasses through IsAssignableFrom.
 */
using elbeRo;
using elbeRo.Attributes;
using elbeRo.Database;
using System.Collections.Generic;
using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    public sealed class ItemSettings : IdAsset
    {
        [SerializeField]
        [HideInInspector]
        private ItemType type;


        [SerializeField]
        [HideInInspector]
        private ItemSettings reference;


        [SerializeField]
        [Tooltip("This will be used as loca id.")]
        [VerifyLocalizationAvailable]
        [LocalizedString]
        [HideInInspector]
        private string itemName;


        [SerializeField]
        [VerifyLocalizationAvailable]
        [LocalizedString]
        [HideInInspector]
        private string itemDescription;


        [SerializeField]
        [Preview(typeof(Sprite))]
        [HideInInspector]
        private Sprite image;


        [SerializeField]
        [Preview(typeof(Sprite))]
        [HideInInspector]
        private Sprite smallIcon;


        [SerializeField]
        [Preview(typeof(Sprite))]
        [HideInInspector]
        private Sprite typeIcon;


        [SerializeField]
        [HideInInspector]
        private ItemAttributes attributes;


        [SerializeField]
        [HideInInspector]
        [VerifyNotNull]
        [VerifyContiguous]
        private List<AbstractItemComponent> components;


        [Header("Sound")]
        [SerializeField]
        [VerifyNotNull]
        [HideInInspector]
        private AudioObject rewardSound;


        [SerializeField]
        [VerifyNotNull]
        [HideInInspector]
        private AudioObject pickSound;


        // ---


        public string Name
        {
            // This shared test, type Reference with a non-null target, decides forwarding in each
            // getter below, so a Reference item without a target falls back to its own fields.
            get { return (type == ItemType.Reference && reference != null) ? reference.Name : itemName; }
        }

        public string Description
        {
            get { return (type == ItemType.Reference && reference != null) ? reference.Description : itemDescription; }
        }

        public Sprite Image
        {
            get { return (type == ItemType.Reference && reference != null) ? reference.Image : image; }
        }

        public int Price
        {
            get { return (type == ItemType.Reference && reference != null) ? reference.Price : attributes.price; }
        }

        public int Count
        {
            // Not forwarded, so a Reference item keeps its own count even though its price comes
            // from the target.
            get { return attributes.count; }
        }

        public Sprite SmallIcon
        {
            get { return (type == ItemType.Reference && reference != null) ? reference.SmallIcon : smallIcon; }
        }

        public Sprite TypeIcon
        {
            get { return (type == ItemType.Reference && reference != null) ? reference.TypeIcon : typeIcon; }
        }

        public AudioObject RewardSound
        {
            get { return (type == ItemType.Reference && reference != null) ? reference.RewardSound : rewardSound; }
        }

        public AudioObject PickSound
        {
            get { return (type == ItemType.Reference && reference != null) ? reference.PickSound : pickSound; }
        }



        public ItemType Type { get { return this.type; } }
        
        public ItemSettings Reference { get { return reference; } }


        // ---


        private void OnEnable()
        {
            // Keeps the component list non-null for the query methods below when the asset has
            // none serialized.
            if (this.components == null)
            {
                this.components = new List<AbstractItemComponent>();
            }
        }

        // ---


        public AbstractItemComponent GetComponent(System.Type type)
        {
            List<AbstractItemComponent> components = GetComponents();
            for (int i = 0, n = components.Count; i < n; ++i)
            {
                AbstractItemComponent component = components[i];
                // Unity's bool check skips both empty slots and destroyed components.
                if (!component) continue;

                // IsAssignableFrom also matches subclasses, and the first match in list order is
                // returned.
                if (type.IsAssignableFrom(component.GetType()))
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>() where T : AbstractItemComponent
        {
            List<AbstractItemComponent> components = GetComponents();
            for (int i = 0, n = components.Count; i < n; ++i)
            {
                AbstractItemComponent component = components[i];
                if (!component) continue;

                if (typeof(T).IsAssignableFrom(component.GetType()))
                {
                    // Returns null when no entry matches.
                    return component as T;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends matches to the caller's list without clearing it first.
        /// </summary>
        public void GetComponents(IList<AbstractItemComponent> results, System.Type type)
        { 
            List<AbstractItemComponent> components = GetComponents();
            for (int i = 0, n = components.Count; i < n; ++i)
            {
                AbstractItemComponent component = components[i];
                if (!component) continue;

                if (type.IsAssignableFrom(component.GetType()))
                {
                    results.Add(component);
                }
            }
        }

        public List<AbstractItemComponent> GetComponents()
        {
            // Returns the stored list itself, so changes made to it alter the asset's components,
            // or the target's components for a Reference item.
            return (type == ItemType.Reference && Reference) ? Reference.components : components;
        }

        /// <summary>
        /// Generic form that fills the caller's list with every matching component, cast to T.
        /// </summary>
        public void GetComponents<T>(IList<T> results) where T : AbstractItemComponent
        {
            List<AbstractItemComponent> components = GetComponents();
            for (int i = 0, n = components.Count; i < n; ++i)
            {
                AbstractItemComponent component = components[i];
                if (!component) continue;

                if (typeof(T).IsAssignableFrom(component.GetType()))
                {
                    results.Add(component as T);
                }
            }
        }
    }
}
