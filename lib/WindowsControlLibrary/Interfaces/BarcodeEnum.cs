namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Vorsatz der Barcodes auf den Papieren der Fertigung: der Name des Werts, dann die ID
	/// (z.B. "PPS_Arbeitsgang" + Positions-ID auf dem Lohnschein).
	/// </summary>
	public enum BarcodeEnum
	{
		PPS_Arbeitsgang = 0,
		PPS_FEAuftragLohn = 1
	}
}
