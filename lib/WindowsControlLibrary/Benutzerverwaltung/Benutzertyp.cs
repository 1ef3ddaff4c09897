namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Art eines Benutzers (Spalte user.eTyp).
	/// </summary>
	public enum Benutzertyp
	{
		/// <summary>Gewöhnlicher Benutzer am Arbeitsplatz.</summary>
		Standard = 0,
		/// <summary>Mitarbeiter (mit Personaldatensatz).</summary>
		Personal = 1,
		/// <summary>Fremdpersonal.</summary>
		Fremdarbeiter = 2,
		/// <summary>Lieferant mit eigenem Zugang.</summary>
		Lieferant = 3,
		/// <summary>Kassenarbeitsplatz.</summary>
		Kasse_POS = 4,
		/// <summary>Terminal der Fertigung (BDE).</summary>
		Terminal_PPS = 5,
		/// <summary>Terminal der Warenwirtschaft (Lager).</summary>
		Terminal_WaWi = 6
	}
}
