using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.Export
{
	/// <summary>
	/// Datei > Export > FIBU Datenexport > Export Buchungen (stand nirgends): die Buchungen eines Zeitraums als CSV/XML,
	/// die Maske des FIBU-Datenexports (FibuExportFormular, dessen Buchungsliste dieser Export ist) unter eigenem Titel.
	/// </summary>
	public class BuchungenExportFormular : FibuExportFormular
	{
		public BuchungenExportFormular(CallaTia.LizenzTyp Lizenztyp, string Rolle)
			: base(Lizenztyp, Rolle)
		{
			Text = Sprachtools.Translate("Export Buchungen");
		}
	}
}
