namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Eine Position einer Technologie der Produktion (PPS). Teile, die den Typ selbst nicht kennen, erkennen ihn an dieser Schnittstelle.
	/// </summary>
	public interface ITechnologiePosition
	{
	}
}
