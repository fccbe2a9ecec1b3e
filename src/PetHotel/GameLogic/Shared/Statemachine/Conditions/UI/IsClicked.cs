/*
 * Passes once the object in the gameObject parameter gets a UGUI pointer click while the owning
 * state is active. Entry clears the flag and attaches the click handler through UGUIEventListener.
 * Exit detaches the handler before the base exit runs.
 */
using UnityEngine;
using elbeRo.Statemachine;
using elbeRo.UI.UGUI;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions.UI
{
    [AddComponentMenu("PetHotel/Shared/UI/Is Clicked")]
    public sealed class IsClicked : AbstractSharedCondition
    {
        [SerializeField]
        private GameObjectParameter gameObject;

        private bool isValid;
        
        public override void OnStateEntered ()
        {
            base.OnStateEntered ();

            isValid = false;

            UGUIEventListener.Get (gameObject).onPointerClick += HandlePointerClickEvent;
        }

        public override void OnStateExit ()
        {
            UGUIEventListener.Get (gameObject).onPointerClick -= HandlePointerClickEvent;

            base.OnStateExit ();
        }

        public override bool Validate ()
        {
            return isValid;
        }

        /// <summary>
        /// The clicked object argument is ignored; any click on the listened object counts.
        /// </summary>
        private void HandlePointerClickEvent (GameObject button)
        {
            isValid = true;
        }
    }
}
