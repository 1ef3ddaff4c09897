namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Lieferanten-Auswahlfeld, über das Masken anderer Module (Leiharbeiter, Fuhrpark) den
	/// gewählten Lieferanten bzw. Versicherer per ID lesen und setzen; -1 heißt keiner.
	/// </summary>
	public interface ILieferantenPicker
	{
		int LieferantID { get; set; }

		int VersichererID { get; set; }
	}
}
