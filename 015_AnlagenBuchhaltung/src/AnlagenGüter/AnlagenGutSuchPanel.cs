/*
 * Searches fixed assets: the search text, the chosen search field and the filter controls are
 * turned into one SQL SELECT over Anlagegut and its joined tables. The query is handed to a
 * virtual list view, which loads the rows itself and calls lvAnlageGut_QueryItem to fill each
 * visible row; afterwards the result count is shown in the status label. The constructor sets the
 * user first, because the user supplies dbConn, and only then fills the combos and column types.
 * Most control events only forward to the base class's OnBenutzereingabe, while changing the
 * search field starts a search directly. The tab stops of the extended filters follow the base
 * class's Extended state, both at construction and in Erweitern.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using WindowsControlLibrary;

namespace AnlagenBuchhaltung.AnlagenGüter
{
	/// <summary>
	/// Summary description for AnlagenGutSuchPanel.
	/// </summary>
	public class AnlagenGutSuchPanel : SuchPanel
	{
		/// <summary>
		/// Holds the full SQL text of the last search. It stays null until a search gets past the
		/// dbConn check in SucheBeginnen.
		/// </summary>
		private string		completequery;

		#region VS code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		/// <summary>
		/// Public, so callers can read or set the search text directly; VorauswahlSetzen writes to
		/// it as well.
		/// </summary>
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		/// <summary>
		/// This list is virtual: rows are not added here but filled on demand by
		/// lvAnlageGut_QueryItem, which InitializeComponent wires to its QueryItem event.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvAnlageGut;
		private System.Windows.Forms.GroupBox gbAnlagegut;
		public System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuche;
		/// <summary>
		/// The Index of each header is used both for the column-type array in the constructor and
		/// for addressing subitems in lvAnlageGut_QueryItem.
		/// </summary>
		public System.Windows.Forms.ColumnHeader chInventarNr;
		public System.Windows.Forms.ColumnHeader chBezeichnung;
		public System.Windows.Forms.ColumnHeader chStandort;
		public System.Windows.Forms.ColumnHeader chNutzer;
		public System.Windows.Forms.ColumnHeader chKategorie;
		public System.Windows.Forms.ColumnHeader chKaufdatum;
		public System.Windows.Forms.ColumnHeader chEinkaufspreis;
		public System.Windows.Forms.ColumnHeader chLieferant;
		public System.Windows.Forms.ColumnHeader chAnschaffungskosten;
		public System.Windows.Forms.ColumnHeader chNutzungsdauer;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbGeringwertigesWG;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbWechselOptimal;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAbschrVom;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAbschrBis;
		/// <summary>
		/// Filled from AnlagenKategorien in the constructor; its selected text becomes a LIKE
		/// condition on the category name in SucheBeginnen.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobKategorie;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		public System.Windows.Forms.ColumnHeader chSeriennummer;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbVollabgeschriebeneAusblenden;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNurVerschrottungAnzeigen;
		private System.Windows.Forms.Button buErweitern;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbVerschotteteAusblenden;
		/// <summary>
		/// Hidden by the designer (Visible = false); its state is read only through
		/// VerschrottungBerücksichtigen.
		/// </summary>
		private System.Windows.Forms.CheckBox cbVerschrottungBerücksichtigen;
        #endregion

        /// <summary>
        /// SucheBeginnen compares the selected combo item with these translated strings by value.
        /// The combo items and these comparisons must therefore come from the same fields.
        /// </summary>
        private readonly string AlleFelder = Sprachtools.Translate("Alle Felder");
        private readonly string Bezeichnung = Sprachtools.Translate("Bezeichnung");
        private readonly string Inventarnummer = Sprachtools.Translate("Inventarnummer");
        private readonly string Kategorie = Sprachtools.Translate("Kategorie");
        private readonly string Lieferant = Sprachtools.Translate("Lieferant");
        private readonly string Nutzer = Sprachtools.Translate("Nutzer");
        private readonly string Seriennummer = Sprachtools.Translate("Seriennummer");

        /// <summary>
        /// The user must be set before InitializeComponent and before the category combo is filled,
        /// because the User setter supplies dbConn. With no current user, the constructor returns
        /// early, so the field list, the column types and the categories stay empty.
        /// </summary>
        public AnlagenGutSuchPanel()
        {
            User = User.Current;

            InitializeComponent();

            // InitializeComponent has already run at this point, so the panel still lays out its
            // controls when there is no user.
            if (User == null)
                return;

            // Filters in the collapsed area are taken out of the tab order, so that tabbing does
            // not land on controls the user cannot see.
            if (Extended)
            {
                dateAbschrVom.TabStop = true;
                dateAbschrBis.TabStop = true;
                cbVollabgeschriebeneAusblenden.TabStop = true;
                cbGeringwertigesWG.TabStop = true;
                cbWechselOptimal.TabStop = true;
                cbNurVerschrottungAnzeigen.TabStop = true;
                cbVerschotteteAusblenden.TabStop = true;
            }
            else
            {
                dateAbschrVom.TabStop = false;
                dateAbschrBis.TabStop = false;
                cbVollabgeschriebeneAusblenden.TabStop = false;
                cbGeringwertigesWG.TabStop = false;
                cbWechselOptimal.TabStop = false;
                cbNurVerschrottungAnzeigen.TabStop = false;
                cbVerschotteteAusblenden.TabStop = false;
            }

            cobSuche.Items.Add(AlleFelder);
            cobSuche.Items.Add(Bezeichnung);
            cobSuche.Items.Add(Inventarnummer);
            cobSuche.Items.Add(Nutzer);
            cobSuche.Items.Add(Lieferant);
            cobSuche.Items.Add(Kategorie);
            cobSuche.Items.Add(Seriennummer);
            // Setting Text on this DropDownList combo selects the matching item and raises
            // SelectedIndexChanged. The handler starts no search yet, because tbSuche is still
            // empty.
            cobSuche.Text = AlleFelder;

            cbGeringwertigesWG.Checked = false;
            cbWechselOptimal.Checked = false;
            cbNurVerschrottungAnzeigen.Checked = false;
            cbVerschotteteAusblenden.Checked = false;

            // Column types are indexed by each header's Index, so they stay correct if the
            // designer reorders the columns.
            ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[lvAnlageGut.Columns.Count];
            // chSeriennummer gets no entry here, so its slot keeps the zero value of
            // ZephirColumnTypes. The array length equals the column count, which is eleven.
            columnTypes[chInventarNr.Index] = ZephirColumnTypes.Default;
            columnTypes[chKaufdatum.Index] = ZephirColumnTypes.Date;
            columnTypes[chAnschaffungskosten.Index] = ZephirColumnTypes.Decimal;
            columnTypes[chBezeichnung.Index] = ZephirColumnTypes.Text;
            columnTypes[chEinkaufspreis.Index] = ZephirColumnTypes.Decimal;
            columnTypes[chKategorie.Index] = ZephirColumnTypes.Text;
            columnTypes[chLieferant.Index] = ZephirColumnTypes.Text;
            columnTypes[chNutzer.Index] = ZephirColumnTypes.Text;
            columnTypes[chNutzungsdauer.Index] = ZephirColumnTypes.Integer;
            columnTypes[chStandort.Index] = ZephirColumnTypes.Text;
            lvAnlageGut.SetColumnTypes(columnTypes);

            // The initial sort is by inventory number, ascending.
            lvAnlageGut.SetSortingColumn("aInventarNr", true);

            // This call needs dbConn, which exists only because the user was set at the top of the
            // constructor. The names come from aKategorieName and the IDs from KategorieID.
            cobKategorie.SetContent("Kategorie", dbConn, "AnlagenKategorien", "KategorieID", "aKategorieName");   
        }

        /// <summary>
        /// The base class works with this list as the panel's active list view.
        /// </summary>
        public override ZephirListView ActiveListView => lvAnlageGut;


        /// <summary>
        /// Returns the same control as ActiveListView, but typed as the concrete virtual list view.
        /// </summary>
        public WindowsControlLibrary.SpecialControls.ZephirVirtualListView	AnlageGutListView	{ get{ return lvAnlageGut; } }

		/// <summary>
		/// Setting the user also caches its database connection. Setting null keeps the previous
		/// dbConn.
		/// </summary>
		public override User User
		{
			set
			{
				user = value;
				if(value != null)
				{
					dbConn = user.Datenbankverbindung;
				}
			}
		}

		/// <summary>
		/// Returns null until the first search has run. After that it holds the last query text,
		/// including the GROUP BY clause.
		/// </summary>
		public string	Query	{ get{ return completequery; } }

        /// <summary>
        /// Passes the state of the designer-hidden checkbox on to callers.
        /// </summary>
        public bool VerschrottungBerücksichtigen => cbVerschrottungBerücksichtigen.Checked;

        /// <summary>
        /// After the base class toggles the extended state, the tab order of the extended filters
        /// is synced to it, the same way as in the constructor.
        /// </summary>
        public override void Erweitern()
        {
            // The base class switches Extended here. The tab stops below read the new state, so
            // this call must come first.
            OnErweitern(buErweitern);
            if (Extended)
            {
                dateAbschrVom.TabStop = true;
                dateAbschrBis.TabStop = true;
                cbVollabgeschriebeneAusblenden.TabStop = true;
                cbGeringwertigesWG.TabStop = true;
                cbWechselOptimal.TabStop = true;
                cbNurVerschrottungAnzeigen.TabStop = true;
                cbVerschotteteAusblenden.TabStop = true;
            }
            else
            {
                dateAbschrVom.TabStop = false;
                dateAbschrBis.TabStop = false;
                cbVollabgeschriebeneAusblenden.TabStop = false;
                cbGeringwertigesWG.TabStop = false;
                cbWechselOptimal.TabStop = false;
                cbNurVerschrottungAnzeigen.TabStop = false;
                cbVerschotteteAusblenden.TabStop = false;
            }
        }

        /// <summary>
        /// Public entry point for a search. It passes the current search text and the display text
        /// of the selected search field to the private overload.
        /// </summary>
        public override void SucheBeginnen()
		{
			// SelectedItem is expected to be set; the constructor preselects "Alle Felder" for
			// this reason.
			SucheBeginnen(tbSuche.Text, cobSuche.SelectedItem.ToString());
		}
		
		/// <summary>
		/// Search is the raw text from tbSuche, and SearchLocation is a translated field label. A
		/// label matching none of the fields below leads to the 1=1 fallback, so no search
		/// condition is applied.
		/// </summary>
		private void SucheBeginnen(string Search, string SearchLocation)
		{
			// Without a connection nothing happens: the list, completequery and the result label
			// all stay as they were.
			if(dbConn == null)
				return;

			// The workstation name is aliased as aBez so it does not clash with the asset's own
			// aBezeichnung column. lvAnlageGut_QueryItem reads both by these names, and aFirm1
			// supplies the supplier column.
			string selectpart = "SELECT aInventarNr, a.aBezeichnung, aSeriennummer, aKategorieName, lieferant.aFirm1, "+
				"ap.aBezeichnung as aBez, aNutzer, Nutzungsdauer, dateKaufdatum, fpEinkaufspreis, fpAnschaffungskosten, a.AnlagegutID, az.AbZuschrArtID, sk.Nummer";
			// The WHERE clause is built by appending fragments. Every optional filter before the
			// search part ends in "AND ", so a search condition (or the 1=1 fallback) must always
			// follow. Every filter after it starts with " AND ".
			string frompart = " FROM Anlagegut a LEFT JOIN AnlagenKategorien k on  a.KategorieID = k.KategorieID "+
				"LEFT JOIN sachkonto sk on k.AnlageKontoID = sk.SachKontoID "+
				"LEFT JOIN kunden lieferant on lieferant.kundenID=a.lieferantID "+
				"LEFT JOIN Arbeitsplaetze ap on a.ArbeitsplatzID = ap.ArbeitsplatzID "+
				"LEFT JOIN AbZuschreibung az on az.AnlageGutID = a.AnlageGutID "+
				"WHERE ";

            // Verschrottete Anlagegüter anzeigen
            if (cbNurVerschrottungAnzeigen.Checked)
            {
                // Only assets that have at least one abzuschreibung row with AbZuschrArtID 3 pass
                // this condition.
                frompart += "a.AnlagegutID IN (SELECT AnlagegutID FROM abzuschreibung WHERE AbZuschrArtID=3) AND ";
            }

            // Verschrottung und Verkauf ausblenden
            if (cbVerschotteteAusblenden.Checked)
            {
                // Because the next filter is an else-if, checking this box makes
                // cbVollabgeschriebeneAusblenden have no effect on the query.
                frompart += "a.AnlagegutID NOT IN (SELECT AnlagegutID FROM abzuschreibung WHERE AbZuschrArtID=3 OR AbZuschrArtID=4) AND ";
            }
            // Voll abgeschriebene Anlagegüter ausblenden
            else if (cbVollabgeschriebeneAusblenden.Checked)
            {
                // An asset counts as not fully depreciated while its depreciation end date is
                // later than the database's current date or it still has a positive residual
                // value. Scrapped assets are excluded here as well, using the same type code as
                // the scrapping filter above.
                frompart = frompart + "(dateEndeAbschreibung>" + dbConn.Functions.Date.ExpressionString + " OR fpRestwert>0) AND " +
                    "a.AnlagegutID NOT IN (SELECT AnlagegutID FROM abzuschreibung WHERE AbZuschrArtID=3) AND ";
            }
			
			// Suche
			if(SearchLocation == AlleFelder)
			{
				// The fragment from GetSuchString is appended where a condition is expected, right
				// after "WHERE " or after the trailing "AND " of a filter above. The same holds
				// for every branch below.
				frompart += SucheToolkit.GetSuchString(
					new string[] {"aSeriennummer", "aInventarNr", "a.aBezeichnung", "aNutzer", "lieferant.aFirm1", "aKategorieName"},Search);
			}
			else if(SearchLocation == Bezeichnung)
			{
				frompart += SucheToolkit.GetSuchString(new string[] {"a.aBezeichnung"}, Search);
			}
			else if(SearchLocation == Inventarnummer)
			{
				frompart += SucheToolkit.GetSuchString(new string[] {"aInventarNr"}, Search);
			}
			else if(SearchLocation == Nutzer)
			{
                frompart += SucheToolkit.GetSuchString(new string[] { "aNutzer" }, Search);
            }			
			else if(SearchLocation == Lieferant)
			{
				frompart += SucheToolkit.GetSuchString(new string[] {"lieferant.aFirm1"}, Search);
			}
			else if(SearchLocation == Kategorie)
			{
				frompart += SucheToolkit.GetSuchString(new string[] {"aKategorieName"}, Search);
			}
            else if (SearchLocation == Seriennummer)
            {
                frompart += SucheToolkit.GetSuchString(new string[] { "aSeriennummer" }, Search);
            }
			else
			{
				// This fallback keeps the trailing "AND " from the filters above valid when no
				// known search field is selected.
				frompart = frompart + " 1=1 ";
			}

			// Anlagegüter nach Verschrottung nicht zu verwechseln nach Abschreibung
			if(!cbNurVerschrottungAnzeigen.Checked)
			{
				// Nur geringwertige Wirtschaftsgüter
				if(cbGeringwertigesWG.Checked)
				{
					// The threshold for low-value assets is read from the module parameters on
					// every search, not cached.
					frompart = frompart + " AND a.fpEinkaufspreis <= "+
						DbTools.ValueToDBValue(AnlagenBuchhaltung.AbuEinrichtung.AbuParameter.GetAbuParameter().BetragGwG);
				}
			
				// Anlagegüter in Wechseljahr für Abschreibung
				if(cbWechselOptimal.Checked)
				{
					// Worked example: Nutzungsdauer 10 and fpAfaSatz 20 give ROUND(100/20) = 5, so
					// the offset is 10 - 5 + 1 = 6, and an asset whose depreciation started in
					// year Y matches when the database's current year is Y + 6. Only assets using
					// the degressive method are included.
					frompart = frompart + " AND year(a.dateAbschreibung)+(Nutzungsdauer-ROUND(100/fpAfaSatz)+1) = "+
						dbConn.GetDate().Year.ToString()+" AND a.AbschreibungsmethodeID = "+
						((int)AbschreibungsMethode.degressiv).ToString();
				}
			}

			// Suche Abschreibung im Zeitraum
			if(dateAbschrVom.ZephirValue != null && dateAbschrBis.ZephirValue != null)
			{
				// Equal dates are accepted here and restrict the search to that single day.
				if(dateAbschrVom.ZephirValue <= dateAbschrBis.ZephirValue)
				{
					// Both bounds are inclusive.
					frompart = frompart + " AND a.dateAbschreibung <= "+DbTools.DateToDBValue(dateAbschrBis.ZephirValue)+"" +
						" AND a.dateAbschreibung >= "+DbTools.DateToDBValue(dateAbschrVom.ZephirValue);
				}
				else
				{
					// The search still runs after this message, only without any depreciation-date
					// restriction.
					ZephirEvents.Notification(Sprachtools.Translate("Bitte überprüfen Sie Ihre Eingabe!"));
				}
			}
			else if(dateAbschrVom.ZephirValue != null && dateAbschrBis.ZephirValue == null)
			{
				// Open-ended range: only the lower bound applies, and it is inclusive.
				frompart = frompart + " AND a.dateAbschreibung >= "+DbTools.DateToDBValue(dateAbschrVom.ZephirValue);
			}
			else if(dateAbschrBis.ZephirValue != null && dateAbschrVom.ZephirValue == null)
			{
				// Open-ended range: only the upper bound applies, and it is inclusive.
				frompart = frompart + " AND a.dateAbschreibung <= "+DbTools.DateToDBValue(dateAbschrBis.ZephirValue);
			}
			
			// With no category selected, SelectedItem is null and no category condition is added.
			if(cobKategorie.SelectedItem != null)
			{
				// Single quotes in the category name are doubled so that the name stays inside the
				// SQL string literal. The name is matched as a substring.
				frompart = frompart + " AND k.aKategoriename LIKE '%"+cobKategorie.SelectedItem.ToString().Replace("'", "''")+"%'";
			}

			// Grouping by AnlagegutID collapses the several rows that the LEFT JOIN on
			// AbZuschreibung yields for an asset with more than one write-down or write-up entry,
			// so each asset appears once.
			frompart += " GROUP BY a.AnlagegutID";

			// The SELECT part is fixed. Only frompart varies from search to search.
			completequery = selectpart + frompart;
			// The list view runs the query itself, keyed by AnlagegutID. The finished query is
			// also kept in completequery so it can be read through Query.
			lvAnlageGut.Init(User.Current.Datenbankverbindung, completequery, "AnlagegutID", 500);

			// The results are read right after Init, and the base helper shows them in
			// tbSearchResult.
			DisplayResultStatus(tbSearchResult, lvAnlageGut.Results);
			
		}

		/// <summary>
		/// Focus moves the caret into the search box; Select also makes it the active control of
		/// its container.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			tbSuche.Select();
		}

		/// <summary>
		/// Null and empty input both clear the search box.
		/// </summary>
		public void VorauswahlSetzen(string Nummer)
		{
			// Both null and "" lead to an empty box, so a caller can clear the preselection by
			// passing either.
			if (Nummer != null && Nummer != "")
				tbSuche.Text = Nummer;
			else
				tbSuche.Text = "";
		}

		//Sucheergebnisse	
		public void UpdateSearchResult()
		{
            // Refreshes the result label from the list's current Results without building or
            // running a new query.
            DisplayResultStatus(tbSearchResult, lvAnlageGut.Results);
		}

		/// <summary>
		/// The button goes through Erweitern, so a click updates the tab stops in the same way as a
		/// call from code.
		/// </summary>
		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// This handler and the other change and validation handlers below only forward to the base
		/// class's OnBenutzereingabe; none of them builds a query itself.
		/// </summary>
		private void cbGeringwertigesWG_CheckedChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void cbNurVerschrottungAnzeigen_CheckedChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

        private void cbVerschotteteAusblenden_CheckedChanged(object sender, EventArgs e)
        {
			OnBenutzereingabe(sender, e);
		}

		private void cbVollabgeschrieben_CheckedChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void cbWechselOptimal_CheckedChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void cobKategorie_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// Changing the search field only triggers a new search when there is text to search for.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(tbSuche.Text != "")
			{
				// The waiting text is set before the search, and DisplayResultStatus replaces it
				// once SucheBeginnen has filled the list.
				tbSearchResult.Text = Sprachtools.Translate("Bitte warten, Suche läuft...");
				SucheBeginnen();
			}
		}

		/// <summary>
		/// Validating is raised when the picker loses focus, so a date change is reported then and
		/// not on every edit.
		/// </summary>
		private void dateAbschrBis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void dateAbschrVom_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// Fills one virtual row from its data record. Category and workstation names are stored as
		/// ZJson and are shown in the current user's language.
		/// </summary>
		private void lvAnlageGut_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{

			// The format "n2" gives two decimals with the culture's group separator; for example,
			// 1234.5 is shown as "1,234.50" under en-US.
			lvi.SubItems[chAnschaffungskosten.Index].Text = dr.GetDecimal("fpAnschaffungskosten").ToString("n2");
			// The SELECT returns the asset's a.aBezeichnung under the name aBezeichnung, while the
			// workstation name arrives as aBez.
			lvi.SubItems[chBezeichnung.Index].Text = dr.GetString("aBezeichnung");
			lvi.SubItems[chEinkaufspreis.Index].Text = dr.GetDecimal("fpEinkaufspreis").ToString("n2");
			lvi.SubItems[chInventarNr.Index].Text = dr.GetString("aInventarNr");
			lvi.SubItems[chKategorie.Index].Text = new ZJson(User.Current.ISO639_2B, dr.GetString("aKategorieName")).GetString();
			lvi.SubItems[chSeriennummer.Index].Text = dr.GetString("aSeriennummer");
			
			// A missing purchase date is shown as an empty cell.
			if(dr.GetZephirDate("dateKaufdatum") != null)
			{
                // Only the date part is shown, in the current culture's short date pattern.
                lvi.SubItems[chKaufdatum.Index].Text = dr.GetZephirDate("dateKaufdatum").Date.ToShortDateString();
            }
			else
			{
				lvi.SubItems[chKaufdatum.Index].Text = "";
			}
			
			// aFirm1 comes from the kunden row joined as lieferant.
			lvi.SubItems[chLieferant.Index].Text = dr.GetString("aFirm1");
			lvi.SubItems[chNutzer.Index].Text = dr.GetString("aNutzer");
			lvi.SubItems[chNutzungsdauer.Index].Text = dr.GetInt32("Nutzungsdauer").ToString();
			// The workstation name fills the column whose header reads "Arbeitsplatz".
			lvi.SubItems[chStandort.Index].Text = new ZJson(User.Current.ISO639_2B, dr.GetString("aBez")).GetString();

		}


		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		#region Vom Designer generierter Code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only when disposing is true and it has been assigned; the
			// base class always gets its Dispose call.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designercode
		/// <summary>
		/// Creates all controls, sets their layout and wires their events. The constructor calls
		/// this before it touches any control. The search group is docked at the top and the asset
		/// list fills the rest of the panel.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbAnlagegut = new System.Windows.Forms.GroupBox();
            this.lvAnlageGut = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chInventarNr = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.chKategorie = new System.Windows.Forms.ColumnHeader();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chStandort = new System.Windows.Forms.ColumnHeader();
            this.chNutzer = new System.Windows.Forms.ColumnHeader();
            this.chNutzungsdauer = new System.Windows.Forms.ColumnHeader();
            this.chKaufdatum = new System.Windows.Forms.ColumnHeader();
            this.chEinkaufspreis = new System.Windows.Forms.ColumnHeader();
            this.chAnschaffungskosten = new System.Windows.Forms.ColumnHeader();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.cbVerschrottungBerücksichtigen = new System.Windows.Forms.CheckBox();
            this.cbVerschotteteAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbNurVerschrottungAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobKategorie = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateAbschrVom = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateAbschrBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cbVollabgeschriebeneAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbWechselOptimal = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbGeringwertigesWG = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.cobSuche = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.panel1.SuspendLayout();
            this.gbAnlagegut.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAnlagegut);
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(960, 600);
            this.panel1.TabIndex = 18;
            // 
            // gbAnlagegut
            // 
            this.gbAnlagegut.Controls.Add(this.lvAnlageGut);
            this.gbAnlagegut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAnlagegut.Location = new System.Drawing.Point(0, 128);
            this.gbAnlagegut.Name = "gbAnlagegut";
            this.gbAnlagegut.Padding = new System.Windows.Forms.Padding(6);
            this.gbAnlagegut.Size = new System.Drawing.Size(960, 472);
            this.gbAnlagegut.TabIndex = 3;
            this.gbAnlagegut.TabStop = false;
            this.gbAnlagegut.Text = "Anlagegüter";
            // 
            // lvAnlageGut
            // 
            this.lvAnlageGut.AllowColumnReorder = true;
            this.lvAnlageGut.BackColor = System.Drawing.SystemColors.Window;
            this.lvAnlageGut.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chInventarNr,
            this.chBezeichnung,
            this.chSeriennummer,
            this.chKategorie,
            this.chLieferant,
            this.chStandort,
            this.chNutzer,
            this.chNutzungsdauer,
            this.chKaufdatum,
            this.chEinkaufspreis,
            this.chAnschaffungskosten});
            this.lvAnlageGut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAnlageGut.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvAnlageGut.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAnlageGut.FullRowSelect = true;
            this.lvAnlageGut.GridLines = true;
            this.lvAnlageGut.HideSelection = false;
            this.lvAnlageGut.Location = new System.Drawing.Point(6, 20);
            this.lvAnlageGut.Name = "lvAnlageGut";
            this.lvAnlageGut.Protected = false;
            this.lvAnlageGut.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvAnlageGut.RecoverConditions = new bool[5];
            this.lvAnlageGut.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvAnlageGut.RecoverText = "";
            this.lvAnlageGut.SekundärSortierung = null;
            this.lvAnlageGut.Size = new System.Drawing.Size(948, 446);
            this.lvAnlageGut.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvAnlageGut.SpalteAnpassen = true;
            this.lvAnlageGut.SpaltenGeschützt = new int[11];
            this.lvAnlageGut.TabIndex = 3;
            this.lvAnlageGut.TabStop = false;
            this.lvAnlageGut.UseCompatibleStateImageBehavior = false;
            this.lvAnlageGut.View = System.Windows.Forms.View.Details;
            this.lvAnlageGut.ZweiteSortierungZulassen = true;
            this.lvAnlageGut.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvAnlageGut_QueryItem);
            // 
            // chInventarNr
            // 
            this.chInventarNr.Text = "InventarNr";
            this.chInventarNr.Width = 82;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 95;
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennummer";
            this.chSeriennummer.Width = 120;
            // 
            // chKategorie
            // 
            this.chKategorie.Text = "Kategorie";
            this.chKategorie.Width = 85;
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            this.chLieferant.Width = 82;
            // 
            // chStandort
            // 
            this.chStandort.Text = "Arbeitsplatz";
            this.chStandort.Width = 68;
            // 
            // chNutzer
            // 
            this.chNutzer.Text = "Nutzer";
            this.chNutzer.Width = 73;
            // 
            // chNutzungsdauer
            // 
            this.chNutzungsdauer.Text = "Nutzungsdauer";
            this.chNutzungsdauer.Width = 81;
            // 
            // chKaufdatum
            // 
            this.chKaufdatum.Text = "Kaufdatum";
            this.chKaufdatum.Width = 81;
            // 
            // chEinkaufspreis
            // 
            this.chEinkaufspreis.Text = "Einkaufspreis";
            this.chEinkaufspreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinkaufspreis.Width = 89;
            // 
            // chAnschaffungskosten
            // 
            this.chAnschaffungskosten.Text = "Anschaffungskosten";
            this.chAnschaffungskosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAnschaffungskosten.Width = 128;
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.cbVerschrottungBerücksichtigen);
            this.gbSuche.Controls.Add(this.cbVerschotteteAusblenden);
            this.gbSuche.Controls.Add(this.cbNurVerschrottungAnzeigen);
            this.gbSuche.Controls.Add(this.label4);
            this.gbSuche.Controls.Add(this.cobKategorie);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.dateAbschrVom);
            this.gbSuche.Controls.Add(this.dateAbschrBis);
            this.gbSuche.Controls.Add(this.cbVollabgeschriebeneAusblenden);
            this.gbSuche.Controls.Add(this.cbWechselOptimal);
            this.gbSuche.Controls.Add(this.cbGeringwertigesWG);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobSuche);
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(960, 128);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // cbVerschrottungBerücksichtigen
            // 
            this.cbVerschrottungBerücksichtigen.Location = new System.Drawing.Point(760, 95);
            this.cbVerschrottungBerücksichtigen.Name = "cbVerschrottungBerücksichtigen";
            this.cbVerschrottungBerücksichtigen.Size = new System.Drawing.Size(194, 16);
            this.cbVerschrottungBerücksichtigen.TabIndex = 29;
            this.cbVerschrottungBerücksichtigen.Text = "Verschrottungen im Zeitraum berücksichtigen";
            this.cbVerschrottungBerücksichtigen.UseVisualStyleBackColor = true;
            this.cbVerschrottungBerücksichtigen.Visible = false;
            // 
            // cbVerschotteteAusblenden
            // 
            this.cbVerschotteteAusblenden.Location = new System.Drawing.Point(760, 44);
            this.cbVerschotteteAusblenden.Name = "cbVerschotteteAusblenden";
            this.cbVerschotteteAusblenden.Size = new System.Drawing.Size(175, 24);
            this.cbVerschotteteAusblenden.TabIndex = 28;
            this.cbVerschotteteAusblenden.Text = "Abgang ausblenden";
            this.toolTip.SetToolTip(this.cbVerschotteteAusblenden, "blendet verschrottete und verkaufte Anlagegüter aus");
            this.cbVerschotteteAusblenden.UseVisualStyleBackColor = true;
            this.cbVerschotteteAusblenden.CheckedChanged += new System.EventHandler(this.cbVerschotteteAusblenden_CheckedChanged);
            // 
            // cbNurVerschrottungAnzeigen
            // 
            this.cbNurVerschrottungAnzeigen.Location = new System.Drawing.Point(760, 68);
            this.cbNurVerschrottungAnzeigen.Name = "cbNurVerschrottungAnzeigen";
            this.cbNurVerschrottungAnzeigen.Size = new System.Drawing.Size(180, 24);
            this.cbNurVerschrottungAnzeigen.TabIndex = 9;
            this.cbNurVerschrottungAnzeigen.Text = "Nur Verschrottung anzeigen";
            this.cbNurVerschrottungAnzeigen.CheckedChanged += new System.EventHandler(this.cbNurVerschrottungAnzeigen_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 23);
            this.label4.TabIndex = 27;
            this.label4.Text = "Kategorie";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobKategorie
            // 
            this.cobKategorie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKategorie.Location = new System.Drawing.Point(88, 56);
            this.cobKategorie.Name = "cobKategorie";
            this.cobKategorie.SelectedID = 0;
            this.cobKategorie.Size = new System.Drawing.Size(304, 23);
            this.cobKategorie.Sorted = true;
            this.cobKategorie.TabIndex = 2;
            this.cobKategorie.ZJsonSupport = true;
            this.cobKategorie.SelectedIndexChanged += new System.EventHandler(this.cobKategorie_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(416, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(264, 21);
            this.label3.TabIndex = 25;
            this.label3.Text = "Alle Anlagegüter mit Abschreibungsdatum vom ";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(779, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 21);
            this.label2.TabIndex = 24;
            this.label2.Text = "bis";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateAbschrVom
            // 
            this.dateAbschrVom.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAbschrVom.Location = new System.Drawing.Point(688, 20);
            this.dateAbschrVom.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAbschrVom.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAbschrVom.Name = "dateAbschrVom";
            this.dateAbschrVom.Size = new System.Drawing.Size(88, 21);
            this.dateAbschrVom.TabIndex = 4;
            this.dateAbschrVom.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateAbschrVom.Uhrzeitmöglich = false;
            this.dateAbschrVom.Validating += new System.ComponentModel.CancelEventHandler(this.dateAbschrVom_Validating);
            // 
            // dateAbschrBis
            // 
            this.dateAbschrBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAbschrBis.Location = new System.Drawing.Point(816, 20);
            this.dateAbschrBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAbschrBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAbschrBis.Name = "dateAbschrBis";
            this.dateAbschrBis.Size = new System.Drawing.Size(88, 21);
            this.dateAbschrBis.TabIndex = 5;
            this.dateAbschrBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateAbschrBis.Uhrzeitmöglich = false;
            this.dateAbschrBis.Validating += new System.ComponentModel.CancelEventHandler(this.dateAbschrBis_Validating);
            // 
            // cbVollabgeschriebeneAusblenden
            // 
            this.cbVollabgeschriebeneAusblenden.Location = new System.Drawing.Point(418, 44);
            this.cbVollabgeschriebeneAusblenden.Name = "cbVollabgeschriebeneAusblenden";
            this.cbVollabgeschriebeneAusblenden.Size = new System.Drawing.Size(280, 24);
            this.cbVollabgeschriebeneAusblenden.TabIndex = 6;
            this.cbVollabgeschriebeneAusblenden.Text = "Voll abgeschriebene Anlagegüter ausblenden";
            this.cbVollabgeschriebeneAusblenden.CheckedChanged += new System.EventHandler(this.cbVollabgeschrieben_CheckedChanged);
            // 
            // cbWechselOptimal
            // 
            this.cbWechselOptimal.Location = new System.Drawing.Point(418, 92);
            this.cbWechselOptimal.Name = "cbWechselOptimal";
            this.cbWechselOptimal.Size = new System.Drawing.Size(336, 24);
            this.cbWechselOptimal.TabIndex = 8;
            this.cbWechselOptimal.Text = "Anlagegüter im optimalen Wechseljahr für Abschreibung";
            this.cbWechselOptimal.CheckedChanged += new System.EventHandler(this.cbWechselOptimal_CheckedChanged);
            // 
            // cbGeringwertigesWG
            // 
            this.cbGeringwertigesWG.Location = new System.Drawing.Point(418, 68);
            this.cbGeringwertigesWG.Name = "cbGeringwertigesWG";
            this.cbGeringwertigesWG.Size = new System.Drawing.Size(272, 24);
            this.cbGeringwertigesWG.TabIndex = 7;
            this.cbGeringwertigesWG.Text = "Nur geringwertige Wirtschaftsgüter anzeigen";
            this.cbGeringwertigesWG.CheckedChanged += new System.EventHandler(this.cbGeringwertigesWG_CheckedChanged);
            // 
            // buErweitern
            // 
            this.buErweitern.AllowDrop = true;
            this.buErweitern.Location = new System.Drawing.Point(288, 88);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(104, 23);
            this.buErweitern.TabIndex = 3;
            this.buErweitern.Text = "<erweitern>";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cobSuche
            // 
            this.cobSuche.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuche.Location = new System.Drawing.Point(288, 24);
            this.cobSuche.Name = "cobSuche";
            this.cobSuche.SelectedID = 0;
            this.cobSuche.Size = new System.Drawing.Size(104, 23);
            this.cobSuche.TabIndex = 1;
            this.cobSuche.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 88);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(272, 16);
            this.tbSearchResult.TabIndex = 3;
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
            this.tbSuche.MaxLength = 100;
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(192, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 21);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AnlagenGutSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "AnlagenGutSuchPanel";
            this.Size = new System.Drawing.Size(960, 600);
            this.panel1.ResumeLayout(false);
            this.gbAnlagegut.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
