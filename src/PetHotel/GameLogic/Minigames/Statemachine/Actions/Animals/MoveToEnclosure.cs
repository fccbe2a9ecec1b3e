/*
 * On state entry, teleports the animal to its spawnpoint inside its assigned enclosure. It skips
 * when there is no controller, enclosure record, placed enclosure or spawnpoint.
 */
using PetHotel.GameLogic.World.Buildings;

using UnityEngine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Move To Enclosure")]
  public sealed class MoveToEnclosure : AbstractAnimalAction {
    public override void OnStateEnter() {
      base.OnStateEnter();

      var animalController = this.AnimalController;
      if (animalController) {
        var enclosureRecord = animalController.AnimalRecord.Enclosure;
        var spawnpoint = animalController.AnimalRecord.Spawnpoint;
        if (enclosureRecord && enclosureRecord.Enclosure && spawnpoint) {
          // The spawnpoint is stored relative to the enclosure, so its position is converted to
          // world space and its rotation is composed after the enclosure's.
          var position = enclosureRecord.Enclosure.transform.TransformPoint(spawnpoint.position);
          var rotation = enclosureRecord.Enclosure.transform.rotation * spawnpoint.rotation;
          animalController.Agent.MovePosition(position);
          animalController.Agent.MoveRotation(rotation);
        }
      }
    }
  }
}
