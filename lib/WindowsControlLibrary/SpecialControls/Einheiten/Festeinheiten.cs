namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// IDs fester Einheiten der Einheitentabelle. Produktionszeit ist die 14, die der Arbeitsgangdialog der
	/// Technologie für die Durchschnittsdauer eines Arbeitsgangs nimmt (EinheitenTabelle.GetEinheitByID(14)).
	/// </summary>
	public enum Festeinheiten
	{
		Produktionszeit = 14
	}
}
