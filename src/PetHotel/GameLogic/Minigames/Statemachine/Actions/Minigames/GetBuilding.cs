/*
 * On state entry, resolves the minigame target to its building record. An animal target goes
 * through the animal's enclosure, and an enclosure target goes directly.
 */
using elbeRo.Statemachine;

using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.Animals;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Minigames {
  [UnityEngine.AddComponentMenu("PetHotel/Minigame/Get Building")]
  public sealed class GetBuilding : AbstractAction {
    [UnityEngine.SerializeField]
    private InstanceParameter result;

    public override void OnStateEnter() {
      base.OnStateEnter();
      var m = this.Runtime;
      if (m.Target != null) {
        if (m.Target is AnimalController) {
          var controller = m.Target as AnimalController;
          // An animal with no enclosure leaves the result as it was.
          if (controller.AnimalRecord.Enclosure) {
            this.result.Value = controller.AnimalRecord.Enclosure.BuildingRecord;
          }
        } else if (m.Target is EnclosureController) {
          var controller = m.Target as EnclosureController;
          this.result.Value = controller.Record.BuildingRecord;
        }
      }
    }
  }
}
