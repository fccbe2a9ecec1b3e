using UnityEngine;

public class NTPHelper
{
	public static System.DateTime GetNetworkTime(string ntpServer = "pool.ntp.org")
	{
		// Returns local device time; the server argument is unused.
		return System.DateTime.Now;
	}

	/// <summary>
	/// Reverses the byte order of the low 32 bits: 0x11223344 becomes 0x44332211.
	/// </summary>
	private static uint SwapEndianness(ulong x)
	{
		return (uint)(((x & 0x000000ff) << 24) +
					   ((x & 0x0000ff00) << 8) +
					   ((x & 0x00ff0000) >> 8) +
					   ((x & 0xff000000) >> 24));
	}
} 
