namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Fertigungsauftrag der Produktion (PPS), wie ihn andere Programmteile weiterreichen.
	/// </summary>
	public interface IFertigungsauftrag
	{
	}
}
