/*
 * Provides the search panel for the steps of one project plan: a text search with a field choice
 * and, in extended mode, a date range plus a staff or temporary-worker filter, all feeding one
 * list view. Every filter change ends in AbfrageBeginnen, which gets its SQL from
 * SchrittSuche.Suchen, reads the rows into ProjektSchritt objects and hands them to FillListView;
 * typing first waits on a 500 ms timer. ProjektPlanID must be set before querying, because it
 * scopes both the search and the print query built by ProjektplanDruckenÜberSuchpanel.
 * UpdateListView rewrites a single existing row from a given step, found by its SchrittID tag. The
 * Fremdpersonal check box decides which of two overlapping pickers is visible and supplies the
 * person ID.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using PersonalModul;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PersonalModul.Leiharbeiter;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.ProjektPlan
{
    public partial class ProjektplanSuchpanel : SuchPanel
    {
        /// <summary>
        /// Project plan ID that scopes every query; it stays 0 until ProjektPlanID is set.
        /// </summary>
        int ppid;
        /// <summary>
        /// Translated entries for the field combo box; AbfrageBeginnen receives the selected one as
        /// its Felder argument through cobFelder.Text, so these exact strings are what
        /// SchrittSuche.Suchen gets.
        /// </summary>
        public string AlleFelder = Sprachtools.Translate("Alle Felder");
        public string Bemerkung = Sprachtools.Translate("Bemerkung");
        public string Bezeichnung = Sprachtools.Translate("Bezeichnung");
        public string Nummer = Sprachtools.Translate("Nummer");

        #region Properties
        /// <summary>
        /// Returns the same control as ListView; this override is how the SuchPanel base reaches
        /// the result list.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get
            {
                return this.listView;
            }
        }
        public ZephirListView ListView
        {
            get
            {
                return listView;
            }
        }
        public ZephirLabel Anzahl
        {
            get { return this.laAnzahl; }
        }

        /// <summary>
        /// These header accessors let outside code look up a column's Index when it reads or writes
        /// subitems of rows in listView.
        /// </summary>
        public ColumnHeader chBearbeiter
        {
            get { return this.chbearbeiter; }
        }

        public ColumnHeader chBemerkung
        {
            get { return this.chbemerkung; }
        }

        public ColumnHeader chBez
        {
            get { return this.chbez; }
        }

        public ColumnHeader chNummer
        {
            get { return this.chnummer; }
        }

        public ColumnHeader chStart
        {
            get { return this.chstart; }
        }

        public ColumnHeader chStatus
        {
            get { return this.chstatus; }
        }

        public ColumnHeader chTermin
        {
            get { return this.chtermin; }
        }

        public ColumnHeader chZuarbeiter
        {
            get { return this.chzuarbeiter; }
        }

        /// <summary>
        /// Read by AbfrageBeginnen and ProjektplanDruckenÜberSuchpanel; setting it does not start a
        /// new query by itself.
        /// </summary>
        public int ProjektPlanID
        {
            get { return ppid; }
            set { this.ppid = value; }
        }

        #endregion
        #region Constructor

        public ProjektplanSuchpanel()
        {
            InitializeComponent();

            #region Benutzerverwaltung
            // Without a current user the constructor stops here, so no column types are set and
            // the field combo box stays empty.
            if (User.Current == null) return;
            #endregion

            // The array is sized by the column count; chnummer gets no entry and keeps the enum's
            // zero value.
            ZephirColumnTypes[] types = new ZephirColumnTypes[this.listView.Columns.Count];
            types[this.chbez.Index] = ZephirColumnTypes.Default;
            types[this.chbearbeiter.Index] = ZephirColumnTypes.String;
            types[this.chzuarbeiter.Index] = ZephirColumnTypes.String;
            types[this.chstart.Index] = ZephirColumnTypes.DateTime;
            types[this.chtermin.Index] = ZephirColumnTypes.DateTime;
            types[this.chstatus.Index] = ZephirColumnTypes.Numeric;
            types[this.chbemerkung.Index] = ZephirColumnTypes.String;

            this.listView.SetColumnTypes(types);

            this.cobFelder.Items.Clear();
            // Index 0, the "Alle Felder" entry, becomes the default selection below.
            this.cobFelder.Items.AddRange(new object[] { AlleFelder, Nummer, Bezeichnung, Bemerkung});
            // Setting the index raises SelectedIndexChanged, whose handler only queries when user
            // is set.
            this.cobFelder.SelectedIndex = 0;
            this.persPicker.Visible = true;
            this.leihPicker.Visible = false;
        }
        #endregion

        #region Methoden

        #region Suche

        public void AbfrageBeginnen(string Suche, string Felder)
        {
            //Zusammenstellen der Parameter für die Suchroutine
            string Sql = "";

            // Extended is inherited state switched through Erweitern; the simple search passes no
            // dates, type 0 and person 0.
            if (!Extended)
            {
                Sql = SchrittSuche.Suchen(Suche, Felder, null, null, 0, 0, ppid);
            }
            else if (Extended)
            {
                int arttyp;

                // arttyp 1 selects temporary workers and 0 regular staff; the same check box
                // chooses which picker delivers the ID, so type and ID always belong together.
                if (cbFremdpers.Checked)
                    arttyp = 1;
                else
                    arttyp = 0;

                int personal;
                if (cbFremdpers.Checked)
                    personal = leihPicker.LeihArbID;
                else
                    personal = persPicker.PersID;

                // The dates come straight from the pickers' ZephirValue and may be unset; how they
                // restrict the result is decided inside SchrittSuche.Suchen.
                Sql = SchrittSuche.Suchen(Suche, Felder, datevon.ZephirValue, datebis.ZephirValue, arttyp, personal, ppid);
            }

            // Abfrage ausführen
            List<ProjektSchritt> Schrittliste;
            // The reader gets an empty parameter array, so every search value must already be
            // inside Sql.
            Schrittliste = new List<ProjektSchritt>();
            // The reader is disposed at the end of the using block, before the list view is filled
            // from the collected steps.
            using (IDataReaderEx reader = this.dbConn.getResultReaderEx(Sql, new Parameter[0]))
            {
                while (reader.Read())
                {
                    ProjektSchritt schritt = new ProjektSchritt();

                    schritt.ProjektPlanID = reader.GetNullsafeInt("ProjektplanID");
                    schritt.Nummer = reader.GetNullsafeString("Schrittnummer");
                    schritt.Bezeichnung = reader.GetNullsafeString("aBezeichnung");
                    schritt.BearbeiterTyp = reader.GetNullsafeInt("bBearbeiterTyp");
                    schritt.BearbeiterID = reader.GetNullsafeInt("BearbeiterID");
                    schritt.ZuarbeiterTyp = reader.GetNullsafeInt("bZuarbeiterTyp");
                    schritt.ZuarbeiterID = reader.GetNullsafeInt("ZuarbeiterID");
                    // Start and Ende are read as Zephir dates; Notizen is read as raw RTF text and
                    // turned into plain text in FillListView.
                    schritt.Start = reader.GetZephirDate("Start");
                    schritt.Ende = reader.GetZephirDate("Ende");
                    schritt.Notizen = reader.GetString("aBemerkung");
                    schritt.SchrittID = reader.GetNullsafeInt("SchrittID");
                    schritt.StatusInt = reader.GetNullsafeInt("Status");
                    schritt.Status = reader.GetNullsafeString("aStatus");

                    Schrittliste.Add(schritt);
                }
            }

            //ListView füllen
            FillListView(Schrittliste);
            // Sorting runs once after all rows are in, instead of for each added row.
            this.listView.SortBy();

        }

        public override void Erweitern()
        {
            // Delegates to the base class, passing the button that triggered it; the Extended flag
            // read by AbfrageBeginnen is base state.
            base.OnErweitern(buErweitert);
        }

        public void FillListView(List<ProjektSchritt> Schrittliste)
        {
            // ListView leeren
            this.listView.Items.Clear();

            // Anzahl der Datensätze anzeigen
            this.laAnzahl.Text = Schrittliste.Count.ToString();
            // On an empty result the list is cleared and the count shows 0; nothing else happens.
            if (Schrittliste.Count <= 0) return;


            //// Mitarbeiterpicker für Mitarbeitersuche erstellen
            PersonalModul.PersonalPicker tmppers = new PersonalModul.PersonalPicker();

            //// Leiharbeiterpicker für Leiharbeitersuche erstellen
            PersonalModul.Leiharbeiter.LeiharbeiterPicker tmpleih = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();

            //// RichtextBox zur Texteinbindung erstellen
            ZephirRichTextBox rtb = new ZephirRichTextBox();

            /// Datensätze durchlaufen und anzeigen
            foreach (ProjektSchritt Schritt in Schrittliste)
            {
                // Each row has its own try block, so an ArgumentOutOfRangeException stops only
                // that row and the loop continues with the next step.
                try
                {
                    // Zeile erstellen
                    ListViewItem lvi = new ListViewItem(new string[this.listView.Columns.Count]);
                    // The item is added before its cells are filled, so a failure midway leaves a
                    // partly filled row in the list.
                    this.listView.Items.Add(lvi);
                    // Needed so the status cell can have its own back color; otherwise the item
                    // style would apply to all subitems.
                    lvi.UseItemStyleForSubItems = false;

                    // SchrittID in the Tag is the key UpdateListView later uses with FindByTag.
                    lvi.Tag = Schritt.SchrittID;
                    lvi.SubItems[this.chnummer.Index].Text = Schritt.Nummer;
                    lvi.SubItems[this.chbez.Index].Text = Schritt.Bezeichnung;
                    // Names start empty and stay empty when the type is neither 0 nor 1 or the ID
                    // is 0.
                    lvi.SubItems[this.chbearbeiter.Index].Text = "";
                    lvi.SubItems[this.chzuarbeiter.Index].Text = "";
                    // Type 0 looks the name up in personal by PersID, type 1 in leiharbeiter by
                    // LeihArbID; each named person costs one database call, so 100 rows can cause
                    // up to 200 lookups.
                    if (Schritt.BearbeiterTyp == 0 && Schritt.BearbeiterID > 0)
                    {
                        lvi.SubItems[this.chbearbeiter.Index].Text = dbConn.gettext("select concat(aVName,' ',aName) from personal where personal.PersID=" + Schritt.BearbeiterID.ToString()).ToString();
                    }
                    else if (Schritt.BearbeiterTyp == 1 && Schritt.BearbeiterID > 0)
                    {
                        lvi.SubItems[this.chbearbeiter.Index].Text = dbConn.gettext("select concat(aVName,' ',aName) from leiharbeiter where LeihArbID=" + Schritt.BearbeiterID.ToString()).ToString();
                    }
                    if (Schritt.ZuarbeiterTyp == 0 && Schritt.ZuarbeiterID > 0)
                    {
                        lvi.SubItems[this.chzuarbeiter.Index].Text = dbConn.gettext("select concat(aVName,' ',aName) from personal where personal.PersID=" + Schritt.ZuarbeiterID.ToString()).ToString();
                    }
                    else if (Schritt.ZuarbeiterTyp == 1 && Schritt.ZuarbeiterID > 0)
                    {
                        lvi.SubItems[this.chzuarbeiter.Index].Text = dbConn.gettext("select concat(aVName,' ',aName) from leiharbeiter where LeihArbID=" + Schritt.ZuarbeiterID.ToString()).ToString();
                    }


                    // Both dates must be set and differ from MinValue; if only one is missing,
                    // Starttermin and Termin both stay empty.
                    if (Schritt.Start != null && Schritt.Ende != null && Schritt.Start.Date != DateTime.MinValue && Schritt.Ende != DateTime.MinValue)
                    {
                        string startzeit, endzeit, startdatum, enddatum;
                        startzeit = Schritt.Start.Date.ToShortTimeString();
                        endzeit = Schritt.Ende.Date.ToShortTimeString();
                        startdatum = Schritt.Start.Date.ToShortDateString();
                        enddatum = Schritt.Ende.Date.ToShortDateString();

                        // The time is appended only when it is not midnight: a start at 14:30
                        // shows the date plus "14:30", a start at 00:00 only the date; this relies
                        // on ToShortTimeString giving "00:00" for midnight in the current culture.
                        if (startzeit != "00:00")
                        {
                            lvi.SubItems[this.chstart.Index].Text = Schritt.Start != null ? startdatum + " " + startzeit : "-";
                        }
                        else
                        {
                            lvi.SubItems[this.chstart.Index].Text = Schritt.Start != null ? startdatum : "-";
                        }

                        if (endzeit != "00:00")
                        {
                            lvi.SubItems[this.chtermin.Index].Text = Schritt.Ende != null ? enddatum + " " + endzeit : "-";
                        }
                        else
                        {
                            lvi.SubItems[this.chtermin.Index].Text = Schritt.Ende != null ? enddatum : "-";
                        }
                    }
                    // An empty status text is shown as "0%".
                    lvi.SubItems[this.chstatus.Index].Text = Schritt.Status != "" ? Schritt.Status : "0%";

                    // Only the exact values 0, 25, 50, 75 and 100 get a color; any other value,
                    // such as 60, keeps the default background.
                    switch (Schritt.StatusInt)
                    {
                        case 0:
                            lvi.SubItems[this.chstatus.Index].BackColor = Color.Red;
                            break;

                        case 25:
                            lvi.SubItems[this.chstatus.Index].BackColor = Color.Orange;
                            break;

                        case 50:
                            lvi.SubItems[this.chstatus.Index].BackColor = Color.Yellow;
                            break;

                        case 75:
                            lvi.SubItems[this.chstatus.Index].BackColor = Color.PaleGreen;
                            break;

                        case 100:
                            lvi.SubItems[this.chstatus.Index].BackColor = Color.FromArgb(0, 165, 0);
                            break;
                    }

                    // Notizenfeld bereinigen
                    rtb.Rtf = Schritt.Notizen;
                    // Assigning Rtf and reading Text turns the stored RTF into plain text; one
                    // rich text box is reused for all rows.
                    string NeueNotizen = rtb.Text;
                    NeueNotizen = NeueNotizen.Replace("\n", " ");
                    NeueNotizen = NeueNotizen.Replace("\r", " ");
                    NeueNotizen = NeueNotizen.Replace("\t", " ");

                    // Long notes are cut to 97 characters, so a 150-character note shows only its
                    // first 97.
                    if (NeueNotizen.Length > 97)
                    {
                        lvi.SubItems[this.chbemerkung.Index].Text = NeueNotizen.Substring(0, 97);
                    }
                    else lvi.SubItems[this.chbemerkung.Index].Text = NeueNotizen;
                }

                catch (ArgumentOutOfRangeException)        // falls die Collection nicht verlängert werden konnte
                {
                    // Shows one notification per failing row; later rows are still added.
                    ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Hinzufügen!"));
                }
            }
        }

        /// <summary>
        /// erstellt einen Suchstring für die ProjektPlanDruckSchnittstelle
        /// </summary>
        public string ProjektplanDruckenÜberSuchpanel()
        {
            string Sql = "";
            try
            {
                string vonDate;
                string bisDate;

                // The date texts are only used to test whether a date is set; an unset picker
                // gives an empty string.
                vonDate = datevon.ZephirValue != null ? datevon.ZephirValue.Date.ToString() : "";
                bisDate = datebis.ZephirValue != null ? datebis.ZephirValue.Date.ToString() : "";

                Sql = "SELECT * from Projektplan where ProjektPlanid=" + ProjektPlanID.ToString() + " ";
                // The filters exclude each other: a chosen person wins and the date range is used
                // only when no person is chosen; of the dates only one bound is applied, von
                // before bis.
                if (!cbFremdpers.Checked && persPicker.PersID != 0)
                {
                    // Matches the person as Bearbeiter or as Zuarbeiter, with type 0 for staff
                    // here and type 1 for temporary workers in the next branch.
                    Sql = Sql + "AND ((BearbeiterID=" + persPicker.PersID.ToString() + " AND bBearbeiterTyp=0) OR (ZuarbeiterID= " + persPicker.PersID.ToString() + " AND bZuarbeiterTyp=0)) ";
                }
                else if (cbFremdpers.Checked && leihPicker.LeihArbID != 0)
                {
                    Sql = Sql + "AND ((BearbeiterID=" + leihPicker.LeihArbID.ToString() + " AND bBearbeiterTyp=1) OR (ZuarbeiterID= " + leihPicker.LeihArbID.ToString() + " AND bZuarbeiterTyp=1)) ";
                }
                else
                {
                    // A date equal to the picker's MinDate, 1900-01-01, counts as unset and adds
                    // no condition.
                    if (vonDate != "" && vonDate != datevon.MinDate.ToString())
                    {
                        // The inserted value is ZephirValue's own string form, not the vonDate
                        // text used in the test above.
                        Sql = Sql + "AND Start>='" + datevon.ZephirValue + "' ";
                    }
                    else if (bisDate != "" && bisDate != datebis.MinDate.ToString())
                    {
                        Sql = Sql + "AND Ende<='" + datebis.ZephirValue + "' ";
                    }
                }
                // The cast sorts step numbers numerically, so "2" comes before "10", unlike plain
                // text order.
                Sql = Sql + " ORDER BY CAST(Schrittnummer AS INT)";
                return Sql;

            }
            catch (Exception)
            {
                // On any exception a warning is shown and the unfiltered query for the whole plan
                // is returned, still in step order.
                MessageBox.Show(this, Sprachtools.Translate("Ein Fehler ist aufgetreten. Bitte überprüfen sie ihre Sucheingaben.\nEs werden jetzt alle Eintragungen dieses Projektplans in der Druckvorschau angezeigt."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "SELECT * from Projektplan where ProjektPlanid=" + ProjektPlanID.ToString() + " ORDER BY CAST(Schrittnummer AS INT)";
            }
        }

        private void buErweitert_Click(object sender, EventArgs e)
        {
            // The button only forwards to Erweitern, so both take the same path into the base
            // class.
            this.Erweitern();
        }

        public override void SucheBeginnen()
        {

        }

        public override void SuchfeldFokussieren()
        {
            // Puts the cursor into the search text box.
            this.tbSuche.Focus();
        }
        #endregion
        #region weitere Methoden

        public void UpdateListView(ProjektSchritt Schritt)
        {
            // Leiharbeiterpicker erstellen
            PersonalModul.Leiharbeiter.LeiharbeiterPicker tmpleih = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();

            // Mitarbeiterpicker erstellen
            PersonalModul.PersonalPicker tmppers = new PersonalModul.PersonalPicker();

            // RichtextBox zur Texteinbindung erstellen
            ZephirRichTextBox rtb = new ZephirRichTextBox();

            // Looks the row up by its SchrittID tag; if none is found the list stays unchanged,
            // though the notes below are still converted.
            ListViewItem lvi = this.listView.FindByTag(Schritt.SchrittID);
            if (lvi != null)
            {
                while (lvi.SubItems.Count < this.listView.Columns.Count) lvi.SubItems.Add("");
                // Padding and this flag make sure every column cell exists and the status color
                // can be set on its own.
                lvi.UseItemStyleForSubItems = false;

                lvi.SubItems[this.chnummer.Index].Text = Schritt.Nummer.ToString();
                lvi.SubItems[this.chbez.Index].Text = Schritt.Bezeichnung;
                // Names here come from the picker objects rather than SQL; when type or ID does
                // not match, the cell keeps its previous text instead of being cleared.
                if (Schritt.BearbeiterTyp == 0 && Schritt.BearbeiterID > 0)
                {
                    tmppers.PersID = Schritt.BearbeiterID;
                    lvi.SubItems[this.chbearbeiter.Index].Text = tmppers.Mitarbeiter.VollName;
                }
                else if (Schritt.BearbeiterTyp == 1 && Schritt.BearbeiterID > 0)
                {
                    tmpleih.LeihArbID = Schritt.BearbeiterID;
                    lvi.SubItems[this.chbearbeiter.Index].Text = tmpleih.Leiharbeiter.VollName;
                }
                if (Schritt.ZuarbeiterTyp == 0 && Schritt.ZuarbeiterID > 0)
                {
                    tmppers.PersID = Schritt.ZuarbeiterID;
                    lvi.SubItems[this.chzuarbeiter.Index].Text = tmppers.Mitarbeiter.VollName;
                }
                else if (Schritt.ZuarbeiterTyp == 1 && Schritt.ZuarbeiterID > 0)
                {
                    tmpleih.LeihArbID = Schritt.ZuarbeiterID;
                    lvi.SubItems[this.chzuarbeiter.Index].Text = tmpleih.Leiharbeiter.VollName;
                }

                string startZeitText = null;
                string endZeitText = null;

                // Times are taken only from non-null dates; unlike FillListView there is no
                // MinValue check here.
                if (Schritt.Start != null)
                    startZeitText = Schritt.Start.Date.ToShortTimeString();


                if (Schritt.Ende != null)
                    endZeitText = Schritt.Ende.Date.ToShortTimeString();


                if (Schritt.Start != null && Schritt.Ende != null)
                {

                    if (startZeitText != "00:00")
                    {
                        lvi.SubItems[this.chstart.Index].Text = Schritt.Start != null ? Schritt.Start.Date.ToShortDateString() + " " + startZeitText : "-";
                    }
                    else
                    {
                        lvi.SubItems[this.chstart.Index].Text = Schritt.Start != null ? Schritt.Start.Date.ToShortDateString() : "-";
                    }

                    if (endZeitText != "00:00")
                    {
                        lvi.SubItems[this.chtermin.Index].Text = Schritt.Ende != null ? Schritt.Ende.Date.ToShortDateString() + " " + endZeitText : "-";
                    }
                    else
                    {
                        lvi.SubItems[this.chtermin.Index].Text = Schritt.Ende != null ? Schritt.Ende.Date.ToShortDateString() : "-";
                    }
                }
                // Unlike FillListView, an empty status is shown as is, without the "0%" default.
                lvi.SubItems[this.chstatus.Index].Text = Schritt.Status;


                switch (Schritt.StatusInt)
                {
                    case 0:
                        lvi.SubItems[this.chstatus.Index].BackColor = Color.Red;
                        break;

                    case 25:
                        lvi.SubItems[this.chstatus.Index].BackColor = Color.Orange;
                        break;

                    case 50:
                        lvi.SubItems[this.chstatus.Index].BackColor = Color.Yellow;
                        break;

                    case 75:
                        lvi.SubItems[this.chstatus.Index].BackColor = Color.PaleGreen;
                        break;

                    case 100:
                        lvi.SubItems[this.chstatus.Index].BackColor = Color.FromArgb(0, 165, 0);
                        break;
                }
            }
            // Notizenfeld bereinigen
            rtb.Rtf = Schritt.Notizen;
            string NeueNotizen = rtb.Text;
            NeueNotizen = NeueNotizen.Replace("\n", " ");
            NeueNotizen = NeueNotizen.Replace("\r", " ");
            NeueNotizen = NeueNotizen.Replace("\t", " ");

            if (lvi != null)
                lvi.SubItems[this.chbemerkung.Index].Text = NeueNotizen;
        }

        #endregion
        #endregion

        #region Ereignismethoden


        private void cbFremdpers_CheckedChanged(object sender, EventArgs e)
        {
            // Both pickers share location and size, so only one is visible; the hidden one is
            // reset to 0 so neither AbfrageBeginnen nor the print query picks up a stale ID.
            if (!cbFremdpers.Checked)
            {
                //Leiharbeiterpicker verstecken, Personalpicker einblenden, Leiharbeiterpicker zurücksetzen
                this.leihPicker.Visible = false;
                this.persPicker.Visible = true;
                this.leihPicker.LeihArbID = 0;
            }
            else if (cbFremdpers.Checked)
            {
                //Personalpicker verstecken, Personalpicker zurücksetzen, Leiharbeiterpicker einblenden
                this.leihPicker.Visible = true;
                this.persPicker.Visible = false;
                this.persPicker.PersID = 0;
            }
            // The search is repeated only when user is set, as in the other filter handlers.
            if (this.user != null)
            {
                this.AbfrageBeginnen(tbSuche.Text, cobFelder.Text);
            }
        }

        private void cobFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.user != null)
            {
                // Changing the searched field repeats the query with the current text.
                AbfrageBeginnen(this.tbSuche.Text, this.cobFelder.Text);
            }
        }
        /// <summary>
        /// Shared by both date pickers; any change to von or bis starts a new query.
        /// </summary>
        private void ContentChanged(object sender, EventArgs e)
        {
            if (this.user != null)
            {
                AbfrageBeginnen(this.tbSuche.Text, this.cobFelder.Text);
            }
        }
        /// <summary>
        /// Unlike the other handlers this one queries without checking user.
        /// </summary>
        private void picker_AuswahlGeändert(object sender, EventArgs e)
        {
            //Suche aktualisieren
            this.AbfrageBeginnen(tbSuche.Text, cobFelder.Text);
        }

        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each timer start lead to exactly one query.
            suchVerzögerungsTimer.Stop();
            this.AbfrageBeginnen(this.tbSuche.Text, this.cobFelder.Text);
        }

        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            if (this.user != null)
            {
                // A running timer is not restarted: keys at 0, 200 and 400 ms give one query at
                // about 500 ms with the text at that moment, and a key at 600 ms starts a new wait
                // ending near 1100 ms.
                if (!this.suchVerzögerungsTimer.Enabled)
                {
                    this.suchVerzögerungsTimer.Interval = 500;
                    this.suchVerzögerungsTimer.Start();
                }
            }
        }

        #endregion
    }
}
