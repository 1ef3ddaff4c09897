using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace ReWeModul.Kassenbuch
{
	/// <summary>
	/// Die offenen Kassenblätter (nicht abgeschlossen oder mit unverbuchten Einträgen), wie Perioden- und
	/// Jahresabschluss sie vor dem Abschluss zeigen: das gewählte Blatt wird abgeschlossen (Kassenblatt.Abschließen).
	/// </summary>
	public class KassenblattFormular : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		private readonly User user;
		private ListView lvKassenblätter;
		private Button buAbschließen;
		private Button buSchließen;

		public KassenblattFormular(User User, bool Suche)
		{
			this.user = User;
			this.Text = Sprachtools.Translate("Offene Kassenblätter");
			this.Size = new System.Drawing.Size(560, 360);
			lvKassenblätter = new ListView { Name = "lvKassenblätter", View = View.Details, FullRowSelect = true, MultiSelect = false, Dock = DockStyle.Fill };
			lvKassenblätter.Columns.Add(Sprachtools.Translate("Nummer"), 70);
			lvKassenblätter.Columns.Add(Sprachtools.Translate("Bezeichnung"), 200);
			lvKassenblätter.Columns.Add(Sprachtools.Translate("Periode"), 120);
			lvKassenblätter.Columns.Add(Sprachtools.Translate("Endbestand"), 100);
			Panel unten = new Panel { Dock = DockStyle.Bottom, Height = 36 };
			buAbschließen = new Button { Name = "buAbschließen", Text = Sprachtools.Translate("Abschließen"), Left = 8, Top = 6, Width = 110 };
			buSchließen = new Button { Name = "buSchließen", Text = Sprachtools.Translate("Schließen"), Left = 126, Top = 6, Width = 90, DialogResult = DialogResult.Cancel };
			buAbschließen.Click += new EventHandler(buAbschließen_Click);
			unten.Controls.Add(buAbschließen);
			unten.Controls.Add(buSchließen);
			this.Controls.Add(lvKassenblätter);
			this.Controls.Add(unten);
			this.CancelButton = buSchließen;
			Laden();
		}

		/// <summary>Liest die offenen Kassenblätter in die Liste (Tag: KassenblattID).</summary>
		public void Laden()
		{
			lvKassenblätter.Items.Clear();
			using (IDataReaderEx r = user.Datenbankverbindung.getResultReaderEx("SELECT kb.KassenblattID, kb.Nummer, kb.aBezeichnung, bp.aBezeichnung AS Periode, kb.fpEndbestand "
				+ "FROM kassenblatt kb LEFT JOIN buchungsperiode bp ON bp.PeriodeID=kb.PeriodeID WHERE kb.bAbgeschlossen=0 OR kb.bVerbucht=0 ORDER BY kb.Nummer"))
			{
				while (r.Read())
				{
					ListViewItem lvi = new ListViewItem(r.GetInt32("Nummer").ToString());
					lvi.SubItems.Add(r.GetString("aBezeichnung"));
					lvi.SubItems.Add(r.GetString("Periode"));
					lvi.SubItems.Add(r.GetDecimal("fpEndbestand").ToString("N2"));
					lvi.Tag = r.GetInt32("KassenblattID");
					lvKassenblätter.Items.Add(lvi);
				}
			}
		}

		/// <summary>Schließt das Kassenblatt ab.</summary>
		public void Abschließen(int KassenblattID)
		{
			new Kassenblatt(user, KassenblattID).Abschließen();
			Laden();
		}

		private void buAbschließen_Click(object sender, EventArgs e)
		{
			try
			{
				if (lvKassenblätter.SelectedItems.Count == 1)
					Abschließen((int)lvKassenblätter.SelectedItems[0].Tag);
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}
	}
}
