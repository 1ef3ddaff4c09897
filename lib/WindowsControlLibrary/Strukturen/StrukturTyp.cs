namespace WindowsControlLibrary.Strukturen
{
	/// <summary>
	/// Art einer Struktur bzw. Ressource. Die Werte 1 bis 4 sind die typID der Ressourcen
	/// (Tabelle ressourcenheader: 2 Werkzeug, 4 Arbeitskraft); Namen einer Zeile bezeichnen
	/// dieselbe Art, so wie sie in den Masken geschrieben stehen.
	/// </summary>
	public enum StrukturTyp
	{
		Keine = 0,
		Maschine = 1,
		MASCHINE = Maschine,
		Maschiene = Maschine,
		Werkzeuge = 2,
		Werkzeug = Werkzeuge,
		Arbeitsplatz = 3,
		Arbeitskraft = 4,
		AK = Arbeitskraft,
		Mitarbeiter = Arbeitskraft,
		Maschinenpool = 5,
		Arbeitskraftpool = 6,
		Arbeitskraftgruppe = 7,
		Personengruppe = 8,
		Werkbereich = 9,
		Arbeitsgang = 10,
		Material = 11,
		Betriebskalender = 12,
		Industriekalender = 13,
		MaschinenTypen = 14,
		Ressource = 15,
	}
}
