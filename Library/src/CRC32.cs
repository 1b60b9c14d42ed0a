using System;

namespace Library
{
	/// <summary>
	/// The standard CRC-32 (polynomial EDB88320, as zip uses), held in a long: Start, DoData
	/// for each block, then Stop sets CRC.
	/// </summary>
	public class CRC32
	{
		public long CRC;

		private uint value;
		private static uint[] table;

		public CRC32()
		{
			if (table == null)
			{
				uint[] t = new uint[256];
				for (uint i = 0; i < 256; i++)
				{
					uint c = i;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
					t[i] = c;
				}
				table = t;
			}
			CRC = 0;
		}

		public void Start()
		{
			value = 0xFFFFFFFF;
		}

		public void DoData(byte[] data, int length)
		{
			for (int i = 0; i < length; i++) value = table[(value ^ data[i]) & 0xFF] ^ (value >> 8);
		}

		public void Stop()
		{
			CRC = value ^ 0xFFFFFFFF;
		}
	}
}
