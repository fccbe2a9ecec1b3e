/*
 * State type for tutorial statemachines. It carries the Saved flag that TutorialRecord checks
 * before storing a state and limits its actions to generic, tutorial and shared action types.
 */
using System;
using UnityEngine;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Shared.Statemachine.Actions;
using PetHotel.GameLogic.World.Tutorial.Actions;

namespace PetHotel.GameLogic.Tutorial
{
    public class TutorialState : SerializedState
    {
        /// <summary>
        /// Off by default, so a state is not persisted unless marked.
        /// </summary>
        [SerializeField]
        private bool saved;

        public TutorialStatemachine StateMachine {
            get {
                return Parent as TutorialStatemachine;
            }
        }

        public override Type[] ActionTypes {
            get {
                return new [] {
                    typeof(IStatemachineAction),
                    typeof(ITutorialStatemachineAction),
                    typeof(ISharedAction)
                };
            }
        }

        public bool Saved {
            get {
                return saved;
            }
        }
    }
}
