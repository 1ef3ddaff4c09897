namespace WaWi.Belege.Verkauf
{
	/// <summary>
	/// Schlüssel der Benutzereinstellungen der Verkaufsbelegübersicht im Überführungsmodus (wie
	/// EinkaufsBelegeFormular_ÜM im Einkauf), damit sie die der normalen Übersicht nicht überschreiben.
	/// </summary>
	internal class VerkaufsBelegeFormular_ÜM
	{
	}
}
