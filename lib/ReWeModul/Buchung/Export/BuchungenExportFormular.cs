using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.Export
{
	/// <summary>
	/// Datei > Export > FIBU Datenexport > Export Buchungen (stand nirgends): die Buchungen eines Zeitraums als CSV/XML,
	/// die Maske des FIBU-Datenexports (FibuExportFormular) mit den Buchungen allein: Geschäftspartner, Steuerschlüssel,
	/// Zahlungen und Belegpositionen werden weder ausgelesen noch angeboten.
	/// </summary>
	public class BuchungenExportFormular : FibuExportFormular
	{
		public BuchungenExportFormular(CallaTia.LizenzTyp Lizenztyp, string Rolle)
			: base(Lizenztyp, Rolle)
		{
			Text = Sprachtools.Translate("Export Buchungen");
			foreach (string name in new[] { "cbSammelzahlungen", "cbBelegpositionen", "cbGeschäftsPartner", "cbSteuerSchlüssel", "cbZahlungen", "cbZahlungsvorgänge" })
				foreach (CheckBox cb in Controls.Find(name, true))
					cb.Checked = cb.Visible = false;
			foreach (string name in new[] { "tpGeschäftspartner", "tpSteuerSchluessel", "tpZahlungen" })
				foreach (Control tp in Controls.Find(name, true))
					tp.Parent.Controls.Remove(tp);
		}
	}
}
