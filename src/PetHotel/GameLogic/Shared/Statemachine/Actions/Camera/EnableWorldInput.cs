/*
 * On entering its state, turns the camera's physics raycaster on or off, which decides whether
 * pointer events reach 3D world objects.
 */
using PetHotel.Camera;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Input/Enable World Input")]
    public sealed class EnableWorldInput : AbstractCameraAction
    {
        [SerializeField]
        private bool enable  = true;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            PhysicsRaycaster raycaster = MonoBehaviourSingleton<CameraController>.Instance.GetComponent<PhysicsRaycaster>();
            // If the camera controller has no raycaster, the action does nothing.
            if (raycaster)
            {
                raycaster.enabled = enable;
            }
        }
    }
}
