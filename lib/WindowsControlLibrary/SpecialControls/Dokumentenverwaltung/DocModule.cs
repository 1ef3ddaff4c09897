namespace WindowsControlLibrary.SpecialControls.Dokumentenverwaltung
{
	/// <summary>
	/// Modul, unter dem DocControl.Activate die Dokumente eines Datensatzes führt. Die Masken der
	/// Produktion (Technologie, Fertigungsauftrag, Werkzeug) geben 1.
	/// </summary>
	public enum DocModule
	{
		PPSArbeitsgang = 1
	}
}
