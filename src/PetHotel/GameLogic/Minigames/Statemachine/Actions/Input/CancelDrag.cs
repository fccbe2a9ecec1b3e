/*
 * On state entry, cancels the drag-and-drop in progress through the shower drag item's static
 * Cancel call.
 */
using PetHotel.UI;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Input {
  [UnityEngine.AddComponentMenu("PetHotel/Input/Cancel Drag")]
  public sealed class CancelDrag : AbstractAction {
    public override void OnStateEnter() {
      base.OnStateEnter();
      UIMinigameShowerDragDropItem.Cancel();
    }
  }
}
