/*
 * Accumulates how long the pointer has been moving over the animal into a shared float parameter.
 * It listens to the agent's pointer-move event only while the state is active.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Animals;

using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Handle Pointer Move")]
  public sealed class HandlePointerMove : AbstractAnimalAction {
    [SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
    private FloatParameter moveTime = 0.0f;
    [SerializeField]
    private bool resetOnPointerUp = true;

    
    public override void OnStateEnter() {
      base.OnStateEnter();
      this.moveTime.Value = 0;

      var animalController = this.AnimalController;
      if (animalController) {
        // This must be paired with the removal in OnStateExit. Otherwise the handler stays
        // attached and keeps adding time after the state has been left.
        animalController.AnimalAgent.OnPointerMove += this.HandleAnimalMoveEvent;
      }
    }

    public override void OnStateExit() {
      base.OnStateExit();

      var animalController = this.AnimalController;
      if (animalController) {
        animalController.AnimalAgent.OnPointerMove -= this.HandleAnimalMoveEvent;
      }
    }

    public override void OnStateUpdated() {
      base.OnStateUpdated();

      if (this.resetOnPointerUp && !InputHelper.IsInputAvailable()) {
        this.moveTime.Value = 0;
      }
    }

    private void HandleAnimalMoveEvent(AbstractAnimalAgent agent, PointerEventData pointerEvent) {
      if (pointerEvent.delta.sqrMagnitude > 0) {
        // Uses unscaled time so time-scale changes do not alter the total. Events with zero delta
        // add nothing.
        this.moveTime.Value += Time.unscaledDeltaTime;
      }
    }
  }
}
