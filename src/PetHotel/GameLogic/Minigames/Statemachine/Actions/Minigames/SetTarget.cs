/*
 * On state entry, makes the runtime target the controller of the record in the parameter, for
 * enclosure or animal records. Any other value is used as a target directly, or becomes null if it
 * is not one.
 */
using elbeRo.Statemachine;

using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Minigames {
  [UnityEngine.AddComponentMenu("PetHotel/Minigame/Set Target")]
  public sealed class SetTarget : AbstractAction {
    [UnityEngine.SerializeField]
    private InstanceParameter result;

    public override void OnStateEnter() {
      base.OnStateEnter();
      var runtime = Runtime;
      var record = result.Value;
      if(record is EnclosureRecord) {
       
        runtime.Target = (record as EnclosureRecord).Controller;
      } else if(record is AnimalRecord) {
          runtime.Target = (record as AnimalRecord).Controller;
      } else {
          runtime.Target = record as IMinigameTarget;
      }
    }
  }
}
