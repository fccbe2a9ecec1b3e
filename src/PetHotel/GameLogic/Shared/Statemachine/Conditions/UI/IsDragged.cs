/*
 * Passes when the object in the gameObject parameter has a UGUIDragDropItem whose dragging state
 * equals the equals parameter; without that component it fails, even when equals is false.
 */
using UnityEngine;
using elbeRo.Statemachine;
using elbeRo.UI.UGUI;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions.UI
{
    [AddComponentMenu("PetHotel/Shared/UI/Is Dragged")]
    public sealed class IsDragged : AbstractSharedCondition
    {
        [SerializeField]
        private GameObjectParameter gameObject;

        [SerializeField]
        private BoolParameter equals = true;

        private bool isValid;
        
        public override bool Validate ()
        {
            UGUIDragDropItem dragDropItem = gameObject.Value.GetComponent<UGUIDragDropItem> ();
            return dragDropItem && dragDropItem.IsDragging == equals;
        }
    }
}
