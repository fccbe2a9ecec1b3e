/*
 * Tweens the camera back to the controller's initial position and rotation, and can block until
 * the tween completes.
 */
using PetHotel.Camera;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Camera/Move to Initial Position")]
    public sealed class MoveToInitialPosition : AbstractCameraAction
    {
        [SerializeField]
        private float time;
        [SerializeField]
        private bool waitTillFinished;
        [SerializeField]
        private GoEaseType easeType = GoEaseType.QuadInOut;
        [SerializeField]
        private GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate;
        
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // Cleared before Move, so a completion callback that fires at once still leaves it
            // true.
            IsFinished = !waitTillFinished;
            // Both values are read from InitialState when the state is entered.
            MonoBehaviourSingleton<CameraController>.Instance.Move(MonoBehaviourSingleton<CameraController>.Instance.InitialState.position,
                MonoBehaviourSingleton<CameraController>.Instance.InitialState.rotation, time, easeType, updateType, HandleFinished);
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
