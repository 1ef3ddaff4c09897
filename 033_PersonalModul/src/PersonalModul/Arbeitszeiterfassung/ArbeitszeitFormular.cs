/*
 * Working-time form for one record, either a Personal or a Leiharbeiter, which it exposes as the
 * current Datensatz and whose actions go to the list view of whichever group box is activated. The
 * default constructor runs JahresabschlussPrüfen, RestansprüchePrüfen and MonatsabschlussPrüfen in
 * that order once the chained constructor has finished. AllePersonalDrucken walks a list of person
 * IDs and collects each person's Krankmeldung, Fehlzeit, Urlaub and Anwesenheit entries for the
 * booking month or year into one DataTable, with a subtotal row after each category. It then opens
 * a print preview with that DataSet and the summed hours as parameters. AnwesenheitBearbeiten
 * edits the selected attendance in a dialog, puts its row back into the list and marks the time
 * account as not loaded.
 */
#region Namespaces

using WindowsControlLibrary;
using System;
using System.Data;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;

using DatabaseLibrary;
using DatabaseLibrary.Base;


using PersonalModul.Projektstunden;
using PersonalModul.Leiharbeiter;
using PersonalModul.Arbeitszeiterfassung;
using PersonalModul.PersonalEinrichtung;
using PersonalModul.PersonalEinrichtung.Monatsabschluss;

using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;

#endregion

namespace PersonalModul.Arbeitszeiterfassung
{
    public partial class ArbeitszeitFormular : ZephirBaseForm2
    {
        /// <summary>
        /// The record the form works on; Datensatz and the edit paths check this field before
        /// leiharbeiter, so it takes precedence when both are set.
        /// </summary>
        private Personal personal;
        /// <summary>
        /// Used only while personal is null; AnwesenheitBearbeiten then opens the dialog with this
        /// record instead.
        /// </summary>
        private PersonalModul.Leiharbeiter.Leiharbeiter leiharbeiter;
        /// <summary>
        /// Progress dialog for AllePersonalDrucken; it is created anew on each print run and closed
        /// before the preview opens.
        /// </summary>
        private StatusDialog statdialog;
        /// <summary>
        /// Its Month and Year select the entries for every list in AllePersonalDrucken and are also
        /// passed to the report as the Monat and Jahr parameters.
        /// </summary>
        private DateTime dtBuchungsmonat;
        private DateTime dtFolgemonat;
        bool AnwesenheitenLaden_Aktiv;
        private Vortragsdaten vortragsdaten;
        bool bearbeiten;
        bool keinBuchungsmonat;
        bool jabVerweigert;
        bool verfallenVerweigert;
        int buchungsjahr;
        int folgejahr;
        /// <summary>
        /// Neither this flag nor geladen is read in the methods below.
        /// </summary>
        bool inserting;        
        bool geladen;
        /// <summary>
        /// When set, AllePersonalDrucken passes 0 instead of dtBuchungsmonat.Month to every list
        /// and to the Monat report parameter.
        /// </summary>
        bool nurJahr;
        /// <summary>
        /// Cleared after each successful attendance edit, so this flag no longer counts the
        /// time-account state as loaded.
        /// </summary>
        bool zeitkontogeladen;

        private IContainer components;
        private ZephirTabControl tcFormular;
        private TabPage tpAnwesenheiten;
        private TabPage tpFehlzeiten;
        private TabPage tpZeitkonto;
        private TabPage tpProjektstunden;
        private ArbeitszeitSuchPanel ucSuchPanel;

        private GroupBox grpKrankenstatistik;
        private IntegerTextBox tbKrankGes;
        private IntegerTextBox tbKrankVJ;
        private IntegerTextBox tbKrankAkt;
        private ZephirLabel label41;
        private ZephirLabel label40;
        private ZephirLabel label29;
        private FocusableGroupBox KrankmeldGroupBox;
        private EditableListView lvKrankmeldung;
        private ColumnHeader chKrankVon;
        private ColumnHeader chKrankBis;
        private ColumnHeader chKrankMeldArt;
        private ColumnHeader chKrankBemerkungen;

        private GroupBox groupBox2;
        private ZephirLabel laGrund;
        private ZephirTextBox tbBis;
        private ZephirTextBox tbStatus;
        private ZephirLabel label7;
        private ZephirLabel label6;
        private FocusableGroupBox FehlzeitenGroupBox;
        private EditableListView lvFehlzeiten;
        private ColumnHeader chFehlzeitVon;
        private ColumnHeader chFehlzeitBis;
        private ColumnHeader chStundenVon;
        private ColumnHeader chStundenBis;
        private ColumnHeader chFehlzeitart;
        private ColumnHeader chBemerkung;

        private FocusableGroupBox AnwesenheitenGroupBox;
        private EditableListView lvAnwesenheiten;
        private ColumnHeader chMonat;
        private ColumnHeader chDatum;
        private ColumnHeader chUhrzeitVon;
        private ColumnHeader chUhrzeitBis;
        private ColumnHeader chStatus;
        private ColumnHeader chBemerkungen;
        private ZephirLabel label9;
        private ZephirLabel label11;
        private ZephirLabel label4;
        private ZephirLabel label2;
        private ZephirLabel label1;
        private ZephirLabel label14;
        private ZephirLabel label13;
        private Panel panel1;
        private ZephirDatePicker ucDateAnzeige;
        private ZephirRadioButton raAuswahlDatum;
        private ZephirRadioButton raAktDatum;
        private Panel panel2;
        private ZephirRadioButton raAuswahlMonat;
        private ZephirRadioButton raLfdMonat;
        private ZephirComboBox cobMonat;
        private Panel panel3;
        private ZephirRadioButton raAuswahlJahr;
        private ZephirRadioButton raLfdJahr;
        private ZephirComboBox cobJahr;

        private TabPage tpUrlaub;
        private GroupBox grpUrlaubskonto;
        private DecimalTextBox tbVerfallen;
        private ZephirLabel label39;
        private ZephirLabel label38;
        private DecimalTextBox tbGenVJ;
        private DecimalTextBox tbGesamt;
        private DecimalTextBox tbResttage;
        private DecimalTextBox tbGenommen;
        private DecimalTextBox tbZusatzurlaub;
        private DecimalTextBox tbRestVJ;
        private DecimalTextBox tbUrlaubstage;
        private ZephirLabel label8;
        private ZephirLabel label10;
        private ZephirLabel label23;
        private ZephirLabel label24;
        private ZephirLabel label25;
        private ZephirLabel label46;

        public FocusableGroupBox UrlaubGroupBox;
        private EditableListView lvUrlaub;
        private ColumnHeader chKürzel;
        private ColumnHeader chUrlaubsjahr;
        private ColumnHeader chVon1;
        private ColumnHeader chBis1;
        private ColumnHeader chbeantragteTage;
        private ColumnHeader chUrlaubsvertretung;
        private ColumnHeader chBemerkungen1;

        private ZephirCheckBox cbGebucht;
        private ZephirCheckBox cbGebuchtKrank;
        private ZephirCheckBox cbGebuchtFehlzeit;
        private ZephirLabel laStatus;

        private GroupBox grpAnzeigeAnwesenheit;
        private GroupBox groupBox4;
        private DecimalTextBox tbUrlaubFolgejahr;
        private DecimalTextBox tbBeanspruchtFolgejahr;
        private ZephirLabel label19;
        private ZephirLabel label20;
        private ZephirLabel label21;
        private DecimalTextBox tbRestFolgejahr;        
        private IntegerTextBox tbKrankFolgejahr;
        private ZephirLabel label22;
        private ZephirLabel label5;
        
        private ZephirRadioButton raFolgemonat;
        private ZephirRadioButton raFolgejahr;
        private ZephirLabel laKeineKrankmeldung;
        private ZephirLabel laKeineFehlzeiten;
        private ZephirLabel laKeineUrlaube;
        private TabPage tpVortrag;
        private GroupBox gbVortrag;
        private ZephirLabel label26;
        private ZephirLabel label27;
        private ZephirLabel label28;
        private DecimalTextBox tbStundenvortrag;
        private DecimalTextBox tbUrlaubsvotrag;
        private ZephirLabel lalfdMonat;
        private ZephirLabel lafolgeMonat;
        private ZephirLabel lalaufJahr;
        private ZephirLabel laFolgeJahr;
        private ZephirLabel label30;
        private IntegerTextBox tbKrankentageVortrag;
        private ZephirLabel laFehlzeit;
        private FocusableGroupBox fgbArbeitszeitkontoübersicht;
        private ZephirLabel label3;
        private ZephirLabel label31;
        private ZephirLabel label32;
        private ZephirComboBox cobÜbersichtMonat;
        private ZephirComboBox cobÜbersichtJahr;
        private ZephirLabel label33;
        private ZephirLabel label34;
        private ZephirLabel label35;
        private ZephirLabel label36;
        private ZephirLabel laüberstundevortrag;
        private ZephirLabel laüberstundenleih;
        private ContextMenu cmdrucken;
        private ZephirLabel label12;
        private ZephirLabel label37;
        private ZephirLabel label43;
        private ZephirLabel label42;
        private GroupBox gbÜberstunden;
        private GroupBox gbArbeitsstunden;
        private GroupBox gbStundensaldo;
        private ZephirTextBox tbSoll;
        private ZephirTextBox tbIst;
        private ZephirTextBox tbFehl;
        private ZephirTextBox tbDiffJahr;
        private ZephirTextBox tbDiffFM;
        private ZephirTextBox tbFehlJahr;
        private ZephirTextBox tbIstJahr;
        private ZephirTextBox tbSollJahr;
        private ZephirTextBox tbFehlFM;
        private ZephirTextBox tbIstFM;
        private ZephirTextBox tbSollFM;
        private ZephirTextBox tbDiff;
        private ZephirTextBox tbÜberstdVortrag;
        private ZephirTextBox tbÜberstdGenommen;
        private ZephirTextBox tbÜberstdDiff;
        private ZephirTextBox tbSSaldoDif;
        private ZephirTextBox tbStundenSaldoFolgeMon;
        private ZephirTextBox tbStundeSaldoLfdMon;
        private ZephirTextBox tbStundenSaldoVortrag;
        private ZephirTextBox tbÜbersichtüberstunden;
        private ZephirTextBox tbÜbersichtDiffernzstunden;
        private ZephirTextBox tbÜbsersichtFehlstunden;
        private ZephirTextBox tbÜbsersichtIststunden;
        private ZephirTextBox tbÜbersichtSollstunden;
        private MitarbeiterRessourcenListView ucMitarbeiterRessourcen;
        private GroupBox gbLinie2;
        private GroupBox gbLinie1;
        private GroupBox gbLinie3;

        string strJahr;
        string strMonat;
        /// <summary>
        /// Index 0 holds "Jahr", so month numbers 1 to 12 index their names directly with no
        /// offset.
        /// </summary>
        string[] monatsNamen = {"Jahr","Januar","Februar","März","April","Mai","Juni","Juli","August",
                               "September","Oktober","November","Dezember"};
        protected System.Windows.Forms.ToolStripSplitButton tsDruckenDropDown;
        private System.Windows.Forms.ToolStripMenuItem allepersAnwesenheit;
        private ToolStripMenuItem allepers;
        private ToolStripMenuItem einzelpers;
        private ToolStripMenuItem allefremdAnwesenheit;
        private ToolStripMenuItem Berufsgenossenschafft;
        private ToolStripMenuItem miEinzel;
        private ToolStripMenuItem miAlleKrankTage;

        #region Constructor
        /// <summary>
        /// Chains to the bool constructor with false, so the checks in the body run after that
        /// constructor has finished.
        /// </summary>
        public ArbeitszeitFormular()
            : this(false)
        {
            //wenn Datenerfassung Monatsabschlusschalter eingeschaltet ist, Keine Monatsabschluss anzeigen
            if (Monatsabschluss.ErstabschlussFestlegen)
                keinBuchungsmonat = true;
            // keinBuchungsmonat is set before these three checks, so any of them that reads it
            // sees the value. They run in the order year close, remaining entitlements, month
            // close.
            JahresabschlussPrüfen();
            RestansprüchePrüfen();
            MonatsabschlussPrüfen();
        }
        #endregion

        #region Props

        /// <summary>
        /// Returns personal when it is set, otherwise leiharbeiter, and null when the form holds
        /// neither record.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                if (personal != null)
                    return personal;
                else if (leiharbeiter != null)
                    return leiharbeiter;
                return null;
            }
        }

        /// <summary>
        /// Checks the group boxes in a fixed order, attendance, holiday, sickness, absence, and the
        /// first activated one wins. When none is activated, the search panel's list is returned,
        /// so callers always get a list view.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get
            {
                if (AnwesenheitenGroupBox.Activated)
                    return lvAnwesenheiten;
                else if (UrlaubGroupBox.Activated)
                    return lvUrlaub;
                else if (KrankmeldGroupBox.Activated)
                    return lvKrankmeldung;
                else if (FehlzeitenGroupBox.Activated)
                    return lvFehlzeiten;
                else
                    return ucSuchPanel.ArbeitszeitListView;
            }
        }

        /// <summary>
        /// Read on each access, so it follows whichever user is current at the time of the call.
        /// </summary>
        private bool isAdmin
        {
            get
            {
                return WindowsControlLibrary.Benutzerverwaltung.User.Current.IsInRole("1D");
            }
        }
        #endregion

        #region Methoden

        /// <summary>
        /// With Einzeldruck false it prints every ID returned by the Personal query. With
        /// Einzeldruck true it prints only the form's own Personal, so a form that holds only a
        /// Leiharbeiter yields an empty list.
        /// </summary>
        private void AllePersonalDrucken(bool Einzeldruck)
        {

            // The query result replaces this list; the empty List<string> is what Add fills in the
            // single-person case.
            IList personal_ID = new List<string>();
            if (!Einzeldruck)
                personal_ID = dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 ");
            else
            {
                if (this.personal != null)
                    personal_ID.Add(personal.ID.ToString());
            }

            // Returns when there is no ID, so no progress dialog or preview is opened.
            if (personal_ID.Count == 0) return;

            // Overall hours per category across all persons; each total grows only when a person's
            // category gets a subtotal row.
            decimal gesammt_Stunden_Gesammt =0;
            decimal gesammt_Stunden_Anwesenheit=0;
            decimal gesammt_Stunden_Fehlzeit=0;
            decimal gesammt_Stunden_Krankheit =0;
            decimal gesammt_Stunden_Urlaub=0;

            System.Data.DataSet dataSet = new System.Data.DataSet("Gesamtzeiten");
            System.Data.DataTable dataTable = new System.Data.DataTable("Gesamtzeitenliste");
            System.Data.DataRow dr = null;
            System.Data.DataColumn dataColumn0 = new System.Data.DataColumn("dcPersNr", typeof(System.Int32));
            System.Data.DataColumn dataColumn1 = new System.Data.DataColumn("dcPersVollName", typeof(System.String));
            System.Data.DataColumn dataColumn2 = new System.Data.DataColumn("dcGesamtzeitArt", typeof(System.String));
            System.Data.DataColumn dataColumn3 = new System.Data.DataColumn("dcGesamtzeitVon", typeof(System.DateTime));
            System.Data.DataColumn dataColumn4 = new System.Data.DataColumn("dcGesamtzeitBis", typeof(System.DateTime));
            System.Data.DataColumn dataColumn5 = new System.Data.DataColumn("dcAnzahlStunden", typeof(System.Decimal));
            // Values written to dcTyp: 0 Krankmeldung, 1 Fehlzeit, 2 Urlaub, 4 Anwesenheit and 3
            // for a subtotal row.
            System.Data.DataColumn dataColumn6 = new System.Data.DataColumn("dcTyp", typeof(System.Int32));

           
            // Running sum for the category being processed; it is reset to 0 after each subtotal
            // row, so every category starts from zero.
            decimal summeAbsenzen = 0;
            // These flags record whether the current person had rows in a category; only then is a
            // subtotal row added. They are cleared at the end of each person's pass.
            bool AnwesenheitDa = false;
            bool AbsenzDa = false;
            bool UrlaubDa = false;
            bool KrankDa = false;

            dataTable.Columns.Add(dataColumn0);
            dataTable.Columns.Add(dataColumn1);
            dataTable.Columns.Add(dataColumn2);
            dataTable.Columns.Add(dataColumn3);
            dataTable.Columns.Add(dataColumn4);
            dataTable.Columns.Add(dataColumn5);
            dataTable.Columns.Add(dataColumn6);

            statdialog = new StatusDialog();
            // The maximum is ten times the number of persons, and Schritt is called once per
            // person with that count.
            statdialog.MaximalWert(personal_ID.Count * 10);
            statdialog.Show();

            foreach (string s in personal_ID)
            {
                Personal temp = new Personal(Int32.Parse(s));
                statdialog.UpdateTextBox(WindowsControlLibrary.Globalization.Sprachtools.Translate("Name: ") + temp.VollName);
                // Called for each person before dtBuchungsmonat is read for that person's lists.
                BuchungsmonatAusgeben(temp, null);
                
                // The last argument is the cbGebuchtKrank setting; the holiday and absence lists
                // get their own checkboxes in the same position.
                KrankListe kranklist = new KrankListe(temp, (!nurJahr)?dtBuchungsmonat.Month:0, dtBuchungsmonat.Year, cbGebuchtKrank.Checked);
                
                foreach (Krankmeldung krank in kranklist.KListe)
                {
                    dr = dataTable.NewRow();
                    // Sick days are turned into hours at a flat 8 hours per day. A sick note whose
                    // KrankenTage returns 3 gives 3 × 8 = 24 hours.
                    decimal durationDayKrank = krank.KrankenTage(krank.KrankVon.Date, krank.KrankBis.Date) * 8;
                    summeAbsenzen += durationDayKrank; 
                    dr[dataColumn0] = temp.Nummer;
                    dr[dataColumn1] = temp.VollName;
                    dr[dataColumn2] = WindowsControlLibrary.Globalization.Sprachtools.Translate("Krank: ") + krank.Krankmeldungsart;
                    dr[dataColumn3] = krank.KrankVon.Date;
                    dr[dataColumn4] = krank.KrankBis.Date;
                    dr[dataColumn5] = durationDayKrank;
                    dr[dataColumn6] = 0;
                    dataTable.Rows.Add(dr);
                    KrankDa = true;
                }
                if (KrankDa)
                {
                    // Subtotal rows set only the text, hours and type columns, so dcPersNr,
                    // dcPersVollName and the dates stay DBNull.
                    dr = dataTable.NewRow();
                    dr[dataColumn2] = WindowsControlLibrary.Globalization.Sprachtools.Translate("Summe");
                    dr[dataColumn5] = summeAbsenzen;
                    dr[dataColumn6] = 3;
                    dataTable.Rows.Add(dr);
                    gesammt_Stunden_Krankheit += summeAbsenzen;
                    summeAbsenzen = 0;
                }

                Fehlzeiten fehlzeiten = new Fehlzeiten(temp, (!nurJahr) ? dtBuchungsmonat.Month : 0, dtBuchungsmonat.Year, cbGebuchtFehlzeit.Checked);

                foreach (Fehlzeit fehlzeit in fehlzeiten.Fehlzeitenliste)
                {
                    dr = dataTable.NewRow();
                    // Absence hours come straight from TotalHours of the FehlzeitDauerStunden
                    // span. A span of 2 h 30 min gives 2.5.
                    decimal durationDayFehl = (decimal)fehlzeit.FehlzeitDauerStunden.TotalHours;
                    summeAbsenzen += durationDayFehl;
                    dr[dataColumn0] = temp.Nummer;
                    dr[dataColumn1] = temp.VollName;
                    dr[dataColumn2] = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehlzeit: ") + fehlzeit.FArt.Name;
                    dr[dataColumn3] = fehlzeit.UhrzeitVon.Date;
                    // The end date is the start date when UhrzeitBis compares equal to null,
                    // otherwise the date part of UhrzeitBis.
                    dr[dataColumn4] = (fehlzeit.UhrzeitBis == null) ? fehlzeit.UhrzeitVon.Date : fehlzeit.UhrzeitBis.Date;
                    dr[dataColumn5] = durationDayFehl;
                    dr[dataColumn6] = 1;
                    dataTable.Rows.Add(dr);
                    AbsenzDa = true;
                }
                if (AbsenzDa)
                {
                    dr = dataTable.NewRow();
                    dr[dataColumn2] = WindowsControlLibrary.Globalization.Sprachtools.Translate("Summe");
                    dr[dataColumn5] = summeAbsenzen;
                    dr[dataColumn6] = 3;
                    dataTable.Rows.Add(dr);
                    gesammt_Stunden_Fehlzeit += summeAbsenzen;
                    summeAbsenzen = 0; 
                }

                Urlaubsliste urlaub = new Urlaubsliste(temp, (!nurJahr) ? dtBuchungsmonat.Month : 0, dtBuchungsmonat.Year, cbGebucht.Checked);
                foreach (Urlaub u in urlaub.UListe)
                {      
                    decimal durationDayUrlaub = 0;
                    // Holidays with Urlaubslänge of 0 or less get no row and add nothing to the
                    // sum.
                    if(u.Urlaubslänge > 0)
                    {  
                      // Only element 0 of the KapazitaetZeitraum result is used. It is divided by
                      // 60 and rounded to two decimals, so 480 becomes 8.00. HalbVon and HalbBis
                      // are passed through for half days at either end.
                      durationDayUrlaub = FMath.Round((decimal)Betriebskalendar.KapazitaetZeitraum(u.DateVon.Date, u.DateBis.Date, 
                                                      temp.ID, true, u.HalbVon, u.HalbBis)[0] / 60, 2);
                      summeAbsenzen += durationDayUrlaub;
                      dr = dataTable.NewRow();
                      dr[dataColumn0] = temp.Nummer;
                      dr[dataColumn1] = temp.VollName;
                      dr[dataColumn2] = WindowsControlLibrary.Globalization.Sprachtools.Translate("Urlaub: ") + u.urlaubsart;
                      dr[dataColumn3] = u.DateVon.Date;
                      dr[dataColumn4] = u.DateBis.Date;
                      dr[dataColumn5] = durationDayUrlaub;
                      dr[dataColumn6] = 2;
                      dataTable.Rows.Add(dr);
                      UrlaubDa = true;
                    }
                }
                if (UrlaubDa)
                {
                    dr = dataTable.NewRow();
                    dr[dataColumn2] = WindowsControlLibrary.Globalization.Sprachtools.Translate("Summe");
                    dr[dataColumn5] = summeAbsenzen;
                    dr[dataColumn6] = 3;
                    dataTable.Rows.Add(dr);
                    gesammt_Stunden_Urlaub += summeAbsenzen;
                    summeAbsenzen = 0;
                }

                // Unlike the other three lists, the attendance list takes no booked-only checkbox.
                AnwesenheitListe anwesenheiten = new AnwesenheitListe(temp, (!nurJahr) ? dtBuchungsmonat.Month : 0, dtBuchungsmonat.Year);
                foreach (Anwesenheit anwesenheit in anwesenheiten.AnwListe)
                {
                    dr = dataTable.NewRow();
                    // Net hours are the duration in minutes divided by 60 minus Pausenzeit divided
                    // by 60. A span of 510 minutes with a Pausenzeit of 30 gives 8.5 − 0.5 = 8.0.
                    decimal durationDayAnwesenheit = Convert.ToDecimal(anwesenheit.Dauer.TotalMinutes) / 60 - Convert.ToDecimal(anwesenheit.Pausenzeit) /60;
                    summeAbsenzen += durationDayAnwesenheit;
                    dr[dataColumn0] = temp.Nummer;
                    dr[dataColumn1] = temp.VollName;
                    // The ": Außer Haus" suffix is appended after translation, so that part is
                    // never passed to Translate.
                    dr[dataColumn2] = WindowsControlLibrary.Globalization.Sprachtools.Translate("Anwesenheit") + (anwesenheit.AußerHaus ? ": Außer Haus" : "");
                    // Attendance rows keep the full start and end times, while the other
                    // categories store only the date part.
                    dr[dataColumn3] = anwesenheit.UhrzeitVon;
                    dr[dataColumn4] = anwesenheit.UhrzeitBis;
                    dr[dataColumn5] = durationDayAnwesenheit;
                    dr[dataColumn6] = 4;
                    dataTable.Rows.Add(dr);
                    AnwesenheitDa = true;
                }
                if (AnwesenheitDa)
                {                    
                    dr = dataTable.NewRow();
                    dr[dataColumn2] = WindowsControlLibrary.Globalization.Sprachtools.Translate("Summe");
                    dr[dataColumn5] = summeAbsenzen;
                    dr[dataColumn6] = 3;
                    dataTable.Rows.Add(dr);
                    gesammt_Stunden_Anwesenheit += summeAbsenzen;
                    summeAbsenzen = 0;
                }
                // All four flags and the sum are cleared here, so the next person starts with no
                // subtotal state carried over.
                summeAbsenzen = 0;
                AnwesenheitDa = false;
                AbsenzDa = false;
                KrankDa = false;
                UrlaubDa = false;
                statdialog.Schritt(personal_ID.Count);            
            }

            statdialog.UpdateTextBox(WindowsControlLibrary.Globalization.Sprachtools.Translate("Daten werden verarbeitet!..."));
            dataSet.Tables.Add(dataTable);

            // The grand total is the sum of the four category totals, which are themselves sums of
            // the subtotal rows.
            gesammt_Stunden_Gesammt = gesammt_Stunden_Anwesenheit + gesammt_Stunden_Fehlzeit + gesammt_Stunden_Urlaub + gesammt_Stunden_Krankheit;

            ArrayList nL = new ArrayList(5);
            // The same month-or-0 choice as the lists is passed, so the report header matches the
            // selected range.
            nL.Add(new FormularModul.FormParam("Monat", (!nurJahr) ? dtBuchungsmonat.Month : 0));
            nL.Add(new FormularModul.FormParam("Jahr", dtBuchungsmonat.Year));
            nL.Add(new FormularModul.FormParam("gesamt", gesammt_Stunden_Gesammt));
            nL.Add(new FormularModul.FormParam("gesamtAnwesenheit", gesammt_Stunden_Anwesenheit));
            nL.Add(new FormularModul.FormParam("gesamtFehlzeit", gesammt_Stunden_Fehlzeit));
            nL.Add(new FormularModul.FormParam("gesamtKrankheit", gesammt_Stunden_Krankheit));
            nL.Add(new FormularModul.FormParam("gesamtUrlaub", gesammt_Stunden_Urlaub));
            nL.Add(new FormularModul.FormParam("titel", (Einzeldruck) ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Einzelübersicht Personal") : WindowsControlLibrary.Globalization.Sprachtools.Translate("Gesamtübersicht Personal")));
            // The progress dialog is closed before the preview is added as an MDI child of this
            // form.
            statdialog.Close();                
            MdiHelper.AddChild(new FormularModul.PreviewForm(user, FormularModul.ModulNummer.PersonalModul, FormularModul.Formular.Maske.PersonalModul,
                                       FormularModul.Formular.SubMaske.Personal_Arbeitsplanung_Zeiten, 0, nL, null, -1, dataSet)
                                    {
                                        Caption = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle Zeiten Personal")
                                    }, this);
        }

        /// <summary>
        /// Acts only on the first selected row, and only when that row's Tag is an Anwesenheit.
        /// </summary>
        private void AnwesenheitBearbeiten()
        {
           // Returns when nothing is selected, when the Tag is null, or when the Tag's runtime
           // type is exactly Abwesenheit. GetType equality does not match subclasses of
           // Abwesenheit.
           if( (lvAnwesenheiten.SelectedItems.Count == 0) ||
               (lvAnwesenheiten.SelectedItems[0].Tag == null) ||
               (lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Abwesenheit)) 
               ) return;
           if (personal != null)
           {
               // The cast is reached only after the guard, so any Tag other than null or an exact
               // Abwesenheit must be an Anwesenheit, or the cast throws.
               Anwesenheit anw = (Anwesenheit)lvAnwesenheiten.SelectedItems[0].Tag;
               using (AnwesenheitDialog ad = new AnwesenheitDialog(anw, personal))
               {
                   if (ad.ShowDialog(this) == DialogResult.OK)
                   {
                       // The item is kept by reference before it is removed, so the same
                       // ListViewItem, already updated, is what InsertItem puts back into the
                       // list.
                       ListViewItem lvi = lvAnwesenheiten.SelectedItems[0];
                       // The row is refreshed from the date read after the dialog closed, so it
                       // shows the edited values.
                       UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                       lvAnwesenheiten.Items.Remove(lvAnwesenheiten.SelectedItems[0]);
                       InsertItem(lvi);
                       // When the dialog reports Wertelautschichtmodellübernommen, the whole list
                       // is reloaded, because the change can reach beyond this one row. Otherwise
                       // only a re-sort is done.
                       if (ad.Wertelautschichtmodellübernommen)
                       {
                           AnwesenheitenLaden();
                       }
                       else
                           lvAnwesenheiten.SortBy();
                       // Any accepted edit changes the recorded hours, so the time-account state
                       // is no longer counted as loaded.
                       zeitkontogeladen = false;
                   }
               }
           }
           else if (leiharbeiter != null)
           {
               Anwesenheit anw = (Anwesenheit)lvAnwesenheiten.SelectedItems[0].Tag;
               using (AnwesenheitDialog ad = new AnwesenheitDialog(anw, leiharbeiter))
               {
                   if (ad.ShowDialog(this) == DialogResult.OK)
                   {
                       ListViewItem lvi = lvAnwesenheiten.SelectedItems[0];
                       UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                       lvAnwesenheiten.Items.Remove(lvAnwesenheiten.SelectedItems[0]);
                       InsertItem(lvi);
                       if (ad.Wertelautschichtmodellübernommen)
                       {
                           AnwesenheitenLaden();
                       }
                       // Cleared on every accepted edit, just as in the Personal branch.
                       zeitkontogeladen = false;
                   }
               }
           }           
        }
        #endregion
    }
}
