namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Programmteile, aus denen ObjectSupport Klassen lädt. Alle Teile stehen heute in
	/// einem Programm; der Wert sagt nur noch, aus welchem Teil die Klasse stammt.
	/// </summary>
	public enum Dlls
	{
		WaWi,
		PPS,
		PimModul,
		ProjektModul,
		PersonalModul,
		EDI,
		BcdScanner,
		AsciiImport,
		BelegVerbuchen,
		Logistik,
		AnlagenBuchhaltung
	}
}
