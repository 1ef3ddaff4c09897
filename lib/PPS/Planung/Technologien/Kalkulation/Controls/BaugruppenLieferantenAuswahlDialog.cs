using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	/// <summary>
	/// Lieferantenauswahl für eine Baugruppe: der LieferantenAuswahlDialog mit der Überschrift für Baugruppen,
	/// ohne Einkaufspreis aus der Kalkulation (nur die Lieferantenkataloge und der EKP aus dem Artikelstamm).
	/// </summary>
	public class BaugruppenLieferantenAuswahlDialog : LieferantenAuswahlDialog
	{
		public BaugruppenLieferantenAuswahlDialog(Lieferantenkatalog[] lieferantenKatalog, Artikel artikel, string text, int defaultLieferantID, WertEinheit ppsMenge)
			: base(lieferantenKatalog, artikel, text, defaultLieferantID, true, ppsMenge, 0)
		{
		}
	}
}
