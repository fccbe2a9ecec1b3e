using System;

namespace elbeRo.Extensions
{
	public static class TimeSpanExtension
	{
		/// <summary>
		/// The time left with only the units it needs: "1D 02:03:04" from a day on (the days followed by
		/// daySuffix), "2:03:04" from an hour on, "3:04" below. Negative spans read as zero.
		/// </summary>
		public static string ToDynamicTimeString(this TimeSpan timeSpan, string daySuffix)
		{
			if (timeSpan < TimeSpan.Zero)
			{
				timeSpan = TimeSpan.Zero;
			}

			if (timeSpan.Days > 0)
			{
				return string.Format("{0}{1} {2:00}:{3:00}:{4:00}", timeSpan.Days, daySuffix, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			}

			if (timeSpan.Hours > 0)
			{
				return string.Format("{0}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			}

			return string.Format("{0}:{1:00}", timeSpan.Minutes, timeSpan.Seconds);
		}
	}
}
