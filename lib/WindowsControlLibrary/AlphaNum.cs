using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Bereichsauswahl (von - bis) über alphanumerische Spalten: Ziffernfolgen werden als Zahlen verglichen
	/// ("A9" vor "A10"), der Rest ohne Groß-/Kleinschreibung.
	/// </summary>
	public static class AlphaNum
	{
		/// <summary>
		/// Die IDs (Spalte IDSpalte) der Zeilen von Tabelle, deren Spalten jeweils im Bereich Von[i] bis Bis[i] liegen
		/// (null oder leer: offen); Bedingung (leer: keine) schränkt die Zeilen zusätzlich ein.
		/// </summary>
		public static List<int> SelectFromTill(string Tabelle, string[] Spalten, string IDSpalte, string Bedingung, string[] Von, string[] Bis)
		{
			List<int> ids = new List<int>();
			string sql = "SELECT " + IDSpalte + ", " + string.Join(", ", Spalten) + " FROM " + Tabelle;
			if (!string.IsNullOrEmpty(Bedingung))
				sql += " WHERE " + Bedingung;
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
				while (dr.Read()) {
					bool passt = true;
					for (int i = 0; i < Spalten.Length && passt; i++) {
						string wert = dr.IsDBNull(i + 1) ? "" : Convert.ToString(dr.GetValue(i + 1));
						if (!string.IsNullOrEmpty(Von[i]) && Vergleiche(wert, Von[i]) < 0)
							passt = false;
						if (!string.IsNullOrEmpty(Bis[i]) && Vergleiche(wert, Bis[i]) > 0)
							passt = false;
					}
					if (passt)
						ids.Add(Convert.ToInt32(dr.GetValue(0)));
				}
			}
			return ids;
		}

		/// <summary>
		/// Wie SelectFromTill für eine Spalte; die IDs als Liste für SQL "IN (...)" ("NULL", wenn keine Zeile passt).
		/// </summary>
		public static string SelectFromTillAsString(string Tabelle, string Spalte, string IDSpalte, string Bedingung, string Von, string Bis)
		{
			List<int> ids = SelectFromTill(Tabelle, new string[] { Spalte }, IDSpalte, Bedingung, new string[] { Von }, new string[] { Bis });
			return ids.Count == 0 ? "NULL" : string.Join(",", ids);
		}

		/// <summary>Vergleicht zwei Texte alphanumerisch (Ziffernfolgen nach ihrem Zahlenwert).</summary>
		public static int Vergleiche(string A, string B)
		{
			int i = 0, j = 0;
			while (i < A.Length && j < B.Length) {
				if (char.IsDigit(A[i]) && char.IsDigit(B[j])) {
					int ai = i, bj = j;
					while (i < A.Length && char.IsDigit(A[i])) i++;
					while (j < B.Length && char.IsDigit(B[j])) j++;
					string za = A.Substring(ai, i - ai).TrimStart('0'), zb = B.Substring(bj, j - bj).TrimStart('0');
					int c = za.Length != zb.Length ? za.Length.CompareTo(zb.Length) : string.CompareOrdinal(za, zb);
					if (c != 0)
						return c;
				} else {
					int c = char.ToUpperInvariant(A[i]).CompareTo(char.ToUpperInvariant(B[j]));
					if (c != 0)
						return c;
					i++;
					j++;
				}
			}
			return (A.Length - i).CompareTo(B.Length - j);
		}
	}
}
