namespace WaWi.Artikel.Lieferantenkatalog
{
	/// <summary>
	/// Die Suche beim Öffnen der Maske (im ersten Stand gerufen, nirgends geschrieben): nur wenn die Einstellung
	/// "Suche beim Start" gesetzt ist, wie bei den übrigen Suchpanels.
	/// </summary>
	public partial class LieferantenkatalogSuchPanel
	{
		public void SucheBeginnenBeimStart()
		{
			if (SucheBeimStart)
				SucheBeginnen();
		}
	}
}
