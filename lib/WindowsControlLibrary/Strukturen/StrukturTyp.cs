namespace WindowsControlLibrary.Strukturen
{
	/// <summary>
	/// Die Strukturbäume (Wurzelknoten der Tabelle strukturtyp, StrukturTypID = Wert) und zugleich
	/// die Ressourcenarten (typID der Tabelle ressourcenheader: 2 Werkzeug, 3 Maschine,
	/// 4 Arbeitskraft). Namen einer Zeile bezeichnen dieselbe Art, so wie sie in den Masken stehen.
	/// </summary>
	public enum StrukturTyp
	{
		Keine = 0,
		Material = 1,
		Werkzeuge = 2,
		Werkzeug = Werkzeuge,
		RWerkzeuge = Werkzeuge,
		Maschine = 3,
		MASCHINE = Maschine,
		Maschiene = Maschine,
		Arbeitskraft = 4,
		AK = Arbeitskraft,
		Mitarbeiter = Arbeitskraft,
		Maschinenpool = 5,
		MaschinenPool = Maschinenpool,
		Arbeitskraftpool = 6,
		Personalpool = Arbeitskraftpool,
		Arbeitskraftgruppe = 7,
		AKGruppe = Arbeitskraftgruppe,
		Personengruppe = Arbeitskraftgruppe,
		Werkbereich = 8,
		Bereich = Werkbereich,
		Betriebskalender = 9,
		Arbeitsgang = 10,
		Nutzungskategorien = 11,
		MaschinenPosition = 12,
		MaschinenKonfiguration = 13,
		MaschinenGruppe = 14,
		Industriekalender = 15,
		MaschinenTypen = 16,
		Arbeitsplatz = 17,
		Abteilung = 18,
	}
}
