using System.Collections;

public static class CoroutineExtension
{
	/// <summary>
	/// Starts the routine as a Coroutine of its own.
	/// </summary>
	public static Coroutine Create(this IEnumerator routine)
	{
		return Coroutine.Create(routine);
	}
}
