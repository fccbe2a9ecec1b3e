/*
 * Common base for conditions that implement ISharedCondition, so tutorial transitions accept them.
 */
using UnityEngine;
using elbeRo.Statemachine.Conditions;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions
{
    public abstract class AbstractSharedCondition : SerializedCondition, ISharedCondition
    {
    }
}
