/*
 * Tweens the camera to the camera point of the interactable object whose record is held in an
 * instance parameter, and can block until the tween is done.
 */
using PetHotel.Camera;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Camera/Move To InteractableObject")]
    public sealed class MoveToInteractableObject : AbstractCameraAction
    {
        [SerializeField]
        private elbeRo.Statemachine.InstanceParameter interactableRecord;
        [SerializeField]
        private bool waitTillFinished;
        [SerializeField]
        private elbeRo.Statemachine.FloatParameter time = 0f;
        [SerializeField]
        private GoEaseType easeType = GoEaseType.QuadInOut;
        [SerializeField]
        private GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // A value that is not an InteractableObjectRecord, or one with no controller, leaves
            // both the camera and IsFinished untouched.
            InteractableObjectRecord interactableObjectRecord = interactableRecord.Value as InteractableObjectRecord;
            if (interactableObjectRecord && interactableObjectRecord.Controller)
            {
                // Set before the call, so a completion callback fired during Move is not
                // overwritten.
                IsFinished = !waitTillFinished;
                // The point's current position and rotation become the fixed target of the tween.
                Camerapoint enclosureCameraPoint = interactableObjectRecord.Controller.InteractableObject.Camera;
                MonoBehaviourSingleton<CameraController>.Instance.Move(enclosureCameraPoint.cachedTransform.position,
                    enclosureCameraPoint.cachedTransform.rotation, time, easeType, updateType, HandleFinished);
            }
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
