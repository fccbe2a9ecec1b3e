/*
 * Tweens the camera to the close-up camera point of the animal held in an instance parameter, and
 * can block until the tween ends.
 */
using PetHotel.Camera;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Camera/Move To Animal")]
    public sealed class MoveToAnimal : AbstractCameraAction
    {
        [SerializeField]
        private elbeRo.Statemachine.InstanceParameter animal;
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

            // A value that is not an AnimalRecord casts to null, which fails the check below, so
            // nothing happens.
            AnimalRecord animalRecord = animal.Value as AnimalRecord;
            if (animalRecord && animalRecord.AnimalController)
            {
                Camerapoint animalCameraPoint = animalRecord.AnimalController.AnimalAgent.CloseUpCamera;
                // Without a controller or a close-up point, no move starts and IsFinished is left
                // as it was.
                if (animalCameraPoint)
                {
                    IsFinished = !waitTillFinished;
                    // The point's transform is read once here, so later movement of the animal
                    // does not change the target.
                    MonoBehaviourSingleton<CameraController>.Instance.Move(animalCameraPoint.cachedTransform.position,
                        animalCameraPoint.cachedTransform.rotation, time, easeType, updateType, HandleFinished);
                }
            }
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
