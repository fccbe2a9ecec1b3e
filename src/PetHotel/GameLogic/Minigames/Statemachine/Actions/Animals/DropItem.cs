/*
 * On state entry, makes the parameter's animal drop either a random item or the configured item.
 * It does nothing when the animal has no live controller.
 */
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Drop Item")]
  public sealed class DropItem : AbstractAnimalAction {
    /// <summary>
    /// Shown and used only when useRandomItem is false.
    /// </summary>
    [UnityEngine.SerializeField, elbeRo.HideIf("useRandomItem", true)]
    private Items.ItemSettings item;

    [UnityEngine.SerializeField]
    private bool useRandomItem = true;

    public override void OnStateEnter() {
      base.OnStateEnter();

      var animalController = this.AnimalController;
      if (animalController) {
        if (this.useRandomItem) {
          animalController.DropRandomItem();
        } else {
          animalController.DropItem(this.item);  
        }
      }
    }
  }
}
