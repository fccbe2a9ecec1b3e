/*
 * Starts a configured minigame when its state is entered, using the controller behind a record
 * parameter as the target. The record may be an animal or an enclosure. Any other value, or a
 * record with no controller, only logs a warning.
 */
using elbeRo.Attributes;
using elbeRo.Serialization;
using elbeRo.Statemachine;
using elbeRo.Statemachine.Actions.UI;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI.Dialogs;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Minigames
{
	[AddComponentMenu("PetHotel/Shared/Minigames/Start")]
	public sealed class StartMinigame : AbstractSharedAction
	{
		[SerializeField]
		private ObjectParameter minigame;

		[SerializeField]
		private InstanceParameter targetRecord;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			IMinigameTarget iMinigameTarget = null;
			// The type tests run in order: an AnimalRecord is tried first, then an
			// EnclosureRecord. A value of neither type, including null, leaves the target null.
			if (targetRecord.Value is AnimalRecord)
			{
				AnimalRecord animalRecord = targetRecord.Value as AnimalRecord;
				if (animalRecord)
				{
					iMinigameTarget = animalRecord.Controller;
				}
			}
			else if (targetRecord.Value is EnclosureRecord)
			{
				EnclosureRecord enclosureRecord = targetRecord.Value as EnclosureRecord;
				if (enclosureRecord)
				{
					iMinigameTarget = enclosureRecord.Controller;
				}
			}
			// A null target goes to the warning instead of the manager. This happens for an
			// unsupported type, a record that fails its bool check, or a record with a null
			// controller.
			if (iMinigameTarget != null)
			{
				MinigameRuntimeManager.StartMinigame(minigame.Value as MinigameSettings, iMinigameTarget);
			}
			else
			{
				Debug.LogWarning("The specified parameter is not a valid minigame target!");
			}
		}
	}
}
