/*
 * Common base for the shared actions that drive the camera controller; it adds nothing of its own.
 */
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Camera
{
    public abstract class AbstractCameraAction : AbstractSharedAction
    {
        protected AbstractCameraAction() { }
    }
}
