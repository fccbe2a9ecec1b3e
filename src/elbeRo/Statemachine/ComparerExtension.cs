using UnityEngine;

namespace elbeRo.Statemachine
{
	public static class ComparerExtension
	{
		/// <summary>
		/// Compares value with other by the comparer, e.g. 3.CompareFloat(2, Comparer.Greater) is true. Equality
		/// allows for float rounding (Mathf.Approximately).
		/// </summary>
		public static bool CompareFloat(this float value, float other, Comparer comparer)
		{
			bool equal = Mathf.Approximately(value, other);
			switch (comparer)
			{
				case Comparer.NotEqual:
					return !equal;
				case Comparer.Equal:
					return equal;
				case Comparer.Less:
					return value < other && !equal;
				case Comparer.LessOrEqual:
					return value < other || equal;
				case Comparer.Greater:
					return value > other && !equal;
				case Comparer.GreaterOrEqual:
					return value > other || equal;
				default:
					return false;
			}
		}

		/// <summary>
		/// As for a float; extension methods take no conversion of their receiver, so ints need their own.
		/// </summary>
		public static bool CompareFloat(this int value, float other, Comparer comparer)
		{
			return ((float)value).CompareFloat(other, comparer);
		}
	}
}
