using System.Collections.Generic;

public static class ListExtension
{
	/// <summary>
	/// A random element of the list; the default value (null) for an empty or null list.
	/// </summary>
	public static T RandomElement<T>(this IList<T> list)
	{
		if (list == null || list.Count == 0)
		{
			return default(T);
		}

		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	/// <summary>
	/// Puts the elements in a random order, in place (Fisher-Yates).
	/// </summary>
	public static void Shuffle<T>(this IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}
}
