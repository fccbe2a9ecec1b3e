/*
 * On state entry, writes the game object of the animal's agent into the result parameter. When no
 * controller is found, the result keeps its previous value.
 */
using elbeRo.Statemachine;

using UnityEngine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Get Agent")]
  public sealed class GetAgent : AbstractAnimalAction {
    [SerializeField]
    private GameObjectParameter result;

    public override void OnStateEnter() {
      base.OnStateEnter();
      var animalController = this.AnimalController;
      if (animalController) {
        this.result.Value = animalController.AnimalAgent.cachedGameObject;
      }
    }
  }
}
