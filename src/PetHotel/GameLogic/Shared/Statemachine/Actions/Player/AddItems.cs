/*
 * On state entry, gives the local player one new item record for each configured ItemSettings
 * entry.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Player
{
	[AddComponentMenu("PetHotel/Shared/Player/Add Items")]
	public sealed class AddItems : AbstractSharedAction
	{
		[SerializeField]
		private ItemSettings[] items;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// Each entry yields a fresh ItemRecord, so a setting listed twice gives two items, and
			// an empty array adds nothing.
			for (int i = 0; i < items.Length; i++)
			{
				LocalPlayer.Instance.AddItem(new ItemRecord(items[i]));
			}
		}
	}
}
