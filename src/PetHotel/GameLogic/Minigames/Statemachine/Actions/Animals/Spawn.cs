/*
 * On state entry, asks the animal manager to spawn the parameter's animal at the given position
 * and rotation parameters. It passes null as the second argument.
 */
using elbeRo.Statemachine;

using PetHotel.GameLogic.Animals;

using UnityEngine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Spawn")]
  public sealed class Spawn : AbstractAnimalAction {
    [SerializeField]
    private Vector3Parameter position;

    [SerializeField]
    private QuaternionParameter rotation;

    public override void OnStateEnter() {
      base.OnStateEnter();

      AnimalManager.SpawnAnimal(this.AnimalRecord, null, position, rotation);
    }

  }
}
