/*
 * Float helpers for clamped TimeSpan conversion, culture-aware currency and fixed-decimal text,
 * and sign comparison; the formatters use the current thread's culture unless a culture name is
 * given.
 */
using System;
using System.Threading;
using System.Globalization;

using UnityEngine;

public static class FloatExtension
{
	public static TimeSpan ToTimeSpan(this float seconds)
	{
		// Out-of-range values are clamped to the TimeSpan limits instead of reaching FromSeconds,
		// which throws on overflow.
		if (seconds <= TimeSpan.MinValue.TotalSeconds) return TimeSpan.MinValue;
		if (seconds >= TimeSpan.MaxValue.TotalSeconds) return TimeSpan.MaxValue;
		return TimeSpan.FromSeconds(seconds);
	}
	
	public static string ToStringCultureCurrency(this float f, string cultureInfo = null)
	{
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		if (!string.IsNullOrEmpty(cultureInfo)) 
		{
			culture = new CultureInfo(cultureInfo, false);
		}
		
		return f.ToString("C", culture);
	}
	
	public static string ToStringCulture(this float f, int digits = 0, string cultureInfo = null)
	{
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		if (!string.IsNullOrEmpty(cultureInfo)) 
		{
			culture = new CultureInfo(cultureInfo, false);
		}
		
		string formatString = "0.";
		// Pads "0." with zeros to digits + 2 characters, e.g. digits 2 gives "0.00".
		formatString = formatString.PadRight(digits + 2, '0');
		
		return f.ToString(formatString, culture.NumberFormat);
	}
	
	public static bool HaveSameSign(this float first, float second)
	{
		// Mathf.Sign returns 1 for zero, so 0 and 5 count as the same sign while 0 and -0.5 do
		// not.
		return Mathf.Sign(first) == Mathf.Sign(second);
	}
}
