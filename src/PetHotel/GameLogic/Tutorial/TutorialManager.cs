/*
 * Static registry of tutorial controllers. Initialize finds every active TutorialBehaviour and
 * loads or creates the player's record for each behaviour's statemachine asset; when the record
 * has no controller yet, it creates one and starts its statemachine. Shutdown disposes and removes
 * all controllers, then hides the tutorial finger. TryGetTutorialRuntime looks a controller up by
 * record.
 */
using System.Collections.Generic;
using PetHotel.GameLogic.Player;
using PetHotel.UI.Dialogs;

namespace PetHotel.GameLogic.Tutorial
{
    public sealed class TutorialManager : Singleton<TutorialManager>
    {
        private static List<TutorialController> tutorialController = new List<TutorialController> ();

        public static void Initialize (IPlayer player)
        {
            PlayerRecord playerRecord = player.Record;

            // load all tutorials the player is aware of
            TutorialBehaviour[] tutorials = UnityEngine.Object.FindObjectsOfType<TutorialBehaviour> ();
            foreach (TutorialBehaviour tutorial in tutorials) {
                TutorialRecord tutorialRecord = playerRecord.Tutorials.LoadOrCreateRecord (tutorial.TutorialStatemachineController);
                // Records that come back null or false are skipped.
                if (tutorialRecord) {
                    CreateController (tutorialRecord, tutorial);
                }
            }
        }

        public static void Shutdown ()
        {
            int index = tutorialController.Count;
            // Walking from the end lets RemoveAt run without shifting entries still to be visited.
            while (--index >= 0) {
                TutorialController currentController = tutorialController[index];
                currentController.Dispose ();
                tutorialController.RemoveAt (index);
            }

            // hide finger
            UITutorialFinger.Instance.Hide (null);
        }

        private static TutorialController CreateController (TutorialRecord record, TutorialBehaviour tutorial)
        {
            TutorialController handle = null;
            // A record that already has a controller is left alone and null is returned; the
            // constructor has already set record.Controller to the new handle, so that handle is
            // what the list receives.
            if (record.Controller == null) {
                handle = new TutorialController (record, tutorial);
                tutorialController.Add (record.Controller);
                record.Controller = handle;

                tutorial.InitializeStatemachine ();
            }

            return handle;
        }

        public static bool TryGetTutorialRuntime (TutorialRecord tutorialRecord, out TutorialRuntime tutorialRuntime)
        {
            tutorialRuntime = null;

            TutorialController tutorialController = TutorialManager.tutorialController.Find (b => b.Record == tutorialRecord);
            // Returns true whenever a controller exists for the record, even if its runtime is
            // still null.
            if (tutorialController) {
                tutorialRuntime = tutorialController.Runtime;
                return true;
            }

            return false;
        }
    }
}
