/*
 * On state entry, loads the named scene in single or additive mode. Depending on waitForFinish, it
 * reports finished at once or only when the load callback fires.
 */
using elbeRo.Statemachine;

using UnityEngine.SceneManagement;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.SceneManagment {
  [UnityEngine.AddComponentMenu("PetHotel/Scene Management/Load Scene")]
  public class LoadScene : AbstractAction {
    [UnityEngine.SerializeField]
    private StringParameter sceneName;

    [UnityEngine.SerializeField]
    private LoadSceneMode mode = LoadSceneMode.Single;

    [UnityEngine.SerializeField]
    private bool waitForFinish = true;

    public override void OnStateEnter() {
      base.OnStateEnter();

      this.IsFinished = !this.waitForFinish;
      // The callback ignores the loaded scene's name and only sets IsFinished.
      SceneManager.LoadScene(this.sceneName.Value, name => base.IsFinished = true, 1, this.mode == LoadSceneMode.Additive);
    }
  }
}
