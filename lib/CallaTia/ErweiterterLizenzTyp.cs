namespace CallaTia
{
	/// <summary>
	/// Nummern erweiterter Lizenzfunktionen, wie Lizenzen.CheckExtendedFeature(int) sie prüft. Die Nummer steht
	/// nirgends; es ist eine eigene, die kein Lizenzschlüssel enthält (die Prüfung bleibt, sie ergibt ohne Schlüssel false).
	/// </summary>
	public static class ErweiterterLizenzTyp
	{
		/// <summary>Lager-Kanban: die Agenda des Terminals ergänzt Materialentnahme-Arbeitsgänge um Stückliste und Beschaffungsbelege.</summary>
		public const int LagerKanban = 0x2440075;
	}
}
