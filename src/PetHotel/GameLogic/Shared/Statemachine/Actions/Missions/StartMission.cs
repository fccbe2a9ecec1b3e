/*
 * On state entry, looks for a free enclosure that suits the configured mission and, if one exists,
 * starts the mission there for the local player. Otherwise nothing happens.
 */
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI.Dialogs;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Missions
{
	[AddComponentMenu("PetHotel/Shared/Missions/Start Mission")]
	public sealed class StartMission : AbstractSharedAction
	{
		[SerializeField]
		private MissionSettings mission;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			LocalPlayer instance = LocalPlayer.Instance;
			// An enclosure qualifies if it is empty and unlocked, and every flag of its AnimalType
			// is also in the mission's type. A Cat enclosure fits a Cat|Dog mission, but a Cat|Dog
			// enclosure fails a Cat mission. The first match is used.
			EnclosureRecord enclosureRecord = instance.Record.Buildings.FindFirstEnclosure((EnclosureRecord e) => (e.AnimalType & mission.AnimalType) == e.AnimalType && e.IsEmpty && e.IsUnlocked);
			if (enclosureRecord)
			{
				Singleton<MissionManager>.Instance.StartMission(instance, enclosureRecord, mission, null);
			}
		}
	}
}
