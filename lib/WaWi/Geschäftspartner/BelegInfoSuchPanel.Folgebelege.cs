using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Geschäftspartner
{
	/// <summary>
	/// Die Historie eines Vertrags: die Folgebelege seines Hauptbelegs (Belege mit Positionen, deren Vorgänger eine
	/// Position des Hauptbelegs ist), in der Liste der Belege.
	/// </summary>
	public partial class BelegInfoSuchPanel
	{
		/// <summary>Die Belegliste; IsVerkauf sagt, ob sie Verkaufs- oder Einkaufsbelege zeigt.</summary>
		public class BelegListView : ListView
		{
			public bool IsVerkauf { get; set; }
		}

		/// <summary>Ob über der Liste ein Filter angeboten wird (diese Historie hat keinen).</summary>
		public bool FilterPanelAnzeigen { get; set; }

		/// <summary>Schreibgeschützt: die Listen lassen sich nur ansehen.</summary>
		public bool Protected { get; set; }

		/// <summary>Füllt die Liste mit den Folgebelegen des Hauptbelegs, neueste zuerst; 0 leert sie.</summary>
		public void FillFolgeBelege(int HauptBelegID)
		{
			lvBelege.Items.Clear();
			lvPositionen.ClearAllItems();
			if (HauptBelegID == 0)
				return;
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT eb.BelegID,eb.BelegTyp,eb.BelegNummer2,eb.dateAusgang,eb.fpGesamtwert FROM einkaufartikelpositionen f"
				+ " JOIN einkaufartikelpositionen v ON f.VorgaengerPositionID=v.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eb.BelegID=f.BelegID"
				+ " WHERE v.BelegID=@id AND f.BelegID<>@id ORDER BY eb.dateAusgang DESC",
				new Parameter("id", HauptBelegID)))
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(WindowsControlLibrary.Belege.BelegTypen.TypName((WindowsControlLibrary.Belege.BelegTyp)rd.GetInt32("BelegTyp")));
					item.SubItems.Add(rd.GetNullsafeString("BelegNummer2"));
					item.SubItems.Add(rd.GetFenvitoDate("dateAusgang").ToString());
					item.SubItems.Add(rd.GetDecimal("fpGesamtwert").ToString("N2"));
					item.Tag = rd.GetInt32("BelegID");
					lvBelege.Items.Add(item);
				}
		}
	}
}
