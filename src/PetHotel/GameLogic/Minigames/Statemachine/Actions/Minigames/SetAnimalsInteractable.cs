/*
 * On state entry, sets the interactable flag from the bool parameter on the minigame target. An
 * animal target sets it on that animal, and an enclosure target sets it on every animal in the
 * enclosure.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Minigames {
  [UnityEngine.AddComponentMenu("PetHotel/Minigame/Set Animals Interactable")]
  public sealed class SetAnimalsInteractable : AbstractAction {
    [UnityEngine.SerializeField]
    private BoolParameter enable;
    
    public override void OnStateEnter() {
      base.OnStateEnter();
      var m = this.Runtime;
      if (m.Target != null) {
        if (m.Target is AnimalController) {
          var controller = m.Target as AnimalController;
          controller.IsInteractable = this.enable;
        } else if (m.Target is EnclosureController) {
          var controller = m.Target as EnclosureController;
          for (int i = 0; i < controller.Record.Animals.Count; i++) {
            // Each enclosure entry is followed through its record to that animal's controller.
            controller.Record.Animals[i].Record.AnimalController.IsInteractable = this.enable;
          }
        }
      }
    }
  }
}
