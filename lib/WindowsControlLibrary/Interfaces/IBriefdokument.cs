namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Briefdokument des Postbuchs (WaWi.Postbuch). Teile, die den Typ selbst nicht kennen, erkennen ihn an dieser Schnittstelle.
	/// </summary>
	public interface IBriefdokument
	{
	}
}
