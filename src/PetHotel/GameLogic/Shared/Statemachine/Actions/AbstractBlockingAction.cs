/*
 * Gives a state-machine action a finished flag that it can set and clear.
 */
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
    public abstract class AbstractBlockingAction : SerializedAction, IBlockingAction
    {
        /// <summary>
        /// Starts true, so an action that never clears it counts as finished at once.
        /// </summary>
        private bool isFinished = true;

        public virtual bool IsFinished
        {
            get
            {
                return isFinished;
            }
            set
            {
                isFinished = value;
            }
        }
    }
}
