/*
 * Search panel that lists delivery terms by code and description from the lieferbedingung table.
 * Text changes start a 500 ms timer whose tick runs the search, and changing the field selection
 * searches at once. A search needs a connection set through DataBase, and without one it does
 * nothing. A code set with VorauswahlSetzen is selected in the next result list and is then
 * cleared.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;


namespace Logistik.Lieferbedingungen
{

	public partial class LieferbedingungSuchPanel : SuchPanel
	{
	    /// <summary>
	    /// SprachID used for the language text join in the search query.
	    /// </summary>
	    private int defaultSprachID = 1;
	    private string lieferbedingung;
	    /// <summary>
	    /// Upper limit on the rows put into the list; the count in the status still shows the full
	    /// total.
	    /// </summary>
	    private int displayMax = 5000;
	    private string AlleFelder = Sprachtools.Translate("Alle Felder");
	    private string Bezeichnung = Sprachtools.Translate("Bezeichnung");
	    private string Code = Sprachtools.Translate("Code");

		public LieferbedingungSuchPanel()
		{
			InitializeComponent();
			if (User.Current != null)
			{
				cobSuchFelder.Items.Add(AlleFelder);
				cobSuchFelder.Items.Add(Code);
				cobSuchFelder.Items.Add(Bezeichnung);
				cobSuchFelder.Text = AlleFelder;
			}
		}
		
		/// <summary>
		/// Must be set before searching, because SucheBeginnen returns at once while dbConn is
		/// null.
		/// </summary>
		public DB_Connection DataBase { set { dbConn = value; } }
		public override ZephirListView ActiveListView
		{
			get
			{
				return LieferbedingungListView;
			}
		}
		
		public ZephirListView LieferbedingungsListView
		{
			get
			{
				return LieferbedingungListView;
			}
		}
	    
		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		private void DisplayResultStatus(int Count)
		{
			if (Count > DisplayMax)
				tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", Count, DisplayMax);
			else if (Count == 0)
				tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
			else
				tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", Count);
		}

		public override void Listenwechsel()
		{
			LieferbedingungListView.Focus();
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}

		private void SucheBeginnen(string Search, string SearchLocation)
		{
			if (dbConn == null)
				return;

			LieferbedingungListView.Items.Clear();

				string fromWhere = " FROM lieferbedingung l LEFT JOIN sprachtext t ON l.LieferbedingungID=t.TexteID AND t.SprachID=" + defaultSprachID
								   + " WHERE ";

				// The selected field picks which columns the search text applies to, and an
				// unknown selection matches all rows.
				if (SearchLocation == AlleFelder)
					fromWhere += SucheToolkit.GetSuchString(new[] { "l.aCode", "l.aBeschreibung" }, Search);
				else if (SearchLocation == Code)
					fromWhere += SucheToolkit.GetSuchString(new[] { "l.aCode" }, Search);
				else if (SearchLocation == Bezeichnung)
					fromWhere += SucheToolkit.GetSuchString(new[] { "l.aBeschreibung" }, Search);
				else
					fromWhere += " 1=1 ";

				// The distinct count matches the grouped row query, so the status total agrees
				// with the listed rows.
				int resultCount = Convert.ToInt32(dbConn.gettext("SELECT COUNT(DISTINCT l.LieferbedingungID) " + fromWhere));
				
				base.DisplayResultStatus(tbSearchResult, resultCount);

				string selectAddresses = "SELECT l.LieferbedingungID,l.aCode,l.aBeschreibung "
					+ fromWhere + " GROUP BY l.LieferbedingungID";

				foreach (IList addressList in dbConn.getmore(selectAddresses))
				{
					// Stops adding rows after DisplayMax; the rest are read and skipped.
					if (LieferbedingungListView.Items.Count >= DisplayMax)
						break;
					ListViewItem item = new ListViewItem(addressList[1].ToString());

					item.SubItems.Add(addressList[2].ToString());

					// The Tag holds the LieferbedingungID, and the row with ID 0 is shown in blue.
					item.Tag = int.Parse(addressList[0].ToString());
					if ((int)item.Tag == 0)
						item.ForeColor = System.Drawing.Color.Blue;

					LieferbedingungListView.Items.Add(item);

					//Lieferbedingung vorauswählen
					if (String.Compare(item.SubItems[chCode.Index].Text, lieferbedingung, true) == 0)
						item.Selected = true;
				}
				LieferbedingungsListView.SortBy();
	      // The preselection is used for one search only.
	      lieferbedingung = null;
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		public void VorauswahlSetzen(string Lieferbedingung)
		{
			lieferbedingung = Lieferbedingung;
		}

		private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}

		private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
		{
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, EventArgs e)
		{
			tbSearchResult.Text = "";
			// A running timer is not restarted, so the search runs 500 ms after the first change
			// of a burst of typing, not after the last one.
			if (!suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}
		}
	}
}
