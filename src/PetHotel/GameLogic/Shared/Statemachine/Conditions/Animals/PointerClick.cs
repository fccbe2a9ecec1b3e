/*
 * Passes once the animal held in the animal parameter is clicked while the owning state is active.
 * On state entry it clears the flag and subscribes to that animal agent's click event. On exit it
 * unsubscribes, and the handler only raises the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Animals;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions.Animals
{
    [AddComponentMenu("PetHotel/Shared/Animals/Pointer Click")]
    public sealed class PointerClick : AbstractSharedCondition
    {
        [SerializeField]
        private InstanceParameter animal;

        /// <summary>
        /// Set by the click handler and reset on state entry, so only a click during the current
        /// activation makes the condition pass.
        /// </summary>
        private bool isValid;

        public override bool Validate ()
        {
            return isValid;
        }

        public override void OnStateEntered ()
        {
            base.OnStateEntered ();
            isValid = false;

            // If the parameter holds no animal record, or the record has no controller, no handler
            // is attached and the condition stays false for this activation.
            if (animal.Value is AnimalRecord) {
                AnimalRecord animalRecord = animal.Value as AnimalRecord;
                if (animalRecord && animalRecord.AnimalController) {
                    animalRecord.AnimalController.AnimalAgent.OnPointerClick += HandlePointerClickEvent;
                }
            }
        }

        public override void OnStateExit ()
        {
            if (animal.Value is AnimalRecord) {
                AnimalRecord animalRecord = animal.Value as AnimalRecord;
                if (animalRecord && animalRecord.AnimalController) {
                    animalRecord.AnimalController.AnimalAgent.OnPointerClick -= HandlePointerClickEvent;
                }
            }
        }

        /// <summary>
        /// The agent and event data are ignored; any click on the subscribed agent counts.
        /// </summary>
        private void HandlePointerClickEvent (AbstractAnimalAgent agent, PointerEventData pointerEvent)
        {
            isValid = true;
        }
    }
}
