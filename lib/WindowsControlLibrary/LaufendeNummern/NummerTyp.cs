namespace WindowsControlLibrary.LaufendeNummern
{
	/// <summary>
	/// Die Nummernkreise, die <see cref="LaufnummerAlpha"/> verwaltet. Der Name des Werts ist der
	/// Schlüssel (aBez) des Nummernkreises in der Tabelle laufendenummern.
	/// </summary>
	public enum NummerTyp
	{
		Artikelnummer = 0,
		Abweichung = 1,
		Arbeitsgang = 2,
		Arbeitskraftgruppe = 3,
		Betriebskalender = 4,
		Chargennummer = 5,
		KategorieNr = 6,
		Lagernummer = 7,
		Maschine = 8,
		Optionsnummer = 9,
		Personalnummer = 10,
		Provisionsgruppen = 11,
		Pruefauftrag = 12,
		Pruefmittel = 13,
		Pruefplan = 14,
		Schichtmodell = 15,
		StaffeldefinitionsNummer = 16,
		Verkaufsgebiete = 17,
		Vertreter = 18,
		VertragsNr = 19,
		Werkbereich = 20,
		Werkzeug = 21
	}
}
