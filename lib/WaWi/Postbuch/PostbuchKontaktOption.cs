namespace WaWi.Postbuch
{
	/// <summary>
	/// Einstellung Soforteintrag eines Postbuchs (Spalte postbuecher.Soforteintrag): ob ein Ausgang
	/// eingetragen wird. Die Werte sind die der Posteinrichtung ("nach Rückfrage" 0, "immer" 1, "nie" 2).
	/// </summary>
	public enum PostbuchKontaktOption
	{
		Immer_EintragenFragen = 0,
		Immer_eintragen = 1,
		Nie_Eintragen = 2
	}
}
