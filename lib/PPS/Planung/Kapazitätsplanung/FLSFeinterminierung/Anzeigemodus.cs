namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
	/// <summary>
	/// Zeitmaßstab der Feinterminierung (Fertigungsleitstand). Der Wert einer Stufe ist ihre
	/// Breite in Pixeln je 2 Stunden; ein Tag ist also (int)Art * 12 Pixel breit (wie beim
	/// Leitstand Einzelfertigung).
	/// </summary>
	public class Anzeigemodus
	{
		public enum Art
		{
			Woche_klein = 1,
			Woche_mittel = 2,
			Woche_groß = 4,
			Tag_klein = 8,
			Tag_groß = 36,
			Stunde_klein = 120,
			Stunde_groß = 240
		}

		private static object[] modi;

		/// <summary>
		/// Die Stufen vom längsten zum kürzesten Zeitraum: FLSFein.ZeitVerkleinern geht zum
		/// nächsten Index, ZeitVergrößern zum vorigen.
		/// </summary>
		public static object[] Getanzeigemodus()
		{
			if (modi == null)
				modi = new object[] { Art.Woche_klein, Art.Woche_mittel, Art.Woche_groß, Art.Tag_klein, Art.Tag_groß, Art.Stunde_klein, Art.Stunde_groß };
			return modi;
		}

		/// <summary>
		/// Pixel, um die die Tafel bei einem Schritt nach links oder rechts verschoben wird.
		/// </summary>
		public static int Schrittweite(Art art)
		{
			switch (art)
			{
				case Art.Tag_klein: return 96;
				case Art.Tag_groß: return 108;
				case Art.Stunde_klein:
				case Art.Stunde_groß: return 120;
				default: return 84;
			}
		}
	}
}
