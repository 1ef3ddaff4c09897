namespace Logistik.Tools
{
	/// <summary>
	/// Die Auswertungen des Fahrtenbuchs (AuswertungDlg wählt eine, AuswertungsConfigDlg richtet sie ein).
	/// </summary>
	public enum Auswertungstyp
	{
		Fahrtenbuch,
		Kosten,
		Steuerbetrachtung
	}
}
