/*
 * Restores a camera state held in an instance parameter, either at once or as a tween over a set
 * time, and can block until the tween ends.
 */
using PetHotel.Camera;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Camera/Set Camera State")]
    public sealed class SetCameraState : AbstractCameraAction
    {
        [SerializeField]
        private elbeRo.Statemachine.InstanceParameter state;
        [SerializeField]
        private bool smooth;
        /// <summary>
        /// Time, easing and update mode are used only on the smooth path.
        /// </summary>
        [SerializeField]
        [elbeRo.HideIf("smooth", false)]
        private float time;
        [SerializeField]
        private bool waitTillFinished;
        [SerializeField]
        [elbeRo.HideIf("smooth", false)]
        private GoEaseType easeType = GoEaseType.QuadInOut;
        [SerializeField]
        [elbeRo.HideIf("smooth", false)]
        private GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (state.Value is CameraState)
            {
                CameraState cameraState = (CameraState)state.Value;
                if (smooth)
                {
                    // Cleared before Move, so a completion that fires at once still ends with
                    // IsFinished true.
                    IsFinished = !waitTillFinished;
                    MonoBehaviourSingleton<CameraController>.Instance.Move(cameraState.position,
                        cameraState.rotation, time, easeType, updateType, HandleFinished);
                }
                else
                {
                    // The instant path leaves IsFinished alone, so the action does not block here.
                    MonoBehaviourSingleton<CameraController>.Instance.SetCameraState(cameraState);
                }
            }
            else
            {
                // Any other value only logs a warning, and the camera stays as it is.
                Debug.LogWarning("Instance parameter is not a camera state");
            }
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
