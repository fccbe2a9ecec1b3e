namespace elbeRo.Statemachine.Actions.UI
{
    using UnityEngine;

    /// <summary>
    ///   Base for actions that work on a menu of the MenuManager, found by its name
    /// </summary>
    public abstract class AbstractMenuAction : SerializedAction, IStatemachineAction
    {
        /// <summary>
        ///   Name of the menu
        /// </summary>
        [SerializeField]
        protected string menuName;
    }
}
