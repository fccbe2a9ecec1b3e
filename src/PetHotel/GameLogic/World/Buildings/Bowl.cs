/*
 * Provides a bowl used as an enclosure drag target. It shows a pooled model and moves that model's
 * Animator between empty, half-filled and filled states. It can also show a pooled highlight
 * effect offset from its position. UpdateState either jumps straight to a named animator state or
 * fires a trigger and lets the animator transition, and it also switches the bowl's GameObject on
 * or off. The model is instantiated on enable and handed back to the pool when a level load
 * starts.
 */
using UnityEngine;
using elbeRo;
using elbeRo.Attributes;

namespace PetHotel.GameLogic.World.Buildings
{
    [AddComponentMenu("PetHotel/GameLogic/World/Buildings/Buildings: Bowl")]
    [ExecuteInEditMode]
    public sealed class Bowl : CachedMonoBehaviour, IEnclosureDragTarget
    {
        [SerializeField]
        private DragTargetType dragTarget;

        [SerializeField, VerifyNotNull, Header("Visuals")]
        private GameObject model;

        /// <summary>
        /// These state names are used with Animator.Play for immediate changes, while the trigger
        /// fields below drive animated transitions.
        /// </summary>
        [SerializeField, AnimatorState(Target = "model"), Header("States")]
        private string emptyState;

        [SerializeField, AnimatorState(Target = "model")]
        private string halfFilledState;

        [SerializeField, AnimatorState(Target = "model")]
        private string filledState;

        [SerializeField, AnimatorParameter(AnimatorControllerParameterType.Trigger, Target = "model"), Header("Trigger")]
        private string emptyTrigger;

        [SerializeField, AnimatorParameter(AnimatorControllerParameterType.Trigger, Target = "model")]
        private string halfFilledTrigger;

        [SerializeField, AnimatorParameter(AnimatorControllerParameterType.Trigger, Target = "model")]
        private string filledTrigger;

        [SerializeField, Header("Highlight")]
        private GameObject highlightFX;

        [SerializeField]
        private Vector3 highlightOffset;

        private Animator cachedAnimator;

        private GameObject instance;

        private GameObject highlightInstance;

        /// <summary>
        /// In play mode, setting the instance refreshes the animator cache; in edit mode,
        /// CachedAnimator looks the animator up lazily instead.
        /// </summary>
        private GameObject Instance
        {
            get { return instance; }
            set
            {
                instance = value;
                if (Application.isPlaying)
                {
                    if (instance)
                    {
                        cachedAnimator = GetComponentInChildren<Animator>();
                    }else
                    {
                        cachedAnimator = null;
                    }
                }
            }
        }

        private Animator CachedAnimator
        {
            get
            {
                // Unity's overloaded == treats a destroyed Animator as null, so a replaced model
                // is found again on the next access.
                if (cachedAnimator == null)
                {
                    cachedAnimator = GetComponentInChildren<Animator>();
                }
                return cachedAnimator;
            }
        }

        public DragTargetType DragTarget
        {
            get { return dragTarget; }
        }

        protected override void Awake()
        {
            base.Awake();
            cachedAnimator = GetComponentInChildren<Animator>();
            // The bowl starts in the empty state, inactive (unlocked is false) and without a
            // transition, provided an Animator is already found.
            UpdateState(BowlState.Empty,false,true);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (Application.isPlaying)
            {
                SceneManager.OnStartLoadLevel += HandleStartLoadLevelEvent;
            }
            SetModel(model);
        }

        private void OnDisable()
        {
            if (Application.isPlaying)
            {
                SceneManager.OnStartLoadLevel -= HandleStartLoadLevelEvent;
            }
        }

        
        /// <summary>
        /// Example: UpdateState(BowlState.WasFilled, true, false) activates the bowl and fires
        /// halfFilledTrigger, while passing true for immediately plays halfFilledState instead.
        /// With no Animator the method returns before touching the active state, and values outside
        /// the three cases only change the active state.
        /// </summary>
        public void UpdateState(BowlState state, bool unlocked, bool immediately)
        {
            if (!CachedAnimator) return;
            // Passing false for unlocked deactivates the bowl's whole GameObject, including its
            // model.
            cachedGameObject.SetActive(unlocked);

            switch (state)
            {
                case BowlState.Empty:
                    if (immediately)
                    {
                        CachedAnimator.Play(emptyState);
                    }else
                    {
                        CachedAnimator.SetTrigger(emptyTrigger);
                    }
                    break;
                case BowlState.WasFilled:
                    if (immediately)
                    {
                        CachedAnimator.Play(halfFilledState);
                    }
                    else
                    {
                        CachedAnimator.SetTrigger(halfFilledTrigger);
                    }
                    break;
                case BowlState.Filled:
                    if (immediately)
                    {
                        CachedAnimator.Play(filledState);
                    }
                    else
                    {
                        CachedAnimator.SetTrigger(filledTrigger);
                    }
                    break;
            }
        }

        /// <summary>
        /// Works like the building's model swap: the old instance goes back to the pool before the
        /// new prefab is instantiated under this transform. Going through the Instance property
        /// keeps the animator cache in step.
        /// </summary>
        public void SetModel(GameObject modelPrefab)
        {
            if (Instance)
            {
                GameObjectPool.ReturnToPool(instance);
                Instance = null;
            }
            if (modelPrefab)
            {
                Instance = GameObjectPool.Instantiate(modelPrefab, cachedTransform, cachedTransform.position, cachedTransform.rotation);
            }
        }

        public GameObject GetModel()
        {
            return Instance;
        }

        private void HandleStartLoadLevelEvent(string sceneName)
        {
            SetModel(null);
        }

        /// <summary>
        /// Showing spawns highlightFX at the bowl's position plus highlightOffset, or does nothing
        /// when no effect is assigned. Hiding returns the spawned instance to the pool.
        /// </summary>
        public void ShowHighlight(bool show)
        {
            if (show)
            {
                if (highlightFX)
                {
                    highlightInstance = GameObjectPool.Instantiate(highlightFX, cachedTransform, cachedTransform.position + highlightOffset);
                }
            }else
            {
                if (highlightInstance)
                {
                    GameObjectPool.ReturnToPool(highlightInstance);
                    highlightInstance = null;
                }
            }
        }
    }
}
