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

        int nameHash;

        /// <summary>
        /// The name is hashed once on enable; editing stateName at runtime has no effect until the
        /// next enable.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            nameHash = GraphUtilities.StringToHash(stateName);
        }

        public override bool Validate()
        {
            var runtime = Runtime;

            UpgradeStateRecord record;
            // A missing record fails the check for both values of unlocked, so "locked" does not
            // match a state that was never saved.
            return runtime.Record.TryGetUpgradeStateRecord(nameHash, out record) && record.Unlocked == unlocked;
        }
    }
}
