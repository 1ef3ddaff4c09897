using System.Collections;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace InventurModul
{
	public partial class InventurAuswahl
	{
		/// <summary>
		/// Prüfung vor einer Lagerbewegung (Lagerumbuchung): stehen Artikel der Auswahl (VariantenWhere auf
		/// varianten v, LagerWhere auf lagerplatz lp, je mit führendem AND) in einer noch nicht gebuchten Inventur
		/// (inventur.eStatus nicht Fertig, über inventurvariante), nennt eine Meldung diese Inventuren und das
		/// Ergebnis ist false: die Bewegung unterbleibt. Sonst true. Die übrigen Angaben der Auswahlmaske
		/// (Lager, Text, Benutzereinstellungen, Artikelnummernbereich) stecken schon in den beiden Bedingungen.
		/// </summary>
		public static bool ArtikelbereitsInInventurVorhanden(string LagerVon, string LagerBis, bool Einzeln, string Text, string LinksNachRechts,
			string VariantenWhere, string LagerWhere, bool Benutzereinstellungen, string ArtikelnummerVon, string ArtikelnummerBis)
		{
			IList inventuren = User.Current.Datenbankverbindung.getmore(
				"SELECT DISTINCT i.aNummer, i.aBezeichnung FROM inventur i JOIN inventurvariante iv ON iv.InventurID = i.InventurID " +
				"JOIN varianten v ON v.VariantenID = iv.VariantenID JOIN lagerplatz lp ON lp.LagerplatzID = iv.LagerplatzID " +
				"WHERE i.eStatus <> @fertig" + VariantenWhere + LagerWhere + " ORDER BY i.aNummer",
				new Parameter("@fertig", (int)StatusTyp.Fertig));
			if (inventuren.Count == 0)
				return true;

			StringBuilder liste = new StringBuilder();
			foreach (IList z in inventuren)
				liste.Append("\r\n").Append(z[0]).Append(' ').Append(z[1]);
			MessageBox.Show(Sprachtools.Translate("Artikel der Auswahl stehen in noch nicht gebuchten Inventuren:") + "\r\n" + liste,
				Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}
	}
}
