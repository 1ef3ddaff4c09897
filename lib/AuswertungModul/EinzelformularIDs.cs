namespace AuswertungModul
{
	/// <summary>
	/// Die Unterbereiche (SubMaske) der Druckvorlagen der Auswertungen (Formular 10, Modul 1), die die BWA druckt.
	/// Keine Quelle nennt ihre Nummern: sie nehmen die nächsten freien nach denen, die die übrigen Auswertungen
	/// angeben (2, 3 Buchungsjournal; 17, 18 Kostenstellen; 36 GuV).
	/// </summary>
	public enum EinzelformularIDs
	{
		BWA = 37,
		BWAProzente = 38
	}
}
