using System;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	/// <summary>
	/// Sendungen und Verladungen (Logistik): die Verladungen (Tabelle verladung) mit Nummer/Jahr, Beschreibung,
	/// Frachtführer- und Sendungsnummer; Neu legt eine an, Bearbeiten öffnet die gewählte (VerladungEditForm),
	/// Löschen entfernt eine Verladung ohne Sendungen. Suchtext filtert nach Beschreibung, Nummer oder Sendungsnummer.
	/// </summary>
	public class VerladungFormular : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		private readonly string suchtext;
		private readonly bool auswahl;
		private ZephirListView lvVerladungen;
		private ColumnHeader chNummer;
		private ColumnHeader chBeschreibung;
		private ColumnHeader chFrachtführer;
		private ColumnHeader chSendung;
		private ColumnHeader chGeliefert;

		public VerladungFormular(string Suchtext, bool Auswahl)
			: base(CallaTia.LizenzTyp.WaWi_Logistik, "00")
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

		/// <summary>Die gewählte Verladung (im Auswahlmodus das Ergebnis), sonst null.</summary>
		public Verladung GewählteVerladung
		{
			get { return lvVerladungen.SelectedItems.Count == 0 ? null : new Verladung((int)lvVerladungen.SelectedItems[0].Tag); }
		}

		protected override void Neuladen()
		{
			lvVerladungen.Items.Clear();
			string sql = "SELECT verladungid, nummer, jahr, abeschreibung, afrachtfnr, sendungsnummer, bgeliefert FROM verladung WHERE barchiv=0";
			Parameter[] pars = new Parameter[0];
			if (suchtext.Length > 0)
			{
				sql += " AND (abeschreibung LIKE @such OR sendungsnummer LIKE @such OR CONCAT(nummer,'/',jahr) LIKE @such)";
				pars = new Parameter[] { new Parameter("such", "%" + suchtext + "%") };
			}
			sql += " ORDER BY jahr DESC, nummer DESC";
			using (IDataReaderEx dr = dbConn.getResultReaderEx(sql, pars))
			{
				while (dr.Read())
				{
					ListViewItem item = new ListViewItem(new string[lvVerladungen.Columns.Count]);
					item.SubItems[chNummer.Index].Text = dr.GetNullsafeInt("nummer") + "/" + dr.GetNullsafeInt("jahr");
					item.SubItems[chBeschreibung.Index].Text = dr.GetNullsafeString("abeschreibung");
					item.SubItems[chFrachtführer.Index].Text = dr.GetNullsafeString("afrachtfnr");
					item.SubItems[chSendung.Index].Text = dr.GetNullsafeString("sendungsnummer");
					item.SubItems[chGeliefert.Index].Text = !dr.IsDBNull("bgeliefert") && Convert.ToBoolean(dr.GetValue("bgeliefert")) ? Sprachtools.Translate("ja") : "";
					item.Tag = dr.GetInt32("verladungid");
					lvVerladungen.Items.Add(item);
				}
			}
			UpdateButtons();
		}

		protected override void UpdateButtons()
		{
			tsNeu.Enabled = HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.New);
			tsBearbeiten.Enabled = lvVerladungen.SelectedItems.Count > 0 && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
			tsLöschen.Enabled = lvVerladungen.SelectedItems.Count > 0 && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete);
		}

		protected override void Neu()
		{
			Verladung verladung = new Verladung();
			using (VerladungEditForm dlg = new VerladungEditForm(verladung, true))
				if (dlg.ShowDialog(this) == DialogResult.OK)
					Neuladen();
		}

		protected override void Bearbeiten()
		{
			Verladung verladung = GewählteVerladung;
			if (verladung == null)
				return;
			verladung.QueryEditmode();
			try
			{
				using (VerladungEditForm dlg = new VerladungEditForm(verladung, true))
					if (dlg.ShowDialog(this) == DialogResult.OK)
						Neuladen();
			}
			finally
			{
				verladung.LeaveEditmode();
			}
		}

		/// <summary>Löscht die gewählte Verladung, wenn ihr keine Sendung mehr zugeordnet ist.</summary>
		protected override void Löschen()
		{
			if (lvVerladungen.SelectedItems.Count == 0)
				return;
			int id = (int)lvVerladungen.SelectedItems[0].Tag;
			if (Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM sendung3 WHERE verladungid=@id", new Parameter("id", id))) > 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Verladung sind noch Sendungen zugeordnet."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (MessageBox.Show(this, Sprachtools.Translate("Soll die Verladung gelöscht werden?"), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			dbConn.nonquery("DELETE FROM verladung WHERE verladungid=@id", new Parameter("id", id));
			Neuladen();
		}

		private void lvVerladungen_ItemActivate(object sender, EventArgs e)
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
			lvVerladungen = new ZephirListView();
			chNummer = new ColumnHeader();
			chBeschreibung = new ColumnHeader();
			chFrachtführer = new ColumnHeader();
			chSendung = new ColumnHeader();
			chGeliefert = new ColumnHeader();
			SuspendLayout();
			chNummer.Text = "Nummer";
			chNummer.Width = 90;
			chBeschreibung.Text = "Beschreibung";
			chBeschreibung.Width = 240;
			chFrachtführer.Text = "Frachtführer-Nr.";
			chFrachtführer.Width = 120;
			chSendung.Text = "Sendungsnummer";
			chSendung.Width = 140;
			chGeliefert.Text = "geliefert";
			chGeliefert.Width = 70;
			lvVerladungen.Columns.AddRange(new ColumnHeader[] { chNummer, chBeschreibung, chFrachtführer, chSendung, chGeliefert });
			lvVerladungen.Dock = DockStyle.Fill;
			lvVerladungen.FullRowSelect = true;
			lvVerladungen.MultiSelect = false;
			lvVerladungen.View = View.Details;
			lvVerladungen.Name = "lvVerladungen";
			lvVerladungen.ItemActivate += lvVerladungen_ItemActivate;
			lvVerladungen.SelectedIndexChanged += delegate { UpdateButtons(); };
			Controls.Add(lvVerladungen);
			lvVerladungen.BringToFront();
			ClientSize = new System.Drawing.Size(720, 420);
			Name = "VerladungFormular";
			Text = "Sendungen und Verladungen";
			ResumeLayout(false);
		}
	}
}
