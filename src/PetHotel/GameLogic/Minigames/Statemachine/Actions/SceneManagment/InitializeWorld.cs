/*
 * On state entry, asks the local player to initialize the game world; the action has no parameters
 * of its own.
 */
using PetHotel.GameLogic.Player;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.SceneManagment {
  [UnityEngine.AddComponentMenu("PetHotel/Scene Management/Initialize World")]
  public class InitializeWorld : AbstractAction {

    public override void OnStateEnter() {
      base.OnStateEnter();
      LocalPlayer.Instance.InitializeWorld();
    }
  }
}
