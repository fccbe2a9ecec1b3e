/*
 * On state entry, stores the upgrade dialog's button at index into the result parameter, which
 * must be a parameter reference, so that later steps can use that button.
 */
using UnityEngine;
using elbeRo.Statemachine;
using PetHotel.UI.Dialogs;

namespace PetHotel.GameLogic.World.Tutorial.Actions
{
    [AddComponentMenu("PetHotel/Tutorial/Get Upgrade Button")]
    public sealed class GetUpgradeButton : AbstractTutorialAction
    {
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private GameObjectParameter result;

        [SerializeField]
        private int index = 1;
        
        public override void OnStateEnter ()
        {
            base.OnStateEnter ();

            result.Value = UIUpgradeDialog.Instance.GetUpgradeButton (index);
        }
    }
}
