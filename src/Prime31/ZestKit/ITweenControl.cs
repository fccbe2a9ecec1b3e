using System.Collections;


namespace Prime31.ZestKit
{
	/// <summary>
	/// interface that inheritors of AbstractAction should use
	/// </summary>
	public interface ITweenControl : ITweenable
	{
		/// <summary>
		/// the context object passed in to Actions. Nulls may be passed in.
		/// </summary>
		object context { get; }


		/// <summary>
		/// jumps to the elapsed time of the tween
		/// </summary>
		/// <param name="elapsedTime">Elapsed time.</param>
		void jumpToElapsedTime( float elapsedTime );


		/// <summary>
		/// Coroutines can wait for this instead of ticking the tween manually
		/// </summary>
		IEnumerator waitForCompletion();

		/// <summary>
		/// Helper for getting the target object in a type safe fashion
		/// </summary>
		object getTargetObject();
	}
}
