namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Kalkulationen einer Technologie (PPS). Teile, die den Typ selbst nicht kennen, erkennen ihn an dieser Schnittstelle.
	/// </summary>
	public interface IKalkulationCollection
	{
	}
}
