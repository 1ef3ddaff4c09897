using System;
using System.Collections;
using System.Windows.Forms;
using PPS.Enumerations;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Suchpanel der Technologien (Tabelle technologie, nur Stammtechnologien: kopienummer 0, nicht
	/// archiviert), gebaut wie die anderen Suchpanels der PPS. Oben die Technologien (Tag: TechnologieID),
	/// darunter die Varianten der gewählten Technologie, die das TechnologieFormular selbst füllt
	/// (Addon, Artikelnummer, Bezeichnung, Herstellernummer; Tag: VariantenID).
	/// </summary>
	public class TechnologieSuchPanel : SuchPanel
	{
		private string AlleFelder = Sprachtools.Translate("Alle Felder");
		private string Nummer = Sprachtools.Translate("Nummer");
		private string Bezeichnung = Sprachtools.Translate("Bezeichnung");

		private bool nurZertifizierte;
		private string vorauswahl;
		private Technologie aktuelleTechnologie;

		private GroupBox gbSuche;
		private ZephirComboBox cobSuchFelder;
		private ZephirTextBox tbSuchText;
		private ZephirLabel laSuche;
		private SuchergebnisLabel tbSearchResult;
		private FocusableGroupBox gbTechnologien;
		private ZephirListView lvTechnologie;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chStatus;
		private FocusableGroupBox gbVarianten;
		private ZephirListView lvVarianten;
		private ColumnHeader chAddon;
		private ColumnHeader chArtikelnummer;
		private ColumnHeader chVarBezeichnung;
		private ColumnHeader chHerstellernummer;
		private Splitter splitter;

		public TechnologieSuchPanel()
		{
			InitializeComponent();
			cobSuchFelder.Items.AddRange(new object[] { AlleFelder, Nummer, Bezeichnung });
			cobSuchFelder.SelectedItem = AlleFelder;
			tbSuchText.TextChanged += new EventHandler(OnBenutzereingabe);
			lvTechnologie.SelectedIndexChanged += new EventHandler(lvTechnologie_SelectedIndexChanged);
		}

		public override ZephirListView ActiveListView
		{
			get { return lvTechnologie; }
		}

		public ZephirListView LvTechnologie
		{
			get { return lvTechnologie; }
		}

		public ZephirListView LvVarianten
		{
			get { return lvVarianten; }
		}

		public FocusableGroupBox TechnologienGroupBox
		{
			get { return gbTechnologien; }
		}

		public FocusableGroupBox VariantenGroupBox
		{
			get { return gbVarianten; }
		}

		/// <summary>
		/// Die in der Liste gewählte Technologie (geladen bei der ersten Abfrage nach dem Wechsel der Auswahl).
		/// </summary>
		public Technologie AktuelleTechnologie
		{
			get
			{
				if (aktuelleTechnologie == null && lvTechnologie.SelectedItems.Count > 0 && lvTechnologie.SelectedItems[0].Tag is int)
					aktuelleTechnologie = new Technologie((int)lvTechnologie.SelectedItems[0].Tag);
				return aktuelleTechnologie;
			}
			set { aktuelleTechnologie = value; }
		}

		/// <summary>
		/// Nur zertifizierte Technologien zeigen (wirkt ab der nächsten Suche).
		/// </summary>
		public void NichtZertifizierteAusblenden(bool ausblenden)
		{
			nurZertifizierte = ausblenden;
		}

		/// <summary>
		/// Die nächste Suche markiert die Technologie dieser Nummer.
		/// </summary>
		public void VorauswahlSetzen(string Nummer)
		{
			vorauswahl = Nummer;
		}

		public void SucheBeginnenBeimStart()
		{
			if (SucheBeimStart || vorauswahl != null)
				SucheBeginnen();
		}

		public override void SuchfeldFokussieren()
		{
			this.ActiveControl = tbSuchText;
		}

		/// <summary>
		/// Schreibt Nummer, Bezeichnung und Status von "technologie" in die Zeile.
		/// </summary>
		public void UpdateSuchPanel(ListViewItem item, Technologie technologie)
		{
			if (item == null || technologie == null)
				return;
			while (item.SubItems.Count < lvTechnologie.Columns.Count)
				item.SubItems.Add("");
			item.SubItems[chNummer.Index].Text = technologie.TechnologieNummer;
			item.SubItems[chBezeichnung.Index].Text = technologie.Bezeichnung;
			item.SubItems[chStatus.Index].Text = technologie.Status == null ? "" : technologie.Status.ToString();
			item.Tag = technologie.ID;
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null)
				dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current == null ? null : WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
			if (dbConn == null)
				return;

			string such = tbSuchText.Text;
			string feld = (string)cobSuchFelder.SelectedItem;
			string where = " FROM technologie t WHERE t.kopienummer = 0 AND t.barchiv = 0";
			if (feld == Nummer)
				where += " AND " + SucheToolkit.GetSuchString(new string[] { "t.aTechnologienummer" }, such);
			else if (feld == Bezeichnung)
				where += " AND " + SucheToolkit.GetSuchString(new string[] { "t.aBezeichnung" }, such);
			else
				where += " AND " + SucheToolkit.GetSuchString(new string[] { "t.aTechnologienummer", "t.aBezeichnung" }, such);
			if (nurZertifizierte)
				where += " AND t.eStatus = " + TechnologieStatus.Zertifiziert.ID;

			aktuelleTechnologie = null;
			lvVarianten.Items.Clear();
			lvTechnologie.BeginUpdate();
			lvTechnologie.Items.Clear();
			DisplayResultStatus(tbSearchResult, Convert.ToInt32(dbConn.gettext("SELECT COUNT(*)" + where)));
			foreach (IList row in dbConn.getmore("SELECT t.TechnologieID, t.aTechnologienummer, t.aBezeichnung, t.eStatus" + where + " ORDER BY t.aTechnologienummer"))
			{
				ListViewItem lvi = new ListViewItem(Convert.ToString(row[1]));
				lvi.SubItems.Add(Convert.ToString(row[2]));
				TechnologieStatus status = row[3] == null || row[3] == DBNull.Value ? null : TechnologieStatus.GetByID(Convert.ToInt32(row[3]));
				lvi.SubItems.Add(status == null ? "" : status.ToString());
				lvi.Tag = Convert.ToInt32(row[0]);
				lvTechnologie.Items.Add(lvi);
				if (vorauswahl != null && string.Compare(lvi.Text, vorauswahl, true) == 0)
					lvi.Selected = true;
			}
			lvTechnologie.EndUpdate();
			vorauswahl = null;
		}

		private void lvTechnologie_SelectedIndexChanged(object sender, EventArgs e)
		{
			// die Technologie der neuen Auswahl wird erst bei Bedarf geladen
			aktuelleTechnologie = null;
		}

		private void InitializeComponent()
		{
			this.gbSuche = new GroupBox();
			this.cobSuchFelder = new ZephirComboBox();
			this.tbSuchText = new ZephirTextBox();
			this.laSuche = new ZephirLabel();
			this.tbSearchResult = new SuchergebnisLabel();
			this.gbTechnologien = new FocusableGroupBox();
			this.lvTechnologie = new ZephirListView();
			this.chNummer = new ColumnHeader();
			this.chBezeichnung = new ColumnHeader();
			this.chStatus = new ColumnHeader();
			this.gbVarianten = new FocusableGroupBox();
			this.lvVarianten = new ZephirListView();
			this.chAddon = new ColumnHeader();
			this.chArtikelnummer = new ColumnHeader();
			this.chVarBezeichnung = new ColumnHeader();
			this.chHerstellernummer = new ColumnHeader();
			this.splitter = new Splitter();
			this.gbSuche.SuspendLayout();
			this.gbTechnologien.SuspendLayout();
			this.gbVarianten.SuspendLayout();
			this.SuspendLayout();
			this.laSuche.SetBounds(8, 24, 88, 20);
			this.laSuche.Text = Sprachtools.Translate("Suchbegriff");
			this.tbSuchText.SetBounds(96, 24, 184, 21);
			this.tbSuchText.MaxLength = 100;
			this.cobSuchFelder.SetBounds(280, 24, 104, 23);
			this.cobSuchFelder.DropDownStyle = ComboBoxStyle.DropDownList;
			this.tbSearchResult.SetBounds(8, 52, 376, 20);
			this.gbSuche.Controls.AddRange(new Control[] { this.laSuche, this.tbSuchText, this.cobSuchFelder, this.tbSearchResult });
			this.gbSuche.Dock = DockStyle.Top;
			this.gbSuche.Height = 80;
			this.gbSuche.Text = Sprachtools.Translate("Suche");
			this.chNummer.Text = Sprachtools.Translate("Nummer");
			this.chNummer.Width = 110;
			this.chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.chBezeichnung.Width = 180;
			this.chStatus.Text = Sprachtools.Translate("Status");
			this.lvTechnologie.Columns.AddRange(new ColumnHeader[] { this.chNummer, this.chBezeichnung, this.chStatus });
			this.lvTechnologie.Dock = DockStyle.Fill;
			this.lvTechnologie.FullRowSelect = true;
			this.lvTechnologie.HideSelection = false;
			this.lvTechnologie.MultiSelect = false;
			this.lvTechnologie.View = View.Details;
			this.lvTechnologie.Name = "lvTechnologie";
			this.gbTechnologien.Controls.Add(this.lvTechnologie);
			this.gbTechnologien.Dock = DockStyle.Fill;
			this.gbTechnologien.Text = Sprachtools.Translate("Technologien");
			this.chAddon.Text = Sprachtools.Translate("Addon");
			this.chArtikelnummer.Text = Sprachtools.Translate("Artikelnummer");
			this.chArtikelnummer.Width = 110;
			this.chVarBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.chVarBezeichnung.Width = 160;
			this.chHerstellernummer.Text = Sprachtools.Translate("Herstellernummer");
			this.lvVarianten.Columns.AddRange(new ColumnHeader[] { this.chAddon, this.chArtikelnummer, this.chVarBezeichnung, this.chHerstellernummer });
			this.lvVarianten.Dock = DockStyle.Fill;
			this.lvVarianten.FullRowSelect = true;
			this.lvVarianten.HideSelection = false;
			this.lvVarianten.MultiSelect = false;
			this.lvVarianten.View = View.Details;
			this.lvVarianten.Name = "lvVarianten";
			this.gbVarianten.Controls.Add(this.lvVarianten);
			this.gbVarianten.Dock = DockStyle.Bottom;
			this.gbVarianten.Height = 140;
			this.gbVarianten.Text = Sprachtools.Translate("Varianten");
			this.splitter.Dock = DockStyle.Bottom;
			this.Controls.Add(this.gbTechnologien);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.gbVarianten);
			this.Controls.Add(this.gbSuche);
			this.Name = "TechnologieSuchPanel";
			this.Size = new System.Drawing.Size(395, 500);
			this.gbSuche.ResumeLayout(false);
			this.gbTechnologien.ResumeLayout(false);
			this.gbVarianten.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
