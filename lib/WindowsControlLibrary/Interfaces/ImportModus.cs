namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Womit der Importdialog geöffnet wird.
	/// </summary>
	public enum ImportModus
	{
		Ansicht,
		automatik,
		Benutzeranden,
		Dateien,
		Daten,
		Einzeln,
		Katalogartikelpreise,
		Katalogartikelstücklisten,
		Normal,
		preise,
		Preiseimport,
		Preislisten,
		REFRESH,
		Spezialimport,
		Standard,
		stuecklisten,
		Stückliste,
		Stücklisten,
		StücklistenImport,
		Teste,
		Update,
		Velvavels,
		Weiterberechnung,
	}
}
