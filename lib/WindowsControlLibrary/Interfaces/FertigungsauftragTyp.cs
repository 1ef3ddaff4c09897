namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Fertigungsauftrag ist ein Produktionsauftrag oder ein Angebot (Spalte bFertigungsauftragTyp).
	/// </summary>
	public enum FertigungsauftragTyp
	{
		Produktion = 0,
		Auftrag = 0,
		Angebot = 1
	}
}
