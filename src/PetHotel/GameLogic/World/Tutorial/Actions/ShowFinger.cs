/*
 * Shows the tutorial finger at the target with the given angle and time. Without waitForFinish the
 * action finishes at once; with it, the action finishes when the finger raises its
 * activation-completed event.
 */
using UnityEngine;
using elbeRo.Statemachine;
using elbeRo.UI.Menu;
using PetHotel.UI.Dialogs;

namespace PetHotel.GameLogic.World.Tutorial.Actions 
{
    [AddComponentMenu("PetHotel/Tutorial/Show Finger")]
    public sealed class ShowFinger : AbstractTutorialAction
    {
        [SerializeField]
        private GameObjectParameter target;

        [SerializeField]
        private bool waitForFinish;

        [SerializeField]
        private float angle = 34;

        [SerializeField]
        private float time = -1;

        public override void OnStateEnter ()
        {
            base.OnStateEnter ();

            IsFinished = !waitForFinish;

            // Removing before adding keeps a repeated entry from attaching the handler twice; exit
            // removes it again, so later activations do not mark this action finished.
            UITutorialFinger.Instance.OnActivationCompleted -= HandleActivationCompletedEvent;
            UITutorialFinger.Instance.OnActivationCompleted += HandleActivationCompletedEvent;
            UITutorialFinger.Instance.Show (target, angle, time);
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
