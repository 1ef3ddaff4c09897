using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Berichte
{
	/// <summary>
	/// Die Werte einer Rückmeldungszeile im Bericht "Bewertung von Fertigungsaufträgen", die das Panel je
	/// Arbeitsgang summiert; Istkosten sind die Kosten der entnommenen Materialien (0 ohne Material).
	/// </summary>
	internal class PositionTag
	{
		public WertEinheit Sollmenge;
		public WertEinheit Istmenge;
		public WertEinheit Ausschuss;
		public decimal Istkosten;
	}
}
