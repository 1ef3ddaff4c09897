namespace Fenvito
{
	/// <summary>
	/// Datei > Dienste > Mehrfachkalkulation - Lieferantenartikel (Kalkulationskorrektur Katalogartikel): die
	/// Mehrfachkalkulation über die Katalogartikel einer Liste "Lieferantenkatalog" des Berichtsgenerators; neu
	/// berechnet werden ihr Listenpreis und ihre Staffelpreise.
	/// </summary>
	public class Mehrfachkalk : ArtikelModul.Kalkulation.MehrfachKalkulationsForm
	{
		public Mehrfachkalk()
			: base(true)
		{
		}
	}
}
