/*
 * On state entry, sets the static MissionManager.StartMissionsOnDayCycle flag from startMissions.
 * The flag is global and is not restored when the state exits, and the default of false turns
 * autostart off.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Missions;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Missions
{
	[AddComponentMenu("PetHotel/Shared/Missions/Enable Mission Autostart")]
	public sealed class EnableMissionAutostart : AbstractSharedAction
	{
		[SerializeField]
		private bool startMissions = false;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			MissionManager.StartMissionsOnDayCycle = startMissions;
		}
	}
}
