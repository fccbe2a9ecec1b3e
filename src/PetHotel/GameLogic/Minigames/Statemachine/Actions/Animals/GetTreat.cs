/*
 * On state entry, searches the local player's items for the first treat whose animal-type flags
 * overlap the animal's type, and stores that item in the result.
 */
using elbeRo.Statemachine;

using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;

using System;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Get Treat")]
  public sealed class GetTreat : AbstractAnimalAction {
    [UnityEngine.SerializeField]
    private InstanceParameter result;

    public override void OnStateEnter() {
      base.OnStateEnter();
      var record = this.AnimalRecord;
      if (record) {
        var foundItem = LocalPlayer.Instance.FindFirstItem(delegate(ItemRecord item) {
          var treat = item.ItemSettings.GetComponent<TreatComponent>();
          // This is a bitwise AND of flag sets, so any shared bit counts as a match.
          return treat != null && (treat.AnimalType & record.Settings.Type) != 0;
        });
        this.result.Value = foundItem;
      }
    }
  }
}
