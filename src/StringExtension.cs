using System;

public static class StringExtension
{
	/// <summary>
	/// Replaces every placeholder {key} in the text with the value, e.g. "Level {LEVEL}" with LEVEL and 3 gives
	/// "Level 3". A key written with its braces works as well; a null value leaves an empty string.
	/// </summary>
	public static string Substitute(this string text, string key, object value)
	{
		if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(key))
		{
			return text;
		}

		string placeholder = key.StartsWith("{", StringComparison.Ordinal) && key.EndsWith("}", StringComparison.Ordinal) ? key : "{" + key + "}";
		return text.Replace(placeholder, value == null ? string.Empty : value.ToString());
	}

	/// <summary>
	/// Whether the text holds the value in any case; false for a null text.
	/// </summary>
	public static bool ContainsIgnoreCase(this string text, string value)
	{
		return text != null && value != null && text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
	}

	/// <summary>
	/// Whether both are equal in any case; two nulls are equal.
	/// </summary>
	public static bool EqualsIgnoreCase(this string text, string other)
	{
		return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
	}
}
