using System.Text;
using DatabaseLibrary;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Pakete
{
	public partial class Verladung
	{
		/// <summary>
		/// Positionen anderer Belege desselben Hauptbelegs, die schon in Sendungen verladen sind und von der anderen
		/// Art als Beleg sind (zu einem Rüstschein die Lieferscheine, zu einem Lieferschein die Rüstscheine): eine
		/// Zeile je Position, z. B. "LS4711 Pos. 2". Leer, wenn es keine gibt.
		/// </summary>
		public static string KonkurrierendeBelegeErmitteln(IBeleg Beleg)
		{
			if (Beleg == null)
				return "";
			StringBuilder sb = new StringBuilder();
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT DISTINCT b.BelegTyp, b.BelegNummer, e.BelegPosition, IFNULL(e.aBelegPositionsNummer,'') AS posnr FROM einkaufartikelpositionen e0 " +
				"JOIN einkaufartikelpositionen e ON e.BestellungArtikelPositionenID=e0.BestellungArtikelPositionenID AND e.BelegID<>e0.BelegID " +
				"JOIN einkaufbeleg b ON b.BelegID=e.BelegID " +
				"JOIN sendung3position sp ON sp.einkaufartikelpositionenid=e.EinkaufArtikelPositionenID " +
				"WHERE e0.BelegID=? AND e0.BestellungArtikelPositionenID>0 AND b.BelegTyp" + (Beleg.BelegTyp == BelegTyp.Rüstschein ? "<>" : "=") + "? " +
				"ORDER BY b.BelegTyp, b.BelegNummer, e.BelegPosition",
				new Parameter("BelegID", Beleg.ID), new Parameter("BelegTyp", (int)BelegTyp.Rüstschein)))
			{
				while (reader.Read())
				{
					sb.Append(BelegeToolkit.BelegTypKurzzeichen(System.Convert.ToInt32(reader.GetValue("BelegTyp"))) + reader.GetValue("BelegNummer"));
					sb.Append(" Pos. " + reader.GetValue("posnr") + "\r\n");
				}
			}
			return sb.ToString();
		}
	}
}
