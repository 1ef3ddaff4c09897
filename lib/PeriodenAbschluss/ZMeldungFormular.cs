using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PeriodenAbschluss
{
	/// <summary>
	/// Die Zusammenfassende Meldung: Jahr und Meldezeitraum wählen, die Positionen (ZMeldung) anzeigen und
	/// als XML-Datei ausgeben oder über das ElsterFormular übermitteln. Der Index der Zeitraumliste ist der Zeitraumcode der ZMeldung: 0 das
	/// Kalenderjahr, 1 bis 4 die Quartale, 5 bis 16 die Monate, 18 bis 21 die Zweimonatszeiträume (Zeitraum2).
	/// </summary>
	public class ZMeldungFormular : ZephirBaseForm
	{
		/// <summary>Die Zweimonatszeiträume (Zeitraumcode 18 bis 21).</summary>
		public static readonly string[] Zeitraum2 = { "Januar/Februar", "April/Mai", "Juli/August", "Oktober/November" };

		private NumericUpDown nudJahr;
		private ComboBox cobZeitraum;
		private CheckBox cbBerichtigung;
		private Button buAnzeigen;
		private Button buExport;
		private Button buElster;
		private DataGridView dgvPositionen;
		private ZMeldung aktMeldung;

		public ZMeldungFormular(User User)
			: base(User, CallaTia.LizenzTyp.UMSATZSTEUERERKL, "28")
		{
			this.Text = Sprachtools.Translate("Zusammenfassende Meldung");
			nudJahr = new NumericUpDown { Name = "nudJahr", Minimum = 2000, Maximum = 2100, Value = DateTime.Today.Year, Left = 8, Top = 8, Width = 70 };
			cobZeitraum = new ComboBox { Name = "cobZeitraum", DropDownStyle = ComboBoxStyle.DropDownList, Left = 86, Top = 8, Width = 160 };
			cobZeitraum.Items.Add(Sprachtools.Translate("Kalenderjahr"));
			for (int q = 1; q <= 4; q++)
				cobZeitraum.Items.Add(q + ". " + Sprachtools.Translate("Quartal"));
			foreach (string monat in new System.Globalization.CultureInfo(1031).DateTimeFormat.MonthNames)
				if (monat.Length > 0)
					cobZeitraum.Items.Add(monat);
			cobZeitraum.Items.Add("-");
			foreach (string zeitraum in Zeitraum2)
				cobZeitraum.Items.Add(zeitraum);
			cobZeitraum.SelectedIndex = (DateTime.Today.Month - 1) / 3 + 1;
			cbBerichtigung = new CheckBox { Text = Sprachtools.Translate("Berichtigung"), Left = 254, Top = 8, Width = 100 };
			buAnzeigen = new Button { Text = Sprachtools.Translate("Anzeigen"), Left = 362, Top = 6, Width = 90 };
			buExport = new Button { Text = Sprachtools.Translate("XML-Export"), Left = 460, Top = 6, Width = 90, Enabled = false };
			buElster = new Button { Text = Sprachtools.Translate("ELSTER"), Left = 558, Top = 6, Width = 70, Enabled = false };
			buElster.Click += delegate { using (PeriodenAbschluss.Elster.ElsterFormular elster = new PeriodenAbschluss.Elster.ElsterFormular(user, null, null, aktMeldung)) elster.ShowDialog(this); };
			buAnzeigen.Click += delegate { Anzeigen(); };
			buExport.Click += buExport_Click;
			Panel kopf = new Panel { Dock = DockStyle.Top, Height = 36 };
			kopf.Controls.AddRange(new Control[] { nudJahr, cobZeitraum, cbBerichtigung, buAnzeigen, buExport, buElster });
			dgvPositionen = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
			this.Controls.Add(dgvPositionen);
			this.Controls.Add(kopf);
			this.ClientSize = new System.Drawing.Size(640, 400);
		}

		/// <summary>Die zuletzt angezeigte Meldung (null: noch keine).</summary>
		public ZMeldung Meldung
		{
			get { return aktMeldung; }
		}

		/// <summary>Stellt die Meldung für Jahr und Zeitraum zusammen und zeigt ihre Positionen an.</summary>
		public void Anzeigen()
		{
			if (cobZeitraum.SelectedIndex == 17)
				return;
			aktMeldung = new ZMeldung(cobZeitraum.SelectedIndex, (int)nudJahr.Value, cbBerichtigung.Checked);
			dgvPositionen.DataSource = aktMeldung.DataTable;
			buExport.Enabled = true;
			buElster.Enabled = true;
		}

		private void buExport_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog { Filter = "XML (*.xml)|*.xml", FileName = "ZM_" + nudJahr.Value + ".xml" })
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
					aktMeldung.ExportXML(dlg.FileName);
			}
		}
	}
}
