/*
 * Statemachine state for buildings. ActionTypes allows generic, building-specific and shared
 * actions to attach, and StateMachine returns the parent only when it is a BuildingStatemachine.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine
{
    using PetHotel.GameLogic.World.Buildings.Statemachine.Actions;
    using PetHotel.GameLogic.Shared.Statemachine.Actions;
    using elbeRo.Statemachine;
    using System;

    public class BuildingState : SerializedState
    {
        public BuildingStatemachine StateMachine {
            get {
                return Parent as BuildingStatemachine;
            }
        }

        public override Type[] ActionTypes {
            // Allocates a new array on every read.
            get { return new[] { typeof (IStatemachineAction), typeof (IBuildingStatemachineAction), typeof (ISharedAction) }; }
        }
    }
}
