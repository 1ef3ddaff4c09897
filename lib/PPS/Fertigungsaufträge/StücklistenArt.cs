namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Art einer Stücklistenposition (Spalte stklst_positionen.Art), wie die SQL der Lagerkonsistenz sie liest:
	/// 10 ein Artikel, 20 eine verschachtelte Stückliste (Baukasten).
	/// </summary>
	public enum StücklistenArt
	{
		Normal = 10,
		Baukasten = 20
	}
}
