using System.Text;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// CRC32 (Polynom 0xEDB88320, wie MySQL/MariaDB CRC32()) über einen Text, als Hex-Zeichenfolge
	/// (8 Stellen): über die Bytes in Codepage 1252 oder in Unicode (UTF-16LE).
	/// </summary>
	public class CRC32
	{
		private readonly uint[] tabelle = new uint[256];

		public CRC32()
		{
			for (uint i = 0; i < 256; i++)
			{
				uint c = i;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				tabelle[i] = c;
			}
		}

		public uint ComputeHash(byte[] daten)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in daten)
				crc = tabelle[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return ~crc;
		}

		public string ComputeHash_Str_1252(string text)
		{
			return ComputeHash(Encoding.GetEncoding(1252).GetBytes(text ?? "")).ToString("X8");
		}

		public string ComputeHash_Str_Uni(string text)
		{
			return ComputeHash(Encoding.Unicode.GetBytes(text ?? "")).ToString("X8");
		}
	}
}
