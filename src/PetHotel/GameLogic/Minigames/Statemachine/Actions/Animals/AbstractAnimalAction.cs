/*
 * Base for state machine actions that act on one animal. The serialized parameter holds the
 * animal's record, and subclasses read it through two properties. Both properties return null
 * rather than throwing when the record or its controller is absent.
 */
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  using GameLogic.Animals;

  public abstract class AbstractAnimalAction : AbstractAction {
    [UnityEngine.SerializeField]
    private InstanceParameter animal;

    
    protected AnimalController AnimalController {
      get {
        AnimalRecord animalRecord = this.AnimalRecord;
        if (animalRecord && animalRecord.Controller != null && animalRecord.Agent.Controller is AnimalController) {
          return animalRecord.Controller as AnimalController;
        }
        return null;
      }
    }
    
    protected AnimalRecord AnimalRecord {
      get {
        if (this.animal.Value is AnimalRecord) {
          return this.animal.Value as AnimalRecord;
        }
        return null;
      }
    }
  }
}
