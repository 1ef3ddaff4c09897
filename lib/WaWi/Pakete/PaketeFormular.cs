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
	/// Logistik > Versand: die Pakete (Tabelle pakete) mit Beleg, Nummer, Paketnummer, Empfänger, Gewicht und Status.
	/// Neu legt ein Paket zu einer Belegnummer an, Bearbeiten/Speichern schreibt die Angaben, "Versenden" übergibt das
	/// gewählte Paket dem Transportdienst (Paket.Versenden), Löschen entfernt ein offenes Paket.
	/// isClosed: die Maske wurde schon geschlossen (der Menüpunkt meldet sie dann nicht an).
	/// </summary>
	public class PaketeFormular : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		public bool isClosed;
		private Paket paket;
		private Panel pnMaske;
		private ZephirLabel laBeleg;
		private ZephirTextBox tbBeleg;
		private ZephirLabel laPaketnummer;
		private ZephirTextBox tbPaketnummer;
		private ZephirLabel laEmpfänger;
		private ZephirTextBox tbEmpfänger;
		private ZephirLabel laGewicht;
		private ZephirTextBox tbGewicht;
		private ZephirLabel laBemerkung;
		private ZephirTextBox tbBemerkung;
		private CheckBox cbNurOffene;
		private ToolStripButton tsVersenden;
		private ZephirListView lvPakete;
		private ColumnHeader chBeleg;
		private ColumnHeader chNummer;
		private ColumnHeader chPaketnummer;
		private ColumnHeader chEmpfänger;
		private ColumnHeader chGewicht;
		private ColumnHeader chStatus;

		public PaketeFormular()
			: base(CallaTia.LizenzTyp.WaWi_Logistik, "00")
		{
			InitializeComponent();
			if (User.Current == null)
				return;
			InitZephirBaseClass();
			tsKopieren.Visible = false;
			toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsDrucken), tsVersenden);
			Editiermodus(false);
			Suchen();
		}

		protected override IDatensatz Datensatz { get { return null; } }

		private void Suchen()
		{
			lvPakete.Items.Clear();
			foreach (Paket p in Paket.Laden(cbNurOffene.Checked))
			{
				ListViewItem item = new ListViewItem(new string[lvPakete.Columns.Count]);
				item.SubItems[chBeleg.Index].Text = Convert.ToString(dbConn.getScalar("SELECT BelegNummer FROM einkaufbeleg WHERE BelegID=@id", new Parameter("id", p.BelegID)));
				item.SubItems[chNummer.Index].Text = p.Nummer.ToString();
				item.SubItems[chPaketnummer.Index].Text = p.Paketnummer;
				item.SubItems[chEmpfänger.Index].Text = p.Empfänger;
				item.SubItems[chGewicht.Index].Text = p.Gewicht;
				item.SubItems[chStatus.Index].Text = p.Versendet ? Sprachtools.Translate("versendet") : Sprachtools.Translate("offen");
				item.Tag = p;
				lvPakete.Items.Add(item);
			}
		}

		protected override void MaskenLaden()
		{
			if (paket == null)
				return;
			tbBeleg.Text = Convert.ToString(dbConn.getScalar("SELECT BelegNummer FROM einkaufbeleg WHERE BelegID=@id", new Parameter("id", paket.BelegID)));
			tbPaketnummer.Text = paket.Paketnummer;
			tbEmpfänger.Text = paket.Empfänger;
			tbGewicht.Text = paket.Gewicht;
			tbBemerkung.Text = paket.Bemerkung;
		}

		protected override void Neuladen()
		{
			if (!editiermodus)
				Suchen();
		}

		protected override void Neu()
		{
			paket = null;
			tbBeleg.Text = tbPaketnummer.Text = tbEmpfänger.Text = tbGewicht.Text = tbBemerkung.Text = "";
			Editiermodus(true);
		}

		protected override void Bearbeiten()
		{
			if (paket != null && !paket.Versendet)
				Editiermodus(true);
		}

		/// <summary>Schreibt das Paket; ein neues braucht die Nummer eines gespeicherten Belegs.</summary>
		protected override bool Speichern()
		{
			if (paket == null)
			{
				object beleg = dbConn.getScalar("SELECT BelegID FROM einkaufbeleg WHERE BelegNummer=@nr AND BelegTyp=@typ ORDER BY BelegID DESC LIMIT 1", new Parameter("nr", tbBeleg.Text.Trim()), new Parameter("typ", (int)WindowsControlLibrary.Belege.BelegTyp.Lieferschein));
				if (beleg == null || beleg == DBNull.Value)
				{
					MessageBox.Show(this, Sprachtools.Translate("Der Beleg wurde nicht gefunden."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				paket = new Paket(Convert.ToInt32(beleg));
			}
			paket.Paketnummer = tbPaketnummer.Text.Trim();
			paket.Empfänger = tbEmpfänger.Text;
			paket.Gewicht = tbGewicht.Text.Trim();
			paket.Bemerkung = tbBemerkung.Text;
			paket.Speichern();
			Suchen();
			return true;
		}

		protected override void Löschen()
		{
			if (paket == null || paket.Versendet)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Soll das Paket gelöscht werden?"), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			paket.Löschen();
			paket = null;
			Suchen();
			UpdateButtons();
		}

		/// <summary>Übergibt das gewählte Paket dem Transportdienst.</summary>
		public void Versenden()
		{
			if (paket == null || paket.Versendet || editiermodus || !HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit))
				return;
			paket.Versenden();
			Suchen();
			UpdateButtons();
		}

		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			base.OnToolstripItemClick(e);
			if (e.ClickedItem == tsVersenden)
				Versenden();
		}

		protected override void UpdateButtons()
		{
			tsNeu.Enabled = !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.New);
			tsBearbeiten.Enabled = !editiermodus && paket != null && !paket.Versendet && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
			tsLöschen.Enabled = !editiermodus && paket != null && !paket.Versendet && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete);
			tsVersenden.Enabled = !editiermodus && paket != null && !paket.Versendet && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
			tsSpeichern.Enabled = editiermodus;
			tsVerwerfen.Enabled = editiermodus;
			tbBeleg.ReadOnly = paket != null;
		}

		protected override void OnClosed(EventArgs e)
		{
			isClosed = true;
			base.OnClosed(e);
		}

		private void lvPakete_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || lvPakete.SelectedItems.Count == 0)
				return;
			paket = (Paket)lvPakete.SelectedItems[0].Tag;
			MaskenLaden();
			UpdateButtons();
		}

		private void InitializeComponent()
		{
			pnMaske = new Panel();
			laBeleg = new ZephirLabel();
			tbBeleg = new ZephirTextBox();
			laPaketnummer = new ZephirLabel();
			tbPaketnummer = new ZephirTextBox();
			laEmpfänger = new ZephirLabel();
			tbEmpfänger = new ZephirTextBox();
			laGewicht = new ZephirLabel();
			tbGewicht = new ZephirTextBox();
			laBemerkung = new ZephirLabel();
			tbBemerkung = new ZephirTextBox();
			cbNurOffene = new CheckBox();
			tsVersenden = new ToolStripButton();
			lvPakete = new ZephirListView();
			chBeleg = new ColumnHeader();
			chNummer = new ColumnHeader();
			chPaketnummer = new ColumnHeader();
			chEmpfänger = new ColumnHeader();
			chGewicht = new ColumnHeader();
			chStatus = new ColumnHeader();
			SuspendLayout();
			pnMaske.Dock = DockStyle.Top;
			pnMaske.Height = 100;
			laBeleg.SetBounds(8, 8, 100, 22);
			tbBeleg.SetBounds(110, 8, 160, 22);
			laPaketnummer.SetBounds(290, 8, 100, 22);
			tbPaketnummer.SetBounds(392, 8, 200, 22);
			laEmpfänger.SetBounds(8, 38, 100, 22);
			tbEmpfänger.SetBounds(110, 38, 160, 22);
			laGewicht.SetBounds(290, 38, 100, 22);
			tbGewicht.SetBounds(392, 38, 200, 22);
			laBemerkung.SetBounds(8, 68, 100, 22);
			tbBemerkung.SetBounds(110, 68, 482, 22);
			cbNurOffene.SetBounds(610, 8, 160, 22);
			pnMaske.Controls.AddRange(new Control[] { laBeleg, tbBeleg, laPaketnummer, tbPaketnummer, laEmpfänger, tbEmpfänger,
				laGewicht, tbGewicht, laBemerkung, tbBemerkung, cbNurOffene });
			laBeleg.Text = "Beleg-Nr.";
			laPaketnummer.Text = "Paketnummer";
			laEmpfänger.Text = "Empfänger";
			laGewicht.Text = "Gewicht";
			laBemerkung.Text = "Bemerkung";
			cbNurOffene.Text = "nur offene Pakete";
			cbNurOffene.CheckedChanged += delegate { Suchen(); };
			tbBeleg.Name = "tbBeleg";
			tbPaketnummer.Name = "tbPaketnummer";
			tbEmpfänger.Name = "tbEmpfänger";
			tbGewicht.Name = "tbGewicht";
			tbBemerkung.Name = "tbBemerkung";
			cbNurOffene.Name = "cbNurOffene";
			tsVersenden.Name = "tsVersenden";
			tsVersenden.Text = "Versenden";
			tsVersenden.ToolTipText = "Paket dem Transportdienst übergeben";
			chBeleg.Text = "Beleg";
			chBeleg.Width = 90;
			chNummer.Text = "Paket";
			chNummer.Width = 50;
			chPaketnummer.Text = "Paketnummer";
			chPaketnummer.Width = 140;
			chEmpfänger.Text = "Empfänger";
			chEmpfänger.Width = 200;
			chGewicht.Text = "Gewicht";
			chGewicht.Width = 70;
			chStatus.Text = "Status";
			chStatus.Width = 80;
			lvPakete.Columns.AddRange(new ColumnHeader[] { chBeleg, chNummer, chPaketnummer, chEmpfänger, chGewicht, chStatus });
			lvPakete.Dock = DockStyle.Fill;
			lvPakete.FullRowSelect = true;
			lvPakete.MultiSelect = false;
			lvPakete.View = View.Details;
			lvPakete.Name = "lvPakete";
			lvPakete.SelectedIndexChanged += lvPakete_SelectedIndexChanged;
			Controls.Add(pnMaske);
			pnMaske.BringToFront();
			Controls.Add(lvPakete);
			lvPakete.BringToFront();
			ClientSize = new System.Drawing.Size(800, 460);
			Name = "PaketeFormular";
			Text = "Versand";
			ResumeLayout(false);
		}
	}
}
