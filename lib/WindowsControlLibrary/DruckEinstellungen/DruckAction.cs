namespace WindowsControlLibrary.DruckEinstellungen
{
	/// <summary>
	/// Was der Benutzer im Druckeinstellungsdialog gewählt hat.
	/// </summary>
	public enum DruckAction
	{
		/// <summary>Druckvorschau der Ansprechpartner.</summary>
		DruckVorschauAnsprechpartner,
		/// <summary>Die Daten als XML-Datei speichern.</summary>
		XmlExport
	}
}
