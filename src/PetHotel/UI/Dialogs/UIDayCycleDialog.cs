using elbeRo;
using PetHotel.Events.Player;
using PetHotel.GameLogic.Player;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace PetHotel.UI.Dialogs {
	/// <summary>
	/// Covers the hotel while a day ends and the next begins, showing the day the player is on.
	/// The player hides it once the new day has started.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: DayCycle Dialog")]
	public sealed class UIDayCycleDialog : AbstractDialog<UIDayCycleDialog> {

		[SerializeField, VerifyNotNull]
		private Text dayText;

		protected override void OnEnable() {
			base.OnEnable();
			EventSystem.Instance.AddListener<PlayerRecordEvent>(HandlePlayerRecordEvent);
		}

		private void OnDisable() {
			EventSystem.Instance.RemoveListener<PlayerRecordEvent>(HandlePlayerRecordEvent);
		}

		/// <summary>
		/// onCompleted runs once the dialog covers the screen.
		/// </summary>
		public void Show(Action onCompleted) {
			base.ShowInternal(null, onCompleted);
		}

		/// <summary>
		/// Left empty, so the back button cannot uncover a day change in progress.
		/// </summary>
		protected override void PerformDefaultAction() {
		}

		protected override void UpdateDataInternal() {
			if (LocalPlayer.Instance.IsInitialized) {
				dayText.text = Localizer.Get("Day") + " " + LocalPlayer.Instance.Record.Days;
			}
		}

		private void HandlePlayerRecordEvent(PlayerRecordEvent @event) {
			if ((@event.Type & PlayerRecordEvent.RecordChangeType.Days) == PlayerRecordEvent.RecordChangeType.Days) {
				UpdateData();
			}
		}
	}
}
