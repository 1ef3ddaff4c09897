namespace PPS.Ressourcen
{
	/// <summary>
	/// detail Klasse für bestimmte Ressource.
	/// </summary>
	public class RessourcenDetail
	{
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public RessourcenDetail()
		{
		}
	}
}
