namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Enumeration Planungsart
	/// </summary>
	public enum Planungstyp
	{
		/// <summary>
		/// vorwärts is 0, so an unset field means vorwärts.
		/// </summary>
		vorwärts,
		rückwärts,
		// ohne Quelle (nächste freie Werte): ohne Datum eingeplant (Plantafel), Umplanung vorwärts ab einem Zielpunkt (Umplaner)
		keine,
		ZielpunktVorwärts
	}

	/// <summary>
	/// Enumeration Materialplanungsart
	/// </summary>
	public enum Materialplanungstyp
	{
		/// <summary>
		/// aus is 0, so an unset field holds aus.
		/// </summary>
		aus,
		vorlauf,
		bestellungen,
		bestellungenBestätigt
	}


}
