namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	/// <summary>
	/// Stapelkennzeichen einer Buchung (Spalte buchung.eStapelKennzeichen), wie die Provisionsabrechnung es liest:
	/// Belege = 1, die endgültig verbuchten Belegbuchungen (der Belegimport nimmt nur eStapelKennzeichen=1).
	/// </summary>
	public enum EStapelkennzeichen
	{
		Belege = 1
	}
}
