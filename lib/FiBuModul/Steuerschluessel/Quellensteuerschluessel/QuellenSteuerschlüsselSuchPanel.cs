using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
	/// <summary>
	/// Suchpanel der Quellensteuerschlüssel (Tabelle steuerschluessel, Arten ab SchlüsselArt.Quellensteuerindex):
	/// sucht nach Nummer oder Bezeichnung, wahlweise nur eine Art (QuellenSchlüsselart). Im Artikelmodus zeigt es
	/// nur die Schlüssel, die dem Basisartikel (BasisArtikelID) noch nicht zugeordnet sind. Der Tag jeder Zeile ist
	/// die SteuerschluesselID.
	/// </summary>
	public class QuellenSteuerschlüsselSuchPanel : SuchPanel
	{
		private const string AlleFelder = "Alle Felder";
		private const string Nummer = "Nummer";
		private const string Bezeichnung = "Bezeichnung";

		private GroupBox gbSuche;
		private ZephirLabel lSuchbegriff;
		private ZephirTextBox tbSuchText;
		private ZephirComboBox cobSuchFelder;
		private SuchergebnisLabel tbSearchResult;
		private ZephirListView lvSteuerschlüssel;
		private Timer suchVerzögerungsTimer;
		public ColumnHeader chStSchlID;
		public ColumnHeader chStSchlBez;
		public ColumnHeader chSteuersatz;
		public ColumnHeader chSteuerart;
		public ColumnHeader chBerechnungsbasis;
		public ColumnHeader chMinBetrag;
		public ColumnHeader chMinFaktor;
		public ColumnHeader chMaxFaktor;
		public ColumnHeader chVerkaufsKonto;
		public ColumnHeader chEinkaufsKonto;
		public ColumnHeader chBefreiungskonto;
		public ColumnHeader chGesperrt;
		private SchlüsselArt quellenSchlüsselart;
		private int displayMax = 5000;

		/// <summary>true, solange der Dialog die Vorauswahl setzt (keine Eingabe des Benutzers).</summary>
		public bool Laden { get; set; } = true;

		/// <summary>true: nur die dem Basisartikel noch nicht zugeordneten Schlüssel (Auswahl für die Zuordnung).</summary>
		public bool Artikelmodus { get; set; }

		/// <summary>Der Basisartikel des Artikelmodus.</summary>
		public int BasisArtikelID { get; set; }

		public QuellenSteuerschlüsselSuchPanel()
		{
			InitializeComponent();
			cobSuchFelder.Items.AddRange(new object[] { AlleFelder, Nummer, Bezeichnung });
			cobSuchFelder.SelectedIndex = 0;
		}

		public ZephirListView SteuerschlüsselListView
		{
			get { return lvSteuerschlüssel; }
		}

		public override ZephirListView ActiveListView
		{
			get { return lvSteuerschlüssel; }
		}

		/// <summary>Nicht null: nur Schlüssel dieser Quellensteuerart; die Suche läuft neu.</summary>
		public SchlüsselArt QuellenSchlüsselart
		{
			get { return quellenSchlüsselart; }
			set
			{
				quellenSchlüsselart = value;
				SucheBeginnen();
			}
		}

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		/// <summary>
		/// Eine Nummer sucht nach der Schlüsselnummer, leer oder null sucht alle Felder mit "*".
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			if (!string.IsNullOrEmpty(nummer)) {
				tbSuchText.Text = nummer;
				cobSuchFelder.Text = Nummer;
			} else {
				tbSuchText.Text = "*";
				cobSuchFelder.Text = AlleFelder;
			}
			SucheBeginnen();
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
			tbSuchText.Select();
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null)
				return;
			ParameterArray pA = new ParameterArray();
			string where = " FROM steuerschluessel s WHERE s.eSchluesselart >= @ab";
			pA.Add(new Parameter("ab", SchlüsselArt.Quellensteuerindex));
			string such = tbSuchText.Text.Trim().Replace('*', '%');
			if (such != "" && such != "%") {
				pA.Add(new Parameter("such", "%" + such + "%"));
				if (cobSuchFelder.Text == Nummer)
					where += " AND CAST(s.Nummer AS CHAR) LIKE @such";
				else if (cobSuchFelder.Text == Bezeichnung)
					where += " AND s.aBezeichnung LIKE @such";
				else
					where += " AND (CAST(s.Nummer AS CHAR) LIKE @such OR s.aBezeichnung LIKE @such)";
			}
			if (quellenSchlüsselart != null) {
				where += " AND s.eSchluesselart=@art";
				pA.Add(new Parameter("art", quellenSchlüsselart.ID));
			}
			if (Artikelmodus) {
				where += " AND s.SteuerschluesselID NOT IN (SELECT QStID FROM qstartikelzuordnung WHERE BasisArtikelID=@basis)";
				pA.Add(new Parameter("basis", BasisArtikelID));
			}
			List<int> ids = new List<int>();
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT s.SteuerschluesselID" + where + " ORDER BY s.Nummer", pA.ToArray())) {
				while (dr.Read())
					ids.Add(dr.GetInt32("SteuerschluesselID"));
			}
			lvSteuerschlüssel.BeginUpdate();
			lvSteuerschlüssel.Items.Clear();
			for (int i = 0; i < ids.Count && i < displayMax; i++) {
				Steuerschlüssel s = new Steuerschlüssel(user, ids[i]);
				ListViewItem lvi = new ListViewItem(new string[lvSteuerschlüssel.Columns.Count]);
				lvi.SubItems[chStSchlID.Index].Text = s.StSchlNr.ToString();
				lvi.SubItems[chStSchlBez.Index].Text = s.Bezeichnung;
				lvi.SubItems[chSteuersatz.Index].Text = s.Steuersatz.ToString() + " %";
				lvi.SubItems[chSteuerart.Index].Text = s.Schlüsselart == null ? "" : s.Schlüsselart.Bezeichnung;
				lvi.SubItems[chBerechnungsbasis.Index].Text = s.Berechnungsbasis == null ? "" : s.Berechnungsbasis.Bezeichnung;
				lvi.SubItems[chMinBetrag.Index].Text = s.MinBetrag.ToString();
				lvi.SubItems[chMinFaktor.Index].Text = s.MinBetragsFaktor.ToString();
				lvi.SubItems[chMaxFaktor.Index].Text = s.MaxBetrag.ToString();
				lvi.SubItems[chVerkaufsKonto.Index].Text = s.VerkaufsKonto == null ? "" : s.VerkaufsKonto.KontoNr.ToString();
				lvi.SubItems[chEinkaufsKonto.Index].Text = s.EinkaufsKonto == null ? "" : s.EinkaufsKonto.KontoNr.ToString();
				lvi.SubItems[chBefreiungskonto.Index].Text = s.Befreiungskonto == null ? "" : s.Befreiungskonto.KontoNr.ToString();
				lvi.SubItems[chGesperrt.Index].Text = s.Sperre ? "●" : "";
				lvi.Tag = s.ID;
				lvSteuerschlüssel.Items.Add(lvi);
			}
			lvSteuerschlüssel.EndUpdate();
			DisplayResultStatus(tbSearchResult, ids.Count);
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			if (Laden)
				return;
			suchVerzögerungsTimer.Stop();
			suchVerzögerungsTimer.Start();
		}

		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!Laden)
				SucheBeginnen();
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private static ColumnHeader Spalte(string Text, int Breite)
		{
			return new ColumnHeader { Text = Sprachtools.Translate(Text), Width = Breite };
		}

		private void InitializeComponent()
		{
			gbSuche = new GroupBox();
			lSuchbegriff = new ZephirLabel();
			tbSuchText = new ZephirTextBox();
			cobSuchFelder = new ZephirComboBox();
			tbSearchResult = new SuchergebnisLabel();
			lvSteuerschlüssel = new ZephirListView();
			suchVerzögerungsTimer = new Timer();
			chStSchlID = Spalte("Nr.", 40);
			chStSchlBez = Spalte("Bezeichnung", 150);
			chSteuersatz = Spalte("Satz", 55);
			chSteuerart = Spalte("Art", 110);
			chBerechnungsbasis = Spalte("Berechnungsbasis", 90);
			chMinBetrag = Spalte("Min. Betrag", 70);
			chMinFaktor = Spalte("Min. Faktor", 70);
			chMaxFaktor = Spalte("Max. Betrag", 70);
			chVerkaufsKonto = Spalte("Verkaufskonto", 80);
			chEinkaufsKonto = Spalte("Einkaufskonto", 80);
			chBefreiungskonto = Spalte("Befreiungskonto", 80);
			chGesperrt = Spalte("Gesperrt", 55);
			SuspendLayout();
			lSuchbegriff.Location = new System.Drawing.Point(8, 22);
			lSuchbegriff.Size = new System.Drawing.Size(80, 23);
			lSuchbegriff.Text = Sprachtools.Translate("Suchbegriffe");
			lSuchbegriff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			tbSuchText.Location = new System.Drawing.Point(88, 22);
			tbSuchText.Size = new System.Drawing.Size(180, 21);
			tbSuchText.TextChanged += tbSuchText_TextChanged;
			cobSuchFelder.DropDownStyle = ComboBoxStyle.DropDownList;
			cobSuchFelder.Location = new System.Drawing.Point(274, 22);
			cobSuchFelder.Size = new System.Drawing.Size(110, 23);
			cobSuchFelder.SelectedIndexChanged += cobSuchFelder_SelectedIndexChanged;
			tbSearchResult.Location = new System.Drawing.Point(8, 52);
			tbSearchResult.Size = new System.Drawing.Size(376, 16);
			gbSuche.Controls.Add(lSuchbegriff);
			gbSuche.Controls.Add(tbSuchText);
			gbSuche.Controls.Add(cobSuchFelder);
			gbSuche.Controls.Add(tbSearchResult);
			gbSuche.Dock = DockStyle.Top;
			gbSuche.Height = 76;
			gbSuche.Text = Sprachtools.Translate("Suche");
			lvSteuerschlüssel.Columns.AddRange(new ColumnHeader[] { chStSchlID, chStSchlBez, chSteuersatz, chSteuerart, chBerechnungsbasis,
				chMinBetrag, chMinFaktor, chMaxFaktor, chVerkaufsKonto, chEinkaufsKonto, chBefreiungskonto, chGesperrt });
			lvSteuerschlüssel.Dock = DockStyle.Fill;
			lvSteuerschlüssel.FullRowSelect = true;
			lvSteuerschlüssel.GridLines = true;
			lvSteuerschlüssel.HideSelection = false;
			lvSteuerschlüssel.MultiSelect = false;
			lvSteuerschlüssel.View = View.Details;
			suchVerzögerungsTimer.Interval = 500;
			suchVerzögerungsTimer.Tick += suchVerzögerungsTimer_Tick;
			Controls.Add(lvSteuerschlüssel);
			Controls.Add(gbSuche);
			Name = "QuellenSteuerschlüsselSuchPanel";
			Size = new System.Drawing.Size(400, 500);
			ResumeLayout(false);
		}
	}
}
