/*
 * Shows the local player's quests as a fixed list of rows, where row i always shows the quest
 * record at index i. UpdateDataInternal fills every row, and each quest start, success, finish or
 * change event re-runs UpdateData to refresh all of them. The listeners are added in OnEnable and
 * removed in OnDisable, so the rows only follow quest events while the dialog is enabled.
 */
using elbeRo;
using PetHotel.Events.Quests;
using PetHotel.Extensions;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.UI.Menus;
using PetHotel.UI.Menus.HUD;
using PetHotel.UI.Menus.MinigameEnclosure;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs {

	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Quests Dialog")]
	public sealed class UIQuestsDialog : AbstractDialog<UIQuestsDialog> {

		#region Serialized Fields

		/// <summary>
		/// Slot order is the quest order: the element at index i is filled from GetQuest(i).
		/// </summary>
		[SerializeField, VerifyContiguous]
		private UIQuestsDialogItem[] items;

		#endregion

		protected override void OnEnable() {
			base.OnEnable();
			EventSystem.Instance.AddListener<QuestStarted>(HandleQuestStartedEvent);
			EventSystem.Instance.AddListener<QuestSucceeded>(HandleQuestSucceededEvent);
			EventSystem.Instance.AddListener<QuestFinished>(HandleQuestFinishedEvent);
			EventSystem.Instance.AddListener<QuestChangedEvent>(HandleQuestChangedEvent);
		}

		private void OnDisable() {
			EventSystem.Instance.RemoveListener<QuestStarted>(HandleQuestStartedEvent);
			EventSystem.Instance.RemoveListener<QuestSucceeded>(HandleQuestSucceededEvent);
			EventSystem.Instance.RemoveListener<QuestFinished>(HandleQuestFinishedEvent);
			EventSystem.Instance.RemoveListener<QuestChangedEvent>(HandleQuestChangedEvent);

		}

		public void Show() {
			base.ShowInternal();
		}

		protected override void UpdateDataInternal() {
			// The loop runs over the row count, not the quest count. Each row gets whatever
			// GetQuest returns for its index, and a row whose record converts to false hides
			// itself.
			for (var i = 0; i < items.Length; i++) {
				var record = LocalPlayer.Instance.Record.Quests.GetQuest(i);
				items[i].UpdateData(record);
			}
		}

		/// <summary>
		/// All four handlers ignore the event data and rebuild every row.
		/// </summary>
		private void HandleQuestStartedEvent(QuestStarted @event) {
			UpdateData();
		}

		private void HandleQuestSucceededEvent(QuestSucceeded @event) {
			UpdateData();
		}

		private void HandleQuestFinishedEvent(QuestFinished @event) {
			UpdateData();
		}

		private void HandleQuestChangedEvent(QuestChangedEvent @event) {
			UpdateData();
		}
	}
}
