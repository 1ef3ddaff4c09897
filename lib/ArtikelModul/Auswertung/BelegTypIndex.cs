namespace ArtikelModul.Auswertung
{
	/// <summary>
	/// Belegtypen, wie die ABC-Analyse nach Kosten sie in einkaufbeleg.BelegTyp sucht: Eingang ist die
	/// Eingangsrechnung (ihr gespeicherter BelegTyp-Wert).
	/// </summary>
	public enum BelegTypIndex
	{
		Eingang = WindowsControlLibrary.Belege.BelegTyp.Eingangsrechnung
	}
}
