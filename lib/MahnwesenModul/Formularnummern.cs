namespace MahnwesenModul
{
	/// <summary>
	/// Modul-, Masken- und Untermaskennummern der Mahnformulare (Mahnung, Mahnvorschlagsliste) für PreviewForm.
	/// </summary>
	public static class Datei
	{
		public const int aMahnung = 17;
	}

	public static class Vorgang2
	{
		public const int Zahlungserinnerung_Mahnung = 48;
	}

	public static class TextTyp2
	{
		public const int Mahnung_Leer = 48;
		public const int Mahnvorschlagsliste = 49;
	}
}
