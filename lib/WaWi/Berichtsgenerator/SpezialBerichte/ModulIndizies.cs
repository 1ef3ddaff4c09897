namespace WaWi.Berichtsgenerator.SpezialBerichte
{
	/// <summary>
	/// Die Modulnummern, mit denen SpezialBerichtTyp über Lizenzen.CheckExtendedFeature(int) die
	/// Sichtbarkeit der Produktionsberichte prüft. Die Nummern stehen nirgends; es sind eigene, die
	/// kein Lizenzschlüssel enthält (die Prüfung bleibt, sie ergibt ohne Schlüssel false).
	/// </summary>
	public static class ModulIndizies
	{
		public const int PPS = 0x2160075;
		public const int ERWEITERUNGEN = 0x2170075;
	}
}
