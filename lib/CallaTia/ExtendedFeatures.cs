namespace CallaTia
{
	/// <summary>
	/// Nummern der Zusatzfunktionen einer Lizenz, wie Lizenzen.CheckExtendedFeature(int) sie prüft.
	/// PPSProETO ist die 2, mit der Technologie.Überführen dieselbe Prüfung schreibt;
	/// Fertigungsplanung_OptionaleMaterialien die 11, mit der TechArbeitsgangAddDlg die optionalen
	/// Materialien eines Fertigungsauftrags prüft.
	/// </summary>
	public static class ExtendedFeatures
	{
		public const int PPSProETO = 2;
		public const int Fertigungsplanung_OptionaleMaterialien = 11;
	}

	/// <summary>
	/// Zusatzfunktionen des QM2-Bereichs. Die Nummer steht nirgends; es ist eine eigene, die kein
	/// Lizenzschlüssel enthält (die Prüfung bleibt, sie ergibt ohne Schlüssel false).
	/// </summary>
	public static class ExtendedQM2Feature
	{
		public const int PPSTechnologienÜbernehmen = 0x1FF0075;
	}
}
