using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Buchungsperiode;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace AuswertungModul
{
	/// <summary>
	/// Das Suchpanel der Kennzahlen: oben der Zeitraum (Periode von/bis), darunter die Kennzahlgruppen (aBezeichnung
	/// der Tabelle kennzahlen, Tag: die KZID der ersten Kennzahl der Gruppe) und die Kennzahlen der gewählten Gruppe
	/// (aDetailliert, Tag: KZID), die DetaillierteListeLaden füllt.
	/// </summary>
	public class KennzahlenSuchPanel : SuchPanel
	{
		private readonly ZephirListView lvKennzahlen;
		private readonly ZephirListView lvKennzahlenDetailliert;
		private readonly BuchPeriodePicker ucPeriodeVon;
		private readonly BuchPeriodePicker ucPeriodeBis;
		private int displayMax = 5000;

		public KennzahlenSuchPanel()
		{
			ucPeriodeVon = new BuchPeriodePicker { Name = "ucPeriodeVon", Left = 96, Top = 8, Width = 81 };
			ucPeriodeBis = new BuchPeriodePicker { Name = "ucPeriodeBis", Left = 96, Top = 34, Width = 81 };
			Panel kopf = new Panel { Dock = DockStyle.Top, Height = 62 };
			kopf.Controls.Add(new Label { Text = Sprachtools.Translate("Periode von"), Left = 4, Top = 10, Width = 90 });
			kopf.Controls.Add(new Label { Text = Sprachtools.Translate("bis"), Left = 4, Top = 36, Width = 90 });
			kopf.Controls.Add(ucPeriodeVon);
			kopf.Controls.Add(ucPeriodeBis);

			lvKennzahlen = new ZephirListView { Name = "lvKennzahlen", Dock = DockStyle.Top, Height = 180, View = View.Details, FullRowSelect = true, MultiSelect = false };
			lvKennzahlen.Columns.Add(Sprachtools.Translate("Kennzahlgruppe"), 220);
			lvKennzahlenDetailliert = new ZephirListView { Name = "lvKennzahlenDetailliert", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
			lvKennzahlenDetailliert.Columns.Add(Sprachtools.Translate("Nr."), 50);
			lvKennzahlenDetailliert.Columns.Add(Sprachtools.Translate("Kennzahl"), 220);

			Controls.Add(lvKennzahlenDetailliert);
			Controls.Add(lvKennzahlen);
			Controls.Add(kopf);
			ListViews.Add(lvKennzahlen);
			ListViews.Add(lvKennzahlenDetailliert);
		}

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public ZephirListView KennzahlenListView
		{
			get { return lvKennzahlen; }
		}

		public ZephirListView KennzahlenDetailliertListView
		{
			get { return lvKennzahlenDetailliert; }
		}

		public BuchPeriodePicker PeriodeVon
		{
			get { return ucPeriodeVon; }
		}

		public BuchPeriodePicker PeriodeBis
		{
			get { return ucPeriodeBis; }
		}

		public override ZephirListView ActiveListView
		{
			get { return lvKennzahlen; }
		}

		public override void SuchfeldFokussieren()
		{
			lvKennzahlen.Focus();
		}

		public override void Listenwechsel()
		{
			lvKennzahlen.Focus();
			if (lvKennzahlen.Items.Count > 0)
				lvKennzahlen.Items[0].Selected = true;
		}

		/// <summary>Listet die Kennzahlgruppen; die Liste der Kennzahlen bleibt leer, bis eine Gruppe gewählt ist.</summary>
		public override void SucheBeginnen()
		{
			DB_Connection db = User.Datenbankverbindung;
			lvKennzahlen.Items.Clear();
			lvKennzahlenDetailliert.Items.Clear();
			using (IDataReaderEx dr = db.getResultReaderEx("SELECT MIN(KZID) AS KZID, aBezeichnung FROM kennzahlen GROUP BY aBezeichnung ORDER BY MIN(KZID) LIMIT @max",
				new Parameter("@max", displayMax)))
			{
				while (dr.Read())
					lvKennzahlen.Items.Add(new ListViewItem(dr.GetString("aBezeichnung")) { Tag = dr.GetInt32("KZID") });
			}
		}

		/// <summary>Listet die Kennzahlen der Gruppe, zu der die Kennzahl KZID gehört.</summary>
		public void DetaillierteListeLaden(int KZID)
		{
			DB_Connection db = User.Datenbankverbindung;
			lvKennzahlenDetailliert.Items.Clear();
			using (IDataReaderEx dr = db.getResultReaderEx("SELECT k.KZID, k.KZNr, k.aDetailliert FROM kennzahlen k JOIN kennzahlen g ON g.aBezeichnung=k.aBezeichnung"
				+ " WHERE g.KZID=@kzid ORDER BY k.KZID", new Parameter("@kzid", KZID)))
			{
				while (dr.Read())
					lvKennzahlenDetailliert.Items.Add(new ListViewItem(new[] { dr.GetString("KZNr"), dr.GetString("aDetailliert") }) { Tag = dr.GetInt32("KZID") });
			}
		}
	}
}
