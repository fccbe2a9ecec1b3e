/*
 * Asks the camera controller to focus on a game object at a given zoom, and can hold the state
 * until the focus finishes.
 */
using elbeRo.Statemachine;
using PetHotel.Camera;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Camera/Focus Object")]
    public sealed class FocusObject : AbstractCameraAction
    {
        [SerializeField]
        private GameObjectParameter gameObject;
        [SerializeField]
        private bool waitTillFinished;
        [SerializeField]
        private float zoom = 5f;

        /// <summary>
        /// Not serialized, so focusing is always smooth.
        /// </summary>
        private bool smooth = true;
        
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // With no object set, no focus starts and IsFinished keeps its earlier value.
            if (gameObject.Value)
            {
                IsFinished = !waitTillFinished;
                MonoBehaviourSingleton<CameraController>.Instance.FocusObject(gameObject.Value.transform, smooth, zoom, null, delegate
                {
                    IsFinished = true;
                });
            }
        }
    }
}
