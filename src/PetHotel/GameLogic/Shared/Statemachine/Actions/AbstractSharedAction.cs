/*
 * Combines a blocking action with the shared-action interface and adds no members of its own.
 */
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
    public abstract class AbstractSharedAction : AbstractBlockingAction, ISharedAction
    {
    }
}
