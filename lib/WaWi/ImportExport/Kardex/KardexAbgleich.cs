using System;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.ImportExport.Kardex
{
	/// <summary>
	/// Lager > Bestandsabgleich Kardex > Abgleich aktivieren: schaltet in der Kardex-Einrichtung
	/// (<see cref="MsSQLEinrichtung"/>, Tabelle postgresqlverbindung) den automatischen Abgleich ein. Das geht nur bei
	/// vollständiger Einrichtung (Datenbank, Benutzer, Server und Lagerplatz); von da an übernimmt die Kardex-Schnittstelle
	/// die Lagerbuchungen des Kardex-Lagerplatzes (die Belege und Fertigungsaufträge fragen AutomatischerAbgleich ab).
	/// </summary>
	public static class KardexAbgleich
	{
		/// <summary>Schaltet den automatischen Abgleich ein und gibt die gespeicherte Einrichtung zurück.</summary>
		/// <exception cref="ApplicationException">Die Einrichtung ist nicht vollständig.</exception>
		public static MsSQLEinrichtung Aktivieren(User User)
		{
			MsSQLEinrichtung einrichtung = new MsSQLEinrichtung(User);
			if (!einrichtung.Vollständig)
				throw new ApplicationException(Sprachtools.Translate("Die Kardex-Einrichtung ist nicht vollständig: Datenbank, Benutzer, Server und Lagerplatz müssen angegeben sein."));
			einrichtung.QueryEditmode();
			try
			{
				einrichtung.AutomatischerAbgleich = true;
				einrichtung.SetModified();
				einrichtung.Save();
			}
			finally
			{
				einrichtung.LeaveEditmode();
			}
			return einrichtung;
		}
	}
}
