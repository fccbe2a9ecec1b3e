/*
 * Runs a cat-care minigame menu with four drag-and-drop tools: glass, brush, powder and comb.
 * While a tool is dragged, its particle effect follows the pointer and emits only while the
 * minigame controller holds a "ClosestCollider" object. On enable, every tool is reset with
 * UpdateData(false, false). The target care time and the glass object are pushed into the current
 * minigame controller, and the menu subscribes to its state-enter events. HandleStateEnterEvent
 * then unlocks one tool per sub-statemachine, in the order Ears, Brush, Powder, Comb, and marks
 * the earlier tools finished. The back button or Escape cancels the minigame, and Deactivate stops
 * all effects before the base transition runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using PetHotel.GameLogic.Minigames;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using elbeRo.UI.Transition;
using elbeRo.Statemachine;
using elbeRo.UI.Menu;

namespace PetHotel.UI.Menus.MinigameEnclosure
{
    [AddComponentMenu("PetHotel/UI/Menus/MinigameShower/UI: MinigameCatCare")]
    public sealed class UIMinigameCatCare : AbstractMenuSingleton<UIMinigameCatCare>
    {
        /// <summary>
        /// Clicking it, or pressing Escape in Update, cancels the current minigame.
        /// </summary>
        [SerializeField]
        [elbeRo.VerifyNotNull]
        [Header("Buttons")]
        GameObject backButton;

        /// <summary>
        /// Scene particle systems, one per tool. Each is moved to the pointer on every drag step,
        /// has its emission toggled by the drag handlers, and is stopped and cleared by
        /// StopAllEffects.
        /// </summary>
        [SerializeField]
        [Header("Effects")]
        [elbeRo.VerifyNotNull]
        ParticleSystem powderEffect;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        ParticleSystem glassEffect;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        ParticleSystem brushEffect;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        ParticleSystem combEffect;

        /// <summary>
        /// Used only as a prefab: ShowHookEffect clones it through GameObjectPool and never plays
        /// it directly.
        /// </summary>
        [SerializeField]
        [elbeRo.VerifyNotNull]
        ParticleSystem hookEffect;

        [SerializeField]
        [Header("Buttom Bar")]
        [elbeRo.VerifyNotNull]
        UIMinigameShowerDragDropItem brushDragAndDrop;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        UIMinigameShowerDragDropItem powderDragAndDrop;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        UIMinigameShowerDragDropItem combDragAndDrop;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        UIMinigameShowerDragDropItem glassDragAndDrop;

        /// <summary>
        /// ShowEffect applies its emission flag to this effect only when it references a live
        /// object.
        /// </summary>
        ParticleSystem currentEffect;
        /// <summary>
        /// Holds the last value passed to ShowEffect.
        /// </summary>
        bool showEffect;

        /// <summary>
        /// Pooled clones created by ShowHookEffect. StopAllEffects returns them to the pool and
        /// empties the list.
        /// </summary>
        List<GameObject> effectInstances = new List<GameObject>();

        /// <summary>
        /// Subscribes once for the component's lifetime; OnEnable and OnDisable do not touch these
        /// subscriptions.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;

            // The three locals are reused for each tool. Each += adds the delegate the local holds
            // at that moment, so reassigning a local afterwards leaves the earlier subscriptions
            // unchanged.
            Action<UGUIDragDropItem, PointerEventData> BeginDrag = HandleGlassBeginDraggingEvent;
            Action<UGUIDragDropItem, PointerEventData> Drag = HandleGlassDraggingEvent;
            Action<UGUIDragDropItem, PointerEventData> EndDrag = HandleGlassEndDraggingEvent;

            glassDragAndDrop.OnBeginDragging += BeginDrag;
            glassDragAndDrop.OnDragging += Drag;
            glassDragAndDrop.OnEndDragging += EndDrag;

            BeginDrag = HandleBrushBeginDraggingEvent;
            Drag = HandleBrushDraggingEvent;
            EndDrag = HandleBrushEndDraggingEvent;

            brushDragAndDrop.OnBeginDragging += BeginDrag;
            brushDragAndDrop.OnDragging += Drag;
            brushDragAndDrop.OnEndDragging += EndDrag;

            BeginDrag = HandlePowderBeginDraggingEvent;
            Drag = HandlePowderDraggingEvent;
            EndDrag = HandlePowderEndDraggingEvent;

            powderDragAndDrop.OnBeginDragging += BeginDrag;
            powderDragAndDrop.OnDragging += Drag;
            powderDragAndDrop.OnEndDragging += EndDrag;

            BeginDrag = HandleCombBeginDraggingEvent;
            Drag = HandleCombDraggingEvent;
            EndDrag = HandleCombEndDraggingEvent;

            combDragAndDrop.OnBeginDragging += BeginDrag;
            combDragAndDrop.OnDragging += Drag;
            combDragAndDrop.OnEndDragging += EndDrag;
        }

        /// <summary>
        /// Runs each time the menu opens. All tools start reset, and state-enter events unlock them
        /// step by step. If no minigame is current at this point, nothing is subscribed and the
        /// tools stay reset.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            brushDragAndDrop.UpdateData(false, false);
            powderDragAndDrop.UpdateData(false, false);
            combDragAndDrop.UpdateData(false, false);
            glassDragAndDrop.UpdateData(false, false);

            if(MinigameRuntimeManager.Current)
            {
                // The controller value "CareTargetTime" is taken from the game settings on every
                // enable.
                MinigameRuntimeManager.Current.Controller.SetFloat("CareTargetTime", GameLogic.GameSettings.MinigameCatCareSettings.Time);
                // Stores the glass tool's GameObject in the controller under "Glass" so the state
                // machine can read it.
                MinigameRuntimeManager.Current.Controller.SetObject("Glass", glassDragAndDrop.gameObject);
                // Balanced by the unsubscribe in OnDisable, so enabling the menu again does not
                // add a second handler.
                MinigameRuntimeManager.Current.OnStateEnter += HandleStateEnterEvent;
            }
        }

        void OnDisable()
        {
            if(MinigameRuntimeManager.Current)
            {
                MinigameRuntimeManager.Current.OnStateEnter -= HandleStateEnterEvent;
            }
        }

        /// <summary>
        /// Escape is turned into a back-button click with null event data. While any dialog is
        /// active, Escape is ignored here.
        /// </summary>
        void Update()
        {
            // implement back button on Android
            if(UnityEngine.Input.GetKeyDown(KeyCode.Escape) && !MenuManager.Instance.IsAnyDialogActive)
            {
                UGUIEventListener.Get(backButton).OnPointerClick(null);
                return;
            }
        }

        /// <summary>
        /// The effects are stopped before the base deactivation starts, so no particles remain
        /// during the menu's exit.
        /// </summary>
        public override void Deactivate(Action onComplete)
        {
            StopAllEffects();

            base.Deactivate(onComplete);
        }

        /// <summary>
        /// Records the flag and applies it to currentEffect when one is set. The flag is applied to
        /// no other effect.
        /// </summary>
        public void ShowEffect(bool show)
        {
            showEffect = show;
            if(currentEffect) currentEffect.EnableEmission(show);
        }

        void HandleBackButtonClickEvent(GameObject go)
        {
            if(MinigameRuntimeManager.Current)
            {
                MinigameRuntimeManager.Current.CancelMinigame();
            }
        }

        /// <summary>
        /// Passes the target and its position to GameObjectPool.Instantiate. It keeps the clone so
        /// StopAllEffects can return it, and also hands it to the caller.
        /// </summary>
        GameObject ShowHookEffect(Transform target)
        {
            GameObject clone = GameObjectPool.Instantiate(hookEffect.gameObject, target, target.position);
            effectInstances.Add(clone);

            return clone;
        }

        /// <summary>
        /// A clone goes back to the pool only if the pool does not already contain it, so one
        /// instance is never returned twice. The list is cleared either way. The four scene systems
        /// are then stopped and cleared, which removes any particles already emitted.
        /// </summary>
        void StopAllEffects()
        {
            int effectCount = effectInstances.Count;

            for(int i = 0; i < effectCount; i++)
            {
                if(!GameObjectPool.Contains(effectInstances[i]))
                {
                    GameObjectPool.ReturnToPool(effectInstances[i]);
                }
            }

            effectInstances.Clear();

            if(glassEffect)
            {
                glassEffect.Stop();
                glassEffect.Clear();
            }

            if(powderEffect)
            {
                powderEffect.Stop();
                powderEffect.Clear();
            }

            if(brushEffect)
            {
                brushEffect.Stop();
                brushEffect.Clear();
            }

            if(combEffect)
            {
                combEffect.Stop();
                combEffect.Clear();
            }
        }

        /// <summary>
        /// The effect jumps to the pointer with emission off, so a new drag never starts by
        /// emitting at the spot where the last drag ended.
        /// </summary>
        void HandleGlassBeginDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            UpdateScreenEffectPosition(glassEffect, data);
            glassEffect.EnableEmission(false);
        }

        void HandleGlassDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            // Runs on every drag step. The effect follows the pointer, and its emission tracks
            // whether a collider is currently reported.
            UpdateScreenEffectPosition(glassEffect, data);

            if(MinigameRuntimeManager.Current)
            {
                // only activate glass particle emission when the dragging item is above the main collider
                UnityEngine.Object closestCollider = MinigameRuntimeManager.Current.Controller.GetObject("ClosestCollider");
                // The UnityEngine.Object converts to bool, so emission is on only while the
                // controller returns a live object. With no current minigame, emission keeps its
                // last state, which is off after begin-drag.
                glassEffect.EnableEmission(closestCollider);
            }
        }

        void HandleGlassEndDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            // Only emission stops; particles already emitted play out.
            glassEffect.EnableEmission(false);
        }

        /// <summary>
        /// The brush, powder and comb handlers repeat the glass pattern: on begin, snap to the
        /// pointer with emission off; on drag, follow the pointer and emit over the collider; on
        /// end, stop emitting.
        /// </summary>
        void HandleBrushBeginDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            UpdateScreenEffectPosition(brushEffect, data);
            brushEffect.EnableEmission(false);
        }

        void HandleBrushDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            UpdateScreenEffectPosition(brushEffect, data);

            if(MinigameRuntimeManager.Current)
            {
                // only activate brush particle emission when the dragging item is above the main collider
                UnityEngine.Object closestCollider = MinigameRuntimeManager.Current.Controller.GetObject("ClosestCollider");
                brushEffect.EnableEmission(closestCollider);
            }
        }

        void HandleBrushEndDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            brushEffect.EnableEmission(false);
        }

        void HandlePowderBeginDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            UpdateScreenEffectPosition(powderEffect, data);
            powderEffect.EnableEmission(false);
        }

        void HandlePowderDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            UpdateScreenEffectPosition(powderEffect, data);

            if(MinigameRuntimeManager.Current)
            {
                // only activate powder particle emission when the dragging item is above the main collider
                UnityEngine.Object closestCollider = MinigameRuntimeManager.Current.Controller.GetObject("ClosestCollider");
                powderEffect.EnableEmission(closestCollider);
            }
        }

        void HandlePowderEndDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            powderEffect.EnableEmission(false);
        }

        void HandleCombBeginDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            UpdateScreenEffectPosition(combEffect, data);
            combEffect.EnableEmission(false);
        }

        void HandleCombDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            UpdateScreenEffectPosition(combEffect, data);

            if(MinigameRuntimeManager.Current)
            {
                // only activate comb particle emission when the dragging item is above the main collider
                UnityEngine.Object closestCollider = MinigameRuntimeManager.Current.Controller.GetObject("ClosestCollider");
                combEffect.EnableEmission(closestCollider);
            }
        }

        void HandleCombEndDraggingEvent(UGUIDragDropItem dragDropItem, PointerEventData data)
        {
            combEffect.EnableEmission(false);
        }

        /// <summary>
        /// The data argument is not read. The position comes from InputHelper and is converted
        /// through this menu's cached RectTransform.
        /// </summary>
        void UpdateScreenEffectPosition(ParticleSystem effect, PointerEventData data)
        {
            Vector2 screenPosition = InputHelper.GetInputScreenPosition();

            // position particle effect on input screen position
            effect.transform.position = cachedRectTransform.ScreenPointToWorldPoint(screenPosition);
        }

        /// <summary>
        /// Chooses the tool setup from the name of the entered state's parent statemachine. Each
        /// case returns, so the "Finished Comb" check runs only for states outside those four.
        /// Example: entering any state under "Powder" calls UpdateData(false, true) on glass and
        /// brush, (true, false) on powder, and (false, false) on comb. A state matching no case and
        /// no name changes nothing.
        /// </summary>
        void HandleStateEnterEvent(StatemachineRuntime runtime, IState state, IState lastState)
        {
            switch(state.ParentStatemachine.Name)
            {
                case "Ears":
                    glassDragAndDrop.UpdateData(true, false);
                    brushDragAndDrop.UpdateData(false, false);
                    powderDragAndDrop.UpdateData(false, false);
                    combDragAndDrop.UpdateData(false, false);
                    return;

                case "Brush":
                    glassDragAndDrop.UpdateData(false, true);
                    brushDragAndDrop.UpdateData(true, false);
                    powderDragAndDrop.UpdateData(false, false);
                    combDragAndDrop.UpdateData(false, false);
                    return;

                case "Powder":
                    glassDragAndDrop.UpdateData(false, true);
                    brushDragAndDrop.UpdateData(false, true);
                    powderDragAndDrop.UpdateData(true, false);
                    combDragAndDrop.UpdateData(false, false);
                    return;

                case "Comb":
                    glassDragAndDrop.UpdateData(false, true);
                    brushDragAndDrop.UpdateData(false, true);
                    powderDragAndDrop.UpdateData(false, true);
                    combDragAndDrop.UpdateData(true, false);
                    return;
            }

            // At the end, all four tools receive UpdateData(false, true).
            if(state.UniqueName == "Finished Comb")
            {
                brushDragAndDrop.UpdateData(false, true);
                powderDragAndDrop.UpdateData(false, true);
                combDragAndDrop.UpdateData(false, true);
                glassDragAndDrop.UpdateData(false, true);
            }
        }
    }
}
