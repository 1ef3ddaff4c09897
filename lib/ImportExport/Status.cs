namespace ImportExport
{
	/// <summary>
	/// Result of an import or a stock comparison, stored as eStatus (DrataLio.BestandsabgleichLog):
	/// open while it runs, then successful or failed; the values follow DrataLio.Status (begun,
	/// finished, aborted).
	/// </summary>
	public enum Status
	{
		Offen = 0,
		Erfolgreich = 1,
		Fehlerhaft = 2,
	}
}
