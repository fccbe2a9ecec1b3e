/*
 * On state entry, asks the runtime running this state machine to cancel its minigame.
 */
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Minigames {
  [UnityEngine.AddComponentMenu("PetHotel/Minigame/Cancel")]
  public sealed class CancelMinigame : AbstractAction {
    public override void OnStateEnter() {
      base.OnStateEnter();
      this.Runtime.CancelMinigame();
    }
  }
}
