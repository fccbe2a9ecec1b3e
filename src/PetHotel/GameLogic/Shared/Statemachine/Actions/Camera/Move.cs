/*
 * Tweens the camera to a fixed world position and rotation using a set time, easing and update
 * mode, and can block until the tween is done.
 */
using elbeRo.Statemachine;
using PetHotel.Camera;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Camera/Move")]
    public sealed class Move : AbstractCameraAction
    {
        [SerializeField]
        private bool waitTillFinished;
        [SerializeField]
        private FloatParameter time = 0f;
        [SerializeField]
        private GoEaseType easeType = GoEaseType.QuadInOut;
        [SerializeField]
        private GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate;
        [SerializeField]
        private Vector3Parameter worldPosition = Vector3.zero;
        [SerializeField]
        private QuaternionParameter worldRotation = Quaternion.identity;
        
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // Set before the move starts, so a completion callback that runs at once is not
            // overwritten and leaves IsFinished true.
            IsFinished = !waitTillFinished;
            MonoBehaviourSingleton<CameraController>.Instance.Move(worldPosition, worldRotation, time, easeType, updateType, HandleFinished);
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
