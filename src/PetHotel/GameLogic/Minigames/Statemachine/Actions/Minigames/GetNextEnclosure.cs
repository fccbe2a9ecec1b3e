/*
 * On state entry, asks the building that owns the given enclosure for the enclosure after it,
 * optionally counting only unlocked ones, and stores it. A missing or non-enclosure input leaves
 * the result unchanged.
 */
using PetHotel.GameLogic.World.Buildings;

using UnityEngine;
using elbeRo.Statemachine;


namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Minigames {
  [UnityEngine.AddComponentMenu("PetHotel/Minigame/Get Next Enclosure")]
  public sealed class GetNextEnclosure : AbstractAction {
    [UnityEngine.SerializeField]
    private InstanceParameter enclosure;

    [UnityEngine.SerializeField]
    private InstanceParameter result;

    [UnityEngine.SerializeField]
    private bool unlockedOnly = true;

    public override void OnStateEnter() {
      base.OnStateEnter();

      var enclosureRecord = enclosure.Value as EnclosureRecord;
      if(enclosureRecord) {
        result.Value = enclosureRecord.BuildingRecord.GetNextEnclosure(enclosureRecord, unlockedOnly);
      }
    }
  }
}
