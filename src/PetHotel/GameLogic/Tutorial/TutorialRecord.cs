/*
 * Persisted progress of one tutorial: a reference to its statemachine asset plus the state and
 * parameters kept by the base record. The live controller link is excluded from both serializers.
 * Through it the record reaches the runtime, its statemachine and its controller instance on
 * demand, each null when no controller is linked.
 */
using System;
using UnityEngine;
using elbeRo.Database;
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Tutorial
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public sealed class TutorialRecord : AbstractStatemachineRecord
    {
        [SerializeField]
        [System.Runtime.Serialization.DataMember]
        private AssetRef<TutorialStatemachineController> tutorial;

        /// <summary>
        /// Runtime-only; null until a TutorialController is built for this record and again after
        /// that controller is disposed.
        /// </summary>
        [NonSerialized]
        [System.Runtime.Serialization.IgnoreDataMember]
        private TutorialController controller;

        public TutorialRecord (TutorialStatemachineController tutorial) : base (tutorial)
        {
            this.tutorial = tutorial;
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public TutorialStatemachineController Tutorial {
            get {
                return tutorial;
            }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public TutorialController Controller {
            get {
                return controller;
            }
            set {
                controller = value;
            }
        }

        public TutorialRuntime GetRuntime ()
        {
            return Controller ? Controller.Runtime : null;
        }

        public TutorialStatemachineController GetRuntimeTutorial ()
        {
            TutorialRuntime runtime = GetRuntime ();
            if (runtime) {
                return runtime.TutorialStatemachine.Controller as TutorialStatemachineController;
            }
            return null;
        }

        /// <summary>
        /// Only tutorial states marked Saved are stored; any other state leaves the stored one
        /// unchanged, so only saved states can become the state TutorialRuntime.Start resumes from.
        /// </summary>
        public override void SetState (IState state)
        {
            // we only save states that are marked as saved
            if (state is TutorialState && ((TutorialState)state).Saved) {
                base.SetState (state);
            }
        }

        public override StatemachineController GetController ()
        {
            TutorialRuntime runtime = Controller ? Controller.Runtime : null;
            return runtime != null ? runtime.StatemachineInstance : null;
        }
    }
}
