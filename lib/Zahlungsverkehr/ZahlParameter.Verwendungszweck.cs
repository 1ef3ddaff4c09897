using System.Collections.Generic;

namespace Zahlungsverkehr
{
	public partial class ZahlParameter
	{
		/// <summary>
		/// Verteilt die Teile des Verwendungszwecks, durch Leerzeichen getrennt, auf vier Zeilen von höchstens
		/// <paramref name="Länge"/> Zeichen; ein Teil, der nicht mehr in die Zeile passt, beginnt die nächste, ein zu
		/// langer Teil wird abgeschnitten. Was nach der vierten Zeile kommt, entfällt. Gibt immer vier Zeilen zurück
		/// (leere als "").
		/// </summary>
		public static string[] Formatiere_Verwendungszweck(List<string> Teile, int Länge)
		{
			string[] zeilen = new string[] { "", "", "", "" };
			int i = 0;
			foreach (string teil in Teile)
			{
				string t = teil.Length > Länge ? teil.Substring(0, Länge) : teil;
				if (zeilen[i].Length > 0 && zeilen[i].Length + 1 + t.Length > Länge)
					i++;
				if (i >= zeilen.Length)
					break;
				zeilen[i] = zeilen[i].Length > 0 ? zeilen[i] + " " + t : t;
			}
			return zeilen;
		}
	}
}
