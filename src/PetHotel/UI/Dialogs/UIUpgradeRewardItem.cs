/*
 * Shows one reward line by writing the given string into its text; UIUpgradeItem creates one of
 * these per line of an upgrade description.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using elbeRo;

namespace PetHotel.UI.Dialogs
{  
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Upgrade Reward Item")]
	public sealed class UIUpgradeRewardItem : CachedMonoBehaviour
    {
        [SerializeField, VerifyNotNull, Header("Texts")]
		Text text;

        public void UpdateData(string text)
        {
            this.text.text = text;
        }
	}
}
