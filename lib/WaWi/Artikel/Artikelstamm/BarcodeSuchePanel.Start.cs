namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Die Suchen, die das BarcodeForm beim Öffnen startet (dort gerufen, nirgends geschrieben).
	/// </summary>
	public partial class BarcodeSuchePanel
	{
		/// <summary>Sucht beim Öffnen, wenn die Einstellung "Suche beim Start" gesetzt ist.</summary>
		public void SucheBeginnenBeimStart()
		{
			if (SucheBeimStart)
				SucheBeginnen();
		}

		/// <summary>Sucht nach dem vorgegebenen Begriff, wenn die automatische Suche gesetzt ist.</summary>
		public new void SucheBeginnenBeiAutoSuche()
		{
			base.SucheBeginnenBeiAutoSuche();
		}
	}
}
