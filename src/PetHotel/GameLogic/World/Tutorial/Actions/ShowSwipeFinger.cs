/*
 * Shows the tutorial finger swiping from start to target, passing angle, time, iterations and
 * useTargetsCenter straight to ShowSwipe. Finishing follows waitForFinish: at once, or when the
 * finger's activation-completed event fires.
 */
using UnityEngine;
using elbeRo.Statemachine;
using elbeRo.UI.Menu;
using PetHotel.UI.Dialogs;

namespace PetHotel.GameLogic.World.Tutorial.Actions 
{
    [AddComponentMenu("PetHotel/Tutorial/Show Swipe Finger")]
    public sealed class ShowSwipeFinger : AbstractTutorialAction
    {
		[SerializeField]
		private GameObjectParameter start;

        [SerializeField]
        private GameObjectParameter target;

        [SerializeField]
        private bool waitForFinish;

        [SerializeField]
        private float angle = 34;

        [SerializeField]
        private float time = 1;

        /// <summary>
        /// Passed unchanged to ShowSwipe; the default is -1.
        /// </summary>
        [SerializeField]
        private int iterations = -1;

        [SerializeField]
        private bool useTargetsCenter = true;

        public override void OnStateEnter ()
        {
            base.OnStateEnter ();

            IsFinished = !waitForFinish;

            // Detaching first means re-entering the state never leaves two subscriptions; exit
            // detaches again so the handler only runs while this state is active.
            UITutorialFinger.Instance.OnActivationCompleted -= HandleActivationCompletedEvent;
            UITutorialFinger.Instance.OnActivationCompleted += HandleActivationCompletedEvent;
			UITutorialFinger.Instance.ShowSwipe (start, target, angle, time, iterations, useTargetsCenter);
        }

        public override void OnStateExit ()
        {
            base.OnStateExit ();

            UITutorialFinger.Instance.OnActivationCompleted -= HandleActivationCompletedEvent;
        }

        private void HandleActivationCompletedEvent (IWindow window)
        {
            IsFinished = true;
        }
    }
}
