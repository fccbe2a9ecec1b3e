/*
 * On state entry, resolves the minigame target to an animal record. An animal target gives its own
 * record, and an enclosure target gives one of its animals. Any other target, or a null target,
 * leaves the result unchanged.
 */
using elbeRo.Statemachine;

using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.World.Buildings;

using UnityEngine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Minigames {
  [UnityEngine.AddComponentMenu("PetHotel/Minigame/Get Animal")]
  public sealed class GetAnimal : AbstractAction {
    [SerializeField]
    private IntParameter index;

    [SerializeField]
    private InstanceParameter result;

    [SerializeField]
    private bool random = true;

    public override void OnStateEnter() {
      base.OnStateEnter();
      var m = this.Runtime;
      if (m.Target != null) {
        if (m.Target is AnimalController) {
          var controller = m.Target as AnimalController;
          this.result.Value = controller.AnimalRecord;
        } else if (m.Target is EnclosureController) {
          var controller = m.Target as EnclosureController;
          // Integer Random.Range excludes the maximum, so with three animals the index is 0, 1 or
          // 2.
          this.result.Value = controller.Record.GetAnimal(this.random ? Random.Range(0, controller.Record.Animals.Count) : this.index.Value);
        }
      }
    }
  }
}
