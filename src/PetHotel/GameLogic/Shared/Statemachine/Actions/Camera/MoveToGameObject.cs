/*
 * Tweens the camera to a spot in front of a game object, keeping the controller's initial
 * rotation, and can block until the tween is done.
 */
using elbeRo.Statemachine;
using PetHotel.Camera;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Camera/Move To GameObject")]
    public sealed class MoveToGameObject : AbstractCameraAction
    {
        [SerializeField]
        private GameObjectParameter gameObject;
        [SerializeField]
        private bool waitTillFinished;
        [SerializeField]
        private FloatParameter time = 0f;
        [SerializeField]
        private GoEaseType easeType = GoEaseType.QuadInOut;
        [SerializeField]
        private GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate;
        [SerializeField]
        private float distance = 5f;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // With no object set, nothing moves and IsFinished keeps its value.
            if (gameObject.Value)
            {
                IsFinished = !waitTillFinished;
                Quaternion rotation = MonoBehaviourSingleton<CameraController>.Instance.InitialState.rotation;
                // Backs off along the view direction: with the identity as initial rotation, an
                // object at (2,0,3) and distance 5, the camera goes to (2,0,-2) and looks at the
                // object.
                Vector3 position = gameObject.Value.transform.position + rotation * Vector3.back * distance;
                MonoBehaviourSingleton<CameraController>.Instance.Move(position, rotation, time, easeType, updateType, HandleFinished);
            }
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
