namespace GeschäftspartnerModul

{
	/// <summary>
	/// Zusammenfassung von Statistiken.
	/// </summary>
	public class LetzteWerte
	{
		/// <summary>
		/// Datum des letzten Angebots
		/// </summary>
		public DatabaseLibrary.FenvitoDate AngebotDate;
		
		/// <summary>
		/// Datum des letzten Auftrags
		/// </summary>
		public DatabaseLibrary.FenvitoDate AuftragDate;
		
		/// <summary>
		/// Datum der letzten Rechnung
		/// </summary>
		public DatabaseLibrary.FenvitoDate RechnungDate;
		
		/// <summary>
		/// Wert des letzten Angebots
		/// </summary>
		public decimal AngebotWert;
		
		/// <summary>
		/// Wert des letzten Auftrags
		/// </summary>
		public decimal AuftragWert;
		
		/// <summary>
		/// Wert der letzten Rechnung
		/// </summary>
		public decimal RechnungWert;
	}
}
