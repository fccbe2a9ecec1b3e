using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class NTPHelper
{
	/// <summary>
	/// The time server's time, in local time: asks it over NTP (UDP port 123) and reads the transmit timestamp.
	/// </summary>
	public static System.DateTime GetNetworkTime(string ntpServer = "pool.ntp.org")
	{
		// A client request: version 3, mode 3.
		var ntpData = new byte[48];
		ntpData[0] = 0x1B;

		var endPoint = new IPEndPoint(Dns.GetHostAddresses(ntpServer)[0], 123);
		using (var socket = new Socket(endPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
		{
			socket.ReceiveTimeout = 3000;
			socket.Connect(endPoint);
			socket.Send(ntpData);
			socket.Receive(ntpData);
		}

		// The transmit timestamp at byte 40: seconds since 1900, then the fraction in 1/2^32, big-endian.
		ulong seconds = SwapEndianness(System.BitConverter.ToUInt32(ntpData, 40));
		ulong fraction = SwapEndianness(System.BitConverter.ToUInt32(ntpData, 44));
		ulong milliseconds = seconds * 1000 + fraction * 1000 / 0x100000000L;

		return new System.DateTime(1900, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMilliseconds(milliseconds).ToLocalTime();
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
