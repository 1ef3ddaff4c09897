using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace Logistik.Fuhrpark
{
	/// <summary>
	/// Suche der Fahrzeuge (Tabelle fahrzeug) nach Nummer, Marke, Typ und Kennzeichen; archivierte nur auf Wunsch.
	/// </summary>
	public class FahrzeugSuchPanel : SuchPanel
	{
		private ZephirTextBox tbSuchText;
		private CheckBox cbArchiv;
		private Label laErgebnis;
		private ZephirListView lvFahrzeuge;
		private ColumnHeader chNr;
		private ColumnHeader chMarke;
		private ColumnHeader chTyp;
		private ColumnHeader chKennzeichen;
		private int displayMax = 5000;

		public FahrzeugSuchPanel()
		{
			tbSuchText = new ZephirTextBox();
			cbArchiv = new CheckBox();
			laErgebnis = new Label();
			lvFahrzeuge = new ZephirListView();
			chNr = new ColumnHeader();
			chMarke = new ColumnHeader();
			chTyp = new ColumnHeader();
			chKennzeichen = new ColumnHeader();
			GroupBox gbSuche = new GroupBox();
			gbSuche.Text = Sprachtools.Translate("Suche");
			gbSuche.Dock = DockStyle.Top;
			gbSuche.Height = 84;
			tbSuchText.SetBounds(8, 16, 200, 20);
			tbSuchText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbSuchText.TextChanged += OnBenutzereingabe;
			cbArchiv.SetBounds(8, 40, 200, 20);
			cbArchiv.Text = Sprachtools.Translate("Archivierte einbeziehen");
			cbArchiv.CheckedChanged += OnBenutzereingabe;
			laErgebnis.SetBounds(8, 62, 200, 16);
			gbSuche.Controls.AddRange(new Control[] { tbSuchText, cbArchiv, laErgebnis });
			chNr.Text = Sprachtools.Translate("Nummer");
			chMarke.Text = Sprachtools.Translate("Marke");
			chTyp.Text = Sprachtools.Translate("Typ");
			chKennzeichen.Text = Sprachtools.Translate("Kennzeichen");
			lvFahrzeuge.Columns.AddRange(new ColumnHeader[] { chNr, chMarke, chTyp, chKennzeichen });
			lvFahrzeuge.View = View.Details;
			lvFahrzeuge.FullRowSelect = true;
			lvFahrzeuge.HideSelection = false;
			lvFahrzeuge.MultiSelect = false;
			lvFahrzeuge.Dock = DockStyle.Fill;
			Controls.Add(lvFahrzeuge);
			Controls.Add(gbSuche);
		}

		public override ZephirListView ActiveListView => lvFahrzeuge;

		/// <summary>Ob archivierte Fahrzeuge mit gesucht werden.</summary>
		public bool ArchivEinbeziehen
		{
			get { return cbArchiv.Checked; }
			set { cbArchiv.Checked = value; }
		}

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null)
				dbConn = User?.Datenbankverbindung;
			if (dbConn == null)
				return;
			lvFahrzeuge.Items.Clear();
			string where = " FROM fahrzeug WHERE " + SucheToolkit.GetSuchString(new[] { "FahrzeugNr", "aMarke", "aTyp", "aKennzeichen" }, tbSuchText.Text)
				+ (ArchivEinbeziehen ? "" : " AND bArchiviert=0");
			DisplayResultStatus(laErgebnis, Convert.ToInt32(dbConn.gettext("SELECT COUNT(*)" + where)));
			foreach (IList zeile in dbConn.getmore("SELECT FahrzeugID, FahrzeugNr, aMarke, aTyp, aKennzeichen" + where + " ORDER BY FahrzeugNr LIMIT " + displayMax))
			{
				ListViewItem item = new ListViewItem(new string[] { zeile[1].ToString(), zeile[2].ToString(), zeile[3].ToString(), zeile[4].ToString() });
				item.Tag = Convert.ToInt32(zeile[0]);
				lvFahrzeuge.Items.Add(item);
			}
			EnsureListViewSelected(lvFahrzeuge);
		}

		/// <summary>Schreibt Nummer, Marke, Typ und Kennzeichen des Fahrzeugs in seine Zeile.</summary>
		public void UpdateListView(ListViewItem Item, Fahrzeug Fz)
		{
			Item.Tag = Fz.ID;
			Item.SubItems[chNr.Index].Text = Fz.Fahrzeugnr;
			Item.SubItems[chMarke.Index].Text = Fz.Marke;
			Item.SubItems[chTyp.Index].Text = Fz.Typ;
			Item.SubItems[chKennzeichen.Index].Text = Fz.Kennzeichen;
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}
	}
}
