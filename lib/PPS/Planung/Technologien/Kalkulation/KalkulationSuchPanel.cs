using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Suchpanel der Kalkulationen einer Technologie (Tabelle kalkulation, TechnologieID der AktTechnologie),
	/// gebaut wie die anderen Suchpanels der PPS: Nummer, Bezeichnung, aktuell (bAktuell), letzte Kalkulation;
	/// Tag jeder Zeile: KalkulationsID. Erweitert (">>") zeigt es die Auswahl "nur aktuelle Kalkulation".
	/// </summary>
	public class KalkulationSuchPanel : SuchPanel
	{
		private Technologie aktTechnologie;
		private int vorauswahlID;
		private bool aktKalkVersteckt;
		private string vorauswahlNummer;

		private GroupBox gbSuche;
		private ZephirLabel laSuche;
		private ZephirTextBox tbSuchText;
		private ZephirCheckBox cbNurAktuelle;
		private ZephirButton buErweitern;
		private SuchergebnisLabel tbSearchResult;
		private FocusableGroupBox gbKalkulationen;
		private ZephirListView lvKalkulation;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chAktuell;
		private ColumnHeader chLetzteKalkulation;

		public KalkulationSuchPanel()
		{
			InitializeComponent();
			tbSuchText.TextChanged += new EventHandler(OnBenutzereingabe);
			cbNurAktuelle.CheckedChanged += new EventHandler(OnBenutzereingabe);
			buErweitern.Click += new EventHandler(buErweitern_Click);
			ExtendedChanged += new EventHandler(KalkulationSuchPanel_ExtendedChanged);
		}

		public override ZephirListView ActiveListView
		{
			get { return lvKalkulation; }
		}

		public ZephirListView KalkulationListView
		{
			get { return lvKalkulation; }
		}

		/// <summary>
		/// Die Technologie, deren Kalkulationen das Panel zeigt; Setzen sucht sofort (null leert die Liste).
		/// </summary>
		public Technologie AktTechnologie
		{
			get { return aktTechnologie; }
			set
			{
				aktTechnologie = value;
				if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
					SucheBeginnen();
			}
		}

		/// <summary>
		/// Die Suche markiert die Kalkulation dieser ID (z.B. die bisher aktuelle, bevor eine andere aktuell wird).
		/// </summary>
		public void FürAuswahlaktuellSetzen(int kalkulationsID)
		{
			vorauswahlID = kalkulationsID;
			foreach (ListViewItem lvi in lvKalkulation.Items)
				lvi.Selected = lvi.Tag is int && (int)lvi.Tag == kalkulationsID;
		}

		/// <summary>
		/// Die nächste Suche markiert die Kalkulation dieser Nummer.
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			vorauswahlNummer = nummer;
		}

		/// <summary>
		/// Markiert die aktuelle Kalkulation (bAktuell) der Liste.
		/// </summary>
		public void SelectAktuelleKalkulation()
		{
			foreach (ListViewItem lvi in lvKalkulation.Items)
				if (lvi.SubItems[chAktuell.Index].Text.Length > 0)
				{
					lvi.Selected = true;
					lvi.Focused = true;
					lvi.EnsureVisible();
					return;
				}
		}

		/// <summary>
		/// Blendet die Auswahl "nur aktuelle Kalkulation" aus (alle Kalkulationen werden gezeigt).
		/// </summary>
		public void CheckBoxAktKalkVerstecken()
		{
			aktKalkVersteckt = true;
			cbNurAktuelle.Checked = false;
			cbNurAktuelle.Visible = false;
		}

		public void EnableErweitern(bool enable)
		{
			buErweitern.Enabled = enable;
		}

		public override void Erweitern()
		{
			OnErweitern(buErweitern);
		}

		public override void SuchfeldFokussieren()
		{
			this.ActiveControl = tbSuchText;
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null)
				dbConn = User == null ? null : User.Datenbankverbindung;
			lvKalkulation.BeginUpdate();
			lvKalkulation.Items.Clear();
			if (dbConn == null || aktTechnologie == null)
			{
				lvKalkulation.EndUpdate();
				DisplayResultStatus(tbSearchResult, 0);
				return;
			}
			string where = " FROM kalkulation WHERE TechnologieID=" + aktTechnologie.ID.ToString();
			if (cbNurAktuelle.Checked)
				where += " AND bAktuell=1";
			if (tbSuchText.Text.Trim().Length > 0)
				where += " AND " + SucheToolkit.GetSuchString(new string[] { "Nummer", "aBezeichnung" }, tbSuchText.Text);
			foreach (IList row in dbConn.getmore("SELECT KalkulationsID" + where + " ORDER BY Nummer"))
			{
				ListViewItem lvi = new ListViewItem();
				lvi.Tag = Convert.ToInt32(row[0]);
				lvKalkulation.Items.Add(lvi);
				ZeileFüllen(lvi);
				if (vorauswahlID != 0 && (int)lvi.Tag == vorauswahlID || vorauswahlNummer != null && lvi.Text == vorauswahlNummer)
					lvi.Selected = true;
			}
			lvKalkulation.EndUpdate();
			vorauswahlNummer = null;
			DisplayResultStatus(tbSearchResult, lvKalkulation.Items.Count);
		}

		/// <summary>
		/// Liest jede Zeile neu aus der Datenbank; Zeilen, deren Kalkulation nicht mehr steht, entfallen.
		/// </summary>
		public void UpdateListView()
		{
			for (int i = lvKalkulation.Items.Count - 1; i >= 0; i--)
				if (!ZeileFüllen(lvKalkulation.Items[i]))
					lvKalkulation.Items.RemoveAt(i);
		}

		/// <summary>
		/// Schreibt die Werte der Kalkulation in ihre Zeile.
		/// </summary>
		public void UpdateListView(Kalkulation kalkulation)
		{
			ListViewItem lvi = kalkulation == null ? null : lvKalkulation.FindByTag(kalkulation.ID);
			if (lvi != null)
				ZeileFüllen(lvi);
		}

		private bool ZeileFüllen(ListViewItem lvi)
		{
			if (dbConn == null || !(lvi.Tag is int))
				return false;
			ArrayList rows = dbConn.getmore("SELECT Nummer, aBezeichnung, bAktuell, dateLetzteKalk FROM kalkulation WHERE KalkulationsID=" + ((int)lvi.Tag).ToString());
			if (rows == null || rows.Count == 0)
				return false;
			IList row = (IList)rows[0];
			while (lvi.SubItems.Count < lvKalkulation.Columns.Count)
				lvi.SubItems.Add("");
			lvi.SubItems[chNummer.Index].Text = Convert.ToString(row[0]);
			lvi.SubItems[chBezeichnung.Index].Text = Convert.ToString(row[1]);
			lvi.SubItems[chAktuell.Index].Text = row[2] != null && row[2] != DBNull.Value && Convert.ToBoolean(row[2]) ? Sprachtools.Translate("aktuell") : "";
			lvi.SubItems[chLetzteKalkulation.Index].Text = row[3] == null || row[3] == DBNull.Value ? "" : Convert.ToDateTime(row[3]).ToString("g");
			return true;
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			Erweitern();
		}

		private void KalkulationSuchPanel_ExtendedChanged(object sender, EventArgs e)
		{
			// erweitert: die Auswahl "nur aktuelle Kalkulation" über der Trefferzahl
			cbNurAktuelle.Visible = Extended && !aktKalkVersteckt;
			gbSuche.Height = Extended ? 104 : 80;
			tbSearchResult.Top = Extended ? 76 : 52;
		}

		private void InitializeComponent()
		{
			this.gbSuche = new GroupBox();
			this.laSuche = new ZephirLabel();
			this.tbSuchText = new ZephirTextBox();
			this.cbNurAktuelle = new ZephirCheckBox();
			this.buErweitern = new ZephirButton();
			this.tbSearchResult = new SuchergebnisLabel();
			this.gbKalkulationen = new FocusableGroupBox();
			this.lvKalkulation = new ZephirListView();
			this.chNummer = new ColumnHeader();
			this.chBezeichnung = new ColumnHeader();
			this.chAktuell = new ColumnHeader();
			this.chLetzteKalkulation = new ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.gbKalkulationen.SuspendLayout();
			this.SuspendLayout();
			this.laSuche.SetBounds(8, 24, 88, 20);
			this.laSuche.Text = Sprachtools.Translate("Suchbegriff");
			this.tbSuchText.SetBounds(96, 24, 184, 21);
			this.tbSuchText.MaxLength = 100;
			this.buErweitern.SetBounds(288, 23, 32, 23);
			this.buErweitern.Text = ">>";
			this.cbNurAktuelle.SetBounds(96, 50, 224, 20);
			this.cbNurAktuelle.Text = Sprachtools.Translate("nur aktuelle Kalkulation");
			this.cbNurAktuelle.Visible = false;
			this.tbSearchResult.SetBounds(8, 52, 376, 20);
			this.gbSuche.Controls.AddRange(new Control[] { this.laSuche, this.tbSuchText, this.buErweitern, this.cbNurAktuelle, this.tbSearchResult });
			this.gbSuche.Dock = DockStyle.Top;
			this.gbSuche.Height = 80;
			this.gbSuche.Text = Sprachtools.Translate("Suche");
			this.chNummer.Text = Sprachtools.Translate("Nummer");
			this.chNummer.Width = 70;
			this.chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.chBezeichnung.Width = 200;
			this.chAktuell.Text = Sprachtools.Translate("Aktuell");
			this.chAktuell.Width = 70;
			this.chLetzteKalkulation.Text = Sprachtools.Translate("Letzte Kalkulation");
			this.chLetzteKalkulation.Width = 120;
			this.lvKalkulation.Columns.AddRange(new ColumnHeader[] { this.chNummer, this.chBezeichnung, this.chAktuell, this.chLetzteKalkulation });
			this.lvKalkulation.Dock = DockStyle.Fill;
			this.lvKalkulation.FullRowSelect = true;
			this.lvKalkulation.HideSelection = false;
			this.lvKalkulation.MultiSelect = false;
			this.lvKalkulation.View = View.Details;
			this.lvKalkulation.Name = "lvKalkulation";
			this.gbKalkulationen.Controls.Add(this.lvKalkulation);
			this.gbKalkulationen.Dock = DockStyle.Fill;
			this.gbKalkulationen.Text = Sprachtools.Translate("Kalkulationen");
			this.Controls.Add(this.gbKalkulationen);
			this.Controls.Add(this.gbSuche);
			this.Name = "KalkulationSuchPanel";
			this.Size = new System.Drawing.Size(395, 400);
			this.gbSuche.ResumeLayout(false);
			this.gbKalkulationen.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
