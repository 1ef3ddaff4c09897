namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Whether a ZephirDBComboBox translates its entries: Nein (as stored), Ja (texts translated into the
	/// user's language), StrictMandantensprachenAlsID (the entries are the client's languages, by ID).
	/// </summary>
	public enum SprachModus
	{
		Nein,
		Ja,
		StrictMandantensprachenAlsID
	}
}
