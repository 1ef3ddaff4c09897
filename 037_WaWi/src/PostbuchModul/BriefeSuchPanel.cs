/*
 * Searches stored letters and shows them in a virtual list. SucheBeginnen reads the filter
 * controls (search text and field, archive, created and changed dates, contact type, address type)
 * and builds one SQL query over briefdokumente, with left joins to the recipient tables. It hands
 * that query to lvBriefe.Init, after which lvBriefe_QueryItem fills each row from a result record
 * by column alias. Filter changes and clicks on the Empfänger or Firma header start a new search.
 * The constructor fills the combo boxes and wires the date and type events only when a user is
 * logged in.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DBI = DatabaseLibrary;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using PersonalModul;
using ProjektModul;

namespace PostbuchModul
{
	#region BriefeSuchPanel
	public class BriefeSuchPanel : SuchPanel
	{
		#region Felder

		/// <summary>
		/// These are the entries of cobSuchFelder. SucheBeginnen compares the chosen text against
		/// them to pick the searched columns. Nummer also serves as the column name read in
		/// lvBriefe_QueryItem.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Nummer = "Nummer";
		private const string Erstellt = "Erstellt";
		private const string Geändert = "Geändert";
		private const string Empfänger = "Empfänger";
		private const string Betreff = "Betreff";
		private const string Bearbeiter = "Bearbeiter";
		private const string Projekt = "Projekt";
		/// <summary>
		/// Used as the header text of chStatus.
		/// </summary>
		private const string Status = "Projektstatus";

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
		private System.Windows.Forms.GroupBox gbBriefe;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvBriefe;
		protected internal System.Windows.Forms.ColumnHeader chEmpfänger;
		protected internal System.Windows.Forms.ColumnHeader chBetreff;
		protected internal System.Windows.Forms.ColumnHeader chBearbeiter;
		protected internal System.Windows.Forms.ColumnHeader chProjekt;
		protected internal System.Windows.Forms.ColumnHeader chStatus;
		protected internal System.Windows.Forms.ColumnHeader chErstellt;
		protected internal System.Windows.Forms.ColumnHeader chGeändert;
		private WindowsControlLibrary.BaseControls.ZephirButton buErweitern;

		/// <summary>
		/// When this is false, SucheBeginnenBeimSpeichern skips its search. Every call to the
		/// parameterless SucheBeginnen sets it back to true.
		/// </summary>
		public bool SucheBeimSpeichern = true;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateErstellt;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateGeändert;
		private WindowsControlLibrary.BaseControls.ZephirLabel laErstellt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laGeändert;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobAdresstyp;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel laTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAdresstyp;
		private System.Windows.Forms.CheckBox cbErstellt;
		private System.Windows.Forms.CheckBox cbGeändert;
		private System.Windows.Forms.ColumnHeader chFirma;

		/// <summary>
		/// Row limit handed to lvBriefe.Init with each search.
		/// </summary>
		private int displayMax = 500;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		private ZephirCheckBox cbArchiv;
		private ColumnHeader chNummer;

		#endregion

		#region Init

		public BriefeSuchPanel()
		{
			InitializeComponent();

			// Without a current user, the combo boxes keep the designer's entries and the date,
			// type and address-type events are never wired, so those filters start no search.
			if (Benutzerverwaltung.User.Current == null) return;

			// Replaces the designer's entries. Selecting AlleFelder raises
			// cobSuchFelder_SelectedIndexChanged, which InitializeComponent has already wired.
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Nummer);
			cobSuchFelder.Items.Add(Betreff);
			cobSuchFelder.Items.Add(Empfänger);
			cobSuchFelder.Items.Add(Bearbeiter);
			cobSuchFelder.Items.Add(Projekt);
			
			cobSuchFelder.SelectedItem = AlleFelder;

			// Anzeigeformat der einzelnen Spalten in Liste einstellen
			ZephirColumnTypes[] spaltenTypen = new ZephirColumnTypes[lvBriefe.Columns.Count];
			// Each list column gets its display type by its index. A column added later without an
			// entry here keeps the enum's default value.
			spaltenTypen[chNummer.Index] = ZephirColumnTypes.Integer;
			spaltenTypen[chBearbeiter.Index] = ZephirColumnTypes.String;
			spaltenTypen[chBetreff.Index] = ZephirColumnTypes.String;
			spaltenTypen[chEmpfänger.Index] = ZephirColumnTypes.String;
			spaltenTypen[chErstellt.Index] = ZephirColumnTypes.Date;
			spaltenTypen[chFirma.Index] = ZephirColumnTypes.String;
			spaltenTypen[chProjekt.Index] = ZephirColumnTypes.String;
			spaltenTypen[chGeändert.Index] = ZephirColumnTypes.Date;
			spaltenTypen[chStatus.Index] = ZephirColumnTypes.String;
			lvBriefe.SetColumnTypes(spaltenTypen);

			// Loads the contact types from the database, then puts an empty entry first.
			// SucheBeginnen applies no contact-type filter while the text is empty.
			cobTyp.SetContent("Kontaktart", Benutzerverwaltung.User.Current.Datenbankverbindung, "Kontaktart", "KontaktartID", "aKontaktart");
			cobTyp.Items.Insert(0, "");
			cobTyp.DropDownStyle = ComboBoxStyle.DropDownList;
            // Sonstige is removed, so it cannot be picked as a filter, yet lvBriefe_QueryItem
            // still displays letters of that type. These items, the designer's empty entry and
            // Sorted=true together decide the positions that the SelectedIndex checks in
            // SucheBeginnen compare against.
            cobAdresstyp.Items.AddRange(PostAdresstyp.GetValues());
			cobAdresstyp.Items.Remove(PostAdresstyp.Sonstige);
            cobAdresstyp.DropDownStyle = ComboBoxStyle.DropDownList;

			// These are wired only after the combo boxes are filled, so the setup above runs no
			// search. Each of these handlers calls SucheBeginnen directly.
			dateGeändert.ContentChanged += new EventHandler(dateGeändert_ContentChanged);
			dateErstellt.ContentChanged += new EventHandler(dateErstellt_ContentChanged);
			cobAdresstyp.SelectedIndexChanged += new EventHandler(cobAdresstyp_SelectedIndexChanged);
			cobTyp.SelectedIndexChanged += new EventHandler(cobTyp_SelectedIndexChanged);
			cbErstellt.CheckedChanged += new EventHandler(cbErstellt_CheckedChanged);
			cbGeändert.CheckedChanged += new EventHandler(cbGeändert_CheckedChanged);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Referenz auf die aktive Listenansicht
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get 
			{
				return lvBriefe;
			}
		}


		public ZephirListView BriefeListView
        {
            get { return lvBriefe; }
        }

        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }
        /// <summary>
        /// Searches again only while SucheBeimSpeichern is true.
        /// </summary>
        public void SucheBeginnenBeimSpeichern()
        {
            if (SucheBeimSpeichern) SucheBeginnen();
        }
        
		#endregion

		public override void SucheBeginnen()
		{
			// Re-enables search-on-save and passes ID 0, which adds no restriction to a single
			// letter.
			SucheBeimSpeichern = true;
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text, 0);
		}

        /// <summary>
        /// Runs the current search limited to the letter with this BriefdokumentID, then tries to
        /// focus row 0. Any exception from that focus call is swallowed.
        /// </summary>
        public void SucheBeginnen(int ID)
        {
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text, ID);
            try
            {
                lvBriefe.SetFocusSelection(0, true);
            }
            catch { }
        }

        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }

		/// <summary>
		/// Builds the query in three parts: a SELECT whose column positions 3 and 4 depend on
		/// sorting, a FROM with joins, and a WHERE. The WHERE is the search-text condition followed
		/// by one AND clause per active filter. The method then reloads lvBriefe and updates the
		/// result label. It does nothing while dbConn is null.
		/// </summary>
		private void SucheBeginnen(string suchstring, string spalte, int ID)
		{
			if (dbConn == null)
				return;

			// Result columns 0 to 4 line up by index with chNummer, chErstellt, chGeändert,
			// chEmpfänger and chFirma. By default spName sits under Empfänger and afName under
			// Firma. The variants below only change which name expressions fill positions 3 and 4.
			// Each variant keeps the same aliases, so lvBriefe_QueryItem, which reads by alias, is
			// unaffected.
			string sql = "SELECT b.Nummer, b.dateErstellt, b.dateGeaendert, CONCAT(s4.aVName,' ',s4.aName) AS spName, CONCAT(s4.afirmBez1,' ',s4.aFirmBez2) AS afName, b.aBetreff, u.aName,  p.aBezeichnung, p.eStatus,  b.briefdokumentID,   b.eAdresstyp, CONCAT(s1.aVName,' ',s1.aName) AS pName, CONCAT(s2.aVName,' ',s2.aName) AS lName, CONCAT(s3.afirm1,' ',s3.aFirm2) AS fName, s3.nummer , ku.nummer, b.eRecht ";
			if (lvBriefe.SortColumn == chEmpfänger.Index)
			{
				//fName und Adressatname austauschen wegen Sortierung in der Liste
				if (cobAdresstyp.SelectedIndex == 3 || cobAdresstyp.SelectedIndex == 4)
				{
					// Example: sorting by Empfänger with address-type index 3 or 4 puts fName at
					// position 3 and moves spName to the end.
					sql = "SELECT b.Nummer, b.dateErstellt, b.dateGeaendert, CONCAT(s3.afirm1,' ',s3.aFirm2) AS fName, CONCAT(s4.afirmBez1,' ',s4.aFirmBez2) AS afName, b.aBetreff, u.aName,  p.aBezeichnung, p.eStatus,  b.briefdokumentID,   b.eAdresstyp, CONCAT(s1.aVName,' ',s1.aName) AS pName, CONCAT(s2.aVName,' ',s2.aName) AS lName, CONCAT(s4.aVName,' ',s4.aName) AS spName, s3.nummer , ku.nummer, b.eRecht ";
				}
			}
			if (lvBriefe.SortColumn == chFirma.Index)
			{
				//fName und Adressatname austauschen wegen Sortierung in der Liste
				if (cobAdresstyp.SelectedIndex == 3 || cobAdresstyp.SelectedIndex == 4)
				{
					// Sorting by Firma with index 3 or 4 puts fName at position 4 in place of
					// afName.
					sql = "SELECT b.Nummer, b.dateErstellt, b.dateGeaendert, CONCAT(s4.aVName,' ',s4.aName) AS spName, CONCAT(s3.afirm1,' ',s3.aFirm2) AS fName, b.aBetreff, u.aName,  p.aBezeichnung, p.eStatus,  b.briefdokumentID,   b.eAdresstyp, CONCAT(s1.aVName,' ',s1.aName) AS pName, CONCAT(s2.aVName,' ',s2.aName) AS lName, CONCAT(s4.afirmBez1,' ',s4.aFirmBez2) AS afName, s3.nummer , ku.nummer, b.eRecht ";
				}
			}

			//wenn sortiert wird
			if (lvBriefe.SortColumn == chEmpfänger.Index && cobAdresstyp.SelectedIndex == 5)
			{
				// When sorting by Empfänger, index 5 puts pName at position 3 and index 2 (next
				// branch) puts lName there. These indexes don't overlap the 3/4 case, so at most
				// one variant replaces the default.
				sql = "SELECT b.Nummer, b.dateErstellt, b.dateGeaendert, CONCAT(s1.aVName,' ',s1.aName) AS pName, CONCAT(s4.afirmBez1,' ',s4.aFirmBez2) AS afName, b.aBetreff, u.aName,  p.aBezeichnung, p.eStatus,  b.briefdokumentID,   b.eAdresstyp, CONCAT(s2.aVName,' ',s2.aName) AS lName, CONCAT(s4.aVName,' ',s4.aName) AS spName, CONCAT(s3.afirm1,' ',s3.aFirm2) AS fName, s3.nummer , ku.nummer, b.eRecht ";
			}
			else if (lvBriefe.SortColumn == chEmpfänger.Index && cobAdresstyp.SelectedIndex == 2)
			{
				sql = "SELECT b.Nummer, b.dateErstellt, b.dateGeaendert, CONCAT(s2.aVName,' ',s2.aName) AS lName, CONCAT(s4.afirmBez1,' ',s4.aFirmBez2) AS afName, b.aBetreff, u.aName,  p.aBezeichnung, p.eStatus,  b.briefdokumentID,   b.eAdresstyp, CONCAT(s1.aVName,' ',s1.aName) AS pName, CONCAT(s4.aVName,' ',s4.aName) AS spName, CONCAT(s3.afirm1,' ',s3.aFirm2) AS fName, s3.nummer , ku.nummer, b.eRecht ";
			}

			// Each recipient table joins only for its own address types: s1 for Personal, s2 for
			// Leiharbeiter, s4 for Ansprechpartner or Sonstige, and s3 for the supplier and
			// customer types. ku is the customer reached through the contact person s4. All joins
			// are LEFT, so letters without a project, contact type, recipient or editor are kept.
			sql += "FROM briefdokumente b" +
                " LEFT JOIN projekte p ON p.ProjektID=b.projektID"+
				" LEFT JOIN kontaktart k ON k.kontaktartID=b.brieftypID" +
                " LEFT JOIN personal s1 ON b.eAdresstyp=" + PostAdresstyp.Personal.ID+" AND s1.persID=b.EmpfaengerID" +
				" LEFT JOIN leiharbeiter s2 ON b.eAdresstyp=" + PostAdresstyp.Leiharbeiter.ID+ " AND s2.leihArbID=b.EmpfaengerID" +
                " LEFT JOIN ansprechpartner s4 ON (b.eAdresstyp="+ PostAdresstyp.Ansprechpartner.ID+" OR b.eAdresstyp="+ PostAdresstyp.Sonstige.ID+") AND s4.anspID=b.EmpfaengerID" +
                " LEFT JOIN kunden ku ON s4.KundenID= ku.KundenID "+
                " LEFT JOIN kunden s3 ON (b.eAdresstyp="+ PostAdresstyp.LieferantHersteller.ID+" OR b.eAdresstyp="+ PostAdresstyp.KundeInteressent.ID+") AND s3.kundenID=b.EmpfaengerID" +
				" LEFT JOIN user u ON u.UserID=b.bearbeiterID" +
				" WHERE ";


			if (suchstring == String.Empty)
				suchstring = "*";

			if (spalte == String.Empty)
				spalte = AlleFelder;

			// Any field text other than the five named ones, AlleFelder included, searches all
			// twelve expressions. These include the project status and both customer numbers.
			if (spalte == Betreff)
				sql += SucheToolkit.GetSuchString(new string[] { "b.aBetreff" }, suchstring);
			else if (spalte == Nummer)
                sql += SucheToolkit.GetSuchString(new string[] { "b.Nummer"}, suchstring);
			else if (spalte == Projekt)
				sql += SucheToolkit.GetSuchString(new string[] { "p.aBezeichnung" }, suchstring);
			else if (spalte == Bearbeiter)
				sql += SucheToolkit.GetSuchString(new string[] { "u.aName" }, suchstring);
			else if (spalte == Empfänger)
				sql += SucheToolkit.GetSuchString(new string[] { "CONCAT(s1.aVName,' ',s1.aName)", "CONCAT(s2.aVName,' ',s2.aName)", "CONCAT(s3.afirm1,' ',s3.aFirm2)", "CONCAT(s4.aVName,' ',s4.aName)","s3.Nummer", "ku.Nummer", "CONCAT(s4.afirmBez1,' ',s4.aFirmBez2)" }, suchstring);
			else
                sql += SucheToolkit.GetSuchString(new string[] { "b.Nummer", "u.aName", "b.aBetreff", "p.aBezeichnung","p.eStatus", "s3.Nummer", "ku.Nummer", "CONCAT(s1.aVName,' ',s1.aName)","CONCAT(s2.aVName,' ',s2.aName)", "CONCAT(s3.afirm1,' ',s3.aFirm2)", "CONCAT(s4.aVName,' ',s4.aName)","CONCAT(s4.afirmBez1,' ',s4.aFirmBez2)" }, suchstring);


			// Archived letters are excluded unless the Archiv box is checked.
			if (!cbArchiv.Checked)
			{
				sql = sql + " AND b.bArchiv = 0";
			}

			// A date filter applies only when its checkbox is ticked. It is an exact equality on
			// the picked day's date.
			if (dateErstellt.ZephirValue != null && cbErstellt.Checked)
			{
				sql = sql + " AND b.dateErstellt = '" + DB_Connection.DateToDBString(dateErstellt.ZephirValue.Date) + "'";
			}

			if (dateGeändert.ZephirValue != null && cbGeändert.Checked)
			{
				sql = sql + " AND b.dateGeaendert = '" + DB_Connection.DateToDBString(dateGeändert.ZephirValue.Date) + "'";
			}

			// The empty entry and the text "alle" mean no contact-type filter. Backslashes and
			// single quotes are doubled before quoting, so a'b becomes 'a''b'.
			if (cobTyp.Text != "" && cobTyp.Text != "alle")
			{
				sql = sql + " AND k.aKontaktart = '" + cobTyp.Text.Replace("\\", "\\\\").Replace("'", "''") + "'";
			}

			// The designer's empty entry gives no address-type filter. Any other entry is a
			// PostAdresstyp, and its ID is compared.
			if (cobAdresstyp.Text != "")
			{
				sql = sql + " AND b.eAdresstyp = " + ((PostAdresstyp)cobAdresstyp.SelectedItem).ID;
			}		
			
            if (ID != 0)
            {
                sql = sql + " AND b.BriefdokumentID = " + ID;
            }
            // Letters with eRecht of 2 or higher are listed only for the user who is their editor.
            sql = sql + " AND(eRecht < 2 OR u.UserID=" + Benutzerverwaltung.User.Current.ID + ") ";

			// Init gets the query, briefdokumentID as the row key and displayMax as the row limit;
			// rows are filled later through lvBriefe_QueryItem. The list then scrolls to its last
			// row.
			lvBriefe.Init(dbConn, sql, "briefdokumentID", displayMax);
			DisplayResultStatus(tbSearchResult, lvBriefe.ItemCount);
			if (lvBriefe.ItemCount > 0) lvBriefe.EnsureVisible(lvBriefe.ItemCount - 1);
		}

		/// <summary>
		/// Fills one list row from a result record by alias. The Firma cell is set only for contact
		/// persons and for the company types; other rows leave it untouched.
		/// </summary>
		private void lvBriefe_QueryItem(ListViewItem lvi, DataRecordEx rd)
		{
			// Spaltenwerte zuweisen
            lvi.SubItems[chNummer.Index].Text = rd.GetString(Nummer);
            lvi.SubItems[chErstellt.Index].Text = (new DateTime(rd.GetZephirDate("dateErstellt").Date.Ticks)).ToShortDateString();
            lvi.SubItems[chGeändert.Index].Text = (new DateTime(rd.GetZephirDate("dateGeaendert").Date.Ticks)).ToShortDateString();
            lvi.SubItems[chBetreff.Index].Text = rd.GetString("aBetreff");
            lvi.SubItems[chBearbeiter.Index].Text = rd.GetString("aName");
            lvi.SubItems[chProjekt.Index].Text = rd.GetString("aBezeichnung");
            int iSta = rd.GetNullsafeInt("eStatus");
            // A status of 0 leaves the cell empty. Any other value shows its StatusTyp
            // description.
            lvi.SubItems[chStatus.Index].Text = iSta == 0 ? "" : StatusTyp.GetByID(rd.GetNullsafeInt("eStatus")).Bezeichnung;
            // The recipient text depends on the letter's address type. Personal uses pName,
            // Leiharbeiter lName, Ansprechpartner spName with afName as the firm, and Sonstige
            // afName only. Every other type shows the company fName in both columns.
            PostAdresstyp pat = PostAdresstyp.GetByID(rd.GetInt32("eAdresstyp"));
            if (pat == PostAdresstyp.Personal)
            {
                lvi.SubItems[chEmpfänger.Index].Text = rd.GetString("pName");                
            }
            else if(pat == PostAdresstyp.Leiharbeiter)
            {
                lvi.SubItems[chEmpfänger.Index].Text = rd.GetString("lName");
            }
            else
            {
				if (pat == PostAdresstyp.Ansprechpartner )
				{                 
                    lvi.SubItems[chEmpfänger.Index].Text = rd.GetString("spName");
                    lvi.SubItems[chFirma.Index].Text = rd.GetString("afName");
				}
				else if (pat == PostAdresstyp.Sonstige)
				{
					lvi.SubItems[chEmpfänger.Index].Text = rd.GetString("afName");
				}
				else
				{
					lvi.SubItems[chEmpfänger.Index].Text = rd.GetString("fName");
					lvi.SubItems[chFirma.Index].Text = rd.GetString("fName");
				}  
            }

			// Tag setzen mit BriefdokumentID
			lvi.Tag = rd.GetInt32("briefdokumentID");

			// Hat der Brief die gleiche Nummer wie in der Suche angegeben, dann selektieren
			if (string.Compare(lvi.SubItems[chNummer.Index].Text, tbSuchText.Text, true) == 0)
				lvi.Selected = true;
		}

		/// <summary>
		/// Only sorting by Empfänger or Firma reruns the search, because only those sort columns
		/// change the SELECT column order.
		/// </summary>
		private void lvBriefe_HeaderClicked(object sender, EventArgs e)
		{
			if (lvBriefe.SortColumn == chEmpfänger.Index || lvBriefe.SortColumn == chFirma.Index)
			{
				SucheBeginnen();
			}
		}

        /// <summary>
        /// A change of Checked raises cbArchiv_CheckedChanged, which reports it as user input.
        /// </summary>
        public void CbArchivSetzen(bool ArchivAnzeigen)
        {
            this.cbArchiv.Checked = ArchivAnzeigen;
        }

		#region EreignisHandler

		/// <summary>
		/// The search text, search field and archive box go through OnBenutzereingabe. The date,
		/// type and address-type handlers below search at once instead.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			OnErweitern(buErweitern);
		}

		private void dateGeändert_ContentChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void dateErstellt_ContentChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void cobAdresstyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbErstellt_CheckedChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbGeändert_CheckedChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbArchiv_CheckedChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		#endregion



		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer components only on explicit disposal, then lets the base
			// control dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code

		/// <summary>
		/// Sets up the designer layout. Both date pickers span 1900 to 9999, and cobTyp and
		/// cobAdresstyp start with one empty entry and are sorted. The cobSuchFelder entries set
		/// here are replaced in the constructor. The QueryItem and HeaderClicked events of lvBriefe
		/// are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.cobTyp = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cbArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.cbGeändert = new System.Windows.Forms.CheckBox();
			this.cbErstellt = new System.Windows.Forms.CheckBox();
			this.laAdresstyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobAdresstyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laGeändert = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laErstellt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateGeändert = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateErstellt = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbBriefe = new System.Windows.Forms.GroupBox();
			this.lvBriefe = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chErstellt = new System.Windows.Forms.ColumnHeader();
			this.chGeändert = new System.Windows.Forms.ColumnHeader();
			this.chEmpfänger = new System.Windows.Forms.ColumnHeader();
			this.chFirma = new System.Windows.Forms.ColumnHeader();
			this.chBetreff = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.chProjekt = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.gbBriefe.SuspendLayout();
			this.SuspendLayout();
			//
			// cobTyp
			//
			this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobTyp.IsReadOnly = false;
			this.cobTyp.Items.AddRange(new object[] {
			""});
			this.cobTyp.Location = new System.Drawing.Point(656, 24);
			this.cobTyp.Name = "cobTyp";
			this.cobTyp.Size = new System.Drawing.Size(136, 23);
			this.cobTyp.Sorted = true;
			this.cobTyp.TabIndex = 35;
			//
			// gbSuche
			//
			this.gbSuche.Controls.Add(this.cbArchiv);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Controls.Add(this.cbGeändert);
			this.gbSuche.Controls.Add(this.cbErstellt);
			this.gbSuche.Controls.Add(this.cobTyp);
			this.gbSuche.Controls.Add(this.laAdresstyp);
			this.gbSuche.Controls.Add(this.laTyp);
			this.gbSuche.Controls.Add(this.cobAdresstyp);
			this.gbSuche.Controls.Add(this.laGeändert);
			this.gbSuche.Controls.Add(this.laErstellt);
			this.gbSuche.Controls.Add(this.dateGeändert);
			this.gbSuche.Controls.Add(this.dateErstellt);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.cobSuchFelder);
			this.gbSuche.Controls.Add(this.tbSuchText);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(800, 88);
			this.gbSuche.TabIndex = 1;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			//
			// cbArchiv
			//
            this.cbArchiv.Location = new System.Drawing.Point(184, 56);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(64, 24);
            this.cbArchiv.TabIndex = 39;
            this.cbArchiv.Text = "Archiv";
            this.cbArchiv.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
            //
            // tbSearchResult
            //
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(168, 16);
            this.tbSearchResult.TabIndex = 38;
			//
			// cbGeändert
			//
			this.cbGeändert.Location = new System.Drawing.Point(376, 56);
			this.cbGeändert.Name = "cbGeändert";
			this.cbGeändert.Size = new System.Drawing.Size(16, 24);
			this.cbGeändert.TabIndex = 37;
			//
			// cbErstellt
			//
			this.cbErstellt.Location = new System.Drawing.Point(376, 24);
			this.cbErstellt.Name = "cbErstellt";
			this.cbErstellt.Size = new System.Drawing.Size(16, 24);
			this.cbErstellt.TabIndex = 36;
			//
			// laAdresstyp
			//
			this.laAdresstyp.Location = new System.Drawing.Point(584, 56);
			this.laAdresstyp.Name = "laAdresstyp";
			this.laAdresstyp.Size = new System.Drawing.Size(64, 23);
			this.laAdresstyp.TabIndex = 34;
			this.laAdresstyp.Text = "Adresstyp";
			this.laAdresstyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laTyp
			//
			this.laTyp.Location = new System.Drawing.Point(584, 24);
			this.laTyp.Name = "laTyp";
			this.laTyp.Size = new System.Drawing.Size(32, 23);
			this.laTyp.TabIndex = 33;
			this.laTyp.Text = "Typ";
			this.laTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cobAdresstyp
			//
			this.cobAdresstyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAdresstyp.Items.AddRange(new object[] {
			""});
			this.cobAdresstyp.Location = new System.Drawing.Point(656, 56);
			this.cobAdresstyp.Name = "cobAdresstyp";
			this.cobAdresstyp.Size = new System.Drawing.Size(136, 23);
			this.cobAdresstyp.Sorted = true;
			this.cobAdresstyp.TabIndex = 32;
			//
			// laGeändert
			//
			this.laGeändert.Location = new System.Drawing.Point(392, 56);
			this.laGeändert.Name = "laGeändert";
			this.laGeändert.Size = new System.Drawing.Size(80, 23);
			this.laGeändert.TabIndex = 31;
			this.laGeändert.Text = "geändert am: ";
			this.laGeändert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laErstellt
			//
			this.laErstellt.Location = new System.Drawing.Point(392, 24);
			this.laErstellt.Name = "laErstellt";
			this.laErstellt.Size = new System.Drawing.Size(72, 23);
			this.laErstellt.TabIndex = 30;
			this.laErstellt.Text = "erstellt am: ";
			this.laErstellt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// dateGeändert
			//
			this.dateGeändert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateGeändert.Location = new System.Drawing.Point(480, 56);
			this.dateGeändert.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateGeändert.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateGeändert.Name = "dateGeändert";
			this.dateGeändert.Size = new System.Drawing.Size(88, 24);
			this.dateGeändert.TabIndex = 29;
			//
			// dateErstellt
			//
			this.dateErstellt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateErstellt.Location = new System.Drawing.Point(480, 24);
			this.dateErstellt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateErstellt.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateErstellt.Name = "dateErstellt";
			this.dateErstellt.Size = new System.Drawing.Size(88, 24);
			this.dateErstellt.TabIndex = 28;
			//
			// buErweitern
			//
			this.buErweitern.Location = new System.Drawing.Point(248, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(104, 23);
			this.buErweitern.TabIndex = 8;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			//
			// cobSuchFelder
			//
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Items.AddRange(new object[] {
			"Datum",
			"Bearbeiter",
            "Betreff",
			"Adressat",
			"Projekt"});
			this.cobSuchFelder.Location = new System.Drawing.Point(248, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 4;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			//
			// tbSuchText
			//
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(56, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(192, 21);
			this.tbSuchText.TabIndex = 2;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			//
			// laSuche
			//
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(48, 23);
			this.laSuche.TabIndex = 1;
			this.laSuche.Text = "Suche";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// gbBriefe
			//
			this.gbBriefe.Controls.Add(this.lvBriefe);
			this.gbBriefe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBriefe.Location = new System.Drawing.Point(0, 88);
			this.gbBriefe.Name = "gbBriefe";
			this.gbBriefe.Size = new System.Drawing.Size(800, 280);
			this.gbBriefe.TabIndex = 2;
			this.gbBriefe.TabStop = false;
			this.gbBriefe.Text = "Briefe";
			//
			// lvBriefe
			//
			this.lvBriefe.AllowColumnReorder = true;
			this.lvBriefe.BackColor = System.Drawing.SystemColors.Window;
			this.lvBriefe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chNummer,
			this.chErstellt,
			this.chGeändert,
			this.chEmpfänger,
			this.chFirma,
			this.chBetreff,
			this.chBearbeiter,
			this.chProjekt,
			this.chStatus});
			this.lvBriefe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBriefe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBriefe.FullRowSelect = true;
			this.lvBriefe.GridLines = true;
			this.lvBriefe.HideSelection = false;
			this.lvBriefe.Location = new System.Drawing.Point(3, 17);
			this.lvBriefe.Name = "lvBriefe";
			this.lvBriefe.Protected = false;
			this.lvBriefe.SekundärSortierung = null;
			this.lvBriefe.Size = new System.Drawing.Size(794, 260);
			this.lvBriefe.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvBriefe.TabIndex = 0;
			this.lvBriefe.UseCompatibleStateImageBehavior = false;
			this.lvBriefe.View = System.Windows.Forms.View.Details;
			this.lvBriefe.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvBriefe_QueryItem);
			this.lvBriefe.HeaderClicked += new EventHandler(this.lvBriefe_HeaderClicked);
			//
			// chNummer
			//
			this.chNummer.Text = "Nr.";
			this.chNummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

			//
			// chErstellt
			//
			this.chErstellt.Text = "Erstellt";
			this.chErstellt.Width = 74;
			//
			// chGeändert
			//
			this.chGeändert.Text = "Geändert";
			this.chGeändert.Width = 80;
			//
			// chEmpfänger
			//
			this.chEmpfänger.Text = "Empfänger";
			this.chEmpfänger.Width = 102;
			
			//
			// chFirma
			//
			this.chFirma.Text = "Firma";
			this.chFirma.Width = 133;
			//
			// chBetreff
			//
			this.chBetreff.Text = "Betreff";
			this.chBetreff.Width = 141;
			//
			// chBearbeiter
			//
			this.chBearbeiter.Text = "Bearbeiter";
			this.chBearbeiter.Width = 118;
			//
			// chStatus
			//
			this.chStatus.Text = Status;
			this.chStatus.Width = 89;
			//
			// chProjekt
			//
			this.chProjekt.Text = "Projekt";
			this.chProjekt.Width = 94;
			//
			// BriefeSuchPanel
			//
			this.Controls.Add(this.gbBriefe);
			this.Controls.Add(this.gbSuche);
			this.Name = "BriefeSuchPanel";
			this.Size = new System.Drawing.Size(800, 368);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.gbBriefe.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	#endregion
	
	}
}
