namespace WaWi.Stückliste
{
	/// <summary>
	/// Woher eine Stücklistenposition im Beleg ihre Objekte (Serien/Chargen) nimmt: der Wert von
	/// stklst.ImportObjekte bzw. der Position (WaWi-Einrichtung "Stücklistenobjekte in Langtext übernehmen":
	/// angehakt 1, sonst 0).
	/// </summary>
	public static class StücklistenImportObjekte
	{
		/// <summary>Die Objekte kommen aus dem Artikelstamm; der Langtext nennt keine Objekte der Stückliste.</summary>
		public const int Artikelstamm = 0;
		/// <summary>Die Objekte der Stücklistenpositionen werden übernommen (in den Langtext).</summary>
		public const int Stückliste = 1;
	}
}
