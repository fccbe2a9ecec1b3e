/*
 * On state entry, copies the runtime's current minigame target, which may be null, into the result
 * parameter without any type conversion.
 */
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Minigames {
  [UnityEngine.AddComponentMenu("PetHotel/Minigame/Get Target")]
  public sealed class GetTarget : AbstractAction {
    [UnityEngine.SerializeField]
    private InstanceParameter result;

    public override void OnStateEnter() {
      base.OnStateEnter();
      var m = this.Runtime;
      this.result.Value = this.Runtime.Target;
    }
  }
}
