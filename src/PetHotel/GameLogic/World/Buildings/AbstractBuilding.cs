/*
 * Ties each building placed in the scene to a pooled model, its child Enclosure components, its
 * collider and a BuildingRuntime statemachine. BuildingController's constructor attaches itself
 * through Controller, and BuildingManager then calls InitializeStatemachine. After that, Update
 * ticks the runtime every frame until ShutdownStatemachine or OnDestroy disposes it. The model is
 * taken from GameObjectPool on enable and handed back when a level load starts. Destroying the
 * component removes its controller from BuildingManager.
 */
#region

using elbeRo;
using elbeRo.Attributes;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;

#endregion

namespace PetHotel.GameLogic.World.Buildings
{
    /// <summary>
    /// With ExecuteInEditMode, Awake and OnEnable also run in the editor, so the model preview
    /// appears outside play mode; only the scene-load subscription is limited to play mode.
    /// </summary>
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    public abstract class AbstractBuilding : CachedMonoBehaviour
    {
        [SerializeField, VerifyNotNull, HideInInspector, Header("Settings")]
        private BuildingSettings settings;

        [SerializeField, HideInInspector]
        private GameObject modelPrefab;

        /// <summary>
        /// This is the pooled instance currently shown, and SetModel returns it to the pool before
        /// replacing it.
        /// </summary>
        private GameObject modelInstance;

        private BuildingRuntime runtime;

        /// <summary>
        /// Filled once in Awake and includes inactive children; it is null before Awake has run.
        /// </summary>
        protected Enclosure[] cachedEnclosures;

        private Collider cachedCollider;

        private Animator cachedAnimator;


        public BuildingRuntime Runtime
        {
            get { return runtime; }
        }

        public BuildingController Controller { get; set; }

        /// <summary>
        /// This is null whenever no controller is attached, and InitializeStatemachine relies on
        /// that to do nothing.
        /// </summary>
        public BuildingRecord Record
        {
            get
            {
                if (Controller != null)
                {
                    return Controller.Record;
                }
                return null;
            }
        }

        public BuildingSettings Settings
        {
            get { return settings; }
        }

        public Enclosure[] Enclosures
        {
            get { return cachedEnclosures; }
        }

        /// <summary>
        /// Interactability is simply the enabled flag of this object's Collider; with no Collider
        /// the getter returns false and the setter does nothing.
        /// </summary>
        public bool IsInteractable
        {
            get
            {
                if (!cachedCollider)
                {
                    cachedCollider = GetComponent<Collider>();
                }
                return cachedCollider && cachedCollider.enabled;
            }
            set
            {
                if (!cachedCollider)
                {
                    cachedCollider = GetComponent<Collider>();
                }
                if (cachedCollider)
                {
                    cachedCollider.enabled = value;
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();

            cachedEnclosures = GetComponentsInChildren<Enclosure>(true);
            cachedAnimator = GetComponent<Animator>();
            IsInteractable = true;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (Application.isPlaying)
            {
                // Subscribed only in play mode, matching the guarded unsubscribe in OnDisable.
                SceneManager.OnStartLoadLevel += HandleStartLoadLevelEvent;
            }
            // Every enable re-creates the model from the serialized prefab; SetModel first returns
            // any existing instance, so repeated enables do not stack models.
            SetModel(modelPrefab);
        }

        private void OnDisable()
        {
            if (Application.isPlaying)
            {
                SceneManager.OnStartLoadLevel -= HandleStartLoadLevelEvent;
            }
        }

        protected virtual void OnDestroy()
        {
            // Nothing is disposed or unregistered while the application is shutting down.
            if (IsApplicationShuttingDown)
            {
                return;
            }
            if (runtime != null)
            {
                runtime.Dispose();
            }
            // BuildingManager.RemoveBuilding returns false and disposes nothing when Controller is
            // null or not in its list.
            BuildingManager.RemoveBuilding(Controller);
        }

        protected virtual void Update()
        {
            if (runtime != null)
            {
                runtime.Update();
            }
        }

        /// <summary>
        /// Does a linear search for the first enclosure whose Settings equals the given one. It
        /// returns false with a null enclosure when none matches or the array is empty.
        /// </summary>
        public bool TryGetEnclosurePoint(EnclosureSettings settings, out Enclosure enclosure)
        {
            enclosure = null;
            for (int i = Enclosures.Length, min = 0; min < i; ++min)
            {
                var point = cachedEnclosures[min];
                if (point && point.Settings == settings)
                {
                    enclosure = point;
                    return true;
                }
            }

            return false;
        }

        public void InitializeStatemachine()
        {
            // Logs an error and keeps the existing runtime rather than creating a second one.
            if (runtime != null)
            {
                Debug.LogError("Trying to initialize building runtime that is already initialized");
                return;
            }
            // Record comes through Controller, so without an attached controller no runtime is
            // created.
            if(Record != null)
            {
                runtime = new BuildingRuntime(Record.Settings, Record);
                runtime.OnStateEnter += HandleStateEnterEvent;
                runtime.OnStateExit += HandleStateExitEvent;
                
                // Start is called after the handlers are attached so that the first state entry is
                // already reported.
                runtime.Start();
            }
        }

        public void ShutdownStatemachine()
        {
            if (runtime)
            {
                runtime.Dispose();
                runtime = null;
            }
        }

        /// <summary>
        /// Leaving an UpgradeState marks the saved upgrade record with that state's GuidHash as
        /// unlocked. Here the runtime parameter is the event's sender, not the field.
        /// </summary>
        private void HandleStateExitEvent(elbeRo.Statemachine.StatemachineRuntime runtime, elbeRo.Statemachine.IState state, elbeRo.Statemachine.IState nextState)
        {
            var upgradeState = state as UpgradeState;

            if (upgradeState != null)
            {
                UpgradeStateRecord record;
                if (Record.TryGetUpgradeStateRecord(state.GuidHash, out record))
                {
                    record.Unlocked = true;
                }
            }

            UnityEngine.Debug.Log("Building State Exit: " + runtime.Controller.name + ": " + state.UniqueName);
        }
        
        private void HandleStateEnterEvent(elbeRo.Statemachine.StatemachineRuntime runtime, elbeRo.Statemachine.IState state, elbeRo.Statemachine.IState lastState)
        {
            UnityEngine.Debug.Log("Building State Entered: " + runtime.Controller.name + ": " + state.UniqueName);
        }
        
        /// <summary>
        /// Hands any current model back to the pool, then instantiates the prefab as a child at
        /// this transform's position and rotation. A null prefab only clears the model. The method
        /// returns the new instance, or null.
        /// </summary>
        public GameObject SetModel(GameObject modelPrefab)
        {
            if (modelInstance)
            {
                GameObjectPool.ReturnToPool(modelInstance);
                modelInstance = null;
            }
            if (modelPrefab)
            {
                modelInstance = GameObjectPool.Instantiate(modelPrefab, cachedTransform, cachedTransform.position, cachedTransform.rotation);
            }
            return modelInstance;
        }

        /// <summary>
        /// Hands the pooled model back as soon as a level load starts, leaving the building without
        /// a model.
        /// </summary>
        private void HandleStartLoadLevelEvent(string sceneName)
        {
            SetModel(null);
        }
    }
}
