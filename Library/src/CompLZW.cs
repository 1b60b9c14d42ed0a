using System;
using System.Collections.Generic;
using System.IO;

namespace Library
{
	/// <summary>
	/// LZW compression. Codes 0-255 stand for single bytes, new codes follow up to 65535; each
	/// code is written in as few bits as the largest code known at that point needs (9 to 16),
	/// low bits first. CompOut is the inverse of CompIn.
	/// </summary>
	public static class CompLZW
	{
		private const int Limit = 65536;

		private static int Width(int known)
		{// bits for the codes 0 .. known-1
			int width = 9;
			while ((1 << width) < known) width++;
			return width;
		}

		public static byte[] CompIn(byte[] data)
		{
			MemoryStream result = new MemoryStream();
			if (data.Length == 0) return result.ToArray();

			Dictionary<int, int> table = new Dictionary<int, int>();
			int known = 256;
			int buffer = 0, bits = 0;
			int code = data[0];
			for (int i = 1; i <= data.Length; i++)
			{
				int next;
				if (i < data.Length && table.TryGetValue((code << 8) | data[i], out next))
				{
					code = next;
					continue;
				}
				// write the code of the longest known string
				buffer |= code << bits;
				bits += Width(known);
				while (bits >= 8)
				{
					result.WriteByte((byte)buffer);
					buffer >>= 8;
					bits -= 8;
				}
				if (i == data.Length) break;
				if (known < Limit) table[(code << 8) | data[i]] = known++;
				code = data[i];
			}
			if (bits > 0) result.WriteByte((byte)buffer);

			return result.ToArray();
		}

		public static byte[] CompOut(byte[] comp)
		{
			MemoryStream result = new MemoryStream();
			int[] prefix = new int[Limit];
			byte[] suffix = new byte[Limit];
			byte[] stack = new byte[Limit];
			int known = 256;
			int prev = -1;
			byte first = 0;
			int buffer = 0, bits = 0, pos = 0;
			while (true)
			{
				// the decoder learns each new code one step after the encoder
				int width = Width(prev < 0 ? known : Math.Min(known + 1, Limit));
				while (bits < width && pos < comp.Length)
				{
					buffer |= comp[pos++] << bits;
					bits += 8;
				}
				if (bits < width) break;
				int code = buffer & ((1 << width) - 1);
				buffer >>= width;
				bits -= width;

				// spell the code backwards, a code not yet known repeats the previous first byte
				int depth = 0;
				int walk = code;
				if (code >= known)
				{
					if (prev < 0 || code > known) throw (new Exception("Library.CompLZW - Bad data"));
					stack[depth++] = first;
					walk = prev;
				}
				while (walk >= 256)
				{
					stack[depth++] = suffix[walk];
					walk = prefix[walk];
				}
				stack[depth++] = (byte)walk;
				first = (byte)walk;
				while (depth > 0) result.WriteByte(stack[--depth]);

				if (prev >= 0 && known < Limit)
				{
					prefix[known] = prev;
					suffix[known] = first;
					known++;
				}
				prev = code;
			}

			return result.ToArray();
		}
	}
}
