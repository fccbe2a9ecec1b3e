namespace Prime31.ZestKit
{
	/// <summary>
	/// T is constrained to struct, so tweened values are value types such as floats or vectors.
	/// </summary>
	public interface ITweenTarget<T> where T : struct
	{
		/// <summary>
		/// sets the tweened value in the most efficient way possible
		/// </summary>
		/// <param name="value">Value.</param>
		void setTweenedValue( T value );


		/// <summary>
		/// gets the tweened value in the most efficient way possible
		/// </summary>
		T getTweenedValue();


		/// <summary>
		/// Helper for getting the target object in a type safe fashion
		/// </summary>
		object getTargetObject();
	}
}
