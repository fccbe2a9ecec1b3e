namespace Prime31.ZestKit
{
	/// <summary>
	/// How a tween repeats once it reaches its end; None plays it forward once.
	/// </summary>
	public enum LoopType
	{
		/// <summary>
		/// normal operation. Plays the tween forwards and doesn't loop
		/// </summary>
		None,

		/// <summary>
		/// restarts from the beginning like a for loop. Ex: - 1,2,3,1,2,3,1,2,3 - wash, rinse repeat
		/// </summary>
		RestartFromBeginning,

		/// <summary>
		/// plays the tween forward then in reverse and repeats. Only makes sense for tweens over a series
		/// of values.
		/// </summary>
		PingPong,
	}
}
