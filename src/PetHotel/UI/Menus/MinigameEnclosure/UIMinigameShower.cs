namespace PetHotel.UI.Menus.MinigameEnclosure
{
    using GameLogic.Animals;
    using GameLogic.Minigames;
    using Input;
    using elbeRo;
    using elbeRo.Extensions;
    using elbeRo.Statemachine;
    using elbeRo.UI;
    using elbeRo.UI.Menu;
    using elbeRo.UI.UGUI;
    using Menus;
    using UnityEngine;

    /// <summary>
    /// An custom menu singleton that controls the UI related to
    /// showering animals.
    /// </summary>
    [AddComponentMenu("PetHotel/UI/Menus/MinigameShower/UI: MinigameShower")]
    public sealed class UIMinigameShower : AbstractMenuSingleton<UIMinigameShower> {
        #region Fields
        /// <summary>
        /// Escape is routed through this object's click listener as well, so key presses and taps
        /// share the same back handler.
        /// </summary>
        [SerializeField, VerifyNotNull]
        [Header("Buttons")]
        private GameObject backButton;

        // Effects.
        [SerializeField, Header("Effects"), VerifyNotNull]
        private ParticleSystem soapEffect;
        [SerializeField, VerifyNotNull]
        private ParticleSystem towelEffect;
        [SerializeField, VerifyNotNull]
        private ParticleSystem towelDryEffect;
        [SerializeField, VerifyNotNull]
        private ParticleSystem showerEffect;
        [SerializeField, VerifyNotNull]
        private ParticleSystem hookEffect;

        // Important UI Icons.
        [Header("Buttom Bar")]
        [SerializeField, VerifyNotNull]
        private UIMinigameShowerDragDropItem firstShowerDragAndDrop;

        [SerializeField, VerifyNotNull]
        private UIMinigameShowerDragDropItem soapDragAndDrop;

        [SerializeField, VerifyNotNull]
        private UIMinigameShowerDragDropItem secondShowerDragAndDrop;

        [SerializeField, VerifyNotNull]
        private UIMinigameShowerDragDropItem towelDragAndDrop;

        // Caching
        private ParticleSystem currentEffect;
        private bool showEffect;

        private System.Collections.Generic.List<GameObject> effectInstances = new System.Collections.Generic.List<GameObject>();
        #endregion Fields

        #region Unity Methods
        /// <summary>
        /// Registers the event handlers and initialiezes
        /// some unitialized data.
        /// </summary>
        protected override void Awake() {
            base.Awake();

            // Register events.
            UGUIEventListener.Get(this.backButton).onPointerClick += this.HandleBackButtonClickEvent;

            // Both shower items share one set of handlers because they drive the same shower
            // effect; only the state handler decides which of the two is draggable.
            this.firstShowerDragAndDrop.OnBeginDragging += this.HandleShowerBeginDraggingEvent;
            this.firstShowerDragAndDrop.OnDragging += this.HandleShowerDraggingEvent;
            this.firstShowerDragAndDrop.OnEndDragging += this.HandleShowerEndDraggingEvent;

            this.secondShowerDragAndDrop.OnBeginDragging += this.HandleShowerBeginDraggingEvent;
            this.secondShowerDragAndDrop.OnDragging += this.HandleShowerDraggingEvent;
            this.secondShowerDragAndDrop.OnEndDragging += this.HandleShowerEndDraggingEvent;

            this.soapDragAndDrop.OnBeginDragging += this.HandleSoapBeginDraggingEvent;
            this.soapDragAndDrop.OnDragging += this.HandleSoapDraggingEvent;
            this.soapDragAndDrop.OnEndDragging += this.HandleSoapEndDraggingEvent;

            this.towelDragAndDrop.OnBeginDragging += this.HandleTowelBeginDraggingEvent;
            this.towelDragAndDrop.OnDragging += this.HandleTowelDraggingEvent;
            this.towelDragAndDrop.OnEndDragging += this.HandleTowelEndDraggingEvent;

            // Emission starts off so nothing sprays until a drag begins; the begin-drag handlers
            // turn it on.
            this.showerEffect.EnableEmission(false);
            this.soapEffect.EnableEmission(false);
        }

        /// <summary>
        /// Resets the drag and drop items and registers the state enter event.
        /// </summary>
        protected override void OnEnable() {
            base.OnEnable();
            // Every tool starts dimmed, unfinished and not draggable on each enable; the state
            // enter events then unlock them one at a time.
            this.firstShowerDragAndDrop.UpdateData(false, false);
            this.soapDragAndDrop.UpdateData(false, false);
            this.secondShowerDragAndDrop.UpdateData(false, false);
            this.towelDragAndDrop.UpdateData(false, false);

            // Register minigame specific events.
            if (MinigameRuntimeManager.Current) {
                // Pushes the configured shower time into the controller each time the menu is
                // enabled.
                MinigameRuntimeManager.Current.Controller.SetFloat("ShowerTargetTime", GameLogic.GameSettings.MinigameShowerSettings.Time);
                // Added here and removed in OnDisable, so handlers don't stack on re-enable and a
                // hidden menu doesn't react to state changes.
                MinigameRuntimeManager.Current.OnStateEnter += this.HandleStateEnterEvent;
            }
        }

        /// <summary>
        /// Unregisters runtime specific events.
        /// </summary>
        private void OnDisable() {
            if (MinigameRuntimeManager.Current) {
                MinigameRuntimeManager.Current.OnStateEnter -= this.HandleStateEnterEvent;
            }
        }

        /// <summary>
        /// Handles the input events.
        /// </summary>
        private void Update() {
            // Escape (Unity also reports the Android back key this way) acts as the back button,
            // but is ignored while any dialog is open.
            if (UnityEngine.Input.GetKeyDown(KeyCode.Escape) && !MenuManager.Instance.IsAnyDialogActive) {
                // Reuses the click path with null event data, so the back handler must not rely on
                // its argument.
                UGUIEventListener.Get(this.backButton).OnPointerClick(null);
            }
        }

        /// <summary>
        /// Stop all effects before deactivating the UI.
        /// </summary>
        /// <param name="onComplete">Callback for when deactivation completed.</param>
        public override void Deactivate(System.Action onComplete) {
            // Effects are stopped before the base deactivation so pooled hook effects and running
            // particles don't outlive the menu.
            this.StopAllEffects();
            base.Deactivate(onComplete);
        }
        #endregion Unity Methods

        #region Public Methods
        /// <summary>
        /// Shows an effect.
        /// </summary>
        public void ShowEffect(bool show) {
            // Only the current effect is affected; the four tool effects are driven by the drag
            // handlers instead.
            this.showEffect = show;
            if (this.currentEffect) this.currentEffect.EnableEmission(show);
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Handles the back button click event.
        /// </summary>
        /// <param name="go">The game object.</param>
        private void HandleBackButtonClickEvent(GameObject go) {
            // Cancelling is left to the runtime; without one the back button does nothing.
            if (MinigameRuntimeManager.Current) MinigameRuntimeManager.Current.CancelMinigame();
        }

        /// <summary>
        /// Hook effect instances come from the pool and are tracked so StopAllEffects can hand them
        /// back.
        /// </summary>
        private GameObject ShowHookEffect(Transform target) {
            GameObject instance = GameObjectPool.Instantiate(this.hookEffect.gameObject, target, target.position);
            this.effectInstances.Add(instance);
            return instance;
        }

        private void StopAllEffects() {
            // The count is read once before the loop; the list is then cleared in one step
            // afterwards.
            for (int i = 0, length = this.effectInstances.Count; i < length; i++) {
                if (!GameObjectPool.Contains(this.effectInstances[i])) GameObjectPool.ReturnToPool(this.effectInstances[i]);
            }

            this.effectInstances.Clear();

            // Stop and Clear with true also act on child systems, and Clear removes particles
            // already emitted so none stay on screen.
            if (this.showerEffect) {
                this.showerEffect.Stop(true);
                this.showerEffect.Clear(true);
            }

            if (this.soapEffect) {
                this.soapEffect.Stop(true);
                this.soapEffect.Clear(true);
            }

            if (this.towelEffect) {
                this.towelEffect.Stop(true);
                this.towelEffect.Clear(true);

                // The dry effect is only reset inside the towel check, so both must be assigned
                // together.
                this.towelDryEffect.Stop(true);
                this.towelDryEffect.Clear(true);
            }
        }

        /// <summary>
        /// Handles the shower begin dragging event.
        /// </summary>
        /// <param name="dragDropItem">Target drag drop item.</param>
        /// <param name="data">Event data.</param>
        private void HandleShowerBeginDraggingEvent(UGUIDragDropItem dragDropItem, UnityEngine.EventSystems.PointerEventData data) {
            // Position is set before emission starts so the first particles don't appear at the
            // previous spot.
            this.UpdateShowerEffectPosition(this.showerEffect, data);
            this.showerEffect.EnableEmission(true);
        }

        /// <summary>
        /// Handles the shower dragging event.
        /// </summary>
        /// <param name="dragDropItem">Target drag drop item.</param>
        /// <param name="data">Event data.</param>
        private void HandleShowerDraggingEvent(UGUIDragDropItem dragDropItem, UnityEngine.EventSystems.PointerEventData data) {
            this.UpdateShowerEffectPosition(this.showerEffect, data);
        }

        /// <summary>
        /// Handles the shower end dragging event.
        /// </summary>
        /// <param name="dragDropItem">Target drag drop item.</param>
        /// <param name="data">Event data.</param>
        private void HandleShowerEndDraggingEvent(UGUIDragDropItem dragDropItem, UnityEngine.EventSystems.PointerEventData data) {
            this.showerEffect.EnableEmission(false);
        }

        /// <summary>
        /// Handles the soap begin dragging event.
        /// </summary>
        /// <param name="dragDropItem">Target drag drop item.</param>
        /// <param name="data">Event data.</param>
        private void HandleSoapBeginDraggingEvent(UGUIDragDropItem dragDropItem, UnityEngine.EventSystems.PointerEventData data) {
            // Soap follows the pointer on the menu plane, unlike the shower, which is placed in
            // depth in front of the animal.
            this.UpdateScreenEffectPosition(this.soapEffect, data);
            this.soapEffect.EnableEmission(true);
        }

        /// <summary>
        /// Handles the soap dragging event.
        /// </summary>
        /// <param name="dragDropItem">Target drag drop item.</param>
        /// <param name="data">Event data.</param>
        private void HandleSoapDraggingEvent(UGUIDragDropItem dragDropItem, UnityEngine.EventSystems.PointerEventData data) {
            this.UpdateScreenEffectPosition(this.soapEffect, data);
        }

        /// <summary>
        /// Handles the soap end dragging event.
        /// </summary>
        /// <param name="dragDropItem">Target drag drop item.</param>
        /// <param name="data">Event data.</param>
        private void HandleSoapEndDraggingEvent(UGUIDragDropItem dragDropItem, UnityEngine.EventSystems.PointerEventData data) {
            this.soapEffect.EnableEmission(false);
        }

        /// <summary>
        /// Handles the towel begin dragging event.
        /// </summary>
        /// <param name="dragDropItem">Target drag drop item.</param>
        /// <param name="data">Event data.</param>
        private void HandleTowelBeginDraggingEvent(UGUIDragDropItem dragDropItem, UnityEngine.EventSystems.PointerEventData data) {
            // The towel effect starts emitting and the dry effect starts off; dragging then turns
            // the dry effect on only near a collider.
            this.UpdateScreenEffectPosition(this.towelEffect, data);
            this.towelEffect.EnableEmission(true);
            this.towelDryEffect.EnableEmission(false);
        }

        /// <summary>
        /// Handles the towel dragging event.
        /// </summary>
        /// <param name="dragDropItem">Target drag drop item.</param>
        /// <param name="data">Event data.</param>
        private void HandleTowelDraggingEvent(UGUIDragDropItem dragDropItem, UnityEngine.EventSystems.PointerEventData data) {
            this.UpdateScreenEffectPosition(this.towelEffect, data);
            if (MinigameRuntimeManager.Current) {
                // The controller object converts to bool under Unity's object rule, so a missing
                // or destroyed collider turns the dry effect off.
                var closestCollider = MinigameRuntimeManager.Current.Controller.GetObject("ClosestCollider");
                this.towelDryEffect.EnableEmission(closestCollider);
            }
        }

        /// <summary>
        /// Handles the towel end dragging event.
        /// </summary>
        /// <param name="dragDropItem">Target drag drop item.</param>
        /// <param name="data">Event data.</param>
        private void HandleTowelEndDraggingEvent(UGUIDragDropItem dragDropItem, UnityEngine.EventSystems.PointerEventData data) {
            // Both towel effects stop on release, whichever was emitting.
            this.towelEffect.EnableEmission(false);
            this.towelDryEffect.EnableEmission(false);
        }

        /// <summary>
        /// Updates the soap/Towel effects screen position.
        /// </summary>
        private void UpdateScreenEffectPosition(ParticleSystem effect, UnityEngine.EventSystems.PointerEventData data) {
            // The position comes from the input helper; the event data goes unused.
            Vector3 inputPosition = InputHelper.GetInputScreenPosition();
            // Maps the screen point onto this menu's rect plane.
            effect.transform.position = this.cachedRectTransform.ScreenPointToWorldPoint(inputPosition);
        }

        /// <summary>
        /// Updates the shower effect position.
        /// </summary>
        private void UpdateShowerEffectPosition(ParticleSystem effect, UnityEngine.EventSystems.PointerEventData data) {
            // Without a runtime or an animal target the effect keeps its last position.
            if (MinigameRuntimeManager.Current) {
                var animal = MinigameRuntimeManager.Current.Target as AnimalController;
                if (animal) {
                    var agent = animal.Agent as AbstractAnimalAgent;
                    Camera camera = elbeRo.UI.GUIUtility.FindCameraForLayer(effect.gameObject.layer);
                    Vector3 inputPosition = InputHelper.GetInputScreenPosition();
                    Vector3 prevPosition = camera.ScreenToWorldPoint(inputPosition);
                    // Depth is the camera-to-animal distance so the spray is placed at the
                    // animal's depth.
                    float fitDepth = Vector3.Distance(camera.transform.position, agent.cachedTransform.position);
                    // Pulls the effect toward the camera by 0.25 at the bottom of the screen up to
                    // 0.75 at the top; a point at half the screen height gives 0.5.
                    float offset = 0.5f * (inputPosition.y / Screen.height) + 0.25f;
                    Vector3 targetPosition = camera.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, fitDepth - offset));
                    effect.transform.position = targetPosition;
                }
            }
        }

        /// <summary>
        /// Enables the parts of the UI for the given state.
        /// </summary>
        /// <param name="runtime">The state machine runtime.</param>
        /// <param name="state">The current entered state.</param>
        /// <param name="lastState">The last state.</param>
        private void HandleStateEnterEvent(StatemachineRuntime runtime, IState state, IState lastState) {

            // The enter events are corresponding to the next state.
            switch (state.ParentStatemachine.Name) {
                // Each case enables the current tool and marks the earlier ones finished, in the
                // order First Shower, Soap, Second Shower, Towel.
                case "First Shower":
                    this.firstShowerDragAndDrop.UpdateData(true, false);
                    this.soapDragAndDrop.UpdateData(false, false);
                    this.secondShowerDragAndDrop.UpdateData(false, false);
                    this.towelDragAndDrop.UpdateData(false, false);
                    break;

                case "Soap":
                    this.firstShowerDragAndDrop.UpdateData(false, true);
                    this.soapDragAndDrop.UpdateData(true, false);
                    this.secondShowerDragAndDrop.UpdateData(false, false);
                    this.towelDragAndDrop.UpdateData(false, false);
                    break;

                case "Second Shower":
                    this.firstShowerDragAndDrop.UpdateData(false, true);
                    this.soapDragAndDrop.UpdateData(false, true);
                    this.secondShowerDragAndDrop.UpdateData(true, false);
                    this.towelDragAndDrop.UpdateData(false, false);
                    break;

                case "Towel":
                    this.firstShowerDragAndDrop.UpdateData(false, true);
                    this.soapDragAndDrop.UpdateData(false, true);
                    this.secondShowerDragAndDrop.UpdateData(false, true);
                    this.towelDragAndDrop.UpdateData(true, false);
                    break;

                default:
                    // Matched by state name rather than parent machine name; marks every tool
                    // finished so none stays draggable. Any other state leaves the items
                    // unchanged.
                    if (state.UniqueName == "Finished Towel") {
                        this.firstShowerDragAndDrop.UpdateData(false, true);
                        this.soapDragAndDrop.UpdateData(false, true);
                        this.secondShowerDragAndDrop.UpdateData(false, true);
                        this.towelDragAndDrop.UpdateData(false, true);
                    }

                    break;
            }
        }
        #endregion Private Methods
    }
}
