using elbeRo;
using PetHotel.GameLogic.Items;
using UnityEngine;
using System.Collections.Generic;

namespace PetHotel.UI.Dialogs {
	/// <summary>
	/// The daily spin: a wheel of prizes; when it stops, the dialog hides and the reward dialog shows
	/// the prize it landed on.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: DailySpin Dialog")]
	public sealed class UIDailySpinDialog : AbstractDialog<UIDailySpinDialog> {

		[SerializeField, VerifyNotNull]
		private UISpinningWheel wheel;

		[SerializeField]
		private List<ItemSettings> items = new List<ItemSettings>();

		[SerializeField]
		private float radius = 150;

		[SerializeField]
		private Color32[] colors;

		protected override void OnAwake() {
			base.OnAwake();
			wheel.OnFinishedSpin += HandleFinishedSpinEvent;
		}

		public void Show() {
			wheel.Initialize(items, radius, colors);
			base.ShowInternal();
		}

		protected override void UpdateDataInternal() {
		}

		private void HandleFinishedSpinEvent(Vector3 position, ItemSettings item) {
			Hide(() => UIRewardDialog.Instance.Show(item));
		}
	}
}
