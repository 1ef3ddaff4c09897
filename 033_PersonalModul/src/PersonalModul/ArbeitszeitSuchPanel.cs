/*
 * Lists staff members and external workers from two database tables side by side in one list view
 * and lets the user filter them. The search text and the field picked in the combo box become a
 * where clause through the search toolkit, once for the Personal table and once for the
 * Leiharbeiter table, each only when its checkbox is ticked. Rows from both readers go into one
 * temporary list, which then replaces the list view's contents in a single update. A date picked
 * in the date picker adds not-exists subqueries, so only people without an entry on that day
 * remain. Most input handlers only raise the base class's input event, while the date handlers
 * start a search themselves. Column visibility can be switched as a group or by the current user's
 * role permissions.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
    /// <summary>
    /// regelt die Personalsuche des PersonalModuls
    /// verarbeitet Suchanfragen und stellt Ergebnislisten bereit
    /// </summary>
    public class ArbeitszeitSuchPanel : WindowsControlLibrary.SuchPanel
    {
        /// <summary>
        /// These strings are both the combo box items and the case labels of the switches in
        /// SucheBeginnen, so the displayed item text is what selects the columns to search. Nummer
        /// is also passed to the reader as a column name, so its text must stay equal to the
        /// selected column Nummer. The text of Abteilung is "Bereich".
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Nummer = "Nummer";
        private const string Vorname = "Vorname";
        private const string Nachname = "Nachname";
        private const string Abteilung = "Bereich";
        private const string Funktion = "Funktion";
        private const string Matchcode = "Matchcode";

        /// <summary>
        /// Each string holds the from and where part of one table's query while it is being built.
        /// It is reassigned from scratch at the start of its branch in SucheBeginnen, and
        /// ErweiterteAbfragen then appends to it.
        /// </summary>
        private string queryStringPers;
        private string queryStringLeih;
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        private System.Windows.Forms.ColumnHeader chFunktion;
        private System.Windows.Forms.ColumnHeader chPN;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chVorname;
        private System.Windows.Forms.ColumnHeader chAbteilung;
        public WindowsControlLibrary.FenvitoListView lvPrimary;
        public WindowsControlLibrary.FocusableGroupBox PersonalGroupBox;
        private System.Windows.Forms.ColumnHeader chBeschäftigtSeit;
        private System.Windows.Forms.ColumnHeader chEmailPrivat;
        private System.Windows.Forms.ColumnHeader chTelefonPrivat;
        private System.Windows.Forms.ColumnHeader chWohnort;
        private System.Windows.Forms.ColumnHeader chStraße;
        private System.Windows.Forms.ColumnHeader chMobil;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.GroupBox groupBox1;
        public WindowsControlLibrary.FenvitoTextBox tbSuchText;
        private WindowsControlLibrary.FenvitoLabel label1;
        public System.Windows.Forms.Button buErweitern;
        private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
        private System.Windows.Forms.CheckBox cbMitarbeiter;
        private System.Windows.Forms.CheckBox cbLeiharbeiter;
        private System.Windows.Forms.ColumnHeader chArt;
        private WindowsControlLibrary.FenvitoLabel label2;
        public WindowsControlLibrary.FenvitoCheckBox cbNurAusgeschiedeneAnzeigen;
        private System.Windows.Forms.ColumnHeader chAustritt;
        
        private WindowsControlLibrary.FenvitoDatePicker ucAuswahlDatum;
        /// <summary>
        /// Starts at 5000. It is read only by DisplayMax and by DisplayResultStatus, which use it
        /// to word the result message.
        /// </summary>
        private int displayMax = 5000;
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ArbeitszeitSuchPanel"/>-Klasse
        /// </summary>
        public ArbeitszeitSuchPanel()
        {
            // SucheBeginnen returns at once while isLoading is set. The events raised below by
            // filling the combo box, setting its text and ticking the checkboxes therefore cannot
            // run a query before construction has finished.
            isLoading = true;
            InitializeComponent();

            //Liste der Suchfelder festlegen
            this.cobSuchFelder.Items.Clear();
            this.cobSuchFelder.Items.Add(AlleFelder);
            this.cobSuchFelder.Items.Add(Nummer);
            this.cobSuchFelder.Items.Add(Vorname);
            this.cobSuchFelder.Items.Add(Nachname);
            this.cobSuchFelder.Items.Add(Matchcode);
            cobSuchFelder.Items.Add(Abteilung);
            cobSuchFelder.Items.Add(Funktion);

            
            // The combo box is a drop-down list, so setting Text selects the matching item. A new
            // panel therefore searches all six columns listed under the AlleFelder case.
            this.cobSuchFelder.Text = AlleFelder;
            
            //Sortier-Typen der Spalten festlegen
            WindowsControlLibrary.FenvitoColumnTypes[] columnTypes = new WindowsControlLibrary.FenvitoColumnTypes[lvPrimary.Columns.Count];
            columnTypes[chPN.Index] = WindowsControlLibrary.FenvitoColumnTypes.Number;
            columnTypes[chName.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
            columnTypes[chVorname.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
            columnTypes[chAbteilung.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
            columnTypes[chFunktion.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
            columnTypes[chBeschäftigtSeit.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
            columnTypes[chStraße.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
            columnTypes[chWohnort.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
            columnTypes[chTelefonPrivat.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
            columnTypes[chMobil.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
            columnTypes[chEmailPrivat.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;

            // Both tables are included by default. isLoading is still true here, so the
            // CheckedChanged events raised now do not lead to a query.
            cbLeiharbeiter.Checked = true;
            cbMitarbeiter.Checked = true;
            ArbeitszeitListView.SetColumnTypes(columnTypes);
            isLoading = false;
        }

        /// <summary>
        /// fragt die Anzahl der maximal im Listenfenster anzuzeigenden trefferquoten ab / setzt sie
        /// </summary>
        public int DisplayMax
        {
            // Plain accessor with no range check. It only changes the message that
            // DisplayResultStatus builds.
            get { return this.displayMax; }
            set { this.displayMax = value; }
        }

        /// <summary>
        /// bestimmt welche Datenbank das Suchpanel verwendet
        /// </summary>
        public DatabaseLibrary.DB_Connection DataBase
        {
            // Write-only and stores into dbConn. Until this is set, SucheBeginnen does nothing and
            // the list stays empty.
            set { dbConn = value; }
        }

        /// <summary>
        /// Zugriff auf die vom Panel zur Anzeige verwendete FenvitoListView
        /// </summary>
        public WindowsControlLibrary.FenvitoListView ArbeitszeitListView
        {
            get
            {
                // Returns the same list view as ActiveListView. The constructor uses this property
                // to pass the column sort types.
                return this.lvPrimary;
            }
        }

        /// <summary>
        /// Zugriff auf die vom Panel zur Anzeige verwendete FenvitoListView
        /// </summary>
        public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get
            {
                // The base class gets the panel's list view through this override.
                return this.lvPrimary;
            }
        }

        /// <summary>
        /// die Suchfeldeingabe vorbereiten, z.B. bei einer Tastatureingabe den Cursor in das Suchfeld setzen
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            // Focus comes first, then the text is replaced by the translated "*". Replacing the
            // text raises TextChanged, which only forwards to OnBenutzereingabe and does not
            // search directly.
            this.tbSuchText.Focus();
            this.tbSuchText.Text = Sprachtools.Translate("*");
        }

        /// <summary>
        /// startet Suche, wenn die Sucheingabe vervollständigt wurde
        /// </summary>
        /// <remarks>
        /// Das Ereignis wird von einem Ablaufsteuerungsobjekt angefordert. Eine Suche wird durchgeführt - falls möglich -,
        /// wenn keine weitere Eingabe mehr erwartet wird. Ablaufsteuerungsobjekte, die einen Eventhandler angemeldet haben,
        /// werden in der Regel in der Methode Ausgabe() in einen Zustand versetzen, aus dem keine Eingabe mehr möglich ist.
        /// </remarks>
        public override void SucheBeginnen()
        {
            // Takes the current text box content and the combo box's item text. Because the combo
            // box is a drop-down list, that text is one of the seven labels or empty.
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        /// <summary>
        /// führt die Suche mit dem angegebenen Suchbegriff im angegebenen Suchfeld durch
        /// </summary>
        private void SucheBeginnen(string search, string searchLocation)
        {
            // Both guards leave the list view and the result label untouched: no connection set,
            // or the constructor still running.
            if (dbConn == null)
                return;

            if (isLoading)
                return;

            // Rows from both tables are collected here first, so the list view is cleared and
            // filled only once at the end. The 1000 is only the starting capacity, and the list
            // grows beyond it.
            System.Collections.ArrayList tempList = new System.Collections.ArrayList(1000);

            if (cbMitarbeiter.Checked)
            {
                // The left joins to fehlzeit, urlaub and krankmeldungen can repeat a person once
                // per entry, which is why the select below uses DISTINCT. The date filter does not
                // use these joins; ErweiterteAbfragen adds its own subqueries.
                queryStringPers =
                    " from Personal p " +
                    " left join Bereiche a on p.BereichID=a.BereicheID" +
                    " left join Funktion f on p.FunkID=f.FunkID" +
                    " left join fehlzeit fehl on p.persid=fehl.persid" +
                    " left join urlaub url on p.persid=url.persid" +
                    " left join krankmeldungen kr on p.persid=kr.persid" +
                    " left join Anschrift an on p.AnschriftID=an.AnschriftID " +
                    " where ";
                // Ticked shows only inactive staff, and unticked shows only active staff, so one
                // search never returns both. The trailing "and" requires the next appended text to
                // be a condition.
                if (cbNurAusgeschiedeneAnzeigen.Checked)
                {
                    queryStringPers += " bMitarbeiternochaktiv = 0 and ";
                }
                else
                {
                    queryStringPers += " bMitarbeiternochaktiv = 1 and ";
                }
                // The selected field decides which columns GetSuchString gets. AlleFelder passes
                // six columns over the person, function and area tables, while each other case
                // passes one.
                switch (searchLocation)
                {
                    case AlleFelder:
                        queryStringPers += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{
																												   "p.aVName",
																												   "p.aName",
																												   "p.Matchcode",
                                                                                                                   "f.aFunktion",
                                                                                                                   "a.aBez",
                                                                                                                   "p.Nummer"},
                            search);
                        break;

                    case Vorname:
                        queryStringPers += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "p.aVName" },
                            search);
                        break;
                    case Nachname:
                        queryStringPers += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "p.aName" },
                            search);
                        break;
                    case Matchcode:
                        queryStringPers += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "p.Matchcode" },
                            search);
                        break;
                    case Nummer:
                        queryStringPers += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "p.Nummer" },
                            search);
                        break;
                    case Funktion:
                        queryStringPers += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "f.aFunktion" },
                            search);
                        break;
                    case Abteilung:
                        queryStringPers += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "a.aBez" },
                            search);
                        break;

                }

                //ungültige Nummern und Bewerber eliminieren
                queryStringPers += " and p.PersID>1 and bBewerber = 0 ";
                // Called after the base conditions so its subqueries join the where clause with "
                // and". It also appends to queryStringLeih, but that string is rebuilt from
                // scratch in the Leiharbeiter branch below.
                ErweiterteAbfragen();

                // The selected column names must match the names read below. The reader is
                // disposed once all rows have been read.
                using (IDataReaderEx Result = dbConn.getResultReaderEx(
                    " select DISTINCT p.Nummer, p.aName,p.aVName, a.aBez, f.aFunktion, p.dateEintritt," +
                    "p.dateAustritt, an.aStrasse, an.aOrt, p.aprivtelvorw, p.aprivtel, p.aprivHandyVorw, " +
                    "p.aprivHandy, p.aPrivEmail, p.PersID " + queryStringPers))
                {

                    // Each reader row becomes one list item tagged as staff.
                    while (Result.Read())
                    {
                        // The string array has one entry per column, so SubItems has an element
                        // for every header Index whatever the display order. With column
                        // reordering allowed, Index stays the designer position.
                        System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem(new string[lvPrimary.Columns.Count]);
                        lvItem.SubItems[chPN.Index].Text = Result.GetString(Nummer);
                        lvItem.SubItems[chName.Index].Text = Result.GetString("aName");
                        lvItem.SubItems[chVorname.Index].Text = Result.GetString("aVName");
                        lvItem.SubItems[chAbteilung.Index].Text = Result.GetString("aBez");
                        lvItem.SubItems[chFunktion.Index].Text = Result.GetString("aFunktion");
                        // A null date gives an empty cell. Otherwise only the date part is shown,
                        // in the current culture's short date format.
                        lvItem.SubItems[chBeschäftigtSeit.Index].Text = Result.GetFenvitoDate("dateEintritt") ==
                                                                        null
                                                                            ? ""
                                                                            : Result.GetFenvitoDate("dateEintritt").
                                                                                  Date.
                                                                                  ToShortDateString();
                        lvItem.SubItems[chAustritt.Index].Text = Result.GetFenvitoDate("dateAustritt") == null
                                                                     ? ""
                                                                     : Result.GetFenvitoDate("dateAustritt").Date.
                                                                           ToShortDateString();
                        // The Art column holds the translated marker "P" for rows from Personal
                        // and "FP" for rows from Leiharbeiter, which is the only column that tells
                        // the two kinds apart.
                        lvItem.SubItems[chArt.Index].Text = Sprachtools.Translate("P");
                        lvItem.SubItems[chEmailPrivat.Index].Text = Result.GetString("aPrivEmail");
                        // The dialling prefix and the number are passed to the translation helper
                        // with the pattern "{0} {1}", so they appear in one cell.
                        lvItem.SubItems[chMobil.Index].Text = Sprachtools.Translate("{0} {1}", Result.GetString("aprivHandyVorw"), Result.GetString("aprivHandy"));
                        lvItem.SubItems[chStraße.Index].Text = Result.GetString("aStrasse");
                        lvItem.SubItems[chTelefonPrivat.Index].Text = Sprachtools.Translate("{0} {1}", Result.GetString("aprivtelvorw"), Result.GetString("aprivtel"));
                        lvItem.SubItems[chWohnort.Index].Text = Result.GetString("aOrt");
                        // Tag carries the table's own key: PersID here, LeihArbID for external
                        // rows. A consumer must read the Art column to know which table an id
                        // belongs to.
                        lvItem.Tag = Result.GetInt32("PersID");
                        tempList.Add(lvItem);
                    }
                }
            }

            // Same build steps as the staff branch. The active flag column is bNochaktiv, there is
            // no applicant filter, and without the absence joins no DISTINCT is used.
            if (cbLeiharbeiter.Checked)
            { 
                queryStringLeih =
                    " from Leiharbeiter l " +
                    " left join Bereiche a on l.BereichID=a.BereicheID" +
                    " left join Funktion f on l.FunkID=f.FunkID" +
                    " left join Kunden k on k.kundenID=l.LieferantID" +
                    " left join Anschrift an on l.AnschriftID=an.AnschriftID " +
                    " where ";

                if (cbNurAusgeschiedeneAnzeigen.Checked)
                {
                    queryStringLeih += " bNochaktiv = 0 and ";
                }
                else { queryStringLeih += " bNochaktiv = 1 and "; }
                
                switch (searchLocation)
                {
                    case AlleFelder:
                        queryStringLeih += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{
																												   "l.aVName",
																												   "l.aName",
																												   "l.Matchcode",
                                                                                                                   "l.Nummer",
																												   "f.aFunktion",
																												   "a.aBez"}, search);
                        break;
                    // The Vorname case searches only the first-name column, as in the staff
                    // branch.
                    case Vorname: queryStringLeih +=
             WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.aVName" }, search);
                        break;
                    case Nachname:
                        queryStringLeih += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.aName" },
                            search);
                        break;
                    case Matchcode:
                        queryStringLeih += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.Matchcode" },
                            search);
                        break;
                    case Nummer:
                        queryStringLeih += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.Nummer" },
                            search);
                        break;
                    case Funktion:
                        queryStringLeih += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "f.aFunktion" },
                            search);
                        break;
                    case Abteilung:
                        queryStringLeih += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "a.aBez" },
                            search);
                        break;

                }

                // Excludes ids of 1 and below, like the PersID>1 condition for staff.
                queryStringLeih += " and l.LeihArbID>1 ";

                // This call appends the attendance subquery to queryStringLeih. What it appends to
                // queryStringPers again has no effect here, because the staff query has already
                // run and is rebuilt on the next search.
                ErweiterteAbfragen();

                // The column list matches the staff select, so both row types fill the same cells.
                // The key column is LeihArbID.
                using (IDataReaderEx Result = dbConn.getResultReaderEx(
                    " select l.Nummer, l.aName,l.aVName,  a.aBez, f.aFunktion, l.dateEintritt," +
                    "l.dateAustritt,an.aStrasse, an.aOrt, l.aprivtelvorw, l.aprivtel, l.aprivHandyVorw, " +
                    "l.aprivHandy, l.aPrivEmail, l.LeihArbID " + queryStringLeih))
                {

                    while (Result.Read())
                    {
                        System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem(new string[lvPrimary.Columns.Count]);
                        // The Art cell is set first here, unlike in the staff loop. The order does
                        // not matter because each cell is addressed by its header Index.
                        lvItem.SubItems[chArt.Index].Text = Sprachtools.Translate("FP");
                        lvItem.SubItems[chPN.Index].Text = Result.GetString(Nummer);
                        lvItem.SubItems[chName.Index].Text = Result.GetString("aName");
                        lvItem.SubItems[chVorname.Index].Text = Result.GetString("aVName");
                        lvItem.SubItems[chAbteilung.Index].Text = Result.GetString("aBez");
                        lvItem.SubItems[chFunktion.Index].Text = Result.GetString("aFunktion");
                        lvItem.SubItems[chBeschäftigtSeit.Index].Text = Result.GetFenvitoDate("dateEintritt") ==
                                                                        null
                                                                            ? ""
                                                                            : Result.GetFenvitoDate("dateEintritt").
                                                                                  Date.
                                                                                  ToShortDateString();
                        lvItem.SubItems[chAustritt.Index].Text = Result.GetFenvitoDate("dateAustritt") == null
                                                                     ? ""
                                                                     : Result.GetFenvitoDate("dateAustritt").
                                                                           Date.
                                                                           ToShortDateString();
                        lvItem.SubItems[chEmailPrivat.Index].Text = Result.GetString("aPrivEmail");
                        lvItem.SubItems[chMobil.Index].Text = Sprachtools.Translate("{0} {1}", Result.GetString("aprivHandyVorw"), Result.GetString("aprivHandy"));
                        lvItem.SubItems[chStraße.Index].Text = Result.GetString("aStrasse");
                        lvItem.SubItems[chTelefonPrivat.Index].Text = Sprachtools.Translate("{0} {1}", Result.GetString("aprivtelvorw"), Result.GetString("aprivtel"));
                        lvItem.SubItems[chWohnort.Index].Text = Result.GetString("aOrt");
                        lvItem.Tag = Result.GetInt32("LeihArbID");
                        tempList.Add(lvItem);
                    }
                }
            }
            // Clearing and refilling between BeginUpdate and EndUpdate redraws the list once.
            // Staff rows come before external rows. With both checkboxes unticked, the list is
            // only emptied and the count shows 0.
            lvPrimary.Items.Clear();
            lvPrimary.BeginUpdate();
            lvPrimary.Items.AddRange(
                (System.Windows.Forms.ListViewItem[])tempList.ToArray(typeof(System.Windows.Forms.ListViewItem)));
            lvPrimary.EndUpdate();
            // The count covers rows from both tables together. EnsureVisible scrolls to the last
            // row and is guarded because an empty list has no index to scroll to.
            tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", lvPrimary.Items.Count);
            if (lvPrimary.Items.Count > 0)
                lvPrimary.EnsureVisible(lvPrimary.Items.Count - 1);
        }

        private void ErweiterteAbfragen()
        {
            // The MinValue start is never used in SQL. With no date picked, nothing is appended
            // and the search has no date filter.
            FenvitoDate date = new FenvitoDate(DateTime.MinValue);
            if (ucAuswahlDatum.FenvitoValue != null)
            {
                // Only the date part of the picker value is used. The same database date string is
                // inserted into every subquery. The attendance check compares the day for
                // equality, while the other checks test a from–to range.
                date = new FenvitoDate(ucAuswahlDatum.FenvitoValue.Date);
                // The staff part uses the alias p, so it is valid only in the Personal query. It
                // drops a person when any absence, leave or sick-note entry of that person has a
                // from–to range containing the chosen date.
                this.queryStringPers = queryStringPers +
                            " and not exists (select 1 from fehlzeit fz where p.persid=fz.persid " +
                            " and '" + DB_Connection.DateTimeToDBString(date.Date) + "'>=fz.dateVon " +
                            " and '" + DB_Connection.DateTimeToDBString(date.Date) + "'<= fz.dateBis)" +

                            " and not exists (select 1 from urlaub ur where p.persid=ur.persid " +
                            " and '" + DB_Connection.DateTimeToDBString(date.Date) + "'>=ur.dateVon " +
                            " and '" + DB_Connection.DateTimeToDBString(date.Date) + "'<= ur.dateBis)" +

                            " and not exists (select 1 from krankmeldungen km where p.persid=km.persid " +
                            " and '" + DB_Connection.DateTimeToDBString(date.Date) + "'>=km.dateKrankVon " +
                            " and '" + DB_Connection.DateTimeToDBString(date.Date) + "'<= km.dateKrankBis)" +

                            " and not exists (select 1 from Anwesenheit anw where p.persid=anw.persid " +
                            "and anw.dateDatum='" + DB_Connection.DateTimeToDBString(date.Date) + "')";
                // External workers are checked only against Anwesenheit on the exact day, not
                // against absence, leave or sick-note tables, since those subqueries use the staff
                // alias.
                this.queryStringLeih = queryStringLeih +
                                         " and not exists (select 1 from Anwesenheit anw where l.leiharbid=anw.leiharbid" +
                                         " and anw.dateDatum='" + DB_Connection.DateTimeToDBString(date.Date) + "')";
            }

        }

        /// <summary>
        /// Picks one of three messages. For example, with DisplayMax 5000, a count of 6000 reports
        /// 6000 found and 5000 shown, 0 reports that nothing was found, and 120 reports
        /// "Datensätze: 120". The count is joined into the text before translation, while
        /// DisplayMax is the {0} argument.
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            if (count > DisplayMax)
            {
                tbSearchResult.Text =
                    Sprachtools.Translate("Zu viele Datensätze gefunden(" + count +
                                          "). Es werden nur die ersten {0} angezeigt.", DisplayMax);
            }
            else if (count == 0)
            {
                tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
            }
            else
            {
                tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
            }
        }

        /// <summary>
        /// blendet die Detailspalten der Liste aus
        /// </summary>
        public void SpaltenAusblenden()
        {
            // Hides the nine detail columns. Art, Nr., Name and Vorname are left as they are, and
            // SpaltenEinblenden shows exactly the same nine again.
            lvPrimary.HideColumn(chAbteilung);
            lvPrimary.HideColumn(chFunktion);
            lvPrimary.HideColumn(chBeschäftigtSeit);
            lvPrimary.HideColumn(chStraße);
            lvPrimary.HideColumn(chWohnort);
            lvPrimary.HideColumn(chTelefonPrivat);
            lvPrimary.HideColumn(chMobil);
            lvPrimary.HideColumn(chAustritt);
            lvPrimary.HideColumn(chEmailPrivat);
        }

        /// <summary>
        /// blendet die Detailspalten der Liste ein
        /// </summary>
        public void SpaltenEinblenden()
        {
            // Reverses SpaltenAusblenden for the same nine columns. It ignores role permissions,
            // so a later call to SpaltenOhneRechtAusblenden may hide some of them again.
            lvPrimary.ShowColumn(chAbteilung);
            lvPrimary.ShowColumn(chFunktion);
            lvPrimary.ShowColumn(chBeschäftigtSeit);
            lvPrimary.ShowColumn(chStraße);
            lvPrimary.ShowColumn(chWohnort);
            lvPrimary.ShowColumn(chTelefonPrivat);
            lvPrimary.ShowColumn(chMobil);
            lvPrimary.ShowColumn(chAustritt);
            lvPrimary.ShowColumn(chEmailPrivat);
        }


        /// <summary>
        /// testet die Rechte des Benutzers an allen interessierenden Feldern und blendet die Spalten aus,
        /// für die der Benutzer kein Recht hat, und die Spalten ein, für die er das Lesen-Recht hat
        /// </summary>
        public void SpaltenOhneRechtAusblenden()
        {
            // The identity columns are hidden if the user lacks either role A2 or A9, or if either
            // role reports Keine. Because the show test below runs afterwards, it wins when both
            // tests hold. When neither holds, the columns keep their earlier visibility.
            if (Benutzerverwaltung.User.Current.RolePermission("A2", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Keine) ||
                !Benutzerverwaltung.User.Current.IsInRole("A2") ||
                Benutzerverwaltung.User.Current.RolePermission("A9", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Keine) ||
                !Benutzerverwaltung.User.Current.IsInRole("A9"))
            {
                lvPrimary.HideColumn(chPN);
                lvPrimary.HideColumn(chName);
                lvPrimary.HideColumn(chVorname);
                lvPrimary.HideColumn(chAbteilung);
                lvPrimary.HideColumn(chFunktion);
                lvPrimary.HideColumn(chArt);
            }
            // Shows the identity columns only if both roles are held and both report Lesen.
            if (Benutzerverwaltung.User.Current.RolePermission("A2", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Lesen) &&
                Benutzerverwaltung.User.Current.IsInRole("A2") &&
                Benutzerverwaltung.User.Current.RolePermission("A9", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Lesen) &&
                Benutzerverwaltung.User.Current.IsInRole("A9"))
            {
                lvPrimary.ShowColumn(chPN);
                lvPrimary.ShowColumn(chName);
                lvPrimary.ShowColumn(chVorname);
                lvPrimary.ShowColumn(chAbteilung);
                lvPrimary.ShowColumn(chFunktion);
                lvPrimary.ShowColumn(chArt);
            }
            // The same hide-then-show pattern for the dates, address and private contact columns,
            // tied to roles A6 and AD.
            if (Benutzerverwaltung.User.Current.RolePermission("A6", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Keine) ||
                !Benutzerverwaltung.User.Current.IsInRole("A6") ||
                Benutzerverwaltung.User.Current.RolePermission("AD", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Keine) ||
                !Benutzerverwaltung.User.Current.IsInRole("AD"))
            {
                lvPrimary.HideColumn(chBeschäftigtSeit);
                lvPrimary.HideColumn(chAustritt);
                lvPrimary.HideColumn(chStraße);
                lvPrimary.HideColumn(chWohnort);
                lvPrimary.HideColumn(chTelefonPrivat);
                lvPrimary.HideColumn(chMobil);
                lvPrimary.HideColumn(chEmailPrivat);
            }
            // Shows the private columns only if both A6 and AD are held with Lesen permission.
            // Otherwise they stay hidden or keep their earlier state.
            if (Benutzerverwaltung.User.Current.RolePermission("A6", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Lesen) &&
                Benutzerverwaltung.User.Current.IsInRole("A6") &&
                Benutzerverwaltung.User.Current.RolePermission("AD", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Lesen) &&
                Benutzerverwaltung.User.Current.IsInRole("AD"))
            {
                lvPrimary.ShowColumn(chBeschäftigtSeit);
                lvPrimary.ShowColumn(chAustritt);
                lvPrimary.ShowColumn(chStraße);
                lvPrimary.ShowColumn(chWohnort);
                lvPrimary.ShowColumn(chTelefonPrivat);
                lvPrimary.ShowColumn(chMobil);
                lvPrimary.ShowColumn(chEmailPrivat);
            }


        }

        /// <summary>
        /// Changing the search field raises the base input event instead of searching here. Whether
        /// a search follows is decided by the base class or its listeners.
        /// </summary>
        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }

        /// <summary>
        /// Each keystroke only raises the input event. SucheBeginnen is not called from here.
        /// </summary>
        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }

        /// <summary>
        /// Ticking or unticking Fremdpersonal is handled the same way as other input: it raises the
        /// base input event.
        /// </summary>
        private void cbLeiharbeiter_CheckedChanged(object sender, EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }

        /// <summary>
        /// The Personal checkbox likewise only raises the input event. The next search reads its
        /// state.
        /// </summary>
        private void cbMitarbeiter_CheckedChanged(object sender, EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }

        /// <summary>
        /// Unlike the input handlers, this one starts a search directly.
        /// </summary>
        private void raAktDatum_CheckedChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        private void raAuswahlDatum_CheckedChanged(object sender, EventArgs e)
        {
            // Sets the picker to the date reported by the database connection, then searches.
            // dbConn must already be set, because GetDate is called before the null check in
            // SucheBeginnen.
            ucAuswahlDatum.FenvitoValue = new FenvitoDate(dbConn.GetDate());
            SucheBeginnen();
        }

        private void ucAuswahlDatum_ContentChanged(object sender, EventArgs e)
        {
            // Every change of the picker reruns the search at once, so the date subqueries are
            // added or dropped right away.
            SucheBeginnen();
        }
        /// <summary>
        /// Handler generiert Event <see cref="BasePanel.Erweitern"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            // The button and the public Erweitern method share one path, so listeners receive the
            // same event either way.
            Erweitern();
        }

        /// <summary>
        /// löst das Erweitern-Ereignis für die Schaltfläche Erweitern aus
        /// </summary>
        public override void Erweitern()
        {
            // Passes the button as the source to the base class's OnErweitern.
            OnErweitern(buErweitern);
        }

        /// <summary>
        /// Switching between active and inactive people only raises the base input event.
        /// </summary>
        private void cbNurAusgeschiedeneAnzeigen_CheckedChanged(object sender, EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }

        private void lvPrimary_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose and only when it exists. The
            // base call is made in every case so that the child controls are released.
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.PersonalGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvPrimary = new WindowsControlLibrary.FenvitoListView();
            this.chArt = new System.Windows.Forms.ColumnHeader();
            this.chPN = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chVorname = new System.Windows.Forms.ColumnHeader();
            this.chAbteilung = new System.Windows.Forms.ColumnHeader();
            this.chFunktion = new System.Windows.Forms.ColumnHeader();
            this.chBeschäftigtSeit = new System.Windows.Forms.ColumnHeader();
            this.chStraße = new System.Windows.Forms.ColumnHeader();
            this.chWohnort = new System.Windows.Forms.ColumnHeader();
            this.chTelefonPrivat = new System.Windows.Forms.ColumnHeader();
            this.chMobil = new System.Windows.Forms.ColumnHeader();
            this.chEmailPrivat = new System.Windows.Forms.ColumnHeader();
            this.chAustritt = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbNurAusgeschiedeneAnzeigen = new WindowsControlLibrary.FenvitoCheckBox();
            this.ucAuswahlDatum = new WindowsControlLibrary.FenvitoDatePicker();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.cbLeiharbeiter = new System.Windows.Forms.CheckBox();
            this.cbMitarbeiter = new System.Windows.Forms.CheckBox();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.panel1.SuspendLayout();
            this.PersonalGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PersonalGroupBox);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1008, 504);
            this.panel1.TabIndex = 18;
            // 
            // PersonalGroupBox
            // 
            this.PersonalGroupBox.Controls.Add(this.lvPrimary);
            this.PersonalGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PersonalGroupBox.ForeColor = System.Drawing.Color.Black;
            this.PersonalGroupBox.Location = new System.Drawing.Point(0, 112);
            this.PersonalGroupBox.Name = "PersonalGroupBox";
            this.PersonalGroupBox.Size = new System.Drawing.Size(1008, 392);
            this.PersonalGroupBox.TabIndex = 1;
            this.PersonalGroupBox.TabStop = false;
            this.PersonalGroupBox.Text = "Personal/Fremdpersonal";
            // 
            // lvPrimary
            // 
            this.lvPrimary.AllowColumnReorder = true;
            this.lvPrimary.BackColor = System.Drawing.SystemColors.Window;
            this.lvPrimary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArt,
            this.chPN,
            this.chName,
            this.chVorname,
            this.chAbteilung,
            this.chFunktion,
            this.chBeschäftigtSeit,
            this.chStraße,
            this.chWohnort,
            this.chTelefonPrivat,
            this.chMobil,
            this.chEmailPrivat,
            this.chAustritt});
            this.lvPrimary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPrimary.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPrimary.FullRowSelect = true;
            this.lvPrimary.GridLines = true;
            this.lvPrimary.HideSelection = false;
            this.lvPrimary.Location = new System.Drawing.Point(3, 17);
            this.lvPrimary.Name = "lvPrimary";
            this.lvPrimary.Protected = false;
            this.lvPrimary.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lvPrimary.Size = new System.Drawing.Size(1002, 372);
            this.lvPrimary.TabIndex = 0;
            this.lvPrimary.UseCompatibleStateImageBehavior = false;
            this.lvPrimary.View = System.Windows.Forms.View.Details;
            this.lvPrimary.SelectedIndexChanged += new System.EventHandler(this.lvPrimary_SelectedIndexChanged);
            // 
            // chArt
            // 
            this.chArt.Text = "Art";
            this.chArt.Width = 30;
            // 
            // chPN
            // 
            this.chPN.Text = "Nr.";
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 80;
            // 
            // chVorname
            // 
            this.chVorname.Text = "Vorname";
            this.chVorname.Width = 80;
            // 
            // chAbteilung
            // 
            this.chAbteilung.Text = "Bereich";
            this.chAbteilung.Width = 90;
            // 
            // chFunktion
            // 
            this.chFunktion.Text = "Funktion";
            this.chFunktion.Width = 70;
            // 
            // chBeschäftigtSeit
            // 
            this.chBeschäftigtSeit.Text = "Eintritt";
            this.chBeschäftigtSeit.Width = 80;
            // 
            // chStraße
            // 
            this.chStraße.Text = "Straße";
            this.chStraße.Width = 80;
            // 
            // chWohnort
            // 
            this.chWohnort.Text = "Wohnort";
            this.chWohnort.Width = 80;
            // 
            // chTelefonPrivat
            // 
            this.chTelefonPrivat.Text = "Telefon privat";
            this.chTelefonPrivat.Width = 80;
            // 
            // chMobil
            // 
            this.chMobil.Text = "Mobiltelefon privat";
            this.chMobil.Width = 80;
            // 
            // chEmailPrivat
            // 
            this.chEmailPrivat.Text = "E-Mail privat";
            this.chEmailPrivat.Width = 80;
            // 
            // chAustritt
            // 
            this.chAustritt.Text = "Austritt";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbNurAusgeschiedeneAnzeigen);
            this.groupBox1.Controls.Add(this.ucAuswahlDatum);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbLeiharbeiter);
            this.groupBox1.Controls.Add(this.cbMitarbeiter);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Controls.Add(this.buErweitern);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1008, 112);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // cbNurAusgeschiedeneAnzeigen
            // 
            this.cbNurAusgeschiedeneAnzeigen.Location = new System.Drawing.Point(408, 56);
            this.cbNurAusgeschiedeneAnzeigen.Name = "cbNurAusgeschiedeneAnzeigen";
            this.cbNurAusgeschiedeneAnzeigen.Size = new System.Drawing.Size(296, 24);
            this.cbNurAusgeschiedeneAnzeigen.TabIndex = 28;
            this.cbNurAusgeschiedeneAnzeigen.Text = "nur ausgeschiedenes Personal anzeigen";
            this.cbNurAusgeschiedeneAnzeigen.CheckedChanged += new System.EventHandler(this.cbNurAusgeschiedeneAnzeigen_CheckedChanged);
            // 
            // ucAuswahlDatum
            // 
            this.ucAuswahlDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucAuswahlDatum.Location = new System.Drawing.Point(664, 24);
            this.ucAuswahlDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucAuswahlDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucAuswahlDatum.Name = "ucAuswahlDatum";
            this.ucAuswahlDatum.Size = new System.Drawing.Size(88, 24);
            this.ucAuswahlDatum.TabIndex = 27;
            this.ucAuswahlDatum.ContentChanged += new System.EventHandler(this.ucAuswahlDatum_ContentChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(408, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(256, 16);
            this.label2.TabIndex = 24;
            this.label2.Text = "Alle Mitarbeiter, die keinen Eintrag haben für:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLeiharbeiter
            // 
            this.cbLeiharbeiter.Location = new System.Drawing.Point(168, 56);
            this.cbLeiharbeiter.Name = "cbLeiharbeiter";
            this.cbLeiharbeiter.Size = new System.Drawing.Size(112, 24);
            this.cbLeiharbeiter.TabIndex = 23;
            this.cbLeiharbeiter.Text = "Fremdpersonal";
            this.cbLeiharbeiter.CheckedChanged += new System.EventHandler(this.cbLeiharbeiter_CheckedChanged);
            // 
            // cbMitarbeiter
            // 
            this.cbMitarbeiter.Location = new System.Drawing.Point(88, 56);
            this.cbMitarbeiter.Name = "cbMitarbeiter";
            this.cbMitarbeiter.Size = new System.Drawing.Size(72, 24);
            this.cbMitarbeiter.TabIndex = 22;
            this.cbMitarbeiter.Text = "Personal";
            this.cbMitarbeiter.CheckedChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
            this.cobSuchFelder.TabIndex = 21;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 24);
            this.buErweitern.TabIndex = 20;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 88);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(368, 16);
            this.tbSearchResult.TabIndex = 19;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(184, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ArbeitszeitSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "ArbeitszeitSuchPanel";
            this.Size = new System.Drawing.Size(1008, 504);
            this.panel1.ResumeLayout(false);
            this.PersonalGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
