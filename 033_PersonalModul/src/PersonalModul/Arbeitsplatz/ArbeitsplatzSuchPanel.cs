/*
 * Runs a workplace search panel that queries the Arbeitsplaetze table and lists each hit with its
 * area, status, multi-occupancy flag and current occupant. Changing the search text, search field,
 * status or either date calls SucheBeginnen. SucheBeginnen resets the shared HAVING text and
 * passes the control values to AbfrageBeginnen. AbfrageBeginnen builds one SQL string in three
 * parts: the SELECT with its status and date conditions, the text filter with GROUP BY, and the
 * HAVING clause. It reads the rows into list items and then refills the list view in a single
 * batch. Three further public methods hide or show selected columns, driven by stored column
 * visibilities and a role permission check.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PersonalModul.Arbeitsplatz
{
    /// <summary>
    /// Search panel for workplaces, built on SuchPanel, which supplies the user, database
    /// connection and result-status helpers used below.
    /// </summary>
    public class ArbeitsplatzSuchPanel : SuchPanel
    {
        #region Variabeln

        /// <summary>
        /// These translated labels serve both as the items of cobSuchArt and as the values
        /// AbfrageBeginnen compares cobSuchArt.Text against. The items and the comparisons
        /// therefore have to come from the same strings.
        /// </summary>
        String AlleFelder = Sprachtools.Translate("Alle Felder");
        String Bezeichnung = Sprachtools.Translate("Bezeichnung");
		String MatchCode = Sprachtools.Translate("Matchcode");
        String Nummer = Sprachtools.Translate("Nummer");

        #endregion

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox gbSuche;
        public ZephirComboBox cobSuchArt;
        public ZephirTextBox tbSuche;
        private ZephirLabel laSuche;
        private System.Windows.Forms.ImageList imageList1;
        private FocusableGroupBox gbArbeitsplatz;
        private ZephirListView lvArbeitsplatz;
        private System.Windows.Forms.ColumnHeader chNr;
        private System.Windows.Forms.ColumnHeader chMatch;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private ZephirLabel lbSearchresult;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chMehrfach;
        private System.Windows.Forms.ColumnHeader chBelegung;
        private ZephirComboBox cobStatus;
        private ZephirLabel label5;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirDateTimePicker dateBis;
        private ZephirDateTimePicker dateVon;
        private System.Windows.Forms.ColumnHeader chBereich;

        /// <summary>
        /// Text filter plus GROUP BY of the last query; AbfrageBeginnen resets it on every call.
        /// </summary>
        private string query;        
        /// <summary>
        /// HAVING clause shared between SucheBeginnen and AbfrageBeginnen: SucheBeginnen starts it
        /// as " HAVING 1=1 " and AbfrageBeginnen appends the occupancy condition.
        /// </summary>
        private string having = "";

        #region Konstruktoren

        public ArbeitsplatzSuchPanel()
        {
            InitializeComponent();
            // Without a current user the combo boxes stay unfilled and the list columns are not
            // typed; the handlers below start no search while user is unset.
            if (User.Current == null)
            {
                return;
            }
            User = User.Current;
            cobSuchArt.Items.Clear();
            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(this.MatchCode);
            cobSuchArt.Items.Add(this.Bezeichnung);
            cobSuchArt.Items.Add(this.Nummer);
            // Moving the index from -1 to 0 raises SelectedIndexChanged, so the handler can run a
            // search as soon as the panel is built.
            cobSuchArt.SelectedIndex = 0;

            // The empty first entry stands for "no status filter": SucheBeginnen passes null when
            // cobStatus.Text is empty.
            cobStatus.Items.Add("");
            cobStatus.Items.AddRange(ArbeitsplatzStatus.GetValues());

            // Seven types, one per column in designer order (Nr., Matchcode, Bezeichnung, Bereich,
            // Status, Mehrfach, Belegung), so only the number column sorts as a number.
            lvArbeitsplatz.SetColumnTypes(ZephirColumnTypes.number,ZephirColumnTypes.text, 
                ZephirColumnTypes.text,ZephirColumnTypes.text,ZephirColumnTypes.text,
                ZephirColumnTypes.text, ZephirColumnTypes.text);
            lvArbeitsplatz.SetListViewColumns();
            
        }

        /// <summary>
        /// Vorauswahl ist eine Arbeitsplatznummer
        /// </summary>
        /// <param name="nummer">Vorausgewählte Nummer</param>
        public void VorauswahlSetzen(String nummer)
        {
            // A null or empty number becomes "*". Assigning the text raises TextChanged when it
            // differs, and that starts a search.
            this.tbSuche.Text = (nummer == null || nummer == "") ? "*" : nummer;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Stellt die interne Listenansicht zur Verfügung.
        /// </summary>
        public ZephirListView ArbeitsplatzListView
        {
            get
            {
                return this.lvArbeitsplatz;
            }
        }

        #endregion

        #region Event-Handler

        /// <summary>
        /// Every filter handler in this panel calls SucheBeginnen only when user is set, so nothing
        /// queries the database before a user is assigned.
        /// </summary>
        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            if (user != null)
                SucheBeginnen();
        }

        private void cobSuchArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (user != null)
                SucheBeginnen();
        }
        #endregion

        #region IPanelInterface Member

        public override void SuchfeldFokussieren()
        {
            tbSuche.Focus();
        }

        public override ZephirListView ActiveListView
        {
            get { return this.lvArbeitsplatz; }
        }

        /// <summary>
        /// Hier wird der eigentliche Abfragetext erzeugt.
        /// </summary>
        /// <param name="search">User-Input String</param>
        /// <param name="Art">Sucheart (alles, Bezeichnung, Matchcode, Nummer)</param>
        private void AbfrageBeginnen(string search, String Art, ZephirDate von, ZephirDate bis, ArbeitsplatzStatus status)
        {
            // Subquery s keeps, per workplace, only the history rows active today and numbers them
            // by entry date, newest first; joining on rown = 1 keeps at most one of them. belegt
            // is 1 when such a row exists, and Belegung shows that set's person as "first last" or
            // "-". The text ends in " AND " so that later conditions, and finally the search
            // string, can be appended.
            string mysql = "SELECT a.ArbeitsplatzID,a.Nummer,a.aBezeichnung,a.aMatchCode, b.aBez, a.eStatus, a.bMehrfachbelegbar, IF(s.SchichtModellSetID IS NULL, 0, 1) as belegt, IF(p.PersID IS NULL, '-', CONCAT(p.aVName, ' ', p.aName)) as Belegung " +
                " FROM Arbeitsplaetze a " +
                " LEFT JOIN Bereiche b on a.BereicheID = b.BereicheID " +
                "LEFT JOIN (SELECT ArbeitsplatzID,Eintrittsdatum,SchichtModellSetID,ROW_NUMBER() OVER (PARTITION BY ArbeitsplatzID ORDER BY Eintrittsdatum DESC) AS rown FROM Schichtmodellhistoryset WHERE Eintrittsdatum <= CURDATE() AND (Austrittsdatum IS NULL OR Austrittsdatum >= CURDATE()) GROUP BY ArbeitsplatzID,Eintrittsdatum) AS s ON a.ArbeitsplatzID = s.ArbeitsplatzID AND s.rown = 1 " +
                "LEFT JOIN Personal p ON p.SchichtModellSetID = s.SchichtModellSetID " + //And for that we'll join to the person
                " WHERE 1=1 " + //Puffer für die Status and/or conditions
                " AND "; //Puffer für den Filter

            // Cleared on each call; only the text filter and GROUP BY go here, while the status
            // and date conditions go into mysql.
            query = "";

            if (status != null)
            {
                // The status filter applies only when no dates are set. For example, Frei without
                // dates adds "eStatus != Gesperrt AND eStatus != teilweise" and makes the HAVING
                // clause " HAVING 1=1 AND belegt = false ". Belegt does the same with belegt =
                // true, and Gesperrt or teilweise match that eStatus directly.
                if (status == ArbeitsplatzStatus.Frei && von == null && bis == null)
                {
                    mysql += " a.eStatus != " + ArbeitsplatzStatus.Gesperrt.ID + " AND ";
                    mysql += " a.eStatus != " + ArbeitsplatzStatus.teilweise.ID + " AND ";
                    having += " AND belegt = false ";
                }
                else if (status == ArbeitsplatzStatus.Belegt && von == null && bis == null)
                {
                    mysql += " a.eStatus != " + ArbeitsplatzStatus.Gesperrt.ID + " AND ";
                    mysql += " a.eStatus != " + ArbeitsplatzStatus.teilweise.ID + " AND ";
                    having += " AND belegt = true ";
                }
                else if (status == ArbeitsplatzStatus.Gesperrt)
                {
                    mysql += " a.eStatus = " + ArbeitsplatzStatus.Gesperrt.ID + " AND ";
                }
                else if (status == ArbeitsplatzStatus.teilweise)
                {
                    mysql += " a.eStatus = " + ArbeitsplatzStatus.teilweise.ID + " AND ";
                }
                else
                {
                    mysql += "";
                }
            }

            // For any chosen status other than Gesperrt, Gesperrt workplaces are excluded. The
            // next block does the same for teilweise, so a Gesperrt filter still excludes
            // teilweise and the other way round.
            if (status != ArbeitsplatzStatus.Gesperrt && status != null)
            {
                mysql += " a.eStatus != " + ArbeitsplatzStatus.Gesperrt.ID + " AND ";
            }
            if (status != ArbeitsplatzStatus.teilweise && status != null)
            {
                mysql += " a.eStatus != " + ArbeitsplatzStatus.teilweise.ID + " AND ";
            }

            #region Datum beachten
            // With a date range and status Frei, workplaces are excluded when any history entry
            // falls inside the range, overlaps it, or starts by its end and has no exit date. The
            // three Belegt blocks below use the same conditions with IN instead of NOT IN.
            if (von != null && bis != null && status == ArbeitsplatzStatus.Frei)
            {
                mysql += " a.ArbeitsplatzID NOT IN " +
                    "(SELECT s.ArbeitsplatzID FROM schichtmodellhistoryset s JOIN arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
                    "WHERE ( s.Eintrittsdatum >= '" + von + "' AND s.Austrittsdatum <= '" + bis + "' OR s.Eintrittsdatum <= '" + bis + "' AND s.Austrittsdatum >= '" + von + "' OR s.Eintrittsdatum <= '" + bis + "' AND s.Austrittsdatum IS NULL )) AND ";
            }
            // Only a start date: a workplace drops out if any entry starts or ends on or after
            // von, or is still open from before von.
            if (von != null && bis == null && status == ArbeitsplatzStatus.Frei)
            {
                mysql += " a.ArbeitsplatzID NOT IN " +
                    "(SELECT s.ArbeitsplatzID FROM schichtmodellhistoryset s JOIN arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
                    "WHERE ( s.Eintrittsdatum >= '" + von + "' OR s.Austrittsdatum >= '" + von + "' OR s.Eintrittsdatum <= '" + von + "' AND s.Austrittsdatum IS NULL )) AND ";
            }
            // Only an end date: a workplace drops out if any entry ends or starts on or before
            // bis.
            if (von == null && bis != null && status == ArbeitsplatzStatus.Frei)
            {
                mysql += " a.ArbeitsplatzID NOT IN " +
                    "(SELECT s.ArbeitsplatzID FROM schichtmodellhistoryset s JOIN arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
                    "WHERE ( s.Austrittsdatum <= '" + bis + "' OR s.Eintrittsdatum <= '" + bis + "' OR s.Eintrittsdatum <= '" + bis + "' AND s.Austrittsdatum IS NULL )) AND ";
            }
            if (von != null && bis != null && status == ArbeitsplatzStatus.Belegt)
            {
                mysql += " a.ArbeitsplatzID IN " +
                    "(SELECT s.ArbeitsplatzID FROM schichtmodellhistoryset s JOIN arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
                    "WHERE ( s.Eintrittsdatum >= '" + von + "' AND s.Austrittsdatum <= '" + bis + "' OR s.Eintrittsdatum <= '" + bis + "' AND s.Austrittsdatum >= '" + von + "' OR s.Eintrittsdatum <= '" + bis + "' AND s.Austrittsdatum IS NULL )) AND ";
            }
            if (von != null && bis == null && status == ArbeitsplatzStatus.Belegt)
            {
                mysql += " a.ArbeitsplatzID IN " +
                    "(SELECT s.ArbeitsplatzID FROM schichtmodellhistoryset s JOIN arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
                    "WHERE ( s.Eintrittsdatum >= '" + von + "' OR s.Austrittsdatum >= '" + von + "' OR s.Eintrittsdatum <= '" + von + "' AND s.Austrittsdatum IS NULL )) AND ";
            }
            if (von == null && bis != null && status == ArbeitsplatzStatus.Belegt)
            {
                mysql += " a.ArbeitsplatzID IN " +
                    "(SELECT s.ArbeitsplatzID FROM schichtmodellhistoryset s JOIN arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
                    "WHERE ( s.Austrittsdatum <= '" + bis + "' OR s.Eintrittsdatum <= '" + bis + "' OR s.Eintrittsdatum <= '" + bis + "' AND s.Austrittsdatum IS NULL )) AND ";
            }

            #endregion

            // The selected label decides which columns GetSuchString searches. "Alle Felder"
            // covers number, description and matchcode; its result has to begin with a condition,
            // because mysql ends with " AND ".
            if (Art == AlleFelder)
            {
                query += SucheToolkit.GetSuchString(new string[] { "a.Nummer", "a.aBezeichnung", "a.aMatchCode" }, search);
            }
            else if (Art == Bezeichnung)
            {
                query += SucheToolkit.GetSuchString(new string[] { "a.aBezeichnung" }, search);
            }
            else if (Art == MatchCode)
            {
                query += SucheToolkit.GetSuchString(new string[] { "a.aMatchCode" }, search);
            }
            else if (Art == Nummer)
            {
                query += SucheToolkit.GetSuchString(new string[] { "a.Nummer" }, search);
            }

            // Grouping per workplace merges duplicate rows from the person join and lets HAVING
            // filter on the belegt alias.
            query += " GROUP BY a.ArbeitsplatzID ";
            // Rows are collected first so the list view can be refilled in one batch after the
            // reader is closed.
            List<System.Windows.Forms.ListViewItem> itemList = new List<System.Windows.Forms.ListViewItem>(1000);

            // The three parts are joined in fixed order: WHERE conditions, then search string and
            // GROUP BY, then HAVING.
            using (IDataReaderEx reader = dbConn.getResultReaderEx(mysql + query + having))
            {
                // The matchcode, description and area name are read through ZJson in the current
                // user's language.
                ISOcode defaultLang = User.Current.ISO639_2B;

                while (reader.Read())
                {
                    // The item gets one empty subitem per column, so each value can be written to
                    // its column's Index regardless of column order.
                    ListViewItem newItem = new ListViewItem(new string[lvArbeitsplatz.Columns.Count]);

                    newItem.SubItems[this.chNr.Index].Text = reader.GetString("Nummer");
					newItem.SubItems[this.chMatch.Index].Text = new ZJson(defaultLang, reader.GetString("aMatchCode")).GetString();
                    newItem.SubItems[this.chBezeichnung.Index].Text = new ZJson(defaultLang, reader.GetString("aBezeichnung")).GetString();
                    newItem.SubItems[this.chBereich.Index].Text = new ZJson(defaultLang, reader.GetString("aBez")).GetString();

                    // An occupied workplace shows the Belegt label; otherwise its stored eStatus
                    // ID is mapped back to a status name.
                    newItem.SubItems[this.chStatus.Index].Text = reader.GetBoolean("belegt") ? ArbeitsplatzStatus.Belegt.Bezeichnung : ArbeitsplatzStatus.GetByID(reader.GetInt32("eStatus")).Bezeichnung;
                    newItem.SubItems[this.chBelegung.Index].Text = reader.GetString("Belegung");
                    newItem.SubItems[this.chMehrfach.Index].Text = reader.GetBoolean("bMehrfachbelegbar") ? Sprachtools.S_Ja : Sprachtools.S_Nein;

                    // The Tag holds the workplace ID for code that reads the selected items.
                    newItem.Tag = reader.GetInt32("ArbeitsplatzID");

                    itemList.Add(newItem);
                }
            }
            //optimize time
            this.lvArbeitsplatz.Items.Clear(); //clear before adding items!
            // BeginUpdate and EndUpdate suspend redrawing while the items are added; sorting
            // afterwards applies the list view's current sort order.
            this.lvArbeitsplatz.BeginUpdate();
            foreach (var item in itemList)
                this.lvArbeitsplatz.Items.Add(item);
            this.lvArbeitsplatz.EndUpdate();
            this.lvArbeitsplatz.SortBy();
            // Shows the number of hits in the result label.
            DisplayResultStatus(this.lbSearchresult, this.lvArbeitsplatz.Items.Count);
        }

        /// <summary>
        /// Hier wird die Suche gestartet. Wer mit wem.
        /// </summary>
        public override void SucheBeginnen()
        {
            // Must be reset before every query, because AbfrageBeginnen only appends to this text.
            having = " HAVING 1=1 ";

            if (user != null)
            {
                // An empty status text means no status filter. Otherwise the selected item is cast
                // to ArbeitsplatzStatus, which holds because the list after the empty entry comes
                // from ArbeitsplatzStatus.GetValues.
                if (cobStatus.Text == "")
                    this.AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text, dateVon.ZephirValue, dateBis.ZephirValue, null);
                else
                    this.AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text, dateVon.ZephirValue, dateBis.ZephirValue, (ArbeitsplatzStatus)cobStatus.SelectedItem);
            }
        }
        #endregion

        #region Properties

        public ZephirListView LVArbeitsplatz
        {
            get
            {
                return this.lvArbeitsplatz;
            }
        }

        #endregion

        /// <summary>
        /// Wired to both the Load and the ContentChanged event of dateVon, so loading the picker
        /// and editing the date both start a search; dateBis_Load works the same way.
        /// </summary>
        private void dateVon_Load(object sender, EventArgs e)
        {
            if (user != null) 
                SucheBeginnen();
        }

        private void dateBis_Load(object sender, EventArgs e)
        {
            if (user != null) 
                SucheBeginnen();
        }

        private void cobStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (user != null) 
                SucheBeginnen();
        }

        /// <summary>
        /// Spalten sollen ausgeblendet werden.
        /// </summary>
        public void SpaltenAusblenden()
        {
            // Hides area, status, multi-occupancy and occupant only where the stored visibility
            // flag is false, then marks those four columns as protected with 1.
            bool[] colVis = lvArbeitsplatz.GetColumnVisibilities();
            if (!colVis[chBereich.Index]) lvArbeitsplatz.HideColumn(chBereich);
            if (!colVis[chStatus.Index]) lvArbeitsplatz.HideColumn(chStatus);
            if (!colVis[chMehrfach.Index]) lvArbeitsplatz.HideColumn(chMehrfach);
            if (!colVis[chBelegung.Index]) lvArbeitsplatz.HideColumn(chBelegung);

            lvArbeitsplatz.SpaltenGeschützt[chBereich.Index] = 1;
            lvArbeitsplatz.SpaltenGeschützt[chStatus.Index] = 1;
            lvArbeitsplatz.SpaltenGeschützt[chMehrfach.Index] = 1;
            lvArbeitsplatz.SpaltenGeschützt[chBelegung.Index] = 1;
        }

        /// <summary>
        /// Spalten sollen eingeblendet werden.
        /// </summary>
        public void SpaltenEinblenden()
        {
			// Reverses SpaltenAusblenden: the four columns are shown where their stored flag is
			// true, and their protection goes back to 0.
			bool[] colVis = lvArbeitsplatz.GetColumnVisibilities();
            if (colVis[chBereich.Index]) lvArbeitsplatz.ShowColumn(chBereich);
            if (colVis[chStatus.Index]) lvArbeitsplatz.ShowColumn(chStatus);
            if (colVis[chMehrfach.Index]) lvArbeitsplatz.ShowColumn(chMehrfach);
            if (colVis[chBelegung.Index]) lvArbeitsplatz.ShowColumn(chBelegung);

            lvArbeitsplatz.SpaltenGeschützt[chBereich.Index] = 0;
            lvArbeitsplatz.SpaltenGeschützt[chStatus.Index] = 0;
            lvArbeitsplatz.SpaltenGeschützt[chMehrfach.Index] = 0;
            lvArbeitsplatz.SpaltenGeschützt[chBelegung.Index] = 0;
        }

        /// <summary>
        /// Spalten sollen ausgeblendet werden.
        /// </summary>
        public void SpaltenOhneRechtAusblenden()
        {
            // Applies the same hide and protect logic to all seven columns, based on the current
            // user's "B0" role.
            bool[] colVis = lvArbeitsplatz.GetColumnVisibilities();

            // Columns are hidden and protected when the role permission reports none or the user
            // is not in the role.
            if (User.Current.RolePermission("B0", RoleAccess.none) || !User.Current.IsInRole("B0"))
            {
                if (!colVis[chBereich.Index]) lvArbeitsplatz.HideColumn(chBereich);
                if (!colVis[chBezeichnung.Index]) lvArbeitsplatz.HideColumn(chBezeichnung);
                if (!colVis[chMatch.Index]) lvArbeitsplatz.HideColumn(chMatch);
                if (!colVis[chMehrfach.Index]) lvArbeitsplatz.HideColumn(chMehrfach);
                if (!colVis[chNr.Index]) lvArbeitsplatz.HideColumn(chNr);
                if (!colVis[chStatus.Index]) lvArbeitsplatz.HideColumn(chStatus);
                if (!colVis[chBelegung.Index]) lvArbeitsplatz.HideColumn(chBelegung);

                lvArbeitsplatz.SpaltenGeschützt[chBereich.Index] = 1;
                lvArbeitsplatz.SpaltenGeschützt[chBezeichnung.Index] = 1;
                lvArbeitsplatz.SpaltenGeschützt[chMatch.Index] = 1;
                lvArbeitsplatz.SpaltenGeschützt[chMehrfach.Index] = 1;
                lvArbeitsplatz.SpaltenGeschützt[chNr.Index] = 1;
                lvArbeitsplatz.SpaltenGeschützt[chStatus.Index] = 1;
                lvArbeitsplatz.SpaltenGeschützt[chBelegung.Index] = 1;
            }

            // When the user is in the role with read permission, columns flagged visible are shown
            // again and protection is cleared.
            if (User.Current.RolePermission("B0", RoleAccess.read) && User.Current.IsInRole("B0"))
            {
                if (colVis[chBereich.Index]) lvArbeitsplatz.ShowColumn(chBereich);
                if (colVis[chBezeichnung.Index]) lvArbeitsplatz.ShowColumn(chBezeichnung);
                if (colVis[chMatch.Index]) lvArbeitsplatz.ShowColumn(chMatch);
                if (colVis[chMehrfach.Index]) lvArbeitsplatz.ShowColumn(chMehrfach);
                if (colVis[chNr.Index]) lvArbeitsplatz.ShowColumn(chNr);
                if (colVis[chStatus.Index]) lvArbeitsplatz.ShowColumn(chStatus);
                if (colVis[chBelegung.Index]) lvArbeitsplatz.ShowColumn(chBelegung);

                lvArbeitsplatz.SpaltenGeschützt[chBereich.Index] = 0;
                lvArbeitsplatz.SpaltenGeschützt[chBezeichnung.Index] = 0;
                lvArbeitsplatz.SpaltenGeschützt[chMatch.Index] = 0;
                lvArbeitsplatz.SpaltenGeschützt[chMehrfach.Index] = 0;
                lvArbeitsplatz.SpaltenGeschützt[chNr.Index] = 0;
                lvArbeitsplatz.SpaltenGeschützt[chStatus.Index] = 0;
                lvArbeitsplatz.SpaltenGeschützt[chBelegung.Index] = 0;
            }
        }

        #region Designer-generated Code

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases the components container, which owns imageList1; the
            // base class then disposes the child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitsplatzSuchPanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbSearchresult = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.gbArbeitsplatz = new WindowsControlLibrary.FocusableGroupBox();
            this.lvArbeitsplatz = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chMatch = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chBereich = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chMehrfach = new System.Windows.Forms.ColumnHeader();
            this.chBelegung = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.gbArbeitsplatz.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.dateBis);
            this.gbSuche.Controls.Add(this.dateVon);
            this.gbSuche.Controls.Add(this.cobStatus);
            this.gbSuche.Controls.Add(this.label5);
            this.gbSuche.Controls.Add(this.lbSearchresult);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(992, 96);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(684, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 21);
            this.label2.TabIndex = 16;
            this.label2.Text = "Bis";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(464, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 21);
            this.label1.TabIndex = 15;
            this.label1.Text = "Von";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBis
            // 
            this.dateBis.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.dateBis.CustomFormat = null;
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.LeftAllign = false;
            this.dateBis.Location = new System.Drawing.Point(729, 24);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Protected = false;
            this.dateBis.Size = new System.Drawing.Size(136, 21);
            this.dateBis.TabIndex = 14;
            this.dateBis.TopAllign = false;
            this.dateBis.ContentChanged += new System.EventHandler(this.dateBis_Load);
            this.dateBis.Load += new System.EventHandler(this.dateBis_Load);
            // 
            // dateVon
            // 
            this.dateVon.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.dateVon.CustomFormat = null;
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.LeftAllign = false;
            this.dateVon.Location = new System.Drawing.Point(544, 24);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Protected = false;
            this.dateVon.Size = new System.Drawing.Size(136, 21);
            this.dateVon.TabIndex = 13;
            this.dateVon.TopAllign = false;
            this.dateVon.ContentChanged += new System.EventHandler(this.dateVon_Load);
            this.dateVon.Load += new System.EventHandler(this.dateVon_Load);
            // 
            // cobStatus
            // 
            this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobStatus.Location = new System.Drawing.Point(544, 57);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.SelectedID = 0;
            this.cobStatus.Size = new System.Drawing.Size(136, 23);
            this.cobStatus.TabIndex = 9;
            this.cobStatus.SelectedIndexChanged += new System.EventHandler(this.cobStatus_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(464, 58);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 21);
            this.label5.TabIndex = 10;
            this.label5.Text = "Status";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSearchresult
            // 
            this.lbSearchresult.Location = new System.Drawing.Point(8, 56);
            this.lbSearchresult.Name = "lbSearchresult";
            this.lbSearchresult.Size = new System.Drawing.Size(280, 23);
            this.lbSearchresult.TabIndex = 2;
            this.lbSearchresult.Text = "label1";
            this.lbSearchresult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(304, 24);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.SelectedID = 0;
            this.cobSuchArt.Size = new System.Drawing.Size(120, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
            this.tbSuche.MaxLength = 32767;
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(200, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 24);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(80, 24);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // gbArbeitsplatz
            // 
            this.gbArbeitsplatz.Controls.Add(this.lvArbeitsplatz);
            this.gbArbeitsplatz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbArbeitsplatz.ForeColor = System.Drawing.Color.Black;
            this.gbArbeitsplatz.Location = new System.Drawing.Point(0, 96);
            this.gbArbeitsplatz.Name = "gbArbeitsplatz";
            this.gbArbeitsplatz.Size = new System.Drawing.Size(992, 520);
            this.gbArbeitsplatz.TabIndex = 6;
            this.gbArbeitsplatz.TabStop = false;
            this.gbArbeitsplatz.Text = "Arbeitsplatz";
            // 
            // lvArbeitsplatz
            // 
            this.lvArbeitsplatz.AllowColumnReorder = true;
            this.lvArbeitsplatz.BackColor = System.Drawing.SystemColors.Window;
            this.lvArbeitsplatz.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chMatch,
            this.chBezeichnung,
            this.chBereich,
            this.chStatus,
            this.chMehrfach,
            this.chBelegung});
            this.lvArbeitsplatz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvArbeitsplatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArbeitsplatz.FullRowSelect = true;
            this.lvArbeitsplatz.GridLines = true;
            this.lvArbeitsplatz.HideSelection = false;
            this.lvArbeitsplatz.Location = new System.Drawing.Point(3, 17);
            this.lvArbeitsplatz.MultiSelect = true;
            this.lvArbeitsplatz.Name = "lvArbeitsplatz";
            this.lvArbeitsplatz.Protected = false;
            this.lvArbeitsplatz.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvArbeitsplatz.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvArbeitsplatz.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvArbeitsplatz.RecoverText = "";
            this.lvArbeitsplatz.Size = new System.Drawing.Size(986, 500);
            this.lvArbeitsplatz.SpalteAnpassen = true;
            this.lvArbeitsplatz.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        0};
            this.lvArbeitsplatz.TabIndex = 1;
            this.lvArbeitsplatz.UseCompatibleStateImageBehavior = false;
            this.lvArbeitsplatz.View = System.Windows.Forms.View.Details;
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            this.chNr.Width = 40;
            // 
            // chMatch
            // 
            this.chMatch.Text = "Matchcode";
            this.chMatch.Width = 74;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 179;
            // 
            // chBereich
            // 
            this.chBereich.Text = "Bereich";
            this.chBereich.Width = 142;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            // 
            // chMehrfach
            // 
            this.chMehrfach.Text = "Mehrfach belegbar";
            this.chMehrfach.Width = 63;
            // 
            // chBelegung
            // 
            this.chBelegung.Text = "Belegung";
            this.chBelegung.Width = 179;
            // 
            // ArbeitsplatzSuchPanel
            // 
            this.Controls.Add(this.gbArbeitsplatz);
            this.Controls.Add(this.gbSuche);
            this.Name = "ArbeitsplatzSuchPanel";
            this.Size = new System.Drawing.Size(992, 616);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbArbeitsplatz.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
