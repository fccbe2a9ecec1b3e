/*
 * Tutorial statemachine asset with a required GUID id and typed access to its root graph.
 */
using UnityEngine;
using elbeRo;
using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.Statemachine;
using PetHotel.UI.Dialogs;

namespace PetHotel.GameLogic.Tutorial
{
    public class TutorialStatemachineController : StatemachineController, IIdAsset
    {
        [SerializeField]
        [Guid]
        [VerifyNotNullOrEmpty]
        private string id;

        public string Id {
            get {
                return id;
            }
        }

        public TutorialStatemachine TutorialStatemachine {
            get {
                return rootGraph as TutorialStatemachine;
            }
        }

        /// <summary>
        /// Copies each entry's value onto this controller's parameter of the same name; entries
        /// with no parameter, or whose name is not found, are skipped. For example, an entry for a
        /// parameter named Target sets the object value of this controller's Target parameter.
        /// </summary>
        public void SynchronizeParameters (TutorialParameter[] parameters)
        {
            for (int i = 0; i < parameters.Length; ++i) {
                SerializedParameter parameter = parameters [i].Parameter;
                if (parameter) {
                    SerializedParameter originalParameter = GetParameter (parameter.name);
                    if (originalParameter) {
                        originalParameter.ObjectValue = parameters [i].Value;
                    }
                }
            }
        }
    }
}
