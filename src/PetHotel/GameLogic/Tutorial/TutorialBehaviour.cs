/*
 * Scene component that owns one tutorial's statemachine runtime. A TutorialController must be
 * assigned first, because InitializeStatemachine reads the record through it. It then builds the
 * runtime from the record's tutorial asset, applies the serialized parameter list and starts it.
 * Update ticks the runtime every frame until ShutdownStatemachine disposes it, and state changes
 * are logged.
 */
using UnityEngine;
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Tutorial
{
    public class TutorialBehaviour : CachedMonoBehaviour
    {
        #region EDITOR

        [SerializeField]
        [HideInInspector]
        private TutorialStatemachineController controller;

        /// <summary>
        /// Entries whose parameter names match the runtime controller's parameters override those
        /// values at initialization.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private TutorialParameter[] parameterList;

        #endregion

        private TutorialRuntime runtime;

        public TutorialStatemachineController TutorialStatemachineController {
            get {
                return controller;
            }
        }

        public TutorialController Controller { get; set; }

        public TutorialRuntime Runtime {
            get {
                return runtime;
            }
        }

        public TutorialRecord Record {
            get {
                return Controller != null ? Controller.Record : null;
            }
        }

        protected virtual void Update ()
        {
            if (runtime != null) {
                runtime.Update ();
            }
        }

        public void InitializeStatemachine ()
        {
            if (runtime != null) {
                Debug.LogError ("Trying to initialize tutorial runtime that is already initialized");
                return;
            }

            // Without a controller or record, nothing is created and Update stays idle.
            if (Record != null) {
                // initialize statemachine
                runtime = new TutorialRuntime (Record.Tutorial, Record);
                runtime.OnStateEnter += HandleStateEnterEvent;
                runtime.OnStateExit += HandleStateExitEvent;

                // synchronize parameters
                runtime.StatemachineInstance.SynchronizeParameters (parameterList);

                // Parameters are synchronized after the runtime constructor has loaded the
                // record's saved parameters and before Start, so listed values take effect last
                // and are in place for the first state.
                runtime.Start ();
            }
        }

        public void ShutdownStatemachine ()
        {
            if (runtime) {
                runtime.Dispose ();
                runtime = null;
            }
        }

        private void HandleStateExitEvent (StatemachineRuntime runtime, IState state, IState nextState)
        {
            Debug.Log ("Tutorial State Exit: " + runtime.Controller.name + ": " + state.UniqueName);
        }
        
        private void HandleStateEnterEvent (StatemachineRuntime runtime, IState state, IState lastState)
        {
            Debug.Log ("Tutorial State Entered: " + runtime.Controller.name + ": " + state.UniqueName);
        }
    }
}
