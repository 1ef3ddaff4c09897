using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	/// <summary>
	/// Logistik > Packpläne: die VDA-Packpläne (Tabelle vdapackplan) mit der Zahl ihrer Verpackungsstufen und der
	/// Gesamtmenge; Neu und Bearbeiten öffnen PackplanEditDialog, Löschen entfernt einen Packplan, den kein Artikel
	/// mehr nutzt. Suchtext filtert nach Nummer oder Bezeichnung.
	/// </summary>
	public class PackplanFormular : ZephirBaseForm2
	{
		private readonly string suchtext;
		private readonly bool auswahl;
		private ZephirListView lvPackpläne;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chStufen;
		private ColumnHeader chGesamtmenge;

		public PackplanFormular(string Suchtext, bool Auswahl)
			: base(CallaTia.LizenzTyp.WaWi_VDA, "00")
		{
			InitializeComponent();
			suchtext = Suchtext ?? "";
			auswahl = Auswahl;
			if (User.Current == null)
				return;
			InitZephirBaseClass();
			tsSpeichern.Visible = false;
			tsVerwerfen.Visible = false;
			Neuladen();
		}

		protected override IDatensatz Datensatz { get { return null; } }

		/// <summary>Der gewählte Packplan (im Auswahlmodus das Ergebnis), sonst null.</summary>
		public Packplan GewählterPackplan
		{
			get { return lvPackpläne.SelectedItems.Count == 0 ? null : new Packplan((int)lvPackpläne.SelectedItems[0].Tag); }
		}

		protected override void Neuladen()
		{
			lvPackpläne.Items.Clear();
			string sql = "SELECT vdapackplanid FROM vdapackplan";
			Parameter[] pars = new Parameter[0];
			if (suchtext.Length > 0)
			{
				sql += " WHERE abez LIKE @such OR nummer LIKE @such";
				pars = new Parameter[] { new Parameter("such", "%" + suchtext + "%") };
			}
			sql += " ORDER BY nummer";
			System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
			using (IDataReaderEx dr = dbConn.getResultReaderEx(sql, pars))
				while (dr.Read())
					ids.Add(dr.GetInt32("vdapackplanid"));
			foreach (int id in ids)
			{
				Packplan plan = new Packplan(id);
				ListViewItem item = new ListViewItem(new string[lvPackpläne.Columns.Count]);
				item.SubItems[chNummer.Index].Text = plan.Nummer.ToString();
				item.SubItems[chBezeichnung.Index].Text = plan.Bezeichnung;
				item.SubItems[chStufen.Index].Text = plan.Positionen.Count.ToString();
				item.SubItems[chGesamtmenge.Index].Text = plan.Gesamtmenge.ToString("0.####");
				item.Tag = id;
				lvPackpläne.Items.Add(item);
			}
			UpdateButtons();
		}

		protected override void UpdateButtons()
		{
			tsNeu.Enabled = HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.New);
			tsBearbeiten.Enabled = lvPackpläne.SelectedItems.Count > 0 && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
			tsLöschen.Enabled = lvPackpläne.SelectedItems.Count > 0 && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete);
		}

		protected override void Neu()
		{
			using (PackplanEditDialog dlg = new PackplanEditDialog(new Packplan()))
				if (dlg.ShowDialog(this) == DialogResult.OK)
					Neuladen();
		}

		protected override void Bearbeiten()
		{
			Packplan plan = GewählterPackplan;
			if (plan == null)
				return;
			using (PackplanEditDialog dlg = new PackplanEditDialog(plan))
				if (dlg.ShowDialog(this) == DialogResult.OK)
					Neuladen();
		}

		/// <summary>Löscht den gewählten Packplan, wenn ihn kein Artikel mehr zugeordnet hat.</summary>
		protected override void Löschen()
		{
			Packplan plan = GewählterPackplan;
			if (plan == null)
				return;
			if (Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM vdapackplanzuordnung WHERE VdaPackplanID=@id", new Parameter("id", plan.ID))) > 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Packplan ist noch Artikeln zugeordnet."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (MessageBox.Show(this, Sprachtools.Translate("Soll der Packplan gelöscht werden?"), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			plan.Löschen();
			Neuladen();
		}

		private void lvPackpläne_ItemActivate(object sender, EventArgs e)
		{
			if (auswahl)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else if (tsBearbeiten.Enabled)
				Bearbeiten();
		}

		private void InitializeComponent()
		{
			lvPackpläne = new ZephirListView();
			chNummer = new ColumnHeader();
			chBezeichnung = new ColumnHeader();
			chStufen = new ColumnHeader();
			chGesamtmenge = new ColumnHeader();
			SuspendLayout();
			chNummer.Text = "Nummer";
			chNummer.Width = 80;
			chBezeichnung.Text = "Bezeichnung";
			chBezeichnung.Width = 260;
			chStufen.Text = "Stufen";
			chStufen.Width = 60;
			chGesamtmenge.Text = "Gesamtmenge";
			chGesamtmenge.Width = 100;
			lvPackpläne.Columns.AddRange(new ColumnHeader[] { chNummer, chBezeichnung, chStufen, chGesamtmenge });
			lvPackpläne.Dock = DockStyle.Fill;
			lvPackpläne.FullRowSelect = true;
			lvPackpläne.MultiSelect = false;
			lvPackpläne.View = View.Details;
			lvPackpläne.Name = "lvPackpläne";
			lvPackpläne.ItemActivate += lvPackpläne_ItemActivate;
			lvPackpläne.SelectedIndexChanged += delegate { UpdateButtons(); };
			Controls.Add(lvPackpläne);
			lvPackpläne.BringToFront();
			ClientSize = new System.Drawing.Size(560, 400);
			Name = "PackplanFormular";
			Text = "Packpläne";
			ResumeLayout(false);
		}
	}

	/// <summary>
	/// Einen Packplan bearbeiten: Nummer, Bezeichnung und die Verpackungsstufen (Menge, Labelkennung; ohne Label ein
	/// Packhilfsmittel) in ihrer Reihenfolge. OK speichert ihn.
	/// </summary>
	public class PackplanEditDialog : ZephirDialog
	{
		private readonly Packplan packplan;
		private ZephirLabel laNummer;
		private ZephirTextBox tbNummer;
		private ZephirLabel laBezeichnung;
		private ZephirTextBox tbBezeichnung;
		private DataGridView dgvStufen;

		public PackplanEditDialog(Packplan Packplan)
		{
			InitializeComponent();
			packplan = Packplan;
			Text = Sprachtools.Translate("Packplan");
			tbNummer.Text = packplan.Nummer.ToString();
			tbBezeichnung.Text = packplan.Bezeichnung;
			foreach (PackplanPosition p in packplan.Positionen)
				dgvStufen.Rows.Add(p.Menge, p.Label);
		}

		public Packplan Packplan { get { return packplan; } }

		/// <summary>Übernimmt Nummer, Bezeichnung und Stufen in den Packplan und speichert ihn; false bei einer ungültigen Nummer.</summary>
		public bool Speichern()
		{
			int nummer;
			if (!int.TryParse(tbNummer.Text.Trim(), out nummer) || nummer <= 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine Nummer größer 0 an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			packplan.Nummer = nummer;
			packplan.Bezeichnung = tbBezeichnung.Text;
			packplan.Positionen.Clear();
			foreach (DataGridViewRow row in dgvStufen.Rows)
			{
				if (row.IsNewRow)
					continue;
				decimal menge;
				decimal.TryParse(Convert.ToString(row.Cells[0].Value), out menge);
				packplan.Positionen.Add(new PackplanPosition(menge, Convert.ToString(row.Cells[1].Value)));
			}
			packplan.Speichern();
			return true;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (!e.Cancel && DialogResult == DialogResult.OK && !Speichern())
				e.Cancel = true;
		}

		private void InitializeComponent()
		{
			laNummer = new ZephirLabel();
			tbNummer = new ZephirTextBox();
			laBezeichnung = new ZephirLabel();
			tbBezeichnung = new ZephirTextBox();
			dgvStufen = new DataGridView();
			SuspendLayout();
			laNummer.SetBounds(16, 14, 110, 22);
			laNummer.Text = "Nummer";
			tbNummer.SetBounds(130, 14, 100, 22);
			tbNummer.Name = "tbNummer";
			laBezeichnung.SetBounds(16, 44, 110, 22);
			laBezeichnung.Text = "Bezeichnung";
			tbBezeichnung.SetBounds(130, 44, 300, 22);
			tbBezeichnung.Name = "tbBezeichnung";
			dgvStufen.SetBounds(16, 76, 414, 180);
			dgvStufen.Name = "dgvStufen";
			dgvStufen.Columns.Add("Menge", "Menge");
			dgvStufen.Columns.Add("Label", "Label");
			dgvStufen.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			Controls.AddRange(new Control[] { laNummer, tbNummer, laBezeichnung, tbBezeichnung, dgvStufen });
			ClientSize = new System.Drawing.Size(446, 310);
			Name = "PackplanEditDialog";
			ResumeLayout(false);
		}
	}
}
