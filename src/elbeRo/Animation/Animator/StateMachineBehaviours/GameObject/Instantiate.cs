/*
 * Spawns a prefab when an animator state is entered and removes it when the state is exited, using
 * either GameObjectPool or plain Instantiate and Destroy. The spawned object is kept in instance
 * between the enter and exit callbacks. With useLimb set, OnStateIK moves it to an IK goal's
 * position and rotation on each IK pass.
 */
using UnityEngine;
using elbeRo.Animation.Animator.StateMachineBehaviours;

namespace elbeRo.Animation.Animator.StateMachineBehaviours.GameObject
{
    /// <summary>
    /// No Base Class to produce more visible component name in InspectorInspectorExtension
    /// </summary>
    public abstract class AbstractGameObjectBehaviour : StateMachineBehaviourWrapper { }

	/// <summary>
    ///  OnEnter State:
    ///  Instantiate Object
    ///  
    ///  OnExit State:
    ///  - Free/Destroy Object
    /// </summary>
    [AddComponentMenu("GameObject/Instantiate")]
    public class Instantiate : AbstractGameObjectBehaviour
    {
        /// <summary>
        /// Chooses both the creation path and the release path, so a pooled object goes back to the
        /// pool and any other object is destroyed.
        /// </summary>
        [SerializeField]
        bool usePool = true;

        [SerializeField]
        UnityEngine.GameObject gameObject;

        [SerializeField]
        bool parentToAnimator = true;

        [SerializeField]
        bool useAnimatorPosition = true;

        [SerializeField]
        bool useAnimatorRotation = true;



        [SerializeField]
        bool useLimb = false;

        [SerializeField, HideIf("useLimb", false)]
        AvatarIKGoal limb;



        /// <summary>
        /// Holds the object from the latest OnStateEnter until OnStateExit releases it.
        /// </summary>
        protected UnityEngine.GameObject instance;

        public override void OnStateEnter(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (gameObject)
            {
                if (usePool)
                {
                    instance = GameObjectPool.Instantiate(
                        gameObject,
                        parentToAnimator ? animator.transform : null,
                        useAnimatorPosition ? animator.rootPosition : Vector3.zero,
                        useAnimatorRotation ? animator.rootRotation : Quaternion.identity);
                }
                else
                {
                    // When the root position or rotation flag is off, the object is placed at the
                    // world origin or with identity rotation. Assigning transform.parent
                    // afterwards keeps that world pose.
                    instance = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(
                        gameObject,
                        useAnimatorPosition ? animator.rootPosition : Vector3.zero,
                        useAnimatorRotation ? animator.rootRotation : Quaternion.identity);

                    instance.transform.parent = parentToAnimator ? animator.transform : null;
                }
            }
        }

        public override void OnStateIK(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // OnStateIK runs only when the layer has IK enabled, and this path expects instance to
            // have been created on enter.
            if (useLimb)
            {
                instance.transform.position = animator.GetIKPosition(limb);
                instance.transform.rotation = animator.GetIKRotation(limb);
            }
        }

        public override void OnStateExit(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Nothing is released if entry created no object.
            if (instance)
            {
                if(usePool)
                    GameObjectPool.ReturnToPool(instance);
                else
                    instance.Destroy();
            }
        }
    }
}
