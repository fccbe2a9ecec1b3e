/*
 * Outcome of a quest progress report as bit flags; None (0) sets no bit.
 */
using System;

namespace PetHotel.GameLogic.Quests
{
	[Flags]
	public enum ReportProgressResult
	{
		None = 0,
		Reported			= 1 << 0,
		GoalFinished	= 1 << 1,
	}
}
