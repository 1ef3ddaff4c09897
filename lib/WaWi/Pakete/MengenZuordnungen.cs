using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Pakete
{
	/// <summary>
	/// Welche Mengen von Belegpositionen schon in Sendungen verladen sind (Tabelle sendung3position, Spalte
	/// einkaufartikelpositionenid).
	/// </summary>
	public static class MengenZuordnungen
	{
		/// <summary>
		/// Die schon in Sendungen verladenen Mengen (Lagereinheiten) je Position des Belegs BelegID: Schlüssel ist
		/// die ID der Position; Positionen ohne Verladung fehlen.
		/// </summary>
		public static SortedList<int, decimal> InVerladungÜberführteMengenVKE(int BelegID)
		{
			SortedList<int, decimal> mengen = new SortedList<int, decimal>();
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT sp.einkaufartikelpositionenid AS posid, SUM(sp.fpmenge) AS menge FROM sendung3position sp " +
				"JOIN einkaufartikelpositionen e ON e.EinkaufArtikelPositionenID=sp.einkaufartikelpositionenid " +
				"WHERE e.BelegID=? GROUP BY sp.einkaufartikelpositionenid", new Parameter("BelegID", BelegID)))
			{
				while (reader.Read())
					mengen[Convert.ToInt32(reader.GetValue("posid"))] = reader.IsDBNull(reader.GetOrdinal("menge")) ? decimal.Zero : Convert.ToDecimal(reader.GetValue("menge"));
			}
			return mengen;
		}
	}
}
