namespace PetHotel.GameLogic.Missions
{
	/// <summary>
	/// The result for accepting a mission.
	/// </summary>
	public enum MissionAcceptResult
	{
		/// <summary>
		/// The mission was accepted.
		/// </summary>
		Accepted,

		/// <summary>
		/// The mission has been denied.
		/// </summary>
		Denied,

		/// <summary>
		/// The mission has failed.
		/// </summary>
		Failed,
	}
}
