using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace Stammdaten.Länder
{
	/// <summary>
	/// Suche der Länder (Tabelle land) nach Name und Kurzzeichen; darunter die Bundesländer des gewählten Landes.
	/// </summary>
	public class LänderSuchPanel : SuchPanel
	{
		private ZephirTextBox tbSuchText;
		private Label laErgebnis;
		private ZephirListView lvLänder;
		private ZephirListView lvBundesländer;
		public FocusableGroupBox grbLänder;
		public FocusableGroupBox grbBundesländer;
		private int displayMax = 5000;

		public LänderSuchPanel()
		{
			tbSuchText = new ZephirTextBox();
			laErgebnis = new Label();
			lvLänder = new ZephirListView();
			lvBundesländer = new ZephirListView();
			grbLänder = new FocusableGroupBox();
			grbBundesländer = new FocusableGroupBox();
			GroupBox gbSuche = new GroupBox();
			gbSuche.Text = Sprachtools.Translate("Suche");
			gbSuche.Dock = DockStyle.Top;
			gbSuche.Height = 64;
			tbSuchText.SetBounds(8, 16, 200, 20);
			tbSuchText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbSuchText.TextChanged += delegate { SucheBeginnen(); };
			laErgebnis.SetBounds(8, 40, 200, 16);
			gbSuche.Controls.AddRange(new Control[] { tbSuchText, laErgebnis });
			lvLänder.Columns.Add(Sprachtools.Translate("Land"), 200);
			lvLänder.Columns.Add(Sprachtools.Translate("Kurzzeichen"), 80);
			lvBundesländer.Columns.Add(Sprachtools.Translate("Name"), 280);
			foreach (ZephirListView lv in new[] { lvLänder, lvBundesländer })
			{
				lv.View = View.Details;
				lv.FullRowSelect = true;
				lv.HideSelection = false;
				lv.MultiSelect = false;
				lv.Dock = DockStyle.Fill;
			}
			grbLänder.Text = Sprachtools.Translate("Länder");
			grbLänder.Dock = DockStyle.Fill;
			grbLänder.Controls.Add(lvLänder);
			grbBundesländer.Text = Sprachtools.Translate("Bundesländer");
			grbBundesländer.Dock = DockStyle.Bottom;
			grbBundesländer.Height = 160;
			grbBundesländer.Controls.Add(lvBundesländer);
			Controls.Add(grbLänder);
			Controls.Add(grbBundesländer);
			Controls.Add(gbSuche);
		}

		public ZephirListView LänderListView => lvLänder;

		public ZephirListView BundesländerListView => lvBundesländer;

		public override ZephirListView ActiveListView => lvLänder;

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
			lvLänder.Items.Clear();
			string where = " FROM land WHERE " + SucheToolkit.GetSuchString(new[] { "aLandname", "aKrzZeichen" }, tbSuchText.Text);
			DisplayResultStatus(laErgebnis, Convert.ToInt32(dbConn.gettext("SELECT COUNT(*)" + where)));
			foreach (IList zeile in dbConn.getmore("SELECT LandID, aLandname, aKrzZeichen" + where + " ORDER BY aLandname LIMIT " + displayMax))
			{
				ListViewItem item = new ListViewItem(new string[] { zeile[1].ToString(), zeile[2].ToString() });
				item.Tag = Convert.ToInt32(zeile[0]);
				lvLänder.Items.Add(item);
			}
			EnsureListViewSelected(lvLänder);
		}

		/// <summary>Füllt die Liste mit den Bundesländern des Landes (Tag: das Bundesland).</summary>
		public void BundesländerAuflisten(Land Land)
		{
			lvBundesländer.Items.Clear();
			if (dbConn == null)
				dbConn = User?.Datenbankverbindung;
			foreach (IList zeile in dbConn.getmore("SELECT BundID FROM bundesland WHERE LandID=@land ORDER BY aBundname", new Parameter("land", Land.ID)))
				UpdateBundesländerItem(new Bundesland(Land, Convert.ToInt32(zeile[0])));
		}

		/// <summary>Schreibt Name und Kurzzeichen des Landes in seine Zeile.</summary>
		public void UpdateListViewItem(ListViewItem Item, Land Land)
		{
			Item.Tag = Land.ID;
			Item.SubItems[0].Text = Land.Ländername;
			Item.SubItems[1].Text = Land.KurzZeichen;
		}

		/// <summary>Zeigt das Bundesland in seiner Zeile (neu angelegt, falls es noch keine hat).</summary>
		public void UpdateBundesländerItem(Bundesland Bundesland)
		{
			ListViewItem item = lvBundesländer.FindByTag(Bundesland) ?? lvBundesländer.CreateNewItem(Bundesland);
			item.SubItems[0].Text = Bundesland.Name;
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}
	}
}
