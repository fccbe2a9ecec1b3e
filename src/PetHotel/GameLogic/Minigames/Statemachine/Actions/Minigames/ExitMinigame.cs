/*
 * On state entry, has the runtime manager stop this action's minigame runtime, rather than calling
 * the runtime itself.
 */
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Minigames {
  [UnityEngine.AddComponentMenu("PetHotel/Minigame/Exit")]
  public sealed class ExitMinigame : AbstractAction {
    public override void OnStateEnter() {
      base.OnStateEnter();
      MinigameRuntimeManager.StopMinigame(this.Runtime);
    }
  }
}
