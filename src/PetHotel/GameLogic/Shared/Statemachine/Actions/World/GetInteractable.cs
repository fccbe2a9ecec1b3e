/*
 * Resolves an interactable object's settings to the live GameObject in the local player's world.
 * It first finds the enclosure whose settings are the ones the interactable settings point to,
 * then asks that enclosure record for the matching object.
 */
using System;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Get Interactable")]
	public sealed class GetInteractable : AbstractSharedAction
	{
		[SerializeField]
		[HideInInspector]
		private InteractableObjectSettings interactable;

		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		[HideInInspector]
		private GameObjectParameter result;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			EnclosureRecord enclosureRecord = LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure((EnclosureRecord e) => e.Settings == this.interactable.Enclosure);
			InteractableObjectRecord interactableObjectRecord;
			// Both steps must succeed: if no enclosure is found or TryGetInteractableObject
			// returns false, result is left unchanged. Only the first matching enclosure is
			// searched.
			if (enclosureRecord && enclosureRecord.TryGetInteractableObject(this.interactable, out interactableObjectRecord))
			{
				this.result.Value = interactableObjectRecord.Controller.InteractableObject.cachedGameObject;
			}
		}
	}
}
