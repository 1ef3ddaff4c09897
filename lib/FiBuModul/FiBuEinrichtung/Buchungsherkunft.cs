using FiBuModul.Base;

namespace FiBuModul.FiBuEinrichtung
{
	/// <summary>
	/// Herkunft einer Buchung (Spalte eHerkunft der Tabelle buchung), wie die Auswertungen sie ausschließen.
	/// </summary>
	public enum Buchungsherkunft
	{
		/// <summary>
		/// Die Buchungen des Jahresabschlusses (Saldenvorträge): der Code, den die übrigen Auswertungen
		/// (Zusammenfassende Meldung, Hilfskonten) als eHerkunft 4 auslassen.
		/// </summary>
		Jahresabschlußbuchung = Herkunft.SV
	}
}
