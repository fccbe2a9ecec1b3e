/*
 * Statemachine runtime bound to a tutorial record. Construction loads the record's saved
 * parameters into the controller. Start resumes from the record's stored state hash when that hash
 * resolves, and each state change is passed on to the record.
 */
using UnityEngine;
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Tutorial
{
    public class TutorialRuntime : StatemachineRuntime
    {
        public TutorialRuntime (TutorialStatemachineController controller, TutorialRecord record) : base (controller)
        {
            Record = record;

            if (Record != null) {
                Controller.InitializeParameters (record.Parameters);
            }
        }

        public TutorialRecord Record { get; private set; }

        public TutorialStatemachine TutorialStatemachine {
            get {
                return Statemachine as TutorialStatemachine;
            }
        }

        public TutorialStatemachineController StatemachineInstance {
            get {
                return Controller as TutorialStatemachineController;
            }
        }
        
        public override void Start ()
        {
            // A hash of 0 means nothing is stored; a hash that matches no node logs a warning, and
            // in both cases the normal start runs.
            if ( 	Record.CurrentStateUniqueHash != 0) {
                IState state = Statemachine.FindNode (Record.CurrentStateUniqueHash) as IState;
                if (state != null) {
					SetState (state);
					// Resets the inherited time field when resuming.
					time = 0;
                    return;
                } else {
                    Debug.LogWarning ("Can not find saved quest state of hash " + Record.CurrentStateUniqueHash);
                }
            }

            base.Start ();
        }

        public override void SetState (IState state)
        {
            base.SetState (state);

            Record.SetState (state as SerializedState);
        }
    }
}
