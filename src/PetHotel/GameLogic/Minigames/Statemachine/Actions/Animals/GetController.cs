/*
 * On state entry, stores the animal's controller itself in the result parameter. The result stays
 * untouched when the record has no live animal controller.
 */
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Get Controller")]
  public sealed class GetController : AbstractAnimalAction {
    [UnityEngine.SerializeField]
    private InstanceParameter result;

    public override void OnStateEnter() {
      base.OnStateEnter();

      var animalController = this.AnimalController;
      if (animalController) {
        this.result.Value = animalController;
      }
    }
  }
}
