// Stands in for the Unity engine: the PNG file a screenshot writes. Nothing is drawn here, so the image is
// blank (black), of the size asked for.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	internal static class BlankPng
	{
		static readonly uint[] crcTable = MakeCrcTable();

		internal static void Write(string path, int width, int height)
		{
			using (var file = File.Create(path))
			{
				file.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
				var header = new byte[13];
				BigEndian(header, 0, (uint)width);
				BigEndian(header, 4, (uint)height);
				header[8] = 8; // bits per channel
				header[9] = 2; // RGB
				Chunk(file, "IHDR", header);
				var pixels = new MemoryStream();
				using (var zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
				{
					// Each row: filter byte 0, then black pixels.
					var row = new byte[1 + width * 3];
					for (int y = 0; y < height; y++)
						zlib.Write(row, 0, row.Length);
				}
				Chunk(file, "IDAT", pixels.ToArray());
				Chunk(file, "IEND", new byte[0]);
			}
		}

		static void Chunk(Stream stream, string type, byte[] data)
		{
			var bytes = new byte[12 + data.Length];
			BigEndian(bytes, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++)
				bytes[4 + i] = (byte)type[i];
			data.CopyTo(bytes, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
				crc = crcTable[(crc ^ bytes[i]) & 0xFF] ^ (crc >> 8);
			BigEndian(bytes, 8 + data.Length, crc ^ 0xFFFFFFFF);
			stream.Write(bytes, 0, bytes.Length);
		}

		static void BigEndian(byte[] bytes, int offset, uint value)
		{
			bytes[offset] = (byte)(value >> 24);
			bytes[offset + 1] = (byte)(value >> 16);
			bytes[offset + 2] = (byte)(value >> 8);
			bytes[offset + 3] = (byte)value;
		}

		static uint[] MakeCrcTable()
		{
			var table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				table[n] = c;
			}
			return table;
		}
	}
}
