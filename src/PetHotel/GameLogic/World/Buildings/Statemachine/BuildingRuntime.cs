/*
 * Statemachine runtime tied to one building's saved record. The constructor loads the record's
 * saved parameters into the controller. Start resumes the saved state by its unique hash instead
 * of running the default start. Every SetState also writes the new state back into the record, so
 * the current state persists.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine
{
    using elbeRo.Statemachine;
    using UnityEngine;

    public class BuildingRuntime : StatemachineRuntime
    {
        public BuildingRuntime(BuildingSettings controller, BuildingRecord record) : base(controller)
        {
            Record = record;

            // A null record skips parameter loading, but Start and SetState dereference Record, so
            // both need it to be non-null.
            if (Record != null)
            {
                Controller.InitializeParameters(record.Parameters);
            }
        }

        public BuildingRecord Record { get; private set; }

        public BuildingStatemachine BuildingStatemachine {
            get { return Statemachine as BuildingStatemachine; }
        }

        public BuildingSettings BuildingInstance {
            get { return Controller as BuildingSettings; }
        }

        public override void Start()
        {
            // A hash of 0 is treated as no saved state, and the base start runs.
            if (Record.CurrentStateUniqueHash != 0)
            {
                var state = Statemachine.FindNode(Record.CurrentStateUniqueHash) as BuildingState;
                if (state)
                {
                    SetState(state);
                    // Resets the elapsed time so the restored state begins its timing from zero.
                    time = 0;
                    return;
                }

                // When no node matches the saved hash, this logs a warning and falls through to
                // the normal start.
                Debug.LogWarning("Can not find saved quest state of hash " + Record.CurrentStateUniqueHash);
            }

            base.Start();
        }

        public override void SetState(IState state)
        {
            base.SetState(state);
            // Runs after the base transition; a state that is not a BuildingState reaches the
            // record as null.
            Record.SetState(state as BuildingState);
        }
    }
}
