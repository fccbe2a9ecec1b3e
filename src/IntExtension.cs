/*
 * Integer helpers: grouped number text, an iterative Fibonacci, and a modulo that is non-negative
 * for positive divisors.
 */
using System.Threading;
using System.Globalization;

public static class IntExtension
{
	public static string IntToStringCulture(this int i, string cultureInfo = null)
	{
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		if (!string.IsNullOrEmpty(cultureInfo)) 
		{
			culture = new CultureInfo(cultureInfo, false);
		}
		// A neutral culture is swapped for en-US before its NumberFormat is used.
		if(culture.IsNeutralCulture){
			culture = CultureInfo.CreateSpecificCulture("en-US");
		}
		
		return i.ToString("N0", culture.NumberFormat);
	}
	
	public static int Fibonacci(this int n)
	{
		int a = 0;
		int b = 1;
		// n=0 gives 0, n=1 gives 1, n=6 gives 8; n at or below 0 returns 0.
		for (int i = 0; i < n; i++)
		{
			int temp = a;
			a = b;
			b = temp + b;
		}
		return a;
	}

	public static int Mod(this int a, int b)
	{
		var result = a % b;
		// E.g. -7 mod 3: % gives -1, adding 3 gives 2.
		return result >= 0 ? result : result + b;
	}
}
