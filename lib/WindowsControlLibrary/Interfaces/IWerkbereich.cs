namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Werkbereich der Produktion (PPS.Organisationseinheiten.Werkbereich), wie ihn die
	/// Unternehmensstruktur des Personalmoduls sieht.
	/// </summary>
	public interface IWerkbereich
	{
		int ID { get; }
	}
}
