namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Besondere Benutzer der Lagerbuchungen: AutoConnect ist der Benutzername, unter dem ein Terminal
	/// ohne Dialoge angemeldet ist (die Buchung fragt dann nichts nach).
	/// </summary>
	public enum Lagernutzer
	{
		AutoConnect
	}
}
