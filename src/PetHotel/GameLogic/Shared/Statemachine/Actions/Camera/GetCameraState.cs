/*
 * Copies the camera controller's current state into an instance parameter, so a later action such
 * as SetCameraState can restore it.
 */
using elbeRo.Statemachine;
using PetHotel.Camera;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Camera/Get Camera State")]
    public sealed class GetCameraState : AbstractCameraAction
    {
        [SerializeField]
        private InstanceParameter state;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            state.Value = MonoBehaviourSingleton<CameraController>.Instance.GetCameraState();
        }
    }
}
