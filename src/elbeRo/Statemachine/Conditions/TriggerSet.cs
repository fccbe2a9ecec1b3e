namespace elbeRo.Statemachine.Conditions
{
    using UnityEngine;

    /// <summary>
    ///   Holds while a trigger parameter is set; the runtime resets the trigger when it takes the transition
    /// </summary>
    [AddComponentMenu("Parameters/Trigger Set")]
    public sealed class TriggerSet : SerializedCondition, IStatemachineCondition
    {
        [SerializeField]
        private TriggerParameter trigger = new TriggerParameter();

        public override bool Validate()
        {
            return base.Validate() && trigger;
        }
    }
}
