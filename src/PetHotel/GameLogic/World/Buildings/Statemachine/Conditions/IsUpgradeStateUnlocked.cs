namespace PetHotel.GameLogic.World.Buildings.Statemachine.Conditions
{
    using elbeRo.Graphs;
    using UnityEngine;

    [AddComponentMenu("PetHotel/Is UpgradeState Unlocked")]
    public class IsUpgradeStateUnlocked : AbstractCondition
    {
        [SerializeField]
        [HideInInspector]
        string stateName;

        [SerializeField]
        [HideInInspector]
        bool unlocked = true;

        public override bool Validate()
        {
            var runtime = Runtime;

            UpgradeStateRecord record;
            // The records are keyed by the state's GuidHash. A missing record fails the check for
            // both values of unlocked, so "locked" does not match a state that was never saved.
            var state = runtime.Statemachine.FindStateByName(stateName);
            return state != null && runtime.Record.TryGetUpgradeStateRecord(state.GuidHash, out record) && record.Unlocked == unlocked;
        }
    }
}
