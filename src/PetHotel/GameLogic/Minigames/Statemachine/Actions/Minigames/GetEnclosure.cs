/*
 * On state entry, resolves the minigame target to an enclosure record. An animal target gives the
 * animal's enclosure, which may be empty, and an enclosure target gives its own record. Other
 * targets change nothing.
 */
using elbeRo.Statemachine;

using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Minigames {
  [UnityEngine.AddComponentMenu("PetHotel/Minigame/Get Enclosure")]
  public sealed class GetEnclosure : AbstractAction {
    [UnityEngine.SerializeField]
    private InstanceParameter result;

    public override void OnStateEnter() {
      base.OnStateEnter();
      var m = this.Runtime;
      if (m.Target != null) {
        if (m.Target is AnimalController) {
          var controller = m.Target as AnimalController;
          this.result.Value = controller.AnimalRecord.Enclosure;
        } else if (m.Target is EnclosureController) {
          var controller = m.Target as EnclosureController;
          this.result.Value = controller.Record;
        }
      }
    }
  }
}
