/*
 * On state entry, sets whether the animal accepts interaction from the bool parameter, which
 * defaults to true. It does nothing without a controller.
 */
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Set Is Interactable")]
  public sealed class SetIsInteractable : AbstractAnimalAction {
    [UnityEngine.SerializeField]
    private BoolParameter interactable = true;

    public override void OnStateEnter() {
      base.OnStateEnter();

      var animalController = this.AnimalController;
      if (this.AnimalController) {
        animalController.IsInteractable = this.interactable.Value;
      }
    }
  }
}
