namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Eine Standardbuchung des Rechnungswesens (ReWeModul). Teile, die den Typ selbst nicht kennen, erkennen ihn an dieser Schnittstelle.
	/// </summary>
	public interface IStandardbuchung
	{
	}
}
