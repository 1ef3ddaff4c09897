namespace WindowsControlLibrary.Mandanten
{
	/// <summary>
	/// Das "Bitte warten"-Fenster unter seinem älteren Namen: dasselbe Fenster wie
	/// <see cref="WindowsControlLibrary.SpecialControls.WarteWin"/> (Meldung, umlaufender Balken
	/// progressBar1 mit timer1, bDenyClosing).
	/// </summary>
	public class warteWin : WindowsControlLibrary.SpecialControls.WarteWin
	{
		public warteWin()
		{
		}

		public warteWin(string meldung)
			: base(meldung)
		{
		}

		public warteWin(string meldung, bool endlos)
			: base(meldung, endlos)
		{
		}
	}
}
