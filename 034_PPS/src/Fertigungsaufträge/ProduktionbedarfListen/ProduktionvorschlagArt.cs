namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
	/// <summary>
	/// eigenständig is 0, so a default-initialised value counts as eigenständig.
	/// </summary>
	public enum ProduktionvorschlagArt
	{
		eigenständig = 0,     // NEU, dh. von Auftragsplanung übernommen
		Auftragsänderung = 1,  // Ableitung bestehender Bedarf
		// der Name, unter dem der Produktionsvorschlagsdialog den neuen (eigenständigen) Vorschlag prüft
		Normale_Erstellung = eigenständig
	}
}
