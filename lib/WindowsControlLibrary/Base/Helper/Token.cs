using System;
using System.Threading;

namespace WindowsControlLibrary.Base.Helper
{
	/// <summary>
	/// Kennzeichnet einen Bearbeitungsvorgang, zu dem mehrere gesperrte Datensätze gehören
	/// (z.B. ein Hauptbeleg und seine Folgebelege): wer den Token hält, darf die Datensätze
	/// gemeinsam sperren und wieder freigeben. Jeder neue Token bekommt eine neue, größere Nummer.
	/// </summary>
	[Serializable]
	public class Token
	{
		private static int letzteNr;

		private readonly int nr;

		public Token()
		{
			nr = Interlocked.Increment(ref letzteNr);
		}

		/// <summary>
		/// Die laufende Nummer des Tokens; ein später erzeugter Token hat eine größere Nummer.
		/// </summary>
		public int Nr
		{
			get { return nr; }
		}

		public override bool Equals(object obj)
		{
			Token other = obj as Token;
			return other != null && other.nr == nr;
		}

		public override int GetHashCode()
		{
			return nr;
		}

		public override string ToString()
		{
			return "Token " + nr;
		}
	}
}
