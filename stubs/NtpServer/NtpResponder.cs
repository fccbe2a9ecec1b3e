// Stands in for a time server: answers NTP client requests on 127.0.0.1, port 123, with this machine's clock
// moved by a setting (a server's clock seldom matches the device's). Only the fields a client reads are filled.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NtpServer
{
	public sealed class NtpResponder : IDisposable
	{
		static readonly DateTime epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		readonly Socket socket;
		readonly Thread thread;

		/// <summary>Starts answering; the answers' time is the clock plus clockOffset.</summary>
		public NtpResponder(TimeSpan clockOffset)
		{
			ClockOffset = clockOffset;
			socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			socket.Bind(new IPEndPoint(IPAddress.Loopback, 123));
			thread = new Thread(Serve) { IsBackground = true, Name = "NtpResponder" };
			thread.Start();
		}

		public TimeSpan ClockOffset { get; set; }

		void Serve()
		{
			var request = new byte[48];
			EndPoint client = new IPEndPoint(IPAddress.Any, 0);
			while (true)
			{
				try
				{
					if (socket.ReceiveFrom(request, ref client) < 48)
						continue;
				}
				catch (Exception)
				{
					return; // closed
				}
				var answer = new byte[48];
				answer[0] = (byte)((request[0] & 0x38) | 4); // the client's version, mode 4 (server)
				answer[1] = 1; // stratum: a reference clock
				Array.Copy(request, 40, answer, 24, 8); // originate: the client's transmit time
				var now = DateTime.UtcNow + ClockOffset;
				Timestamp(answer, 32, now);
				Timestamp(answer, 40, now);
				socket.SendTo(answer, client);
			}
		}

		/// <summary>Seconds since 1900 and the fraction of a second in 1/2^32, both big-endian.</summary>
		static void Timestamp(byte[] bytes, int offset, DateTime time)
		{
			const ulong perSecond = TimeSpan.TicksPerSecond;
			var ticks = (ulong)(time - epoch).Ticks;
			ulong seconds = ticks / perSecond;
			ulong fraction = (ticks % perSecond << 32) / perSecond;
			ulong value = seconds << 32 | fraction;
			for (int i = 0; i < 8; i++)
				bytes[offset + i] = (byte)(value >> (56 - 8 * i));
		}

		public void Dispose()
		{
			socket.Close();
			thread.Join(1000);
		}
	}
}
