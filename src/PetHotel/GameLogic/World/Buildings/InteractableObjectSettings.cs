/*
 * Holds the authored setup of one interactable object as a ScriptableObject asset: its id, owning
 * enclosure, model prefab, starting unlock flag, animal and object trigger names, image, sound and
 * duration. Every value is serialized and exposed read-only. OnEnable sets the asset's hide flags
 * so it stays hidden in the hierarchy view.
 */
namespace PetHotel.GameLogic.World.Buildings
{
    using elbeRo;
    using elbeRo.Attributes;
    using elbeRo.Database;
    using UnityEngine;

    public sealed class InteractableObjectSettings : ScriptableObject, IIdAsset
    {
        /// <summary>
        /// Applied in OnEnable, so the flag is set again each time the asset is enabled.
        /// </summary>
        const HideFlags targetHideFlags = HideFlags.HideInHierarchy;

        [SerializeField]
        [Guid]
        [VerifyNotNullOrEmpty]
        string id;

        [SerializeField]
        [HideInInspector]
        EnclosureSettings enclosure;

        [SerializeField]
        GameObject model;

        [SerializeField]
        bool isUnlocked;

        [SerializeField]
        string animalTrigger;

        /// <summary>
        /// The attribute ties this name to a trigger parameter of the model's animator;
        /// animalTrigger has no such link.
        /// </summary>
        [SerializeField]
        [AnimatorParameter(AnimatorControllerParameterType.Trigger, Target = "model")]
        string objectTrigger;

        [SerializeField]
        [Preview(typeof(Sprite))]
        Sprite image;

        [SerializeField]
        [VerifyNotNull]
        AudioObject sound;

        /// <summary>
        /// Defaults to 4.0; this class enforces no unit or range.
        /// </summary>
        [SerializeField]
        float time = 4.0f;

        public EnclosureSettings Enclosure => enclosure;

        public GameObject Model => model;

        public bool IsUnlocked => isUnlocked;

        public string AnimalTrigger => animalTrigger;

        public string ObjectTrigger => objectTrigger;

        public float Time => time;

        public string Id => id;

        public Sprite Image => image;

        public AudioObject Sound => sound;

        void OnEnable()
        {
            hideFlags = targetHideFlags;
        }
    }
}
