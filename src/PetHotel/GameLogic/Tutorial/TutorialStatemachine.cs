/*
 * Statemachine graph type for tutorials, with no behaviour beyond SerializedStatemachine.
 */
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.UI.Dialogs;

namespace PetHotel.GameLogic.Tutorial
{
    public class TutorialStatemachine : SerializedStatemachine
    {
		public TutorialStatemachine()
		{
		}
    }
}
