/*
 * On state entry, tells this action's minigame runtime to finish its minigame.
 */
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Minigames {
  [UnityEngine.AddComponentMenu("PetHotel/Minigame/Finish")]
  public sealed class FinishMinigame : AbstractAction {
    public override void OnStateEnter() {
      base.OnStateEnter();
      this.Runtime.FinishMinigame();
    }
  }
}
