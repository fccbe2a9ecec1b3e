using elbeRo;
using elbeRo.Extensions;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs {
	/// <summary>
	/// Upgrades the building to the chosen level and shows the level reached: its name, image and
	/// description.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: LevelUp Dialog")]
	public sealed class UILevelUpDialog : AbstractDialog<UILevelUpDialog> {

		[SerializeField, VerifyNotNull]
		private Text titleText;

		[SerializeField, VerifyNotNull]
		private Text descriptionText;

		[SerializeField, VerifyNotNull]
		private Image image;

		private UpgradeState currentState;

		/// <summary>
		/// Shows nothing when the player cannot upgrade (credits spent in between, already upgraded).
		/// </summary>
		public void Show(BuildingRecord buildingRecord, UpgradeState upgradeState) {
			if (LocalPlayer.Instance.UpgradeBuilding(buildingRecord, upgradeState) == UpgradeError.None) {
				currentState = upgradeState;
				base.ShowInternal();
			}
		}

		protected override void UpdateDataInternal() {
			titleText.text = Localizer.Get(currentState.UpgradeName);
			descriptionText.text = Localizer.Get(currentState.UpgradeDescription);
			image.ApplySprite(currentState.Image, true, false);
		}
	}
}
