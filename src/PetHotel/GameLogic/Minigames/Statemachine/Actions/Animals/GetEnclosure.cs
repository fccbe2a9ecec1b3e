/*
 * On state entry, copies the enclosure of the parameter's animal record into the result. Unlike
 * the controller-based actions, it needs only the record.
 */
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Get Enclosure")]
  public sealed class GetEnclosure : AbstractAnimalAction {
    [UnityEngine.SerializeField]
    private InstanceParameter result;

    public override void OnStateEnter() {
      base.OnStateEnter();
      var record = this.AnimalRecord;
      if (record) {
        this.result.Value = record.Enclosure;
      }
    }
  }
}
