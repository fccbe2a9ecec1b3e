/*
 * Scene-side view of an animal: it turns Unity pointer callbacks into C# events that pass the
 * agent itself, plays trigger animations with optional sounds, and manages looping idle audio, a
 * pooled highlight effect and the blob shadow. When a controller is assigned, it looks up the
 * animal behaviour in the record's settings and applies that behaviour's texture to the skinned
 * mesh. Awake caches the collider and animator and builds the EventTrigger entries. Enable and
 * disable resume or pause the idle sound, and destroy unregisters the controller from
 * AnimalManager. Pointer movement has no trigger entry and is polled each frame in Update.
 */
using elbeRo.Attributes;
using elbeRo.UI.UGUI;
using PetHotel.Camera;
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Animals.Behaviour;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.Input;
using PetHotel.UI;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.Animals
{

    /// <summary>
    /// Responsable for the visual implementation of a animal 
    /// </summary>
    public abstract class AbstractAnimalAgent : AbstractAgent, IEnclosureDragTarget
    {
        #region Variables
        [SerializeField, AnimatorParameter(AnimatorControllerParameterType.Trigger)]
        [Header("Animation")]
        private string treatTrigger;
        [SerializeField, AnimatorParameter(AnimatorControllerParameterType.Trigger)]
        private string reactTrigger;

        [SerializeField] [Header("Default Sounds")]
        private AudioObject idleAudio;
        [SerializeField]
        private AudioObject treatAudio;
        [SerializeField]
        private AudioObject reactAudio;

        [SerializeField] [Header("Cameras")]
        private Camerapoint closeUpCamera;

        [SerializeField] [Header("Highlight")]
        private GameObject highlightFX;
        [SerializeField]
        private Vector3 highlightOffset;

        /// <summary>
        /// Cached lazily by the MainTexture getter and overwritten by its setter.
        /// </summary>
        private Texture2D mainTexture;
        private Collider cachedCollider;
        private Animator cachedAnimator;
        private GameObject highlightInstance;
        private ShadowController blobShadow;
        /// <summary>
        /// Created on the first enable and then only paused and resumed, so one idle sound instance
        /// serves the whole lifetime of the agent.
        /// </summary>
        protected AudioObjectComponent idleInstance;
        #endregion


        #region Events
        public event Action<AbstractAnimalAgent, PointerEventData> OnPointerDown;
        public event Action<AbstractAnimalAgent, PointerEventData> OnPointerUp;
        public event Action<AbstractAnimalAgent, PointerEventData> OnPointerEnter;
        public event Action<AbstractAnimalAgent, PointerEventData> OnPointerExit;
        public override event Action<AbstractAnimalAgent, PointerEventData> OnPointerClick;
        public override event Action<AbstractAnimalAgent, PointerEventData> OnPointerMove;
        public event Action<AbstractAnimalAgent, PointerEventData> OnDrop;
        #endregion


        #region Properties
        public override IAgentController Controller
        {
            get
            {
                return base.Controller;
            }
            // The record must be an AnimalRecord, otherwise the cast yields null and reading
            // Settings throws. The texture is replaced only when the behaviour supplies one.
            // Otherwise the mesh keeps the texture it was built with.
            set
            {
                base.Controller = value;
                if (Controller != null)
                {
                    AbstractAnimalBehaviour animalBehaviour = (Controller.Record as AnimalRecord).Settings.GetBehaviour<AbstractAnimalBehaviour>();
                    if (animalBehaviour && animalBehaviour.MainTexture)
                        this.MainTexture = animalBehaviour.MainTexture;
                }
            }
        }

        /// <summary>
        /// Easy access to the animal behaviour
        /// </summary>
        public AbstractAnimalBehaviour AnimalBehaviour
        {
            get { return Settings ? Settings.GetBehaviour<AbstractAnimalBehaviour>() : null; }
        }

        /// <summary>
        /// Easy access to the animal settings
        /// </summary>
        public AnimalSettings Settings
        {
            get
            {
                // The cast throws if another controller type is assigned. The null test uses
                // AnimalController's implicit bool operator.
                AnimalController controller = (AnimalController)Controller;
                return controller ? controller.AnimalRecord.Settings : null;
            }
        }

        /// <summary>
        /// Sets or gets the main texture
        /// </summary>
        public Texture2D MainTexture
        {
            // The first read takes the texture of material 0 on the first SkinnedMeshRenderer
            // found in the children and caches it. It stays null if there is no such renderer.
            get
            {
                if (!mainTexture)
                {
                    SkinnedMeshRenderer skinnedRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
                    if (skinnedRenderer)
                        mainTexture = (Texture2D)skinnedRenderer.materials[0].mainTexture;
                }
                return mainTexture;
            }
            // The texture is written to material 0 and, when present, to material 1. A subclass
            // that keeps another texture in material 1 must therefore apply it after this setter
            // runs.
            set
            {
                mainTexture = value;

                SkinnedMeshRenderer skinnedRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedRenderer)
                {
                    skinnedRenderer.materials[0].mainTexture = mainTexture;
                    if (skinnedRenderer.materials.Length > 1 && skinnedRenderer.materials[1])
                        skinnedRenderer.materials[1].mainTexture = mainTexture;
                }
            }
        }

        /// <summary>
        /// User can interact with this animal
        /// </summary>
        public bool IsInteractable
        {
            // True only when the collider, if there is one, is enabled and the UGUI listener on
            // this object also reports itself interactable.
            get { return (cachedCollider == null || cachedCollider.enabled) && UGUIEventListener.Get(cachedGameObject).Interactable; }
            set
            {
                if (cachedCollider)
                    cachedCollider.enabled = value;
                UGUIEventListener.Get(cachedGameObject).Interactable = true;
            }
        }

        public Camerapoint CloseUpCamera
        {
            get { return closeUpCamera; }
        }

        public DragTargetType DragTarget => DragTargetType.Animal;

        public ShadowController BlobShadow
        {
            get
            {
                // Found once, including inactive children, and then reused.
                if (blobShadow == null)
                {
                    blobShadow = GetComponentInChildren<ShadowController>(true);
                }
                return blobShadow;
            }
        }
        #endregion


        #region MonoBehaviour functions
        protected override void Awake()
        {
            base.Awake();

            cachedCollider = GetComponent<Collider>();
            cachedAnimator = GetComponent<Animator>();
            // Gives each instance its own random value in [0, 1] for the animator's IdleOffset
            // float.
            cachedAnimator.SetFloat("IdleOffset", UnityEngine.Random.Range(0f, 1f));

            InitializeEventTrigger();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            this.EnableIdleAudio(true);
        }

        private void OnDisable()
        {
            this.EnableIdleAudio(false);
        }

        /// <summary>
        /// Unregistration happens before base.OnDestroy, while Controller is still assigned.
        /// </summary>
        protected override void OnDestroy()
        {
            if(Controller != null)
            {
                AnimalManager.RemoveAnimal((AnimalController)Controller);
            }
            base.OnDestroy();
        }

        protected virtual void Update()
        {
            if (InputHelper.IsInputAvailable())
            {
                // These match the ids of Unity's pointer input module, where -1 is the left mouse
                // button and 0 is the first touch.
                var deviceId = Application.isMobilePlatform ? 0 : -1;
                PointerEventData eventData = CustomInputModule.Current.GetLastPointerEventDataPublic(deviceId);
                // OnPointerMove fires only while this object is in the pointer's hovered list and
                // the pointer moved since the last event. A zero delta raises nothing.
                if (eventData != null && eventData.hovered.Contains(this.cachedGameObject))
                {
                    if (eventData.delta.sqrMagnitude > 0)
                    {
                        if (OnPointerMove != null)
                            OnPointerMove(this, eventData);
                    }
                }
            }
        }
        #endregion

        #region Public functions

        /// <summary>
        /// The shadow is hidden during the jump and shown again at the end of the frame, so it is
        /// not drawn for the frame in which the position changes.
        /// </summary>
        public override void MovePosition(Vector3 position)
        {
            this.BlobShadow.cachedGameObject.SetActive(false);
            this.cachedTransform.position = position;
            Coroutine.WaitForEndOfFrame(() =>
            {
                this.BlobShadow.cachedGameObject.SetActive(true);
            });
        }


        /// <summary>
        /// Plays animations and audio for giving a treat
        /// </summary>
        public void GiveTreat(ItemRecord treatItem)
        {
            // The sound plays only if an animator exists, so an agent without an animator stays
            // silent too.
            if (cachedAnimator) {
                cachedAnimator.SetTrigger(treatTrigger);
                if (treatAudio)
                    AudioManager.Play(treatAudio, null);
            }           
        }

        /// <summary>
        /// Plays animations and audio for reacting
        /// </summary>
        public void React()
        {
            if (cachedAnimator)
            {
                cachedAnimator.SetTrigger(reactTrigger);
                if (reactAudio)
                    AudioManager.Play(reactAudio, null);
            }
        }
        #endregion

        #region Private functions
        /// <summary>
        /// An EventTrigger already on the object is reused, and new entries are appended to it.
        /// Each handler checks for subscribers when the event fires, so subscribers added after
        /// Awake are still reached.
        /// </summary>
        private void InitializeEventTrigger()
        {
            EventTrigger trigger = GetComponent<EventTrigger>();
            if (trigger == null)
                trigger = cachedGameObject.AddComponent<EventTrigger>();

            AddEventTrigger(trigger, EventTriggerType.PointerClick, delegate (BaseEventData eventData) { if (OnPointerClick != null) OnPointerClick(this, ((PointerEventData)eventData)); });
            AddEventTrigger(trigger, EventTriggerType.PointerEnter, delegate (BaseEventData eventData) { if (OnPointerEnter != null) OnPointerEnter(this, ((PointerEventData)eventData)); });
            AddEventTrigger(trigger, EventTriggerType.PointerExit, delegate (BaseEventData eventData) { if (OnPointerExit != null) OnPointerExit(this, ((PointerEventData)eventData)); });
            AddEventTrigger(trigger, EventTriggerType.PointerDown, delegate (BaseEventData eventData) { if (OnPointerDown != null) OnPointerDown(this, ((PointerEventData)eventData)); });
            AddEventTrigger(trigger, EventTriggerType.PointerUp, delegate (BaseEventData eventData) { if (OnPointerUp != null) OnPointerUp(this, ((PointerEventData)eventData)); });
            AddEventTrigger(trigger, EventTriggerType.Drop, delegate (BaseEventData eventData) { if (OnDrop != null) OnDrop(this, (PointerEventData)eventData); });
        }

        private static void AddEventTrigger(EventTrigger trigger, EventTriggerType eventTriggerType, UnityEngine.Events.UnityAction<BaseEventData> callback)
        {
            EventTrigger.Entry eventTrigger = new EventTrigger.Entry();
            eventTrigger.eventID = eventTriggerType;
            eventTrigger.callback.AddListener(callback);
            trigger.triggers.Add(eventTrigger);
        }

        /// <summary>
        /// The index argument is ignored. Without an animator the call does nothing.
        /// </summary>
        public override void TriggerAnimation(string trigger, int index = -1)
        {
            if (cachedAnimator)
                cachedAnimator.SetTrigger(trigger);
        }

        public override void PlayAnimation(string name, int index = -1)
        {
            if (cachedAnimator)
                cachedAnimator.Play(name);
        }

        /// <summary>
        /// First enable plays the idle sound attached to this transform. Later enables call
        /// Continue and disables call Pause. A disable before any instance exists does nothing.
        /// </summary>
        private void EnableIdleAudio(bool enable)
        {
            if (idleAudio)
            {
                if (!idleInstance && enable)
                {
                    this.idleInstance = AudioManager.Play(this.idleAudio, this.cachedTransform);
                }
                else
                {
                    if (enable)
                        idleInstance.Continue();
                    else if (!enable && idleInstance)
                        idleInstance.Pause();
                }
            }
        }

        /// <summary>
        /// Only the latest instance is tracked. Hiding returns it to the pool and clears the
        /// reference, so a second hide does nothing. The effect is parented to this transform at
        /// its position plus highlightOffset.
        /// </summary>
        public void ShowHighlight(bool show)
        {
            if (show)
            {
                if (highlightFX)
                    highlightInstance = GameObjectPool.Instantiate(highlightFX, this.cachedTransform, (this.cachedTransform.position + this.highlightOffset), null);
            }
            else
            {
                if (highlightInstance)
                {
                    GameObjectPool.ReturnToPool(highlightInstance);
                    highlightInstance = null;
                }
            }
        }
        #endregion
    }
}
