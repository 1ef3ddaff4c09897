using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;

namespace WaWi.Geschäftspartner
{
	/// <summary>
	/// Die Belege eines Geschäftspartners (Tabelle einkaufbeleg, neueste zuerst); AktuelleBelegID ist der gewählte Beleg,
	/// dessen Positionen lvPositionen darunter zeigt.
	/// </summary>
	public partial class BelegInfoSuchPanel : UserControl
	{
		public BelegListView lvBelege;
		public BelegPositionenListView lvPositionen;

		public BelegInfoSuchPanel()
		{
			lvBelege = new BelegListView();
			lvBelege.Dock = DockStyle.Fill;
			lvBelege.View = View.Details;
			lvBelege.FullRowSelect = true;
			lvBelege.MultiSelect = false;
			lvBelege.Columns.Add("Belegtyp", 100);
			lvBelege.Columns.Add("Nummer", 100);
			lvBelege.Columns.Add("Datum", 90);
			lvBelege.Columns.Add("Gesamtwert", 90, HorizontalAlignment.Right);
			lvBelege.SelectedIndexChanged += (sender, e) =>
			{
				lvPositionen.ClearAllItems();
				if (AktuelleBelegID != 0)
					lvPositionen.FillListview(BelegController.BelegLaden(AktuelleBelegID));
			};
			lvPositionen = new BelegPositionenListView();
			lvPositionen.Dock = DockStyle.Bottom;
			lvPositionen.Height = 200;
			Controls.Add(lvBelege);
			Controls.Add(lvPositionen);
			Name = "BelegInfoSuchPanel";
		}

		/// <summary>ID des gewählten Belegs, 0 ohne Auswahl.</summary>
		public int AktuelleBelegID => lvBelege.SelectedItems.Count == 0 ? 0 : (int)lvBelege.SelectedItems[0].Tag;

		/// <summary>Füllt die Liste mit den Belegen des Geschäftspartners; null leert sie.</summary>
		public void FillGeschäftspartnerBelege(Geschäftspartner Geschäftspartner)
		{
			lvBelege.Items.Clear();
			lvPositionen.ClearAllItems();
			if (Geschäftspartner == null)
				return;
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT BelegID,BelegTyp,BelegNummer2,dateAusgang,fpGesamtwert FROM einkaufbeleg WHERE GeschaeftspartnerID=@id ORDER BY dateAusgang DESC",
				new Parameter("id", Geschäftspartner.ID)))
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
