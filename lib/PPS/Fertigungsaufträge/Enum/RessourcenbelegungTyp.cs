namespace PPS.Fertigungsaufträge.Enum
{
	/// <summary>
	/// Art einer Ressourcenbelegung (Spalte ressourcenbelegung.eBearbeitungsTyp); die Werte sind die
	/// des Bearbeitungstyps der Einplanung (Rüst = 0, Durchlauf = 1).
	/// </summary>
	public enum RessourcenbelegungTyp
	{
		Rüsten = 0,
		Bearbeitung = 1
	}
}
