namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Eine Organisationseinheit der Produktion (z.B. PPS.Organisationseinheiten.Werkbereich),
	/// wie sie Teile ohne Verweis auf die Produktion sehen: ihre ID.
	/// </summary>
	public interface IOrganisationseinheitInterface
	{
		int ID { get; }
	}
}
