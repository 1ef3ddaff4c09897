namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Eine Anrede der Stammdaten. Teile, die den Typ selbst nicht kennen, erkennen ihn an dieser Schnittstelle.
	/// </summary>
	public interface IAnrede
	{
	}
}
