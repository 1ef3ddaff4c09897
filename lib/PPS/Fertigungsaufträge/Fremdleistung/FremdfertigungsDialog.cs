namespace PPS.Fertigungsaufträge.Fremdleistung
{
	/// <summary>
	/// Dialog der Fremdfertigung eines Fertigungsauftrags. Kein Teil ruft ihn auf; die Druckoptionen der PPS-Einrichtung
	/// (FremdleistungDruckoptionenDlg) legen unter seinem Typ die Benutzervorgaben "pps/fa/fl/cbNotiz" und
	/// "pps/fa/fl/cbKurzText" ab, die er liest.
	/// </summary>
	public class FremdfertigungsDialog : WindowsControlLibrary.Base.ZephirDialog
	{
	}
}
