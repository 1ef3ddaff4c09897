using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Suchpanel der Arbeitsgänge (Tabelle arbeitsgang, nur Stammarbeitsgänge: KopieNummer 0), gebaut wie
	/// das AusschussgruendeSuchPanel. Der Tag jeder Zeile ist die ArbeitsgangID; die Spalten sind die, die
	/// das ArbeitsgangFormular beim Aktualisieren einer Zeile füllt (Nummer, Bezeichnung, Aktiv, Eigen-,
	/// Fremdleistung). Reine Fremdleistungsarbeitsgänge zeigt es nur nach
	/// SucheBeginnenBeimStartMitFremdleistungsarbeitsgängen.
	/// </summary>
	public class ArbeitsgangSuchPanel : SuchPanel
	{
		private string AlleFelder = Sprachtools.Translate("Alle Felder");
		private string Nummer = Sprachtools.Translate("Nummer");
		private string Bezeichnung = Sprachtools.Translate("Bezeichnung");

		private bool nurAktive;
		private bool mitFremdleistung;
		private string vorauswahl;
		private List<int> gewählteIDs;
		private List<int> letzteSuche = new List<int>();

		private GroupBox gbSuche;
		private ZephirComboBox cobSuchFelder;
		private ZephirTextBox tbSuchText;
		private ZephirLabel laSuche;
		private SuchergebnisLabel tbSearchResult;
		private GroupBox gbArbeitsgänge;
		private ZephirListView lvArbeitsgänge;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chAktiv;
		private ColumnHeader chEigen;
		private ColumnHeader chFremd;

		public ArbeitsgangSuchPanel()
		{
			InitializeComponent();
			cobSuchFelder.Items.AddRange(new object[] { AlleFelder, Nummer, Bezeichnung });
			cobSuchFelder.SelectedItem = AlleFelder;
			tbSuchText.TextChanged += new EventHandler(OnBenutzereingabe);
		}

		public override ZephirListView ActiveListView
		{
			get { return lvArbeitsgänge; }
		}

		public bool MultiSelect
		{
			get { return lvArbeitsgänge.MultiSelect; }
			set { lvArbeitsgänge.MultiSelect = value; }
		}

		/// <summary>
		/// Die markierten Arbeitsgänge; gesetzt werden sie nach der nächsten Suche wieder markiert.
		/// </summary>
		public List<Arbeitsgang> GewaehlteArbeitsgänge
		{
			get
			{
				List<Arbeitsgang> liste = new List<Arbeitsgang>();
				foreach (ListViewItem lvi in lvArbeitsgänge.SelectedItems)
					liste.Add(new Arbeitsgang((int)lvi.Tag));
				return liste;
			}
			set
			{
				gewählteIDs = new List<int>();
				if (value != null)
					foreach (Arbeitsgang ag in value)
						gewählteIDs.Add(ag.ID);
				MarkierungSetzen();
			}
		}

		/// <summary>
		/// Alle Arbeitsgänge, die die letzte Suche gefunden hat.
		/// </summary>
		public IEnumerable<Arbeitsgang> LetzteSuchauswahl
		{
			get
			{
				foreach (int id in letzteSuche.ToArray())
					yield return new Arbeitsgang(id);
			}
		}

		/// <summary>
		/// Nur aktive Arbeitsgänge (bStatus) zeigen; sucht sofort neu.
		/// </summary>
		public void ShowOnlyActivated(bool Yes)
		{
			nurAktive = Yes;
			SucheBeginnen();
		}

		/// <summary>
		/// Die nächste Suche markiert den Arbeitsgang dieser Nummer.
		/// </summary>
		public void VorauswahlSetzen(string Nummer)
		{
			vorauswahl = Nummer;
		}

		public void SucheBeginnenBeimStart()
		{
			mitFremdleistung = false;
			if (SucheBeimStart)
				SucheBeginnen();
		}

		public void SucheBeginnenBeimStartMitFremdleistungsarbeitsgängen()
		{
			mitFremdleistung = true;
			if (SucheBeimStart)
				SucheBeginnen();
		}

		public override void SuchfeldFokussieren()
		{
			this.ActiveControl = tbSuchText;
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null)
				dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current == null ? null : WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
			if (dbConn == null)
				return;

			string such = tbSuchText.Text;
			string feld = (string)cobSuchFelder.SelectedItem;
			string where = " FROM arbeitsgang a WHERE a.KopieNummer = 0";
			if (feld == Nummer)
				where += " AND " + SucheToolkit.GetSuchString(new string[] { "a.aArbeitsgangnummer" }, such);
			else if (feld == Bezeichnung)
				where += " AND " + SucheToolkit.GetSuchString(new string[] { "a.aBezeichnung" }, such);
			else
				where += " AND " + SucheToolkit.GetSuchString(new string[] { "a.aArbeitsgangnummer", "a.aBezeichnung", "a.aBeschreibung" }, such);
			if (nurAktive)
				where += " AND a.bStatus = 1";
			if (!mitFremdleistung)
				where += " AND NOT (a.bFremd = 1 AND a.bEigenleistbar = 0)";

			lvArbeitsgänge.BeginUpdate();
			lvArbeitsgänge.Items.Clear();
			letzteSuche.Clear();
			DisplayResultStatus(tbSearchResult, Convert.ToInt32(dbConn.gettext("SELECT COUNT(*)" + where)));
			foreach (IList row in dbConn.getmore("SELECT a.ArbeitsgangID, a.aArbeitsgangnummer, a.aBezeichnung, a.bStatus, a.bEigenleistbar, a.bFremd" + where + " ORDER BY a.aArbeitsgangnummer"))
			{
				ListViewItem lvi = new ListViewItem(Convert.ToString(row[1]));
				lvi.SubItems.Add(Convert.ToString(row[2]));
				lvi.SubItems.Add(JaNein(row[3]));
				lvi.SubItems.Add(JaNein(row[4]));
				lvi.SubItems.Add(JaNein(row[5]));
				lvi.Tag = Convert.ToInt32(row[0]);
				letzteSuche.Add((int)lvi.Tag);
				lvArbeitsgänge.Items.Add(lvi);
				if (vorauswahl != null && string.Compare(lvi.Text, vorauswahl, true) == 0)
					lvi.Selected = true;
			}
			lvArbeitsgänge.EndUpdate();
			vorauswahl = null;
			MarkierungSetzen();
		}

		private static string JaNein(object wert)
		{
			// bStatus is a text column (default ''): only a number other than 0 or True counts as Ja.
			string text = Convert.ToString(wert);
			bool ja;
			int zahl;
			return (bool.TryParse(text, out ja) ? ja : int.TryParse(text, out zahl) && zahl != 0) ? Sprachtools.S_Ja : Sprachtools.S_Nein;
		}

		private void MarkierungSetzen()
		{
			if (gewählteIDs == null)
				return;
			foreach (ListViewItem lvi in lvArbeitsgänge.Items)
				if (gewählteIDs.Contains((int)lvi.Tag))
					lvi.Selected = true;
		}

		private void InitializeComponent()
		{
			this.gbSuche = new GroupBox();
			this.cobSuchFelder = new ZephirComboBox();
			this.tbSuchText = new ZephirTextBox();
			this.laSuche = new ZephirLabel();
			this.tbSearchResult = new SuchergebnisLabel();
			this.gbArbeitsgänge = new GroupBox();
			this.lvArbeitsgänge = new ZephirListView();
			this.chNummer = new ColumnHeader();
			this.chBezeichnung = new ColumnHeader();
			this.chAktiv = new ColumnHeader();
			this.chEigen = new ColumnHeader();
			this.chFremd = new ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.gbArbeitsgänge.SuspendLayout();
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
			this.chNummer.Width = 100;
			this.chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.chBezeichnung.Width = 180;
			this.chAktiv.Text = Sprachtools.Translate("Aktiv");
			this.chEigen.Text = Sprachtools.Translate("Eigenleistung");
			this.chFremd.Text = Sprachtools.Translate("Fremdleistung");
			this.lvArbeitsgänge.Columns.AddRange(new ColumnHeader[] { this.chNummer, this.chBezeichnung, this.chAktiv, this.chEigen, this.chFremd });
			this.lvArbeitsgänge.Dock = DockStyle.Fill;
			this.lvArbeitsgänge.FullRowSelect = true;
			this.lvArbeitsgänge.HideSelection = false;
			this.lvArbeitsgänge.MultiSelect = false;
			this.lvArbeitsgänge.View = View.Details;
			this.lvArbeitsgänge.Name = "lvArbeitsgänge";
			this.gbArbeitsgänge.Controls.Add(this.lvArbeitsgänge);
			this.gbArbeitsgänge.Dock = DockStyle.Fill;
			this.gbArbeitsgänge.Text = Sprachtools.Translate("Arbeitsgänge");
			this.Controls.Add(this.gbArbeitsgänge);
			this.Controls.Add(this.gbSuche);
			this.Name = "ArbeitsgangSuchPanel";
			this.Size = new System.Drawing.Size(395, 400);
			this.gbSuche.ResumeLayout(false);
			this.gbArbeitsgänge.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
