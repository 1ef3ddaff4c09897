using System;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Vergleicht Positionsnummern der Fertigungsauftragspositionen ("10-20-30": die Nummer der
	/// Oberposition, "-" und die eigene Nummer) Teil für Teil als Zahlen; fehlende Teile kommen zuerst.
	/// </summary>
	public static class PositionsnummernComparer
	{
		/// <summary>
		/// -1, 0 oder 1, je nachdem ob a vor, gleich oder nach b liegt.
		/// </summary>
		public static int Compare(string a, string b)
		{
			string[] ta = Teile(a);
			string[] tb = Teile(b);
			for (int i = 0; i < Math.Min(ta.Length, tb.Length); i++)
			{
				int r = TeilVergleichen(ta[i], tb[i]);
				if (r != 0)
					return r;
			}
			return Math.Sign(ta.Length.CompareTo(tb.Length));
		}

		/// <summary>
		/// Vergleicht nur den letzten Teil der beiden Nummern.
		/// </summary>
		public static int CompareLetzteNummer(string a, string b)
		{
			string[] ta = Teile(a);
			string[] tb = Teile(b);
			return TeilVergleichen(ta.Length == 0 ? "" : ta[ta.Length - 1], tb.Length == 0 ? "" : tb[tb.Length - 1]);
		}

		private static string[] Teile(string nummer)
		{
			return (nummer ?? "").Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private static int TeilVergleichen(string a, string b)
		{
			long na, nb;
			if (long.TryParse(a.Trim(), out na) && long.TryParse(b.Trim(), out nb))
				return Math.Sign(na.CompareTo(nb));
			return Math.Sign(string.CompareOrdinal(a, b));
		}
	}
}
