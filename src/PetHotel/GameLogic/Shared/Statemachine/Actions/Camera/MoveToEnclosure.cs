/*
 * Tweens the camera to the camera point of the enclosure held in an instance parameter, and can
 * block until the tween ends.
 */
using PetHotel.Camera;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Camera/Move To Enclosure")]
    public sealed class MoveToEnclosure : AbstractCameraAction
    {
        [SerializeField]
        private elbeRo.Statemachine.InstanceParameter enclosure;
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

            // Anything other than an EnclosureRecord with a live enclosure leaves both the camera
            // and IsFinished untouched.
            EnclosureRecord enclosureRecord = enclosure.Value as EnclosureRecord;
            if (enclosureRecord && enclosureRecord.Enclosure)
            {
                // Cleared before the call, so a completion that fires during Move still ends with
                // IsFinished true.
                IsFinished = !waitTillFinished;
                Camerapoint enclosureCameraPoint = enclosureRecord.Enclosure.Camera;
                // The position and rotation are read once, when the state is entered.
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
