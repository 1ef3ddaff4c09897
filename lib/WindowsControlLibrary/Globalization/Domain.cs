namespace WindowsControlLibrary.Globalization
{
	/// <summary>
	/// Fachgebiet einer Übersetzung (Sprachtools.TranslateDom): derselbe kurze Text kann je Gebiet
	/// anders übersetzt werden.
	/// </summary>
	public enum Domain
	{
		System,
		Fibu,
		fibu,
		PPS,
		personal,
		Artikel,
		Logistik,
		Belege,
		Zeit,
		Kunden,
		WaWi,
		leitstand,
		handheld
	}
}
