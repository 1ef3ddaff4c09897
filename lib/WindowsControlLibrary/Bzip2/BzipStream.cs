using System;
using System.Runtime.InteropServices;

namespace WindowsControlLibrary.Bzip2
{
	/// <summary>
	/// bzip2-Kompression ganzer Puffer über die bzip2-Bibliothek des Systems (libbz2). Der Fehlercode des letzten
	/// Aufrufs (0: kein Fehler, sonst ein BZ_-Code) liefert GetLastError; BzipStreamError beschreibt ihn.
	/// </summary>
	public static class BzipStream
	{
		private const string Bibliothek = "libbz2.so.1.0";

		[DllImport(Bibliothek)]
		private static extern int BZ2_bzBuffToBuffCompress(byte[] dest, ref uint destLen, byte[] source, uint sourceLen, int blockSize100k, int verbosity, int workFactor);

		[DllImport(Bibliothek)]
		private static extern int BZ2_bzBuffToBuffDecompress(byte[] dest, ref uint destLen, byte[] source, uint sourceLen, int small, int verbosity);

		[ThreadStatic]
		private static int letzterFehler;

		/// <summary>Der Fehlercode des letzten Aufrufs in diesem Thread (0: kein Fehler).</summary>
		public static int GetLastError()
		{
			return letzterFehler;
		}

		public static byte[] Compress(byte[] Daten)
		{
			return Compress(Daten, 9);
		}

		/// <summary>Komprimiert die Daten (Blockgröße 1..9 mal 100 kB); null bei einem Fehler.</summary>
		public static byte[] Compress(byte[] Daten, int Blockgröße)
		{
			Daten = Daten ?? new byte[0];
			// bzip2 braucht höchstens 1 % mehr als die Eingabe und 600 Bytes
			uint länge = (uint)(Daten.Length + Daten.Length / 100 + 600);
			byte[] ziel = new byte[länge];
			letzterFehler = Aufruf(() => BZ2_bzBuffToBuffCompress(ziel, ref länge, Daten, (uint)Daten.Length, Math.Max(1, Math.Min(9, Blockgröße)), 0, 0));
			if (letzterFehler != 0)
				return null;
			Array.Resize(ref ziel, (int)länge);
			return ziel;
		}

		/// <summary>Entpackt bzip2-Daten; null bei einem Fehler (GetLastError sagt, welcher).</summary>
		public static byte[] Decompress(byte[] Daten)
		{
			if (Daten == null || Daten.Length == 0)
			{
				letzterFehler = BzipStreamError.BZ_PARAM_ERROR;
				return null;
			}
			for (long größe = Math.Max(4096L, Daten.Length * 8L); größe <= int.MaxValue; größe *= 4)
			{
				uint länge = (uint)größe;
				byte[] ziel = new byte[länge];
				letzterFehler = Aufruf(() => BZ2_bzBuffToBuffDecompress(ziel, ref länge, Daten, (uint)Daten.Length, 0, 0));
				if (letzterFehler == BzipStreamError.BZ_OUTBUFF_FULL)
					continue;
				if (letzterFehler != 0)
					return null;
				Array.Resize(ref ziel, (int)länge);
				return ziel;
			}
			return null;
		}

		private static int Aufruf(Func<int> f)
		{
			try
			{
				int r = f();
				return r == BzipStreamError.BZ_RUN_OK ? 0 : r;
			}
			catch (DllNotFoundException)
			{
				return BzipStreamError.BZ_CONFIG_ERROR;
			}
			catch (EntryPointNotFoundException)
			{
				return BzipStreamError.BZ_CONFIG_ERROR;
			}
		}
	}

	/// <summary>
	/// Die Fehlercodes der bzip2-Bibliothek und ihr Text.
	/// </summary>
	public static class BzipStreamError
	{
		public const int BZ_RUN_OK = 1;
		public const int BZ_SEQUENCE_ERROR = -1;
		public const int BZ_PARAM_ERROR = -2;
		public const int BZ_MEM_ERROR = -3;
		public const int BZ_DATA_ERROR = -4;
		public const int BZ_DATA_ERROR_MAGIC = -5;
		public const int BZ_IO_ERROR = -6;
		public const int BZ_UNEXPECTED_EOF = -7;
		public const int BZ_OUTBUFF_FULL = -8;
		public const int BZ_CONFIG_ERROR = -9;

		public static string GetErrorText(int Fehler)
		{
			switch (Fehler)
			{
				case 0: return "OK";
				case BZ_SEQUENCE_ERROR: return "BZ_SEQUENCE_ERROR";
				case BZ_PARAM_ERROR: return "BZ_PARAM_ERROR";
				case BZ_MEM_ERROR: return "BZ_MEM_ERROR";
				case BZ_DATA_ERROR: return "BZ_DATA_ERROR";
				case BZ_DATA_ERROR_MAGIC: return "BZ_DATA_ERROR_MAGIC";
				case BZ_IO_ERROR: return "BZ_IO_ERROR";
				case BZ_UNEXPECTED_EOF: return "BZ_UNEXPECTED_EOF";
				case BZ_OUTBUFF_FULL: return "BZ_OUTBUFF_FULL";
				case BZ_CONFIG_ERROR: return "BZ_CONFIG_ERROR";
				default: return "BZ_" + Fehler;
			}
		}
	}
}
