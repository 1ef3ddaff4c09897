using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Schreibt eine Menge mit Einheit in die Zeilen einer Tabelle: die Spalte spalteWert bekommt den
	/// Wert, spalteEinheit die ID der Einheit (wie WE.GetWertEinheit sie liest).
	/// </summary>
	public static class WertEinheitSpeichern
	{
		/// <summary>
		/// bedingung: SQL-Bedingung der Zeilen, mit oder ohne führendes "WHERE".
		/// </summary>
		public static int SaveWerteinheit(this WertEinheit we, string tabelle, string bedingung, string spalteWert, string spalteEinheit)
		{
			string where = (bedingung ?? "").Trim();
			if (where.StartsWith("WHERE ", StringComparison.OrdinalIgnoreCase))
				where = where.Substring(6);
			return User.Current.Datenbankverbindung.UpdateValues(tabelle, where, new WertParameter(spalteWert, we), new EinheitParameter(spalteEinheit, we));
		}
	}
}
