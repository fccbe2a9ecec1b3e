#region

using elbeRo.Statemachine.Actions.GameObject;

using UnityEngine;

#endregion

namespace elbeRo.Statemachine.Actions.Animator
{
    /// <summary>
    /// Base for actions that need an Animator found on the target game object or its children.
    /// </summary>
    public abstract class AbstractAnimatorAction : AbstractGameObjectAction
    {
        /// <summary>
        ///   Cached Animator component attached to this game object
        /// </summary>
        protected UnityEngine.Animator animator;

        /// <summary>
        ///   Fetches `Animator` component from game object
        /// </summary>
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // Without a target object, animator keeps its last value, which is null on first
            // entry.
            if (gameObject.Value)
            {
                // Takes the first Animator on the object or its children, so nested rigs are
                // found.
                animator = gameObject.Value.GetComponentInChildren<UnityEngine.Animator>();
            }
        }
    }
}
