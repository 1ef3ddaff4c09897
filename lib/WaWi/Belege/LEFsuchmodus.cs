namespace WaWi.Belege
{
	/// <summary>
	/// Wie die Belegsuche Leitstand-Einzelfertigungs-Zuordnungen (LEF) berücksichtigt; die Werte aus den Aufrufern
	/// (Belegsuche, Suchpanel, BelegPicker, Leitstand). Gleichbedeutende Namen der Aufrufer stehen als Alias.
	/// </summary>
	public enum LEFsuchmodus
	{
		/// <summary>Kein LEF-Filter.</summary>
		KeineLEF = 0,
		keinLEF = KeineLEF,
		alle = KeineLEF,
		/// <summary>Nur Belege mit einer Position, die einer LEF zugeordnet (eingeplant) ist.</summary>
		LEFuaAaBs = 1,
		nur_eingeplante = LEFuaAaBs,
		/// <summary>Nur Belege mit einer Position ohne LEF-Zuordnung (nicht eingeplant).</summary>
		LEFfaLagerEw = 2,
		nur_nicht_eingeplante = LEFfaLagerEw,
		/// <summary>Verkaufsbelege eines LEF-Kunden.</summary>
		IstLEF = 3,
		LEF = IstLEF,
		/// <summary>Nur Aufträge (Leitstand).</summary>
		nur_AUFTRAG = 4,
	}
}
