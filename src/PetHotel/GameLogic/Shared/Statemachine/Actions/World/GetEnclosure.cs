/*
 * On state entry, finds the first enclosure record built from the configured settings and exposes
 * its enclosure GameObject through a parameter reference. Both fields are hidden from the default
 * inspector.
 */
using System;
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Get Enclosure")]
	public sealed class GetEnclosure : AbstractSharedAction
	{
		[SerializeField]
		[HideInInspector]
		private EnclosureSettings enclosure;

		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		[HideInInspector]
		private GameObjectParameter result;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// Settings are compared by reference, and the first match is used.
			EnclosureRecord enclosureRecord = LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure((EnclosureRecord e) => e.Settings == this.enclosure);
			// A missing record or controller leaves result unchanged, so it keeps whatever value
			// it held before.
			if (enclosureRecord && enclosureRecord.Controller)
			{
				this.result.Value = enclosureRecord.Controller.Enclosure.cachedGameObject;
			}
		}
	}
}
