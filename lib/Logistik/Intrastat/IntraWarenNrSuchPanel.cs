using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace Logistik.Intrastat
{
	/// <summary>
	/// Suche der Intrastat-Warennummern (Tabelle IntrastatWarenNummern) nach Nummer und Beschreibung.
	/// </summary>
	public class IntraWarenNrSuchPanel : SuchPanel
	{
		private ZephirTextBox tbSuchText;
		private Label laErgebnis;
		private ZephirListView lvWarenNr;
		private ColumnHeader chWarenNr;
		private ColumnHeader chBeschreibung;
		private string vorauswahl;

		public IntraWarenNrSuchPanel()
		{
			tbSuchText = new ZephirTextBox();
			laErgebnis = new Label();
			lvWarenNr = new ZephirListView();
			chWarenNr = new ColumnHeader();
			chBeschreibung = new ColumnHeader();
			GroupBox gbSuche = new GroupBox();
			gbSuche.Text = Sprachtools.Translate("Suche");
			gbSuche.Dock = DockStyle.Top;
			gbSuche.Height = 64;
			tbSuchText.SetBounds(8, 16, 200, 20);
			tbSuchText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbSuchText.TextChanged += OnBenutzereingabe;
			laErgebnis.SetBounds(8, 40, 200, 16);
			gbSuche.Controls.AddRange(new Control[] { tbSuchText, laErgebnis });
			chWarenNr.Text = Sprachtools.Translate("Warennummer");
			chWarenNr.Width = 100;
			chBeschreibung.Text = Sprachtools.Translate("Beschreibung");
			chBeschreibung.Width = 200;
			lvWarenNr.Columns.AddRange(new ColumnHeader[] { chWarenNr, chBeschreibung });
			lvWarenNr.View = View.Details;
			lvWarenNr.FullRowSelect = true;
			lvWarenNr.HideSelection = false;
			lvWarenNr.MultiSelect = false;
			lvWarenNr.Dock = DockStyle.Fill;
			Controls.Add(lvWarenNr);
			Controls.Add(gbSuche);
		}

		public override ZephirListView ActiveListView => lvWarenNr;

		public ZephirListView WarenNrListView => lvWarenNr;

		/// <summary>Die Warennummer, die nach der nächsten Suche gewählt wird.</summary>
		public void VorauswahlSetzen(string Warennummer)
		{
			vorauswahl = Warennummer;
		}

		/// <summary>Sucht neu mit dem eingegebenen Text.</summary>
		public void Laden()
		{
			SucheBeginnen();
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null)
				dbConn = User?.Datenbankverbindung;
			if (dbConn == null)
				return;
			lvWarenNr.Items.Clear();
			string where = " FROM IntrastatWarenNummern WHERE " + SucheToolkit.GetSuchString(new[] { "aWarenNummer", "aBeschreibung" }, tbSuchText.Text);
			DisplayResultStatus(laErgebnis, Convert.ToInt32(dbConn.gettext("SELECT COUNT(*)" + where)));
			foreach (IList zeile in dbConn.getmore("SELECT WarenNummernID, aWarenNummer, aBeschreibung" + where + " ORDER BY aWarenNummer"))
			{
				ListViewItem item = new ListViewItem(new string[] { zeile[1].ToString(), zeile[2].ToString() });
				item.Tag = Convert.ToInt32(zeile[0]);
				lvWarenNr.Items.Add(item);
				if (vorauswahl != null && string.Compare(zeile[1].ToString(), vorauswahl, true) == 0)
					item.Selected = true;
			}
			vorauswahl = null;
			EnsureListViewSelected(lvWarenNr);
		}

		/// <summary>Schreibt Nummer und Beschreibung der Warennummer in ihre Zeile.</summary>
		public void UpdateListViewItem(ListViewItem Item, IntraWarenNr WarenNr)
		{
			Item.SubItems[chWarenNr.Index].Text = WarenNr.IntraWarenNummer;
			Item.SubItems[chBeschreibung.Index].Text = WarenNr.IntraWarenNrBeschreibung;
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}
	}
}
