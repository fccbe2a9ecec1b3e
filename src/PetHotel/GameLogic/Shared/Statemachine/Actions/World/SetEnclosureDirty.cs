/*
 * On state entry, writes the configured dirty flag to the first enclosure record built from the
 * configured settings.
 */
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Set Enclosure Dirty")]
	public sealed class SetEnclosureDirty : AbstractSharedAction
	{
		[SerializeField]
		[HideInInspector]
		private EnclosureSettings enclosure;

		/// <summary>
		/// Defaults to false, so an unconfigured action sets IsDirty to false.
		/// </summary>
		[SerializeField]
		private bool dirty;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			EnclosureRecord enclosureRecord = LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure((EnclosureRecord e) => e.Settings == this.enclosure);
			// If no enclosure matches, the action does nothing; only the first match is changed.
			if (enclosureRecord)
			{
				enclosureRecord.IsDirty = this.dirty;
			}
		}
	}
}
