namespace QMModul.OBRAVO
{
	/// <summary>
	/// Status eines Prüfplans
	/// </summary>
	public enum PrüfplanStatus
	{
		Neu,
		Freigegeben,
		Abgelaufen
	}

	/// <summary>
	/// Summary description for PrüfplanStatus.
	/// </summary>
	public class PrüfplanStatusAlt
	{
		public PrüfplanStatusAlt()
		{
		}
	}
}
