using System.IO;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Ein MemoryStream, aus dem Zahlen und Bytefolgen gelesen werden (little-endian, wie BinaryReader).
	/// </summary>
	public class MemoryStreamEx : MemoryStream
	{
		public MemoryStreamEx()
		{
		}

		public MemoryStreamEx(byte[] Daten) : base(Daten ?? new byte[0])
		{
		}

		/// <summary>Eine Kopie des Inhalts des Streams (von seinem Anfang an).</summary>
		public MemoryStreamEx(Stream Quelle)
		{
			if (Quelle == null)
				return;
			if (Quelle.CanSeek)
				Quelle.Position = 0;
			Quelle.CopyTo(this);
			Position = 0;
		}

		public int ReadInt32()
		{
			byte[] b = ReadBytes(4);
			if (b.Length < 4)
				throw new EndOfStreamException();
			return b[0] | (b[1] << 8) | (b[2] << 16) | (b[3] << 24);
		}

		/// <summary>Die nächsten Anzahl Bytes (weniger am Ende des Streams).</summary>
		public byte[] ReadBytes(int Anzahl)
		{
			byte[] b = new byte[Anzahl];
			int gelesen = 0;
			while (gelesen < Anzahl)
			{
				int n = Read(b, gelesen, Anzahl - gelesen);
				if (n <= 0)
					break;
				gelesen += n;
			}
			if (gelesen < Anzahl)
				System.Array.Resize(ref b, gelesen);
			return b;
		}
	}
}
