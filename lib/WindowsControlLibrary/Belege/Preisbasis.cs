namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Woher der Preis einer Position bei der Überführung in einen Folgebeleg kommt. Die Werte sind dieselben wie die
	/// von WaWi.Belege.BaseGUI.PreisbasisEnum (der Auswahl im Dialog), damit beide ineinander umgewandelt werden können.
	/// </summary>
	public enum Preisbasis
	{
		/// <summary>Der Preis des Katalogartikels (Lieferantenkatalog).</summary>
		Katalogartikel = 0,
		/// <summary>Der Preis aus dem Artikelstamm.</summary>
		Stammartikel = 1,
		/// <summary>Der Selbstkostenpreis des Artikels.</summary>
		Selbstkostenpreis = 2,
		/// <summary>Je nach Position: Katalogpreis bei Katalogartikeln, sonst der Stammpreis.</summary>
		Automatisch = 3
	}
}
