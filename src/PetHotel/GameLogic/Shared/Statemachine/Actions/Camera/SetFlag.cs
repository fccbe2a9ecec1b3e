/*
 * On entering its state, sets the camera controller's state flags to a mask chosen in the
 * inspector.
 */
using elbeRo.Statemachine;
using PetHotel.Camera;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    [AddComponentMenu("PetHotel/Shared/Camera/Set Flag")]
    public sealed class SetFlag : AbstractCameraAction
    {
        [SerializeField, EnumFlagMask]
        private CameraStateFlag flag = (CameraStateFlag)~0;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            MonoBehaviourSingleton<CameraController>.Instance.Flag = flag;
        }
    }
}
