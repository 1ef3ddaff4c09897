namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Kontakt (Eintrag der Kontakthistorie) eines Geschäftspartners oder Projekts.
	/// </summary>
	public interface IKontakt
	{
	}
}
