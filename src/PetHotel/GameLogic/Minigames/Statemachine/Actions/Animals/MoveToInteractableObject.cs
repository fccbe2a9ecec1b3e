/*
 * On state entry, places the animal at the spawnpoint of the interactable object named by the
 * parameter. This happens only when the object has a live controller and is set to use a
 * spawnpoint.
 */
using elbeRo.Statemachine;

using PetHotel.GameLogic.World.Buildings;
using UnityEngine;
using PetHotel.GameLogic.Animals;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Move To InteractableObject")]
  public sealed class MoveToInteractableObject : AbstractAnimalAction {
    [SerializeField]
    private InstanceParameter interactableRecord;
    
    public override void OnStateEnter() {
      base.OnStateEnter();

      var animalController = this.AnimalController;
      if (animalController) {
        var objectR = interactableRecord.Value as InteractableObjectRecord;
        if (objectR.Controller) {
         
          var obj = objectR.Controller.InteractableObject;
          Debug.Log(obj, obj);
          if (obj.UseSpawnpoint) {
            var spawnpoint = obj.Spawnpoint;
            // The spawnpoint pose is local to the object, so the position goes through the
            // object's transform. The rotation is the object's rotation followed by the
            // spawnpoint's.
            var position = obj.transform.TransformPoint(spawnpoint.position);
            var rotation = obj.transform.rotation * spawnpoint.rotation;
            animalController.Agent.MovePosition(position);
            animalController.Agent.MoveRotation(rotation);
          }
        }
      }
    }
  }
}
