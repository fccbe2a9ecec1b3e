/*
 * Hides the tutorial finger on state entry. Without waitForFinish the action counts as finished at
 * once; with it, the action finishes when the hide callback runs.
 */
using UnityEngine;
using PetHotel.UI.Dialogs;

namespace PetHotel.GameLogic.World.Tutorial.Actions 
{
    [AddComponentMenu("PetHotel/Tutorial/Hide Finger")]
    public sealed class HideFinger : AbstractTutorialAction
    {
        [SerializeField]
        private bool waitForFinish;

        public override void OnStateEnter ()
        {
            base.OnStateEnter ();

            IsFinished = !waitForFinish;
            UITutorialFinger.Instance.Hide (() => {
                IsFinished = true;
            });
        }
    }
}
