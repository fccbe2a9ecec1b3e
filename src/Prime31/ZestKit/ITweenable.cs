namespace Prime31.ZestKit
{
	/// <summary>
	/// Base contract for everything ZestKit runs. Start, pause, resume and stop control it, tick
	/// advances it, and stop can jump to completion.
	/// </summary>
	public interface ITweenable
	{
		/// <summary>
		/// main driver of the ZestKit system and how Actions and easings are processed
		/// </summary>
		bool tick();


		/// <summary>
		/// Tweenables that support pooling should recycle themselves via the ZestKit instance when this is called.
		/// </summary>
		void recycleSelf();

		/// <summary>
		/// returns true if the Action is currently running
		/// </summary>
		bool isRunning();


		/// <summary>
		/// Starts the Action running
		/// </summary>
		void start();


		/// <summary>
		/// pauses the Action
		/// </summary>
		void pause();


		/// <summary>
		/// resumes a paused Action
		/// </summary>
		void resume();


		/// <summary>
		/// stops the Action
		/// </summary>
		void stop( bool bringToCompletion = false );
	}
}
