namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
	/// <summary>
	/// Art einer Stücklistenposition (Spalte stklst_positionen.Art), wie die SQL der Lagerkonsistenz sie liest:
	/// 10 ein Artikel, 20 eine verschachtelte Stückliste.
	/// </summary>
	public enum BelegtextPositionsart
	{
		Artikel = 10,
		Stückliste = 20
	}
}
