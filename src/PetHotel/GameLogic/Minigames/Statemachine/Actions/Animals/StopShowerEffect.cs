/*
 * On state entry, stops the chosen shower effect on the animal, optionally immediately. The stop
 * applies either across all of the component's colliders or to just the one collider taken from
 * the parameter.
 */
using elbeRo.Statemachine;

using PetHotel.GameLogic.Animals;

using UnityEngine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  using Animals;

  [UnityEngine.AddComponentMenu("PetHotel/Animals/Stop Shower Effect")]
  public sealed class StopShowerEffect : AbstractAnimalAction {
    [SerializeField]
    private AnimalShowerEffects.Type type;

    [SerializeField]
    private bool all;

    [SerializeField]
    private ObjectParameter collider;

    [SerializeField]
    private bool immediately;
    
    public override void OnStateEnter() {
      base.OnStateEnter();

      if (this.AnimalController) {
        var animalShowerEffects = (this.AnimalController.Agent as AbstractAnimalAgent).GetComponent<AnimalShowerEffects>();
        if (animalShowerEffects) {
          // When all is set, the parameter collider is ignored and the component's own collider
          // list is passed instead.
          animalShowerEffects.StopEffect(this.type, this.immediately, this.all ? animalShowerEffects.Collider : new Collider[]{ this.collider.Value as Collider });
        }
      }
    }
  }
}
