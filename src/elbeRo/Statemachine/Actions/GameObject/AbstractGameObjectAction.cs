namespace elbeRo.Statemachine.Actions.GameObject
{
    using UnityEngine;

    /// <summary>
    ///   Base for actions that work on a game object, usually the statemachine's "Self" parameter
    /// </summary>
    public abstract class AbstractGameObjectAction : SerializedAction, IStatemachineAction
    {
        /// <summary>
        ///   The game object to work on
        /// </summary>
        [SerializeField]
        protected GameObjectParameter gameObject;
    }
}
