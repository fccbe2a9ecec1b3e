/*
 * On state entry, writes the record of the first enclosure that matches the configured settings
 * into an instance parameter.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Get Enclosure Record")]
	public sealed class GetEnclosureRecord : AbstractSharedAction
	{
		[SerializeField]
		[HideInInspector]
		private EnclosureSettings enclosure;

		[SerializeField]
		[HideInInspector]
		private InstanceParameter result;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			EnclosureRecord enclosureRecord = LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure((EnclosureRecord e) => e.Settings == this.enclosure);
			// A live controller is required, and controller.Record is stored rather than the found
			// record itself. Without a match or a controller, the parameter keeps its old value.
			if (enclosureRecord && enclosureRecord.Controller)
			{
				this.result.Value = enclosureRecord.Controller.Record;
			}
		}
	}
}
