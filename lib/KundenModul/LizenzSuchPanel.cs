using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace KundenModul
{
	/// <summary>
	/// Suche der vergebenen Lizenzen (Tabelle lizenzverwaltung) nach Kundennummer, Kunde, Version und Bemerkung.
	/// </summary>
	public class LizenzSuchPanel : SuchPanel
	{
		private ZephirTextBox tbSuchText;
		private Label laErgebnis;
		private ZephirListView lvLizenzen;
		private int displayMax = 5000;

		public LizenzSuchPanel()
		{
			tbSuchText = new ZephirTextBox();
			laErgebnis = new Label();
			lvLizenzen = new ZephirListView();
			GroupBox gbSuche = new GroupBox();
			gbSuche.Text = Sprachtools.Translate("Suche");
			gbSuche.Dock = DockStyle.Top;
			gbSuche.Height = 64;
			tbSuchText.SetBounds(8, 16, 200, 20);
			tbSuchText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbSuchText.TextChanged += delegate { SucheBeginnen(); };
			laErgebnis.SetBounds(8, 40, 200, 16);
			gbSuche.Controls.AddRange(new Control[] { tbSuchText, laErgebnis });
			lvLizenzen.Columns.Add(Sprachtools.Translate("Kunde"), 80);
			lvLizenzen.Columns.Add(Sprachtools.Translate("Firma"), 160);
			lvLizenzen.Columns.Add(Sprachtools.Translate("Version"), 60);
			lvLizenzen.Columns.Add(Sprachtools.Translate("Datum"), 80);
			lvLizenzen.View = View.Details;
			lvLizenzen.FullRowSelect = true;
			lvLizenzen.HideSelection = false;
			lvLizenzen.MultiSelect = false;
			lvLizenzen.Dock = DockStyle.Fill;
			GroupBox gbLizenzen = new GroupBox();
			gbLizenzen.Text = Sprachtools.Translate("Lizenzen");
			gbLizenzen.Dock = DockStyle.Fill;
			gbLizenzen.Controls.Add(lvLizenzen);
			Controls.Add(gbLizenzen);
			Controls.Add(gbSuche);
		}

		public ZephirListView LizenzListView => lvLizenzen;

		public override ZephirListView ActiveListView => lvLizenzen;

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
			lvLizenzen.Items.Clear();
			string where = " FROM lizenzverwaltung l LEFT JOIN kunden k ON l.KundenID=k.KundenID WHERE "
				+ SucheToolkit.GetSuchString(new[] { "k.Nummer", "k.aFirm1", "l.aZPVersion", "l.aBemerkung" }, tbSuchText.Text);
			DisplayResultStatus(laErgebnis, Convert.ToInt32(dbConn.gettext("SELECT COUNT(*)" + where)));
			foreach (IList zeile in dbConn.getmore("SELECT l.LizenzID, k.Nummer, k.aFirm1, l.aZPVersion, l.dateDatum" + where + " ORDER BY k.Nummer, l.dateDatum LIMIT " + displayMax))
			{
				string datum = zeile[4] is DateTime d ? d.ToShortDateString() : "";
				ListViewItem item = new ListViewItem(new string[] { Convert.ToString(zeile[1]), Convert.ToString(zeile[2]), Convert.ToString(zeile[3]), datum });
				item.Tag = Convert.ToInt32(zeile[0]);
				lvLizenzen.Items.Add(item);
			}
			EnsureListViewSelected(lvLizenzen);
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}
	}
}
