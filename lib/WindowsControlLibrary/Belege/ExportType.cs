namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Wie eine Stückliste in einen Beleg übernommen wird (Spalten xStuecklistenImportType der Positionen und
	/// DefaultStuecklistenImportOptionen der Einrichtung).
	/// </summary>
	public enum ExportType
	{
		None = 0,
		/// <summary>Die Stückliste als eine Position mit ihren Unterpositionen.</summary>
		Standard = 1,
		/// <summary>Nur der Hauptartikel, ohne Unterpositionen.</summary>
		NurHauptartikel = 2,
		/// <summary>Der Hauptartikel mit den Langtexten der Unterpositionen.</summary>
		Langtexte = 3,
		/// <summary>Der Hauptartikel mit Langtexten und Bezeichnungen der Unterpositionen.</summary>
		Langtexte_Artikelbezeichnungen = 4,
		/// <summary>Alle Unterpositionen mit ihren Mengen.</summary>
		MengenleisteKomplett = 5,
		/// <summary>Nur die markierten Unterpositionen.</summary>
		NurMarkierte = 6,
		/// <summary>Die Unterpositionen als Positionen in die gewählte Position einfügen.</summary>
		InPositionHinzufügen = 7
	}
}
