/*
 * Base for actions that target a single enclosure, kept in a serialized field hidden from the
 * default inspector.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine.Actions.Enclosure
{
    using UnityEngine;

    public abstract class AbstractEnclosureAction : AbstractAction
    {
        [SerializeField]
        [HideInInspector]
        protected EnclosureSettings enclosure;
    }
}
