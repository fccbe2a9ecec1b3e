using System;

namespace PetHotel.GameLogic.Missions
{
	/// <summary>
	/// Errors that occur when trying to finish a quest. Quests with a duration are not finished until the duration
	/// (based on the in-game days) has been reached.
	/// </summary>
	[Flags]
	public enum MissionFinishError
	{
		/// <summary>
		/// No error (all fine).
		/// </summary>
		None = 0,

		/// <summary>
		/// The end date is already over.
		/// </summary>
		AlreadyFinished = 1 << 0,

		/// <summary>
		/// There are still days to finish.
		/// </summary>
		StillDaysLeft = 1 << 1,
	}
}
