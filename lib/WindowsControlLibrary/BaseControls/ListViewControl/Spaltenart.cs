namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// The kind of comparison a column type stands for.
	/// </summary>
	public enum Spaltenart
	{
		Keine,
		Text,
		AlphaNumerisch,
		Zahl,
		Datum,
		DatumZeit,
		Zeit
	}
}
