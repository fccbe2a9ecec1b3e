/*
 * On state entry, plays the chosen shower effect on the animal's shower-effects component, limited
 * to the one collider taken from the parameter. Nothing happens without a controller or that
 * component.
 */
using elbeRo.Statemachine;

using PetHotel.GameLogic.Animals;

using UnityEngine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  using Animals;

  [UnityEngine.AddComponentMenu("PetHotel/Animals/Play Shower Effect")]
  public sealed class PlayShowerEffect : AbstractAnimalAction {
    [SerializeField]
    private AnimalShowerEffects.Type type;

    [SerializeField]
    private ObjectParameter collider;

    
    public override void OnStateEnter() {
      base.OnStateEnter();

      if (this.AnimalController) {
        var animalShowerEffects = (this.AnimalController.Agent as AbstractAnimalAgent).GetComponent<AnimalShowerEffects>();
        if (animalShowerEffects) {
          // The single collider is wrapped in an array, and a value that is not a Collider becomes
          // a null element.
          animalShowerEffects.PlayEffect(this.type, new Collider[] { this.collider.Value as Collider });
        }
      }
    }
  }
}
