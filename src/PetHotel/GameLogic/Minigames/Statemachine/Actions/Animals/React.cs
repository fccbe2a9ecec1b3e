/*
 * On state entry, triggers the animal's reaction through the controller reached from its record.
 * It skips when either is missing.
 */
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/React")]
  public sealed class React : AbstractAnimalAction {
    public override void OnStateEnter() {
      base.OnStateEnter();

      var record = this.AnimalRecord;
      if (record && record.AnimalController) {
        record.AnimalController.React();
      }
    }
  }
}
