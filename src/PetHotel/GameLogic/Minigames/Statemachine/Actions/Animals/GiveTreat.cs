/*
 * On state entry, asks the local player to give a treat to the parameter's animal, skipping when
 * no record is set.
 */
using PetHotel.GameLogic.Player;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Give Treat")]
  public sealed class GiveTreat : AbstractAnimalAction {
    public override void OnStateEnter() {
      base.OnStateEnter();
      var record = this.AnimalRecord;
      if (record) {
        LocalPlayer.Instance.GiveTreat(record);
      }
    }
  }
}
