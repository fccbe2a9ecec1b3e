/*
 * Runs a petting minigame menu. A trail follows the pointer, and heart and fur particles emit on
 * every frame where the minigame controller's "Over" flag is true. Update compares the input state
 * with the previous frame: a new press resets the trail and swipe effect at the pointer, while
 * held input only moves the trail. On enable, the menu clears the particles, places the trail and
 * writes "PetTargetTime". PlayFinishEffect spawns a pooled finish effect and tweens the back
 * button out, and Deactivate returns that instance to the pool.
 */
using UnityEngine;
using System;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.World.Buildings;
using elbeRo.UI.UGUI;
using elbeRo.UI.Transition;
using elbeRo.Extensions;
using elbeRo.Statemachine;
using elbeRo.UI.Menu;

namespace PetHotel.UI.Menus.MinigamePet
{
    [AddComponentMenu("PetHotel/UI/Menus/MinigamePet/UI: MinigamePet")]
    public sealed class UIMinigamePet : AbstractMenuSingleton<UIMinigamePet>
    {
        [SerializeField]
        [Header("Pet")]
        [elbeRo.VerifyNotNull]
        GameObject trail;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        GameObject finishEffect;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        ParticleSystem heartEffect;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        ParticleSystem furEffect;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        ParticleSystem swipeEffect;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        [Header("Buttons")]
        GameObject backButton;

        /// <summary>
        /// hasInput holds this frame's input state and hadInput the previous frame's; together they
        /// detect the frame a press starts.
        /// </summary>
        bool hasInput;
        bool hadInput;

        /// <summary>
        /// Pool instance created by PlayFinishEffect and returned in Deactivate.
        /// </summary>
        GameObject finisheEffectInstance;

        protected override void Awake()
        {
            base.Awake();

            UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // The trail is turned off while it is moved to the pointer and back on afterwards. The
            // raw screen position is used here without conversion.
            Vector3 screenPosition = InputHelper.GetInputScreenPosition();

            ShowEffect(false);
            trail.SetActive(false);
            trail.transform.position = screenPosition;
            trail.SetActive(true);

            if(heartEffect)
            {
                heartEffect.Clear();
            }

            if(furEffect)
            {
                furEffect.Clear();
            }

            if(MinigameRuntimeManager.Current)
            {
                MinigameRuntimeManager.Current.Controller.SetFloat("PetTargetTime", GameLogic.GameSettings.MinigamePetSettings.Time);
            }
        }

        void OnDisable()
        {
            ShowEffect(false);
        }

        void Update()
        {
            hasInput = InputHelper.IsInputAvailable();

            // Example: no input last frame and input now calls ResetTrail. Input on both frames
            // calls UpdateTrail. No input now changes neither.
            if(hasInput && !hadInput)
            {
                Vector3 screenPosition = InputHelper.GetInputScreenPosition();
                ResetTrail(screenPosition);
            } else if(hasInput)
            {
                Vector3 screenPosition = InputHelper.GetInputScreenPosition();
                UpdateTrail(screenPosition);
            }

            hadInput = hasInput;

            // Emission follows "Over" on every frame. With no current minigame it is forced off.
            if(MinigameRuntimeManager.Current)
            {
                bool over = MinigameRuntimeManager.Current.Controller.GetBool("Over");
                ShowEffect(over);
            } else
            {
                ShowEffect(false);
            }

            // implement back button on Android
            if(UnityEngine.Input.GetKeyDown(KeyCode.Escape) && !MenuManager.Instance.IsAnyDialogActive)
            {
                UGUIEventListener.Get(backButton).OnPointerClick(null);
            }
        }

        /// <summary>
        /// Spawns the finish effect under this menu's transform at the pointer's converted world
        /// position. It overwrites any earlier instance reference without returning that instance.
        /// </summary>
        public void PlayFinishEffect()
        {
            // position particle effect on input screen position
            Vector3 screenPosition = InputHelper.GetInputScreenPosition();

            finisheEffectInstance = GameObjectPool.Instantiate(finishEffect, cachedTransform, cachedRectTransform.ScreenPointToWorldPoint(screenPosition));

            backButton.GetComponent<AbstractTransition>().TweenOut();
        }

        public void ShowEffect(bool show)
        {
            if(heartEffect) heartEffect.EnableEmission(show);
            if(furEffect) furEffect.EnableEmission(show);
        }

        void HandleBackButtonClickEvent(GameObject go)
        {
            if(MinigameRuntimeManager.Current)
            {
                MinigameRuntimeManager.Current.CancelMinigame();
            }
        }

        public void UpdateTrail(Vector3 screenPosition)
        {
            trail.transform.position = cachedRectTransform.ScreenPointToWorldPoint(screenPosition);
        }

        /// <summary>
        /// The swipe effect is switched off before the trail moves and turned back on only once the
        /// trail is at the new point.
        /// </summary>
        public void ResetTrail(Vector3 screenPosition)
        {
            swipeEffect.gameObject.SetActive(false);
            swipeEffect.EnableEmission(false);

            trail.transform.position = cachedRectTransform.ScreenPointToWorldPoint(screenPosition);

            swipeEffect.EnableEmission(true);
            swipeEffect.gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns the finish effect to the pool and clears the reference, so a later Deactivate
        /// does not return it again.
        /// </summary>
        public override void Deactivate(Action onComplete)
        {
            if(finisheEffectInstance)
            {
                GameObjectPool.ReturnToPool(finisheEffectInstance);
                finisheEffectInstance = null;
            }

            base.Deactivate(onComplete);
        }
    }
}
