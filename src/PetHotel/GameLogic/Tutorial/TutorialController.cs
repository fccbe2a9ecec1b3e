/*
 * Links a tutorial record with its scene TutorialBehaviour. The constructor points both of them at
 * this controller. Dispose shuts down the behaviour's statemachine and clears both links. The bool
 * operators make an instance test true exactly when it is not null.
 */
using System;

namespace PetHotel.GameLogic.Tutorial
{
    public class TutorialController : IDisposable
    {
        public TutorialController (TutorialRecord record, TutorialBehaviour tutorial)
        {
            Tutorial = tutorial;
            Record = record;

            Record.Controller = this;
            Tutorial.Controller = this;
        }

        public TutorialBehaviour Tutorial { get; private set; }

        public TutorialRuntime Runtime {
            get {
                return Tutorial.Runtime;
            }
        }

        public TutorialRecord Record { get; private set; }

        /// <summary>
        /// Here obj == null uses reference equality, since the class defines no == operator.
        /// </summary>
        public static implicit operator bool (TutorialController obj)
        {
            return !(obj == null);
        }

        public static bool operator true (TutorialController obj)
        {
            return !(obj == null);
        }

        public static bool operator false (TutorialController obj)
        {
            return obj == null;
        }

        public void Dispose ()
        {
            if (Tutorial) {
                Tutorial.ShutdownStatemachine ();
                Tutorial.Controller = null;
            }

            if (Record) {
                Record.Controller = null;
            }
        }
    }
}
