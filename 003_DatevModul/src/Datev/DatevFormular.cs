/*
 * Lets the user set up and run an accounting export in two stages, which share this form's
 * counters and flags. The toolbar's Neu action checks and stores the settings, deletes the
 * temporary rows in the chosen range and refills them through the Datev object. The rows come from
 * bookings, documents, business partners or ledger accounts, depending on the selected data kind
 * and the FiBu interface setting. The Speichern action then counts those rows, builds CSV text
 * from them on a progress dialog, writes one or more files under a name the user picks and marks
 * the written rows as exported. SucheBeginnen reloads the list views whenever the data kind or a
 * filter changes. A data kind must be chosen first, because that choice creates the Datev object
 * every stage uses, and the auslagerungLäuft flag keeps buttons and event handlers idle while a
 * run is going.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using ReWeModul.Buchung.Data;
using WaWi;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WaWi.JALRONO;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using static DatabaseLibrary.Parameter;
using DatevModul;

namespace Datev
{
    /// <summary>
    /// The form binds no single record, as Datensatz returns null. Its state is the export settings
    /// held in einrichtung, plus the selected list record and the run counters declared below.
    /// </summary>
    public class DatevFormular : ZephirBaseForm2
    {
        /// <summary>
        /// Internal tag for the three export paths. Auslagerung maps the selected DatevSchema to
        /// it, StammdatenAuslagern branches on it, and savefiledialogAufrufen uses it to choose
        /// which records are marked as exported after the files are written.
        /// </summary>
        public enum datenart
        {
            Bewegungsdaten,
            StammdatenGeschäftspartner,
            StammdatenSachkonten
        }

        #region Konstruktor

        /// <summary>
        /// Datei > Export > DATEV. Die Datenarten, die Kontonummernlängen und die Datumsauswahl (nach Buchungsperiode nur
        /// mit Rechnungswesen) werden gefüllt, die DATEV-Einrichtung und die FiBu-Parameter geladen; die Auswahl der
        /// Datenart legt die Auslagerung (datev) an.
        /// (No source holds this constructor; it is written after the older copy in DatevModul/DatevFormular.cs.)
        /// </summary>
        public DatevFormular(Form parent) : base(CallaTia.LizenzTyp.Datev, "48")
        {
            InitializeComponent();

            InitZephirBaseClass(null, tabControl, false);

            // Without a logged-in user the constructor stops here. The controls exist, but the
            // settings, FiBu parameters and combobox contents stay unset, so the form cannot run
            // an export.
            if (User.Current == null)
                return;

            HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Datev_Auslagerung;

            // The user and its connection are cached for SucheBeginnen, MaskenLaden and the edit
            // forms, while the export routines mostly go through User.Current directly.
            user = User.Current;
            dbConn = User.Current.Datenbankverbindung;

            // The FiBu parameters decide which source Datenspeichern reads (all bookings, outgoing
            // or incoming documents, or none) and which chart of accounts StammKonten exports.
            // einrichtung carries the stored settings that MaskenLaden shows and Speichern writes
            // back.
            fibuParameter = FiBuParameter.GetFibuParameter();
            einrichtung = DatevEinrichtung.GetEinrichtung();

            // Choosing by posting period needs the accounting licence. Without it the third date
            // option is never offered, and every check of SelectedIndex == 2 is also guarded by
            // buchungsperiodeauswählbar.
            rechnungswesenlizenz = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Rechnungswesen) > 0;
            buchungsperiodeauswählbar = rechnungswesenlizenz;

            // Each entry's position is the selection code used throughout: index 0 filters by
            // document date, 1 by posting month and 2 by posting period. cobDatumAuswahl is
            // sorted, and the untranslated texts already sort in this order, so the indexes line
            // up.
            DatumAuswahl = new string[] { Sprachtools.Translate("Belegdatum"), Sprachtools.Translate("Buchungsmonat"), Sprachtools.Translate("Buchungsperiode") };
            DatumAuswahlOhneBuchungsperiode = new string[] { Sprachtools.Translate("Belegdatum"), Sprachtools.Translate("Buchungsmonat") };

            // Filling the data-kind list selects nothing. The datev object is only created when
            // the user picks an entry, and until then SucheBeginnen returns at once.
            cobDatenart.Items.AddRange(DatevSchema.GetValues());
            cobKontonummern.Items.AddRange(Kontonummern.GetValues());
            cobDatumAuswahl.Items.AddRange(buchungsperiodeauswählbar ? DatumAuswahl : DatumAuswahlOhneBuchungsperiode);

            // Single selection matches the selection handlers, which load only SelectedItems[0]
            // into stamm or bewegung.
            lvStamm.MultiSelect = false;
            lvBewegung.MultiSelect = false;

            LoadDefaultButtons();
            // MaskenLaden sets cobDatumAuswahl, which fires its change handler and so
            // SucheBeginnen. That call does nothing yet, because no data kind has been chosen and
            // datev is still null.
            MaskenLaden();
            // the export's settings (adviser, client, data kind, dates …) are typed at once: the mask stays in its edit mode
            Editiermodus(true);
        }

        #endregion

        #region Variablen

        /// <summary>
        /// Read for the interface setting DatevSchnittstelle, for the set-up flag that Neu checks
        /// and for the chart of accounts (SKR) that StammKonten filters on.
        /// </summary>
        private FiBuParameter fibuParameter;

        /// <summary>
        /// Created anew in cobDatenart_SelectedIndexChanged for the chosen data kind. It builds the
        /// temporary rows, the CSV headers and the record lines, and its geprüft counter reports
        /// how many rows the last Create call produced. It is null until a data kind is chosen.
        /// </summary>
        private Datev datev;

        /// <summary>
        /// Stored export settings: adviser and client numbers, business-year start, date or period
        /// range, account length and target folder. Speichern copies the controls into it and saves
        /// it; Neu and the export read the saved range back from it.
        /// </summary>
        private DatevEinrichtung einrichtung;

        /// <summary>
        /// Working objects of the master-data loops. Each iteration replaces them with the partner
        /// or ledger account that is being turned into temporary rows.
        /// </summary>
        private Geschäftspartner geschäftspartner;

        private IKontoInterface konto;

        /// <summary>
        /// The record behind the selected row of either list. The selection handlers keep at most
        /// one of the two non-null, and that decides whether Bearbeiten and Löschen act on a master
        /// row or a movement row. StammdatenAuslagern also reuses stamm as its loop variable, and
        /// savefiledialogAufrufen calls the mark-as-exported methods on it.
        /// </summary>
        private DatevStammdaten stamm;
        private DatevBewegungsdaten bewegung;

        /// <summary>
        /// Rows returned by the last Create call, kept only until they are added to a list view.
        /// </summary>
        private IList datevListe;
        private IList datevSplitbuchungListe;

        /// <summary>
        /// Set when the user aborts the CSV stage. FertigAuslagerung then reports zero records and
        /// savefiledialogAufrufen skips the file dialog; both paths reset the flag to false
        /// afterwards.
        /// </summary>
        private bool abbruch;
        /// <summary>
        /// Mirrors cbAbgeschl_Perioden. When true, AlleBuchungen takes bookings of every
        /// Stapelkennzeichen, otherwise only those with 0.
        /// </summary>
        private bool alleStapel;
        /// <summary>
        /// Set by SucheBeginnen when a partner master row with Kennzeichen -1 is listed. While it
        /// is true, Neu and Auslagerung refuse to run and cbWiederholung is protected.
        /// </summary>
        public bool alterdatensatz;

        /// <summary>
        /// True while either stage runs. UpdateButtons and the control event handlers check it, so
        /// list refreshes, edits and deletions do not touch the list views that the run is filling.
        /// </summary>
        private bool auslagerungLäuft;

        private bool buchungsperiodeauswählbar;
        /// <summary>
        /// Mirrors cbLeistungsdatum and is passed to CreateBewegung in both movement sources.
        /// </summary>
        private bool leistungsdatum;
        private bool rechnungswesenlizenz;

        /// <summary>
        /// Count of foreign-currency documents in the current document run. DatenspeicherungFertig
        /// reports it and InitVars resets it.
        /// </summary>
        private volatile int inFremdwährung;

        /// <summary>
        /// Records processed in the current stage. It drives the progress value and the report
        /// texts, is checked against 99,999 after the movement export, and must be non-zero for
        /// savefiledialogAufrufen to offer a file. InitVars resets it before each stage.
        /// </summary>
        private volatile int geprüft;
        /// <summary>
        /// Running record number shown by AddStamm and AddStammDebiKredi. The master-data loops
        /// reset it to 0 when they finish.
        /// </summary>
        private int zahl;

        /// <summary>
        /// Texts for cobDatumAuswahl with and without the posting-period option. The order of the
        /// entries sets the index codes 0, 1 and 2.
        /// </summary>
        public string[] DatumAuswahl;
        public string[] DatumAuswahlOhneBuchungsperiode;

        private IContainer components;
        private GroupBox groupBox2;
        private ZephirComboBox zcbMahnschl_Override;
        private ZephirLabel zephirLabel1;
        private ZephirCheckBox cbAbgeschl_Perioden;
        private ZephirDatePicker dateWJ;
        private ZephirTextBox tbVersionsnummer;
        private ZephirLabel zephirLabel2;
        private ZephirCheckBox cbSplitbuchungen;
        private ZephirLabel label3;
        private ZephirLabel label4;
        private ZephirLabel laDecklabel;
        private Panel controlPanel;
        private GroupBox groupBox1;
        private ZephirComboBox cobDatenart;
        private ZephirLabel label7;
        private ZephirDatePicker dateBis;
        private ZephirLabel label5;
        private ZephirDatePicker dateVon;
        private ZephirLabel laToleranz;
        private ZephirLabel label6;
        private ZephirLabel label9;
        private ZephirTextBox tbDFV;
        private IntegerTextBox tbMandant;
        private ZephirLabel label11;
        private ZephirLabel label10;
        private ZephirLabel label2;
        private ZephirTextBox tbBeraterNr;
        private ZephirTextBox tbPfad;
        private ZephirButton buPfadSuchen;
        private ZephirCheckBox cbArchiv;
        private ZephirCheckBox cbWiederholung;
        private ZephirComboBox cobDatumAuswahl;
        private ZephirLabel label15;
        private ZephirComboBox cobKontonummern;
        private ZephirLabel label1;
        private ZephirTabControl tabControl;
        private TabPage tabPageStammdaten;
        private FocusableGroupBox fgbStamm;
        private EditableListView lvStamm;
        private ColumnHeader chSatzID;
        private ColumnHeader chKZ;
        private ColumnHeader chWert;
        private ColumnHeader chBezeichnung;
        private TabPage tabPageBewegungsdaten;
        private FocusableGroupBox fgbBewegung;
        private EditableListView lvBewegung;
        private ColumnHeader chSatzNr;
        private ColumnHeader chKonto;
        private ColumnHeader chGegenkonto;
        private ColumnHeader chUmsatz;
        private ColumnHeader chBUSchl;
        private ColumnHeader chBelegfeld1;
        private ColumnHeader chBelegfeld2;
        private ColumnHeader chDatum;
        private ColumnHeader chDatumLeistung;
        private ColumnHeader chDatumSteuerperiode;
        private ColumnHeader chKost1;
        private ColumnHeader chKost2;
        private ColumnHeader chKostmenge;
        private ColumnHeader chSkonto;
        private ColumnHeader chText;
        private ColumnHeader chUST;
        private ColumnHeader chSteuersatz;
        private ColumnHeader chWKZ;
        private ColumnHeader chBasisWBetrag;
        private ColumnHeader chWKZBasisW;
        private ColumnHeader chKurs;
        private ColumnHeader chSollhabenkennzeichen;
        private ColumnHeader chFestschreibeKennzeichen;
        private TabPage tabPageFehler;
        private ZephirRichTextBox tbFehler;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucPeriodebis;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucPeriodevon;
        private ZephirCheckBox cbLeistungsdatum;

        #endregion

        #region Properties

        /// <summary>
        /// No single record is bound to this form, so the base class gets none to load or save.
        /// </summary>
        protected override IDatensatz Datensatz => null;

        #endregion

        #region Methoden

        /// <summary>
        /// Builds a movement row from a record but does not add it. The item starts with one empty
        /// text per column, so every SubItems index taken from a column header exists. The Tag
        /// carries the record ID that the selection handlers, FindByTag and DeleteItem look up. The
        /// row number is the list's current count plus one, so it is only right when rows are added
        /// one at a time in order, as AdvanceBewegung and AdvanceSplitBewegung do.
        /// </summary>
        public ListViewItem AddBewegung(DatevBewegungsdaten Bewegung)
        {
            try
            {
                var item = new ListViewItem(new string[lvBewegung.Columns.Count]) { Tag = Bewegung.ID };

                item.SubItems[chBasisWBetrag.Index].Text = Bewegung.Basiswährungsbetrag.ToString("n2");
                item.SubItems[chBelegfeld1.Index].Text = Bewegung.Belegfeld1;
                item.SubItems[chBelegfeld2.Index].Text = Bewegung.Belegfeld2;
                item.SubItems[chBUSchl.Index].Text = Bewegung.Buchungsschlüssel.ToString();
                // Dates are shown as day, month and four-digit year with no separators; the two
                // optional dates stay empty when missing.
                item.SubItems[chDatum.Index].Text = Bewegung.Datum.Date.ToString("ddMMyyyy");
                item.SubItems[chDatumLeistung.Index].Text = Bewegung.DatumLeistung != null ? Bewegung.DatumLeistung.Date.ToString("ddMMyyyy") : "";
                item.SubItems[chDatumSteuerperiode.Index].Text = Bewegung.DatumSteuerPeriode != null ? Bewegung.DatumSteuerPeriode.Date.ToString("ddMMyyyy") : "";
                item.SubItems[chGegenkonto.Index].Text = Bewegung.Gegenkonto.ToString();
                item.SubItems[chKonto.Index].Text = Bewegung.Konto.ToString();
                item.SubItems[chKost1.Index].Text = Bewegung.KOST1;
                item.SubItems[chKost2.Index].Text = Bewegung.KOST2;
                item.SubItems[chKostmenge.Index].Text = Bewegung.KOSTMenge.ToString("n2");
                item.SubItems[chKurs.Index].Text = Bewegung.Währungskurs.ToString("n6");
                item.SubItems[chSatzNr.Index].Text = (lvBewegung.Items.Count + 1).ToString();
                item.SubItems[chSkonto.Index].Text = Bewegung.Skonto.ToString("n2");
                item.SubItems[chSollhabenkennzeichen.Index].Text = Bewegung.Sollhabenkennzeichen;
                item.SubItems[chFestschreibeKennzeichen.Index].Text = Bewegung.Festschreibekennzeichen ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                item.SubItems[chSteuersatz.Index].Text = Bewegung.EuSteuersatz.ToString("n2");
                item.SubItems[chText.Index].Text = Bewegung.Buchungstext;
                item.SubItems[chUmsatz.Index].Text = Bewegung.Umsatz.ToString("n2");
                item.SubItems[chUST.Index].Text = Bewegung.UStIDNummer;
                item.SubItems[chWKZ.Index].Text = Bewegung.WährungsKZUmsatz;
                item.SubItems[chWKZBasisW.Index].Text = Bewegung.WährungsKZBasiswährung;

                return item;
            }
            catch (ApplicationException appex)
            {
                // A failing record is reported to the user and null is returned for it.
                ZephirEvents.Notification(appex);
                return null;
            }
        }

        /// <summary>
        /// Appends a translated message to the error tab. The stage-one loops call it and go on
        /// with the next record, so one bad record does not stop the run; FertigAuslagerung later
        /// switches to the tab when it holds text.
        /// </summary>
        private void AddError(int ID, Exception EX)
        {
            tbFehler.Text += Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", EX.Message);
        }

        /// <summary>
        /// Builds a master-data row with a running number of its own. It is used for ledger
        /// accounts, where each record is a row of its own.
        /// </summary>
        public ListViewItem AddStamm(DatevStammdaten Stamm)
        {
            zahl++;
            var item = new ListViewItem(new string[lvStamm.Columns.Count])
            {
                Tag = Stamm.ID
            };

            item.SubItems[chSatzID.Index].Text = zahl.ToString();
            item.SubItems[chKZ.Index].Text = Stamm.Kennzeichen.ToString();
            item.SubItems[chBezeichnung.Index].Text = Stamm.KennzeichenBezeichnung;
            item.SubItems[chWert.Index].Text = Stamm.Wert;

            return item;
        }

        /// <summary>
        /// Partner variant of AddStamm: zahl only advances on Kennzeichen 1, the field that opens a
        /// partner, so every field row of one partner shows the same number. For example, fields 1,
        /// 2 and 3 of the first partner all show 1, and the next Kennzeichen 1 starts number 2.
        /// </summary>
        public ListViewItem AddStammDebiKredi(DatevStammdaten Stamm, ZephirBackgroundWorker Worker)
        {
            if (Stamm.Kennzeichen == 1)
            {
                zahl++;
            }
            var item = new ListViewItem(new string[lvStamm.Columns.Count])
            {
                Tag = Stamm.ID
            };

            item.SubItems[chSatzID.Index].Text = zahl.ToString();
            item.SubItems[chKZ.Index].Text = Stamm.Kennzeichen.ToString();
            item.SubItems[chBezeichnung.Index].Text = Stamm.KennzeichenBezeichnung;
            item.SubItems[chWert.Index].Text = Stamm.Wert;

            return item;
        }

        /// <summary>
        /// Progress step for the movement sources. With a list, it sets the bar to geprüft as it
        /// stood before the current record was counted and appends one row per item. With null,
        /// which callers pass after each record, it sets the bar to Maximum.
        /// </summary>
        private void AdvanceBewegung(IList List, ZephirBackgroundWorker Worker, int Maximum)
        {
            if (List != null)
            {
                Worker.SetValue(geprüft);
            }
            else
            {
                Worker.SetValue(Maximum);
            }

            if (List != null)
            {
                for (var i = 0; i < List.Count; i++)
                {
                    // Rows are added one at a time, so AddBewegung's count-based row number rises
                    // with each item.
                    var zeilen = new[]{
                             this.AddBewegung(List[i] as DatevBewegungsdaten) };

                    lvBewegung.Items.AddRange(zeilen);
                }
            }
        }

        /// <summary>
        /// Sets the progress to geprüft and appends each record as its own row. With null it only
        /// updates the progress, which is how the CSV stage uses it.
        /// </summary>
        private void AdvanceStamm(IList List, ZephirBackgroundWorker Worker)
        {
            Worker.SetValue(geprüft);

            if (List != null)
            {
                for (var i = 0; i < List.Count; i++)
                {
                    var zeilen = new[]
                    {
                        this.AddStamm(List[i] as DatevStammdaten)
                    };

                    lvStamm.Items.AddRange(zeilen);
                }
            }
        }

        /// <summary>
        /// Split-booking variant: it counts each returned row into geprüft itself, while
        /// AdvanceBewegung leaves the counting to its callers through datev.geprüft.
        /// </summary>
        private void AdvanceSplitBewegung(IList List, ZephirBackgroundWorker Worker)
        {
            if (List != null)
            {
                for (var i = 0; i < List.Count; i++)
                {
                    geprüft++;
                    Worker.SetValue(geprüft);
                    var zeilen = new[]{
                             this.AddBewegung(List[i] as DatevBewegungsdaten) };

                    lvBewegung.Items.AddRange(zeilen);
                }
            }
        }

        /// <summary>
        /// Appends all field rows of one partner in a single AddRange. The row numbers come from
        /// zahl, not from the list count, so adding them as a batch does not change them.
        /// </summary>
        private void AdvanceStammDebiKredi(IList List, ZephirBackgroundWorker Worker)
        {
            Worker.SetValue(geprüft);

            if (List != null)
            {
                var zeilen = new ListViewItem[List.Count];
                for (var i = 0; i < zeilen.Length; i++)
                {
                    zeilen[i] = this.AddStammDebiKredi(List[i] as DatevStammdaten, Worker);
                }

                lvStamm.Items.AddRange(zeilen);
            }
        }

        /// <summary>
        /// Stage-one source for the document-based interfaces. Every booked document with a
        /// non-zero total, of the types BelegBedingungen allows and inside the date range, is
        /// turned into temporary movement rows. With Wiederholung checked it takes documents
        /// already marked exported instead of new ones. A failing document is logged and skipped.
        /// The finally block always reports through DatenspeicherungFertig, re-enables the timers
        /// and ends the list update, even after an abort.
        /// </summary>
        private void AlleBelege(DatevSchnittstelle Schnittstelle, bool Leistungsdatum, ZephirBackgroundWorker Worker)
        {
            // Timers are off for the whole run and are switched back on in finally, whichever way
            // the method leaves.
            TimerThreadManager.DisableTimer();
            Worker.SetText(Sprachtools.Translate("Belege werden gespeichert..."));

            try
            {
                // BeginUpdate suspends repainting while many rows are added; the matching
                // EndUpdate is in finally.
                lvBewegung.BeginUpdate();
                auslagerungLäuft = true;

                var wiederholung = cbWiederholung.Checked ? 1 : 0;

                var belegBedingung = BelegBedingungen(true);

                // Counted before the loop so the bar has a maximum. The ID query below repeats the
                // same filter, so both agree on the set of documents.
                var anz = int.Parse(User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM einkaufbeleg WHERE bDatevAusgelagert=" + wiederholung + " AND bGebucht=1 AND fpGesamtWert<>0" + belegBedingung + " ORDER BY DateAusgang"));

                Worker.SetMinimum(0);
                Worker.SetMaximum(anz);

                var belegIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT belegID " + " FROM einkaufbeleg WHERE bDatevAusgelagert=" + wiederholung + " AND bGebucht=1 AND fpGesamtWert<>0" + belegBedingung + " ORDER BY DateAusgang");

                foreach (int belegID in belegIDs)
                {
                    // An abort returns at once; the finally block still shows the report with the
                    // records done so far.
                    if (Worker.Aborted)
                    {
                        return;
                    }

                    try
                    {
                        var beleg = BelegController.BelegLaden(belegID);

                        if (beleg.IsFremdwährung)
                        {
                            inFremdwährung++;
                        }

                        // The two zeros are passed as they stand; Leistungsdatum comes from the
                        // checkbox.
                        datevListe = datev.CreateBewegung(beleg, 0, 0, Leistungsdatum);

                        AdvanceBewegung(datevListe, Worker, anz);

                        // Datenspeichern runs this method on the UI thread, so DoEvents is what
                        // lets the progress dialog repaint and notice an abort between documents.
                        Application.DoEvents();
                    }
                    catch (Exception ex)
                    {
                        AddError(belegID, ex);
                    }

                    // datev.geprüft holds the rows the last document produced. It is added to the
                    // total and cleared below, so the next document starts from 0. When a document
                    // yields more than one row, the maximum grows by that count: with anz at 10
                    // and a document giving 3 rows, the maximum becomes 13.
                    geprüft += datev.geprüft;

                    if (datev.geprüft > 1)
                    {
                        anz += datev.geprüft;
                        Worker.SetMaximum(anz);
                    }

                    datev.geprüft = 0;

                    // Called with null after each document, which sets the bar to the current
                    // maximum.
                    AdvanceBewegung(null, Worker, anz);

                    Worker.SetText(
                         Sprachtools.Translate("Belege werden gespeichert...\n\r\n\rSpeicherung Beleg {0} von {1}", geprüft, anz));
                }

                // Leaves the bar full after the last document.
                Worker.SetValue(anz);
            }
            finally
            {
                DatenspeicherungFertig();

                TimerThreadManager.EnableTimer();
                lvBewegung.EndUpdate();
            }
        }

        /// <summary>
        /// Stage-one source for the all-bookings interface. A first pass turns bookings into
        /// movement rows when they have a counter account, are active for export, are not
        /// account-closing entries and lie in the date or period range. When split bookings are on,
        /// a second pass adds the parts of bookings that carry a line with counter account 0 and a
        /// non-zero amount. Everything runs inside one transaction wrapper, which is rolled back,
        /// with the exception rethrown, when anything escapes.
        /// </summary>
        private void AlleBuchungen(bool AlleStapelkennzeichen, bool Leistungsdatum, ZephirBackgroundWorker Worker)
        {
            TimerThreadManager.DisableTimer();
            Worker.SetText(Sprachtools.Translate("Buchungen werden gespeichert..."));

            // Read once at the start, so toggling the checkbox during the run does not change
            // which passes run.
            var splitbuchungen = cbSplitbuchungen.Checked;

            using (TransactionWrapper tw = TransactionWrapper.Wrap(User.Current.Datenbankverbindung))
            {
                try
                {
                    lvBewegung.BeginUpdate();
                    auslagerungLäuft = true;

                    int wiederholung = cbWiederholung.Checked ? 1 : 0;

                    // Period filtering needs both the licence and the third date option; otherwise
                    // CondBuchung filters by document date or posting month.
                    bool periodeausgewählt = buchungsperiodeauswählbar && cobDatumAuswahl.SelectedIndex == 2;

                    // Shared FROM, WHERE and ORDER BY tail, used for both the count and the ID
                    // list so that both see the same bookings. Lines with counter account 0 are
                    // left out here because the split pass handles them. Bookings with a zero
                    // amount only pass when they have no UrbelegID.
                    string sql = " FROM buchung b LEFT JOIN steuerschluessel ss ON b.SteuerschluesselID1=ss.SteuerschluesselID " +
                        " LEFT JOIN buchungsvorgang bv ON bv.buchungID= b.buchungID " +
                        " LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID " +
                        " WHERE b.bDatevAusgelagert=" + wiederholung + " AND (b.fpBetrag <>0 OR b.UrbelegID IS NULL)" +
                        (AlleStapelkennzeichen ? " " : " AND (b.eStapelkennzeichen=0)") +
                        " AND bv.gegenkonto <> 0 AND b.eHerkunft <> " + (int)Herkunft.AbschlussBestandskonten + " AND bDatevAktiv=1" +
                        (periodeausgewählt ? CondPeriode("b") : CondBuchung()) +
                        " ORDER BY ";

                    // Index 0 orders by document date; months and periods order by the posting
                    // month.
                    sql += cobDatumAuswahl.SelectedIndex == 0 ? "dateBelegDatum" : "bp.Monat";

                    int anz = int.Parse(User.Current.Datenbankverbindung.gettext("SELECT COUNT(DISTINCT b.buchungid)" + sql));
                    int anzAbschlussEB;

                    Worker.SetMinimum(0);

                    if (splitbuchungen)
                    {
                        // Number of split lines the second pass will meet. It is added to the
                        // maximum so the bar covers both passes.
                        anzAbschlussEB = int.Parse(User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM buchung " +
                                  "JOIN buchungsvorgang ON buchung.buchungid = buchungsvorgang.buchungid " +
                                   " JOIN buchungsperiode bp ON buchung.PeriodeID=bp.PeriodeID " +
                                  "WHERE buchungsvorgang.gegenkonto= 0 " +
                                  " AND buchung.eHerkunft <> " + (int)Herkunft.AbschlussBestandskonten +
                                  " AND (buchungsvorgang.fpUmsatzSoll<>0 OR buchungsvorgang.fpUmsatzhaben<>0) " +
                                  " AND buchungsvorgang.bDatevAusgelagert= " + wiederholung +
                                  (AlleStapelkennzeichen ? " " : " AND (buchung.eStapelkennzeichen=0)") +
                                  " AND buchung.bDatevAktiv=1 " +
                                  (periodeausgewählt ? CondPeriode("buchung") : CondBuchung())));

                        anz += anzAbschlussEB;

                        // maximum wird bereit vorher und nicht wie bei Bewegungsdaten vorher gesetzt
                        // bei buchungen wird dadurch die progressbar zuerst auf f'100%' gesetzt und dann aufgefolt
                        // bei Bewegungsdaten wird die Progressbar anfangs mit 0 gefüllt und wird dann auf die erwartete Zahl gesetzt
                        Worker.SetMaximum(anz);
                    }
                    else
                    {
                        Worker.SetMaximum(anz);
                    }

                    // DISTINCT is needed because the join to buchungsvorgang yields one row per
                    // line of a booking, and each booking must be converted only once.
                    var buchungIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT DISTINCT b.BuchungID " + sql);

                    foreach (int buchungID in buchungIDs)
                    {

                        if (Worker.Aborted)
                        {
                            return;
                        }

                        try
                        {
                            var buchung = new Standardbuchung(User.Current, buchungID);
                            // The booking's current period ID is passed together with the
                            // Leistungsdatum flag.
                            datevListe = datev.CreateBewegung(buchung, buchung.AktPeriode.ID, Leistungsdatum);
                            AdvanceBewegung(datevListe, Worker, anz);

                            Application.DoEvents();
                        }
                        catch (Exception exce)
                        {
                            AddError(buchungID, exce);
                        }

                        // Same bookkeeping as in AlleBelege: the rows from this booking are added
                        // to geprüft, and the maximum grows when one booking yields more than one
                        // row.
                        geprüft += datev.geprüft;

                        if (datev.geprüft > 1)
                        {
                            anz += datev.geprüft;
                            Worker.SetMaximum(anz);
                        }

                        datev.geprüft = 0;

                        AdvanceBewegung(null, Worker, anz);
                        Worker.SetText(
                            Sprachtools.Translate("Buchungen werden gespeichert...\n\r\n\rSpeicherung Buchung {0} von {1}", geprüft, anz));
                    }

                    if (splitbuchungen)
                    {
                        // Split pass: bookings that have a line with counter account 0 and an
                        // amount, filtered the same way as the count above. Here the exported flag
                        // is read from the line, not from the booking.
                        var buchungSplitIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT DISTINCT buchung.buchungid FROM buchung " +
                               "JOIN buchungsvorgang ON buchung.buchungid = buchungsvorgang.buchungid " +
                                " LEFT JOIN buchungsperiode bp ON buchung.PeriodeID=bp.PeriodeID " +
                               "WHERE buchungsvorgang.gegenkonto= 0 AND (buchungsvorgang.fpUmsatzSoll<>0 OR buchungsvorgang.fpUmsatzhaben<>0) " +
                               " AND buchung.eHerkunft <> " + (int)Herkunft.AbschlussBestandskonten + " " +
                               "AND buchungsvorgang.bDatevAusgelagert= " + wiederholung +
                               (AlleStapelkennzeichen ? " " : " AND (buchung.eStapelkennzeichen=0)") +
                               " AND buchung.bDatevAktiv=1 " +
                               (periodeausgewählt ? CondPeriode("buchung") : CondBuchung()));

                        foreach (int splitbuchungID in buchungSplitIDs)
                        {

                            if (Worker.Aborted)
                            {
                                return;
                            }

                            try
                            {
                                var buchung = new Standardbuchung(User.Current, splitbuchungID);
                                // AdvanceSplitBewegung counts each returned row into geprüft, so
                                // datev.geprüft is not used in this pass.
                                datevSplitbuchungListe = datev.CreateSplitbuchung(buchung, buchung.AktPeriode.ID);
                                AdvanceSplitBewegung(datevSplitbuchungListe, Worker);
                                Application.DoEvents();
                            }
                            catch (Exception exce)
                            {
                                AddError(splitbuchungID, exce);
                            }

                            AdvanceSplitBewegung(null, Worker);
                            Worker.SetText(
                                Sprachtools.Translate("Buchungen werden gespeichert...\n\r\n\rSpeicherung Buchung {0} von {1}", geprüft, anz));
                        }
                    }

                    // Value and maximum are both set to the final count, so the bar ends full
                    // whatever the estimate was and the text reads n of n.
                    Worker.SetValue(geprüft);
                    Worker.SetMaximum(geprüft);
                    Worker.SetText(
                        Sprachtools.Translate("Buchungen werden gespeichert...\n\r\n\rSpeicherung Buchung {0} von {1}", geprüft, geprüft));
                }
                catch
                {
                    // Any escaping exception undoes the wrapper's work and goes on to the caller;
                    // the finally block still reports and re-enables the timers.
                    tw.Rollback();
                    throw;
                }
                finally
                {
                    DatenspeicherungFertig();

                    TimerThreadManager.EnableTimer();
                    lvBewegung.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Stage two, started from the Speichern button. After the data-kind and old-record checks
        /// it saves the settings, and a failed check inside Speichern ends it there. It then clears
        /// the counters and, when the target folder exists, checks and counts the temporary rows
        /// and builds the CSV text on a progress dialog. On success it hands the result to
        /// savefiledialogAufrufen; errors collected by the worker go to the error tab instead of a
        /// file.
        /// </summary>
        private void Auslagerung()
        {
            if (cobDatenart.SelectedIndex == -1)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Datenart aus"));
                cobDatenart.Focus();
                return;
            }
            else if (alterdatensatz)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Alte Stammdaten können nicht ausgelagert werden. \nBitte lassen Sie die bereits ausgelagerten DATEV-Stammdaten von einem Administrator zurücksetzen \n(Hauptmenü -> Dienste -> DATEV zurücksetzen -> Stammdaten Debitoren Kreditoren)"));
                cobDatenart.Focus();
                return;
            }

            // Speichern both checks the date or period range and stores it, so the export reads
            // the same range that Neu used as long as the settings are unchanged.
            if (Speichern())
            {
                // Resets geprüft, the foreign-currency count and the error tab for this run.
                InitVars();

                if (!System.IO.Directory.Exists(einrichtung.DokumentenPfad))
                {
                    MessageBox.Show(this,
                         Sprachtools.Translate("Das Verzeichnis '{0}' existiert nicht,\rbitte überprüfen sie den Verzeichnispfad.", einrichtung.DokumentenPfad),
                             Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Carries the chosen kind and settings into the worker, and brings the built
                    // file texts, record IDs and messages back out.
                    var Threaddaten = new ThreadSteuerelementDaten();

                    if (cobDatenart.SelectedItem as DatevSchema == DatevSchema.Bewegungsdaten)
                    {
                        Threaddaten.datenart = DatevFormular.datenart.Bewegungsdaten;
                        // datenartzahl is the schema's value as compared with eDatenTyp of the
                        // temporary tables in every query of the run.
                        Threaddaten.datenartzahl = (int)DatevSchema.Bewegungsdaten;

                        // Fills in the counts and filter flags, and sets fehler when there is
                        // nothing to export or the account length does not fit; fehler then skips
                        // the dialog.
                        Threaddaten = this.ValidierungAuslagerung(Threaddaten);

                        if (!Threaddaten.fehler)
                        {
                            ProgressDialogBGW pd = new ProgressDialogBGW("", Threaddaten);
                            pd.Workerthread = this.BewegungsdatenAuslagern;

                            // OK means the worker finished and set its result; any other answer is
                            // treated as an abort.
                            if (pd.ShowDialog(this) == DialogResult.OK)
                            {
                                Threaddaten = (ThreadSteuerelementDaten)pd.Result;

                                if (Threaddaten.fehler == true)
                                {
                                    foreach (var meldung in Threaddaten.meldungen)
                                    {
                                        tbFehler.Text += meldung;
                                    }

                                    tabControl.SelectedTab = tabPageFehler;
                                    MessageBox.Show(this, Sprachtools.Translate("Es sind Fehler aufgetreten. Bitte sehen Sie sich den Fehlerbericht an."),
                                                Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    this.savefiledialogAufrufen(Threaddaten);
                                }
                            }
                            else
                            {
                                // Abort path: the report shows zero records because abbruch is
                                // set, and the flag is then cleared for the next run.
                                this.FertigAuslagerung(null);
                                abbruch = false;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Any non-movement kind other than ledger accounts is taken as partner
                        // master data.
                        if (cobDatenart.SelectedItem as DatevSchema == DatevSchema.StammKonten)
                        {
                            Threaddaten.datenart = DatevFormular.datenart.StammdatenSachkonten;
                            Threaddaten.datenartzahl = (int)DatevSchema.StammKonten;
                        }
                        else
                        {
                            Threaddaten.datenart = DatevFormular.datenart.StammdatenGeschäftspartner;
                            Threaddaten.datenartzahl = (int)DatevSchema.StammDebKred;
                        }

                        Threaddaten = this.ValidierungAuslagerung(Threaddaten);

                        if (!Threaddaten.fehler)
                        {
                            ProgressDialogBGW pd = new ProgressDialogBGW("", Threaddaten);
                            pd.Workerthread = this.StammdatenAuslagern;

                            if (pd.ShowDialog(this) == DialogResult.OK)
                            {
                                Threaddaten = (ThreadSteuerelementDaten)pd.Result;

                                if (Threaddaten.fehler == true)
                                {
                                    foreach (var meldung in Threaddaten.meldungen)
                                    {
                                        tbFehler.Text += meldung;
                                    }

                                    tabControl.SelectedTab = tabPageFehler;
                                    MessageBox.Show(this, Sprachtools.Translate("Es sind Fehler aufgetreten. Bitte sehen Sie sich den Fehlerbericht an."),
                                                Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    this.savefiledialogAufrufen(Threaddaten);
                                }

                            }
                            else
                            {
                                this.FertigAuslagerung(null);
                                abbruch = false;
                                return;
                            }
                        }
                    }

                    // The built texts are only needed for writing, so they are dropped once the
                    // dialog and the file handling are done.
                    Threaddaten.dateiinhalt.Clear();
                }
            }

            UpdateButtons();
        }

        /// <summary>
        /// Single read point for the run flag used by UpdateButtons and the event handlers.
        /// </summary>
        private bool AuslagerungLäuft()
        {
            return auslagerungLäuft;
        }

        /// <summary>
        /// Opens the edit form for the selected movement row or, when there is none, for the
        /// selected master row. The record is put into edit mode before the dialog and released
        /// after it. It is passed by reference, so on OK the row is refreshed from whatever object
        /// the form leaves behind. Any exception is shown as a notification.
        /// </summary>
        protected override void Bearbeiten()
        {
            try
            {
                if (lvBewegung.SelectedItems.Count != 0 && bewegung != null)
                {

                    bewegung.QueryEditmode();

                    using (var fbew = new BewegungsdatenEditFormular(user, ref bewegung))
                    {
                        if (fbew.ShowDialog(this) == DialogResult.OK)
                        {
                            this.UpdateItemBewegung(bewegung);
                        }
                    }

                    bewegung.LeaveEditmode();
                }
                else if (lvStamm.SelectedItems.Count != 0 && stamm != null)
                {

                    stamm.QueryEditmode();

                    using (var stammdatenFormular = new StammdatenEditFormular(user, ref stamm))
                    {
                        if (stammdatenFormular.ShowDialog(this) == DialogResult.OK)
                        {
                            this.UpdateItemStamm(stamm);
                        }
                    }

                    stamm.LeaveEditmode();
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Builds the document-type filter for the interface set in the FiBu parameters. Outgoing
        /// documents take RE and ZA, incoming ones take EREin and EZAEin, and any other setting
        /// takes all four. With Datumbedingung the date range from CondBelegDatum is appended;
        /// StammDebitorenKreditoren passes false, so partners are found regardless of date. The
        /// text starts with AND and must follow an existing WHERE.
        /// </summary>
        private string BelegBedingungen(bool Datumbedingung)
        {
            string bedingung = "";

            if (fibuParameter.DatevSchnittstelle == DatevSchnittstelle.Ausgangsbelege)
            {
                if (Datumbedingung)
                {
                    bedingung = string.Format(
                        " AND BelegTyp IN ({0},{1}){2}",
                         BelegType.RE, BelegType.ZA, this.CondBelegDatum());
                }
                else
                {
                    bedingung = string.Format(
                        " AND BelegTyp IN ({0},{1})",
                         BelegType.RE, BelegType.ZA);
                }
            }
            else if (fibuParameter.DatevSchnittstelle == DatevSchnittstelle.Eingangsbelege)
            {
                if (Datumbedingung)
                {
                    bedingung = string.Format(
                        " AND BelegTyp IN ({0},{1}){2}",
                        BelegType.EREin, BelegType.EZAEin, this.CondBelegDatum());
                }
                else
                {
                    bedingung = string.Format(
                      " AND BelegTyp IN ({0},{1})",
                      BelegType.EREin, BelegType.EZAEin);
                }
            }
            else
            {
                if (Datumbedingung)
                {
                    bedingung = string.Format(
                        " AND BelegTyp IN ({0},{1},{2},{3}){4}",
                        BelegType.RE, BelegType.EREin, BelegType.ZA, BelegType.EZAEin, this.CondBelegDatum());
                }
                else
                {
                    bedingung = string.Format(
                        " AND BelegTyp IN ({0},{1},{2},{3})",
                        BelegType.RE, BelegType.EREin, BelegType.ZA, BelegType.EZAEin);
                }
            }

            return bedingung;
        }

        /// <summary>
        /// Worker for the movement export. It reads the temporary movement rows that match the
        /// captured filters and appends one record line per row after a header and a batch head. It
        /// also collects the rows in Threaddaten.bewegungsdaten for marking later and returns the
        /// text in Threaddaten.dateiinhalt. In period mode, rows inside the business year go into
        /// the first file and each other calendar year gets a file of its own; in date mode there
        /// is one file. The first failing row stops the run with fehler set.
        /// </summary>
        private void BewegungsdatenAuslagern(ZephirBackgroundWorker Worker, DoWorkEventArgs E)
        {
            TimerThreadManager.DisableTimer();

            Worker.SetText(Sprachtools.Translate("Bewegungsdaten werden ausgelagert..."));
            ThreadSteuerelementDaten Threaddaten = (ThreadSteuerelementDaten)E.Argument;
            try
            {
                auslagerungLäuft = true;

                Worker.SetMinimum(0);
                // anzahldaten was counted by ValidierungAuslagerung with the same filters.
                Worker.SetMaximum(Threaddaten.anzahldaten);

                if (Threaddaten.periodeausgewählt)
                {
                    int ausgelagert = 0;


                    StringBuilder csv = new StringBuilder("");

                    // The empty year argument marks the main file; the yearly files below pass
                    // their year.
                    StringBuilder kopf = datev.Header(DatevEinrichtung.GetEinrichtung(), DatevSchema.Bewegungsdaten, "");
                    csv = csv.Append(kopf);

                    StringBuilder stapelkopf = datev.BuchungsStapelKopf();
                    csv = csv.Append(stapelkopf);

                    StringBuilder buchungszeilen = new StringBuilder("");

                    // Only business-year rows: dateDatum is compared as text from the first to the
                    // last day of the year of einrichtung.Datum, so for year Y the range is
                    // 'Y0101' to 'Y1231'.
                    foreach (int bewegungsdatenID in User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT DatevBewegungsdatenID FROM datevbewegungsdaten WHERE bAusgelagert=" + Threaddaten.wiederholung.ToString() + " AND eDatenTyp=" + Threaddaten.datenartzahl.ToString() + CondPeriode("datevbewegungsdaten") + (Threaddaten.gebucht == 1 ? " " : " AND (eStapelkennzeichen=0)") + (Threaddaten.splitbuchungen == 1 ? " " : " AND (eSplitbuchung=0)") + " AND (dateDatum >='" + einrichtung.Datum.Date.Year + "0101' AND dateDatum <='" + einrichtung.Datum.Date.Year + "1231')"))
                    {
                        if (Worker.Aborted)
                        {
                            // An abort leaves without setting E.Result; abbruch makes the later
                            // report and file dialog treat the run as empty.
                            abbruch = true;
                            return;
                        }

                        try
                        {
                            var Bewegung = new DatevBewegungsdaten(bewegungsdatenID);
                            Threaddaten.bewegungsdaten.Add(Bewegung);
                            buchungszeilen = buchungszeilen.Append(datev.BuchungsStapeldatensatzzeile(Bewegung));

                            ausgelagert++;
                            geprüft++;

                            AdvanceStamm(null, Worker);
                            Worker.SetText(Sprachtools.Translate("Bewegungsdaten werden ausgelagert...\n\r\n\rExport Buchung {0} von {1}", geprüft, Threaddaten.anzahldaten));
                            Application.DoEvents();
                        }
                        catch (ApplicationException ex)
                        {
                            // Both exception kinds end the run the same way: the message is stored
                            // and the partial result is returned with fehler set, so Auslagerung
                            // shows the errors and writes no file.
                            Threaddaten.fehler = true;
                            Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", ex.Message));
                            E.Result = Threaddaten;
                            return;
                        }
                        catch (Exception ex1)
                        {
                            Threaddaten.fehler = true;
                            Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", ex1.Message));
                            E.Result = Threaddaten;
                            return;
                        }
                    }


                    IList jahre = new List<string>();

                    // Collects the distinct years, taken from the first four characters of
                    // dateDatum, of matching rows outside the business year; each year becomes a
                    // separate file.
                    using (var dr = user.Datenbankverbindung.getResultReaderEx("SELECT SUBSTRING(datedatum,1,4) AS Jahr FROM datevbewegungsdaten WHERE bAusgelagert=" + Threaddaten.wiederholung.ToString() + " AND eDatenTyp=" + Threaddaten.datenartzahl.ToString() + CondPeriode("DatevBewegungsdaten") + (Threaddaten.gebucht == 1 ? " " : " AND (eStapelkennzeichen=0)") + (Threaddaten.splitbuchungen == 1 ? " " : " AND (eSplitbuchung=0)") + " AND (dateDatum <'" + einrichtung.Datum.Date.Year + "0101' OR dateDatum >'" + einrichtung.Datum.Date.Year + "1231') GROUP BY SUBSTRING(datedatum,1,4)"))
                    {
                        while (dr.Read())
                        {
                            jahre.Add(dr.GetString("Jahr"));
                        }
                    }

                    csv = csv.Append(buchungszeilen);
                    Threaddaten.dateiinhalt.Add(csv);

                    if (jahre != null && jahre.Count > 0)
                    {
                        foreach (string jahr in jahre)
                        {
                            // Fresh builders for each year; reusing buchungszeilen would carry the rows of
                            // the previous file into the next one.
                            csv = new StringBuilder("");

                            buchungszeilen = new StringBuilder("");
                            var jahresKopf = new StringBuilder("");
                            var jahresStapelkopf = new StringBuilder("");

                            // Each year's file gets its own header, built with that year.
                            jahresKopf = datev.Header(DatevEinrichtung.GetEinrichtung(), DatevSchema.Bewegungsdaten, jahr);
                            csv = csv.Append(jahresKopf);

                            jahresStapelkopf = datev.BuchungsStapelKopf();
                            csv = csv.Append(jahresStapelkopf);

                            // Same filters as the main query, restricted to the calendar year of
                            // this file.
                            foreach (int bewegungsdatenID in User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT DatevBewegungsdatenID FROM datevbewegungsdaten WHERE bAusgelagert=" + Threaddaten.wiederholung.ToString() + " AND eDatenTyp=" + Threaddaten.datenartzahl.ToString() + CondPeriode("datevbewegungsdaten") + (Threaddaten.gebucht == 1 ? " " : " AND (eStapelkennzeichen=0)") + (Threaddaten.splitbuchungen == 1 ? " " : " AND (eSplitbuchung=0)") + " AND (dateDatum >='" + jahr + "0101' AND dateDatum <='" + jahr + "1231')"))
                            {
                                if (Worker.Aborted)
                                {
                                    abbruch = true;
                                    return;
                                }

                                try
                                {
                                    var Bewegung = new DatevBewegungsdaten(bewegungsdatenID);
                                    Threaddaten.bewegungsdaten.Add(Bewegung);
                                    buchungszeilen = buchungszeilen.Append(datev.BuchungsStapeldatensatzzeile(Bewegung));

                                    ausgelagert++;
                                    geprüft++;

                                    AdvanceStamm(null, Worker);
                                    Worker.SetText(Sprachtools.Translate("Bewegungsdaten werden ausgelagert...\n\r\n\rExport Buchung {0} von {1}", geprüft, Threaddaten.anzahldaten));
                                    Application.DoEvents();
                                }
                                catch (ApplicationException ex)
                                {
                                    Threaddaten.fehler = true;
                                    Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", ex.Message));
                                    E.Result = Threaddaten;
                                    return;
                                }
                                catch (Exception ex1)
                                {
                                    Threaddaten.fehler = true;
                                    Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", ex1.Message));
                                    E.Result = Threaddaten;
                                    return;
                                }
                            }

                            csv = csv.Append(buchungszeilen);
                            Threaddaten.dateiinhalt.Add(csv);
                        }
                    }
                    // The name is only the default the save dialog offers; savefiledialogAufrufen
                    // adds part numbers when several files were built.
                    Threaddaten.dateiname = Sprachtools.Translate("EXTF_Buchungen");
                }
                else
                {
                    int ausgelagert = 0;

                    StringBuilder csv = new StringBuilder("");

                    StringBuilder kopf = datev.Header(DatevEinrichtung.GetEinrichtung(), DatevSchema.Bewegungsdaten, "");
                    csv = csv.Append(kopf);

                    StringBuilder stapelkopf = datev.BuchungsStapelKopf();
                    csv = csv.Append(stapelkopf);

                    StringBuilder buchungszeilen = new StringBuilder("");

                    // Date mode uses CondBewegung with the dates captured in Threaddaten, so
                    // changing the pickers during the run has no effect.
                    foreach (int bewegungsdatenID in User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT DatevBewegungsdatenID FROM datevbewegungsdaten WHERE bAusgelagert=" + Threaddaten.wiederholung.ToString() + " AND eDatenTyp=" + Threaddaten.datenartzahl.ToString() + this.CondBewegung(Threaddaten) + (Threaddaten.gebucht == 1 ? " " : " AND (eStapelkennzeichen=0)") + (Threaddaten.splitbuchungen == 1 ? " " : " AND (eSplitbuchung=0)")))
                    {
                        if (Worker.Aborted)
                        {
                            abbruch = true;
                            return;
                        }

                        try
                        {
                            var Bewegung = new DatevBewegungsdaten(bewegungsdatenID);
                            Threaddaten.bewegungsdaten.Add(Bewegung);
                            buchungszeilen = buchungszeilen.Append(datev.BuchungsStapeldatensatzzeile(Bewegung));

                            ausgelagert++;
                            geprüft++;

                            AdvanceStamm(null, Worker);
                            Worker.SetText(Sprachtools.Translate("Bewegungsdaten werden ausgelagert...\n\r\n\rExport Buchung {0} von {1}", geprüft, Threaddaten.anzahldaten));
                            Application.DoEvents();
                        }
                        catch (ApplicationException ex)
                        {
                            Threaddaten.fehler = true;
                            Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", ex.Message));
                            E.Result = Threaddaten;
                            return;
                        }
                        catch (Exception ex1)
                        {
                            Threaddaten.fehler = true;
                            Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", ex1.Message));
                            E.Result = Threaddaten;
                            return;
                        }
                    }

                    csv = csv.Append(buchungszeilen);
                    Threaddaten.dateiinhalt.Add(csv);
                    Threaddaten.dateiname = Sprachtools.Translate("EXTF_Buchungen");
                }

                // More than 99,999 lines marks the whole result as failed after it is built. No
                // file is then written, and the user sees the message to export month by month.
                if (geprüft > 99999)
                {
                    Threaddaten.fehler = true;
                    Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern: Es dürfen maximal 99.999 Buchungen ausgelagert werden. Bitte lagern Sie monatlich aus."));
                }

                // Only reached without an abort or a row error; those paths set E.Result
                // themselves or leave it unset.
                E.Result = Threaddaten;
            }
            finally
            {
                TimerThreadManager.EnableTimer();
            }
        }

        /// <summary>
        /// UNION branch for the partner query. It adds partners whose number appears as the debit
        /// or credit account of a booking without UrbelegID in the range, so partners with only
        /// manual bookings are included. UNION also drops partners that both branches find. It
        /// takes the place of the GROUP BY and ORDER BY used without the accounting licence.
        /// </summary>
        private string BuchungBedingung(int Wiederholung, bool Periodeausgewählt)
        {
            return " UNION SELECT kundenID " +
                " FROM kunden k JOIN buchung b ON (k.Nummer=b.KontoSoll OR k.Nummer=b.KontoHaben) " +
                " JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID WHERE k.bDatevAusgelagert=" + Wiederholung + " AND b.UrbelegID IS NULL" +
                (Periodeausgewählt ? CondPeriode("b") : CondBuchung());
        }

        /// <summary>
        /// Whole-day range for dateAusgang: 86399 seconds after midnight of the end date is
        /// 23:59:59, so documents issued at any time on the last day are included.
        /// </summary>
        private string CondBelegDatum()
        {
            return string.Format(" AND dateAusgang BETWEEN {0} AND {1}", DbTools.ValueToDBValue(dateVon.ZephirValue.Date), DbTools.ValueToDBValue(dateBis.ZephirValue.Date.Date.AddSeconds(86399)));
        }

        /// <summary>
        /// Movement date filter for the temporary rows. With thread data it uses the dates captured
        /// when the export started; with null it reads the pickers, as SucheBeginnen does. Both
        /// ends are the integer form from ZephirDateToInt, written in quotes.
        /// </summary>
        private string CondBewegung(ThreadSteuerelementDaten Threaddaten)
        {
            int datumVon, datumBis;

            if (Threaddaten == null)
            {
                datumVon = dateVon.ZephirValue.ZephirDateToInt();
                datumBis = dateBis.ZephirValue.ZephirDateToInt();
            }
            else
            {
                datumVon = Threaddaten.datumvon.ZephirDateToInt();
                datumBis = Threaddaten.datumbis.ZephirDateToInt();
            }

            return string.Format(" AND dateDatum BETWEEN '{0}' AND '{1}'", datumVon, datumBis);
        }

        /// <summary>
        /// Booking filter for stage one and the partner query. Index 0 compares dateBelegdatum with
        /// the two dates; any other index compares the year and month of the posting period.
        /// </summary>
        private string CondBuchung()
        {
            if (cobDatumAuswahl.SelectedIndex == 0)
            {
                return string.Format(" AND dateBelegdatum BETWEEN '{0}' AND '{1}'", DB_Connection.DateTimeToDBString(dateVon.ZephirValue.Date), DB_Connection.DateTimeToDBString(dateBis.ZephirValue.Date));
            }
            else
            {
                // Month selection compares year and month together, so the range may span the year
                // change of a business year.
                return string.Format(" AND bp.Jahr*100+bp.Monat BETWEEN {0} AND {1}", dateVon.ZephirValue.Date.Year * 100 + dateVon.ZephirValue.Date.Month, dateBis.ZephirValue.Date.Year * 100 + dateBis.ZephirValue.Date.Month);
            }
        }

        /// <summary>
        /// Period filter on the given table or alias, built from the IDs of all periods between the
        /// start and end pickers. The IDs are joined with commas and the trailing comma is cut off.
        /// For IDs 4, 5 and 6 and alias b, the result is " AND b.PeriodeId IN (4,5,6)".
        /// </summary>
        private string CondPeriode(string Vorsatz)
        {
            List<int> IDs = Datev.PeriodenIDsAusgeben(ucPeriodevon.PeriodeID, ucPeriodebis.PeriodeID);

            string ids = "";
            foreach (int periodeID in IDs)
            {
                ids += periodeID.ToString() + ",";
            }
            ids = ids.Substring(0, ids.Length - 1);

            return " AND " + Vorsatz + ".PeriodeId IN (" + ids + ")";
        }

        /// <summary>
        /// Worker body for stage one. The whole body is marshalled onto the UI thread because it
        /// reads controls and fills the list views directly; the routines it calls use
        /// Application.DoEvents to keep the dialog alive. For movement data the interface setting
        /// picks the source: none only shows a message, all bookings goes to AlleBuchungen, and any
        /// document setting goes to AlleBelege.
        /// </summary>
        private void Datenspeichern(ZephirBackgroundWorker Worker, DoWorkEventArgs E)
        {
            Multithreading.InvokeIfRequired(this,
                (MethodInvoker)delegate ()
                {

                  if (cobDatenart.SelectedItem as DatevSchema == DatevSchema.Bewegungsdaten)
                  {
                      // schnittstelle entscheindet was ausgelagert wird und wielange es dauert
                      if (fibuParameter.DatevSchnittstelle == DatevSchnittstelle.keineAuslagerung)
                      {
                          ZephirEvents.Notification(Sprachtools.Translate("Keine DATEV-Auslagerung der Bewegungsdaten aktiviert!"));
                          DatenspeicherungFertig();
                      }
                      else if (fibuParameter.DatevSchnittstelle == DatevSchnittstelle.alleBuchungen)
                      {
                          AlleBuchungen(alleStapel, leistungsdatum, Worker);
                      }
                      else
                      {
                          AlleBelege(fibuParameter.DatevSchnittstelle, leistungsdatum, Worker);
                      }
                  }
                  else if (cobDatenart.SelectedItem as DatevSchema == DatevSchema.StammDebKred)
                  {
                      StammDebitorenKreditoren(Worker, E);
                  }
                  else if (cobDatenart.SelectedItem as DatevSchema == DatevSchema.StammKonten)
                  {
                      StammKonten(Worker, E);
                  }
                  else
                  {
                      ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Datenart aus"));
                  }
              });

        }

        /// <summary>
        /// End of stage one. It clears the run flag, shows how many records were processed (and,
        /// for movements, how many were in foreign currency) and refreshes the buttons. Every
        /// stage-one routine calls it from finally, so the report also appears after an abort or an
        /// error.
        /// </summary>
        private void DatenspeicherungFertig()
        {
            auslagerungLäuft = false;

            if (cobDatenart.SelectedItem as DatevSchema == DatevSchema.Bewegungsdaten)
            {
                MessageBox.Show(this, Sprachtools.Translate("Es wurden {0} Belege verarbeitet.\r\nEs waren {1} Belege in Fremdwährung.\r\nDas Speichern der temporären Daten ist abgeschlossen.", geprüft, inFremdwährung), Sprachtools.Translate("Bericht"));
            }
            else
            {
                MessageBox.Show(this, Sprachtools.Translate("Es wurden {0} Datensätze verarbeitet.\r\nDas Speichern der temporären Daten ist abgeschlossen.", geprüft), Sprachtools.Translate("Bericht"));
            }

            UpdateButtons();
        }

        protected override void Drucken()
        {
        }

        /// <summary>
        /// Called before each stage so that counts and error text do not carry over.
        /// </summary>
        private void InitVars()
        {
            geprüft = 0;
            inFremdwährung = 0;
            tbFehler.Text = "";
        }

        /// <summary>
        /// End of stage two. It clears the run flag and reports the exported count, which is zero
        /// after an abort, plus the number of files when more than one was built. It then switches
        /// to the error tab when that tab holds text.
        /// </summary>
        private void FertigAuslagerung(ThreadSteuerelementDaten Threaddaten)
        {
            auslagerungLäuft = false;
            string datein = "";

            if (Threaddaten != null && Threaddaten.dateiinhalt != null && Threaddaten.dateiinhalt.Count > 1)
            {
                datein = Sprachtools.Translate("\r\nEs wurden {0} Dateien erstellt.", Threaddaten.dateiinhalt.Count);
            }

            MessageBox.Show(this, Sprachtools.Translate("Es wurden {0} Datensätze ausgelagert.{1}\r\nDATEV-Auslagerung abgeschlossen.", abbruch ? 0 : geprüft, datein), Sprachtools.Translate("Bericht"));

            if (tbFehler.Text.Length > 0)
            {
                tabControl.SelectedTab = tabPageFehler;
            }

            UpdateButtons();
        }

        protected override void Kopieren()
        {
        }

        /// <summary>
        /// Deletes the selected movement or master row after confirmation. The list row is only
        /// removed when the record reports itself deleted, so a refused delete leaves the list as
        /// it was.
        /// </summary>
        protected override void Löschen()
        {
            try
            {
                if (this.lvBewegung.SelectedItems.Count != 0 && bewegung != null && MessageBox.Show(this, Sprachtools.Translate("Wollen Sie den ausgewählten Bewegungsdatensatz wirklich löschen?"), Sprachtools.Translate("Löschen?"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    bewegung.Delete();

                    if (bewegung.IsDeleted)
                    {
                        lvBewegung.DeleteItem(bewegung.ID);
                    }
                }
                else if (this.lvStamm.SelectedItems.Count != 0 && stamm != null && MessageBox.Show(this, Sprachtools.Translate("Wollen Sie den ausgewählten Stammdatensatz wirklich löschen?"), Sprachtools.Translate("Löschen?"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    stamm.Delete();

                    if (stamm.IsDeleted)
                    {
                        lvStamm.DeleteItem(stamm.ID);
                    }
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Replaces the base toolbar with the actions this form supports; OnToolstripItemClick maps
        /// Neu and Speichern to the two export stages.
        /// </summary>
        private void LoadDefaultButtons()
        {
            toolStripBase.Items.Clear();
            toolStripBase.Items.AddRange(
                new ToolStripItem[]
                {
                    tsNeu,
                    tsSpeichern,
                    tsBearbeiten,
                    tsLöschen,
                    tsDrucken,
                    tsHilfe,
                    tsBeenden
                });

            UpdateButtons();
        }

        /// <summary>
        /// Copies the stored settings into the controls. Missing dates fall back to values from
        /// dbConn.GetDate(): the business year and the start date go to 1 January of the current
        /// year, and the end date to the current date. isLoading is true only while the controls
        /// are filled.
        /// </summary>
        protected override void MaskenLaden()
        {
            try
            {
                isLoading = true;

                if (buchungsperiodeauswählbar)
                {
                    // With the licence the period option is the default. Selecting it fires
                    // cobDatumAuswahl_SelectedIndexChanged, which swaps the date pickers for the
                    // period pickers.
                    cobDatumAuswahl.SelectedIndex = 2;
                }
                else
                {
                    cobDatumAuswahl.SelectedIndex = 0;
                }

                // A missing account length falls back to S4P5.
                cobKontonummern.SelectedItem = einrichtung.Kontonummern != null ? einrichtung.Kontonummern : Kontonummern.S4P5;

                tbBeraterNr.Text = einrichtung.Beraternummer.ToString();
                tbDFV.Text = einrichtung.DFVKennzeichen;
                dateWJ.ZephirValue = einrichtung.Datum != null && einrichtung.Datum.Date != new DateTime(1, 1, 1) ? einrichtung.Datum : new ZephirDate(new DateTime(dbConn.GetDate().Year, 1, 1));
                tbMandant.Value = einrichtung.Mandantennummer;

                // The version is read from the first row of dateveinrichtung and shown with a dot
                // after its first character, so "510" becomes "5.10".
                string version = Convert.ToString(dbConn.getSingleColumn_Raw("SELECT Versionsnummer FROM dateveinrichtung")[0]);
                tbVersionsnummer.Text = version.Insert(1, ".");

                ucPeriodevon.PeriodeID = einrichtung.PeriodenIDVon;
                ucPeriodebis.PeriodeID = einrichtung.PeriodenIDBis;
                dateVon.ZephirValue = einrichtung.DatumVon != null && einrichtung.DatumVon.Date != new DateTime(1, 1, 1) ? einrichtung.DatumVon : new ZephirDate(new DateTime(dbConn.GetDate().Year, 1, 1));
                dateBis.ZephirValue = einrichtung.DatumBis != null && einrichtung.DatumBis.Date != new DateTime(1, 1, 1) ? einrichtung.DatumBis : new ZephirDate(dbConn.GetDate());
                // Without a stored folder, the process's current directory is shown.
                tbPfad.Text = einrichtung.DokumentenPfad == null ? Directory.GetCurrentDirectory() : einrichtung.DokumentenPfad;

                isLoading = false;

                // Wiederholung is only available when the archive is shown.
                cbWiederholung.Enabled = cbArchiv.Checked;
            }
            catch (ApplicationException appex)
            {
                ZephirEvents.Notification(appex);
            }
        }

        /// <summary>
        /// Stage one, started from the Neu button. After the set-up and input checks it saves the
        /// settings and counts the temporary rows already stored for the chosen kind and range,
        /// asking before it replaces them. On consent it deletes them, clears both lists and runs
        /// Datenspeichern on a progress dialog. Any exception, including the one for missing FiBu
        /// set-up, ends up in a message box.
        /// </summary>
        protected override void Neu()
        {
            try
            {
                if (!fibuParameter.Eingerichtet)
                {
                    throw new ApplicationException(Sprachtools.Translate(
                        "Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));
                }
                else if (cobDatenart.SelectedIndex == -1)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Datenart aus"));
                    cobDatenart.Focus();
                    return;
                }
                else if (alterdatensatz)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Alte Stammdaten können nicht ausgelagert werden. \nBitte lassen Sie die bereits ausgelagerten DATEV-Stammdaten von einem Administrator zurücksetzen \n(Hauptmenü -> Dienste -> DATEV zurücksetzen -> Stammdaten Debitoren Kreditoren)"));
                    cobDatenart.Focus();
                    return;
                }

                // Same range check that Speichern does; failing here returns before anything is
                // saved.
                if (buchungsperiodeauswählbar && cobDatumAuswahl.SelectedIndex == 2)
                {
                    if (TestePeriode() == false)
                    {
                        return;
                    }
                }
                else if (TesteDatum() == false)
                {
                    return;
                }

                if (Speichern() == true)
                {
                    bool periodeausgewählt = buchungsperiodeauswählbar && cobDatumAuswahl.SelectedIndex == 2;

                    // The count uses the range just saved in einrichtung; the period IDs are 0
                    // when filtering by date.
                    var count = datev.GetCount((DatevSchema)cobDatenart.SelectedItem, einrichtung.Datedatumvon, einrichtung.Datedatumbis,
                                                periodeausgewählt ? ucPeriodevon.PeriodeID : 0, periodeausgewählt ? ucPeriodebis.PeriodeID : 0);

                    // && binds tighter than ||, so with no stored rows no question is asked, and
                    // with stored rows the run only starts after OK.
                    if (count == 0 || count > 0 && MessageBox.Show(this, Sprachtools.Translate("Die vorhandenen temporären Daten werden gelöscht im eingestelltem Zeitraum.\nWollen Sie die das Speichern in die Datenbank wirklich neu starten?"), Sprachtools.Translate("Speichern starten?"), MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        datev.AuslagerungLöschen((DatevSchema)cobDatenart.SelectedItem, einrichtung.Datedatumvon, einrichtung.Datedatumbis,
                            periodeausgewählt ? ucPeriodevon.PeriodeID : 0, periodeausgewählt ? ucPeriodebis.PeriodeID : 0);

                        // Disabled for the run; UpdateButtons enables it again once
                        // DatenspeicherungFertig clears the run flag.
                        tsNeu.Enabled = false;

                        InitVars();
                        lvStamm.Items.Clear();
                        lvBewegung.Items.Clear();

                        var pd = new ProgressDialogBGW();
                        pd.Workerthread = this.Datenspeichern;

                        Multithreading.InvokeIfRequired(pd, (MethodInvoker)delegate ()
                        {
                            pd.ShowDialog(this);
                        });
                    }
                }

                UpdateButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,
                     ex.Message,
                         Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes the built texts and marks the exported records. Nothing happens after an abort or
        /// when no record was counted. The user picks one file name, and with several texts each
        /// file gets a part number. Once all files are written, the records are marked as exported
        /// according to the data kind, and SucheBeginnen refreshes the list. The finally block
        /// always reports through FertigAuslagerung and clears abbruch.
        /// </summary>
        private void savefiledialogAufrufen(ThreadSteuerelementDaten Threaddaten)
        {
            try
            {
                if (!abbruch && geprüft != 0)
                {
                    using (var sfd = new SaveFileDialog())
                    {
                        sfd.Filter = "CSV Dateien (*.csv)|*.csv";
                        sfd.DefaultExt = "csv";
                        sfd.InitialDirectory = einrichtung.DokumentenPfad;
                        sfd.FileName = Threaddaten.dateiname;

                        if (sfd.ShowDialog(this) == DialogResult.OK)
                        {

                            string dateiname = sfd.FileName;

                            int teilNr = 1;

                            foreach (StringBuilder inhalt in Threaddaten.dateiinhalt)
                            {
                                string zieldatei = dateiname;

                                if (Threaddaten.dateiinhalt.Count > 1)
                                {
                                    // i.d.r. wird nur eine Datei geschrieben, erst wenn mehr als 99.999 Buchungen ausgelagert werden
                                    // muss eine weitere Datei erstellt werden. Dann muss der Dateiname auch ordnungsgemäß um Teil1,Teil2 usw.
                                    // erweitert werden, da dieser jedoch erst am Ende der Datei gesetzt werden konnte, muss der Dateiname zuerst
                                    // auf ohne Endung (".csv") gesetzt werden und dann erst wieder um diese aufgefüllt werden
                                    zieldatei += Sprachtools.Translate("_Teil") + teilNr.ToString();
                                }

                                // The .csv suffix is removed and then put back, so a part number
                                // ends up before it. With two texts, "X.csv" first becomes
                                // "X.csv_Teil1" and then "X_Teil1.csv"; a single text keeps
                                // "X.csv".
                                zieldatei = zieldatei.Replace(".csv", "");
                                zieldatei += ".csv";
                                // The false argument makes the writer overwrite an existing file
                                // rather than append to it.
                                using (StreamWriter sw = new StreamWriter(zieldatei, false, Encoding.Default))
                                {
                                    sw.Write(inhalt.ToString());
                                    sw.Close();
                                }

                                teilNr++;
                            }

                            // Marking happens only after every file was written, so an exception
                            // while writing leaves the records unmarked and they are offered again
                            // next time.
                            switch (Threaddaten.datenart)
                            {

                                case DatevFormular.datenart.Bewegungsdaten:
                                    DatevBewegungsdaten.Save_Ausgelagert(Threaddaten.bewegungsdaten);
                                    break;
                                case DatevFormular.datenart.StammdatenGeschäftspartner:
                                    // Both master-data marks are called on this.stamm, which
                                    // StammdatenAuslagern left set to its last record.
                                    this.stamm.Save_Ausgelagert(Threaddaten.stammdatenDebKreIDs);
                                    break;
                                case DatevFormular.datenart.StammdatenSachkonten:
                                    this.stamm.Save_AusgelagertSachkonten(Threaddaten.SachkontenIDs);
                                    break;
                            }

                        }
                        else
                        {

                            // Cancelling the dialog sets geprüft to 0, so the report shows nothing
                            // exported.
                            geprüft = 0;
                            Threaddaten.dateiinhalt.Clear();
                        }
                    }

                    SucheBeginnen();
                }
            }
            catch (Exception ex)
            {
                // Any failure is passed on as an ApplicationException with the same message; the
                // finally block still reports before it leaves.
                throw (new ApplicationException(ex.Message));
            }
            finally
            {
                FertigAuslagerung(Threaddaten);
                abbruch = false;
            }
        }

        protected override void Schnelldrucken()
        {
        }

        /// <summary>
        /// Folder picker for the target path. It starts at TB when that folder exists, otherwise at
        /// DBtext, and errors while probing are ignored. On OK a backslash is appended and doubled
        /// backslashes are collapsed, so a drive root "C:\" stays "C:\" instead of becoming "C:\\".
        /// On cancel TB comes back unchanged, and an empty TB gives an empty string.
        /// </summary>
        private string SetDir(string TB, string DBtext)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                try
                {
                    if (Directory.Exists(TB))
                    {
                        fbd.SelectedPath = TB;
                    }
                    else if (Directory.Exists(DBtext))
                    {
                        fbd.SelectedPath = DBtext;
                    }
                }
                catch
                {
                }

                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    TB = fbd.SelectedPath + "\\";
                }

                if (!string.IsNullOrEmpty(TB))
                {
                    return TB.Replace("\\\\", "\\");
                }

                return "";
            }
        }

        /// <summary>
        /// Checks the inputs and writes them to einrichtung. The checks run in order, and the first
        /// failure throws an ApplicationException, which is shown and turned into false; Neu and
        /// Auslagerung stop on false. The business year runs from dateWJ to one year later, and the
        /// chosen range must lie inside it.
        /// </summary>
        protected override bool Speichern()
        {
            if (einrichtung == null)
            {
                return false;
            }

            if (buchungsperiodeauswählbar && cobDatumAuswahl.SelectedIndex == 2)
            {
                if (TestePeriode() == false)
                {
                    return false;
                }
            }
            else if (TesteDatum() == false)
            {
                return false;
            }

            try
            {
                bool periodeausgewählt = buchungsperiodeauswählbar && cobDatumAuswahl.SelectedIndex == 2;

                //Eigenschaften zuweisen
                if (tbBeraterNr.Text == "0")
                {
                    throw (new ApplicationException(Sprachtools.Translate("Bitte geben Sie die Beraternummer ein.")));
                }
                else if (tbBeraterNr.Text.Length > 7)
                {
                    throw (new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie Beraternummer ist max. 7-stellig")));
                }
                else if (tbMandant.Text.Length > 5)
                {
                    throw (new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie Mandantennummer ist max. 5-stellig")));
                }
                else if (dateWJ.ZephirValue == null)
                {
                    throw (new ApplicationException(Sprachtools.Translate("Bitte geben Sie das Wirtschaftsjahr ein.")));
                }
                else
                {
                    // End bound for the range checks: exactly one year after the business-year
                    // start.
                    var datumbisWJ = dateWJ.ZephirValue.Date.AddYears(1);

                    if (periodeausgewählt)
                    {
                        // Periods are compared as Jahr*12+Monat, so month 3 of year Y is Y*12+3,
                        // and a range that crosses the year end still orders correctly. Start and
                        // end period must each fall in the business year's first or following
                        // year, and not before its start month.
                        if (ucPeriodebis.BuchPeriode.Jahr * 12 + ucPeriodebis.BuchPeriode.Monat < ucPeriodevon.BuchPeriode.Jahr * 12 + ucPeriodevon.BuchPeriode.Monat)
                        {
                            throw (new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie Endbuchunsperiode ist kleiner als die Anfangsbuchungsperiode.")));
                        }
                        else if (ucPeriodevon.BuchPeriode.Jahr < dateWJ.ZephirValue.Date.Year || ucPeriodevon.BuchPeriode.Jahr > datumbisWJ.Year || ucPeriodevon.BuchPeriode.Jahr * 12 + ucPeriodevon.BuchPeriode.Monat < dateWJ.ZephirValue.Date.Year * 12 + dateWJ.ZephirValue.Date.Month)
                        {
                            throw (new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie Anfangsbuchungsperiode liegt nicht im angegebenen Wirtschaftsjahr.")));
                        }
                        else if (ucPeriodebis.BuchPeriode.Jahr < dateWJ.ZephirValue.Date.Year || ucPeriodebis.BuchPeriode.Jahr > datumbisWJ.Year || ucPeriodebis.BuchPeriode.Jahr * 12 + ucPeriodebis.BuchPeriode.Monat < dateWJ.ZephirValue.Date.Year * 12 + dateWJ.ZephirValue.Date.Month)
                        {
                            throw (new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie Endbuchunsperiode liegt nicht im angegebenen Wirtschaftsjahr.")));
                        }
                    }
                    else
                    {
                        // In date mode both dates must lie between the business-year start and one
                        // year later, and the end may not come before the start.
                        if (dateBis.ZephirValue < dateVon.ZephirValue)
                        {
                            throw (new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Enddatum ist kleiner als das Anfangsdatum.")));
                        }
                        else if (dateVon.ZephirValue < dateWJ.ZephirValue || dateVon.ZephirValue > datumbisWJ)
                        {
                            throw (new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Anfangssdatum liegt nicht im angegebenen Wirtschaftsjahr.")));
                        }
                        else if (dateBis.ZephirValue < dateWJ.ZephirValue || dateBis.ZephirValue > datumbisWJ)
                        {
                            throw (new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Enddatum liegt nicht im angegebenen Wirtschaftsjahr.")));
                        }
                    }
                }

                if (cobKontonummern.SelectedIndex < 0)
                {
                    throw (new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie zulässige Kontonummernlänge: 4/5 - 8/9")));
                }

                if (tbMandant.Text == "0")
                {
                    // A client number of 0 is replaced by 1 before it is stored.
                    tbMandant.Text = Sprachtools.Translate("1");
                }

                einrichtung.Kontonummern = (Kontonummern)cobKontonummern.SelectedItem;
                einrichtung.Beraternummer = int.Parse(tbBeraterNr.Text);
                einrichtung.DFVKennzeichen = tbDFV.Text;
                einrichtung.Datum = dateWJ.ZephirValue;
                einrichtung.Mandantennummer = tbMandant.Value;
                if (periodeausgewählt)
                {
                    // In period mode the stored date range is widened to whole months. It runs
                    // from the first day of the start period to the last day of the end period,
                    // found as the first of the following month minus one day, so a February end
                    // period ends on the 28th or 29th as the year has it.
                    ZephirDate datevon = new ZephirDate(new DateTime(ucPeriodevon.BuchPeriode.Jahr, ucPeriodevon.BuchPeriode.Monat, 1));
                    einrichtung.DatumVon = datevon;
                    ZephirDate datbis = new ZephirDate(new DateTime(ucPeriodebis.BuchPeriode.Jahr, ucPeriodebis.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1));
                    einrichtung.DatumBis = datbis;
                    einrichtung.PeriodenIDVon = ucPeriodevon.PeriodeID;
                    einrichtung.PeriodenIDBis = ucPeriodebis.PeriodeID;
                }
                else
                {
                    einrichtung.DatumVon = dateVon.ZephirValue;
                    einrichtung.DatumBis = dateBis.ZephirValue;
                }
                einrichtung.DokumentenPfad = tbPfad.Text;

                einrichtung.Save();
                // the settings are stored: the mask, which stays in its edit mode, has nothing left to save on closing
                geändert = false;

                return true;
            }
            catch (ApplicationException appex)
            {
                MessageBox.Show(this,
                     Sprachtools.Translate("Fehler beim Speicher der DATEV-Einrichtung aufgetreten.\n{0}", appex.Message));
                return false;
            }
        }

        /// <summary>
        /// Worker for the master-data export. Ledger accounts give one line per temporary row, and
        /// each account's KontoID is recorded. Partners are stored one field per row and are put
        /// together into one line per partner, with missing fields padded and the partner IDs
        /// recorded for marking. A row error stops the run with fehler set, and an abort leaves
        /// with abbruch set.
        /// </summary>
        private void StammdatenAuslagern(ZephirBackgroundWorker Worker, DoWorkEventArgs E)
        {
            TimerThreadManager.DisableTimer();
            Worker.SetText(Sprachtools.Translate("Stammdaten werden ausgelagert..."));
            ThreadSteuerelementDaten Threaddaten = (ThreadSteuerelementDaten)E.Argument;
            try
            {
                auslagerungLäuft = true;

                Worker.SetMinimum(0);
                Worker.SetMaximum(Threaddaten.anzahldaten);

                if (Threaddaten.datenart == datenart.StammdatenSachkonten)
                {
                    StringBuilder csv = new StringBuilder("");

                    StringBuilder kopf = datev.Header(DatevEinrichtung.GetEinrichtung(), DatevSchema.StammKonten, "");
                    csv = csv.Append(kopf);

                    StringBuilder sachkontenKopf = datev.SachkontenKopf();
                    csv = csv.Append(sachkontenKopf);

                    StringBuilder sachkontenZeilen = new StringBuilder("");
                    int i = 0;
                    // Sized from ValidierungAuslagerung's count of rows of this kind, one slot per
                    // exported account.
                    Threaddaten.SachkontenIDs = new int[Threaddaten.anzahldaten];

                    foreach (int stammdatenID in User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT DatevStammdatenID FROM datevstammdaten WHERE bAusgelagert=" + Threaddaten.wiederholung.ToString() + " AND eDatenTyp=" + Threaddaten.datenartzahl.ToString()))
                    {
                        if (Worker.Aborted)
                        {
                            abbruch = true;
                            return;
                        }

                        try
                        {
                            // stamm is reused as the loop variable. After the loop it holds the
                            // last record, on which savefiledialogAufrufen calls the mark method.
                            this.stamm = new DatevStammdaten(stammdatenID);
                            sachkontenZeilen = sachkontenZeilen.Append(datev.Sachkontendatensatzzeile(this.stamm));
                            Threaddaten.SachkontenIDs[i] = Convert.ToInt32(this.stamm.KontoID);
                            i++;
                            geprüft++;

                            this.AdvanceStamm(null, Worker);
                            Worker.SetText(Sprachtools.Translate("Sachkonten werden ausgelagert...\n\r\n\rExport Sachkonto {0} von {1}", geprüft, Threaddaten.anzahldaten));
                            Application.DoEvents();
                        }
                        catch (ApplicationException ex)
                        {
                            Threaddaten.fehler = true;
                            Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", ex.Message));
                            E.Result = Threaddaten;
                            return;
                        }
                        catch (Exception ex1)
                        {
                            Threaddaten.fehler = true;
                            Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", ex1.Message));
                            E.Result = Threaddaten;
                            return;
                        }
                    }

                    csv = csv.Append(sachkontenZeilen);
                    Threaddaten.dateiinhalt.Add(csv);
                    Threaddaten.dateiname = Sprachtools.Translate("EXTF_Sachkontobeschriftungen");
                }
                else
                {
                    StringBuilder csv = new StringBuilder("");

                    StringBuilder kopf = datev.Header(DatevEinrichtung.GetEinrichtung(), DatevSchema.StammDebKred, "");
                    csv = csv.Append(kopf);

                    StringBuilder stammdatenKopf = datev.StammdatenKopf();
                    csv = csv.Append(stammdatenKopf);

                    StringBuilder stammdatenZeilen = new StringBuilder("");
                    // leerfelder[k] is the separator text that pads out a missing field k. Kennzeichen 1
                    // starts a partner record and 255 ends it.
                    string[] leerfelder = datev.StringArrayNrDatentypen();
                    int letztesKennzeichen = 0;
                    // One slot per partner: the partner count in ValidierungAuslagerung counts
                    // only Kennzeichen 255 rows, and each such row fills one slot.
                    Threaddaten.stammdatenDebKreIDs = new int[Threaddaten.anzahldaten];
                    int partnerIndex = 0;

                    // Building the lines relies on the rows of each partner arriving in ascending
                    // Kennzeichen order, beginning with 1 and ending with 255.
                    foreach (int stammdatenID in User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT DatevStammdatenID FROM datevstammdaten WHERE bAusgelagert=" + Threaddaten.wiederholung.ToString() + " AND eDatenTyp=" + Threaddaten.datenartzahl.ToString()))
                    {
                        if (Worker.Aborted)
                        {
                            abbruch = true;
                            return;
                        }

                        try
                        {
                            this.stamm = new DatevStammdaten(stammdatenID);

                            // Kennzeichen 1 opens a new line with its value, written without
                            // quotes.
                            if (this.stamm.Kennzeichen == 1)
                            {
                                stammdatenZeilen = stammdatenZeilen.Append(this.stamm.Wert + ";");
                                letztesKennzeichen = 1;
                            }
                            else if (this.stamm.Kennzeichen == 255)
                            {
                                geprüft++;
                                // The value of the closing row is the partner ID used for marking
                                // after the file is written.
                                Threaddaten.stammdatenDebKreIDs[partnerIndex] = Convert.ToInt32(this.stamm.Wert);
                                partnerIndex++;

                                // When the previous field was 254, no padding is needed. Otherwise
                                // the fields after the last one written, up to 254, are filled
                                // with their padding texts. Either way the trailing separator is
                                // cut off and the line ends with CRLF.
                                if (this.stamm.Kennzeichen - letztesKennzeichen < 2)
                                {
                                    stammdatenZeilen = stammdatenZeilen.Remove(stammdatenZeilen.Length - 1, 1);
                                    stammdatenZeilen = stammdatenZeilen.Append("\r\n");
                                    letztesKennzeichen = 0;
                                }
                                else
                                {
                                    for (int kennzeichen = letztesKennzeichen + 1; kennzeichen < this.stamm.Kennzeichen; kennzeichen++)
                                    {
                                        stammdatenZeilen = stammdatenZeilen.Append(leerfelder[kennzeichen]);
                                    }

                                    stammdatenZeilen = stammdatenZeilen.Remove(stammdatenZeilen.Length - 1, 1);
                                    stammdatenZeilen = stammdatenZeilen.Append("\r\n");
                                    letztesKennzeichen = 0;
                                }
                            }
                            else
                            {
                                // A field right after the last written one is appended directly,
                                // and a gap is padded first. For example, when field 2 was last
                                // written and field 5 comes now, the paddings for 3 and 4 go
                                // before it.
                                if (this.stamm.Kennzeichen - letztesKennzeichen < 2)
                                {
                                    // A bare ";" padding marks a field written without quotes. Any
                                    // other field is quoted with inner quotes doubled, so a"b
                                    // becomes "a""b";.
                                    if (leerfelder[this.stamm.Kennzeichen] == ";")
                                    {
                                        stammdatenZeilen = stammdatenZeilen.Append(this.stamm.Wert + ";");
                                        letztesKennzeichen = (int)this.stamm.Kennzeichen;
                                    }
                                    else
                                    {
                                        stammdatenZeilen = stammdatenZeilen.Append("\"" + this.stamm.Wert.Replace("\"", "\"\"") + "\";");
                                        letztesKennzeichen = (int)this.stamm.Kennzeichen;
                                    }
                                }
                                else
                                {
                                    for (int kennzeichen = letztesKennzeichen + 1; kennzeichen < this.stamm.Kennzeichen; kennzeichen++)
                                    {
                                        stammdatenZeilen = stammdatenZeilen.Append(leerfelder[kennzeichen]);
                                    }

                                    if (leerfelder[this.stamm.Kennzeichen] == ";")
                                    {
                                        stammdatenZeilen = stammdatenZeilen.Append(this.stamm.Wert + ";");
                                        letztesKennzeichen = (int)this.stamm.Kennzeichen;
                                    }
                                    else
                                    {
                                        stammdatenZeilen = stammdatenZeilen.Append("\"" + this.stamm.Wert.Replace("\"", "\"\"") + "\";");
                                        letztesKennzeichen = (int)this.stamm.Kennzeichen;
                                    }
                                }
                            }

                            this.AdvanceStamm(null, Worker);
                            Worker.SetText(Sprachtools.Translate("Stammdaten werden ausgelagert...\n\r\n\rExport Geschäftspartner {0} von {1}", geprüft, Threaddaten.anzahldaten));
                            Application.DoEvents();
                        }
                        catch (ApplicationException ex)
                        {
                            Threaddaten.fehler = true;
                            Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", ex.Message));
                            E.Result = Threaddaten;
                            return;
                        }
                        catch (Exception ex1)
                        {
                            Threaddaten.fehler = true;
                            Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", ex1.Message));
                            E.Result = Threaddaten;
                            return;
                        }
                    }

                    // The final text shows the partner count as both done and total.
                    Worker.SetText(Sprachtools.Translate("Stammdaten werden ausgelagert...\n\r\n\rExport Geschäftspartner {0} von {1}", geprüft, geprüft));
                    Application.DoEvents();

                    csv = csv.Append(stammdatenZeilen);
                    Threaddaten.dateiinhalt.Add(csv);
                    Threaddaten.dateiname = Sprachtools.Translate("EXTF_Stammdaten");
                }

                // Sets the bar to the final count before the result is returned.
                this.AdvanceStamm(null, Worker);
                E.Result = Threaddaten;
            }
            finally
            {
                TimerThreadManager.EnableTimer();
            }
        }

        /// <summary>
        /// Stage-one source for partner master data. It converts partners into field rows inside
        /// one transaction: those with a document of the allowed types and, with the accounting
        /// licence, those used as booking accounts in the range. A failing partner is logged and
        /// skipped, while an abort or an escaping exception rolls back everything stored in this
        /// run. The finally block shows the list again, re-enables the timers and reports.
        /// </summary>
        private void StammDebitorenKreditoren(ZephirBackgroundWorker Worker, DoWorkEventArgs E)
        {
            TimerThreadManager.DisableTimer();

            Worker.SetText(Sprachtools.Translate("Stammdaten werden gespeichert..."));
            auslagerungLäuft = true;

            try
            {
                int wiederholung = cbWiederholung.Checked ? 1 : 0;

                // Wiederholung selects partners already marked exported. Without the licence,
                // GROUP BY removes the duplicates from the join with documents; with it, the UNION
                // does.
                IList kundenIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT kundenID " + "FROM kunden k,einkaufbeleg b WHERE k.kundenID=b.GeschaeftspartnerID" +
                    " AND k.bDatevAusgelagert=" + wiederholung + BelegBedingungen(false) + (rechnungswesenlizenz ? BuchungBedingung(wiederholung, cobDatumAuswahl.SelectedIndex == 2) : " GROUP BY kundenID ORDER BY k.Nummer"));
                int anz = kundenIDs.Count;
                Worker.SetMinimum(0);
                Worker.SetMaximum(anz);

                // Hidden while rows are added and shown again in the outer finally.
                lvStamm.Visible = false;

                bool erfolgreich = false;

                try
                {

                    if (kundenIDs != null && kundenIDs.Count > 0)
                    {
                        // The transaction only starts when there is something to do. With no
                        // partners, erfolgreich becomes true without any commit or rollback.
                        dbConn.BeginTransaction();

                        foreach (int kundenID in kundenIDs)
                        {
                            if (Worker.Aborted)
                            {
                                return;
                            }

                            try
                            {
                                geschäftspartner = Geschäftspartner.CreateGeschäftspartner(kundenID);

                                // zcbMahnschl_Override is sorted, so its blank entry is index 0. A
                                // blank entry or no selection passes a single space; otherwise the
                                // chosen text goes into the partner's rows.
                                if (zcbMahnschl_Override.SelectedIndex <= 0)
                                {
                                    datevListe = datev.CreateStammsatzDK(geschäftspartner, " ");
                                }
                                else
                                {
                                    datevListe = datev.CreateStammsatzDK(geschäftspartner, zcbMahnschl_Override.SelectedItem.ToString());
                                }

                                this.AdvanceStammDebiKredi(datevListe, Worker);
                            }
                            catch (Exception ex)
                            {
                                this.AddError(kundenID, ex);
                            }

                            // Counted per partner even when the partner failed, so the total
                            // matches the number of partners tried.
                            geprüft++;
                            this.AdvanceStammDebiKredi(null, Worker);
                            Worker.SetText(Sprachtools.Translate("Stammdaten werden gespeichert...\n\r\n\rExport Geschäftspartner {0} von {1}", geprüft, anz));
                            Application.DoEvents();
                        }

                        dbConn.Commit();

                        zahl = 0;
                    }

                    // erfolgreich stays false when an exception escapes or the loop aborts early, and the
                    // finally block then rolls back.
                    erfolgreich = true;
                }
                finally
                {
                    if (!erfolgreich) dbConn.Rollback();
                }

            }
            finally
            {
                lvStamm.Visible = true;

                TimerThreadManager.EnableTimer();

                DatenspeicherungFertig();
            }
        }

        /// <summary>
        /// Stage-one source for ledger accounts. Every top-level account with a positive number in
        /// the chart set in the FiBu parameters is converted into master rows inside one
        /// transaction. A failing account is logged and skipped, while an abort or an exception
        /// rolls back the whole run.
        /// </summary>
        private void StammKonten(ZephirBackgroundWorker Worker, DoWorkEventArgs E)
        {
            TimerThreadManager.DisableTimer();
            Worker.SetText(Sprachtools.Translate("Sachkonten werden gespeichert..."));

            auslagerungLäuft = true;

            //Wiederholung checked?
            int wiederholung = cbWiederholung.Checked ? 1 : 0;

            bool erfolgreich = false;
            try
            {
                // Counted with the same filter as the ID list, so the maximum fits.
                int anz = int.Parse(User.Current.Datenbankverbindung.gettext("SELECT count(*) FROM sachkonto sk WHERE sk.SubSachKontoID IS NULL and sk.nummer>0" +
                    " AND sk.skrnummer=" + fibuParameter.SKR.ID + " AND bDatevAusgelagert=" + wiederholung + " ORDER BY sk.Nummer"));
                Worker.SetMinimum(0);
                Worker.SetMaximum(anz);

                lvStamm.Visible = false;

                dbConn.BeginTransaction();

                foreach (int sachkontoID in User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT sachkontoID FROM sachkonto WHERE SubSachKontoID IS NULL and nummer>0 AND skrnummer=" + fibuParameter.SKR.ID + " AND bDatevAusgelagert =" + wiederholung + " ORDER BY Nummer"))
                {
                    if (Worker.Aborted)
                    {
                        return;
                    }

                    try
                    {
                        konto = KontoFactory.CreateKonto(sachkontoID, KontoArt.Sachkonto);
                        // Passes the number, name, translated kind text and ID; the returned rows
                        // are listed right away.
                        datevListe = datev.CreateStammsatzKonten(konto.KontoNr, konto.Bezeichnung, Sprachtools.Translate("Sachkonto"), konto.ID);

                        this.AdvanceStamm(datevListe, Worker);

                        Application.DoEvents();
                    }
                    catch (Exception ex)
                    {
                        this.AddError(sachkontoID, ex);
                    }

                    geprüft++;
                    this.AdvanceStamm(null, Worker);
                    Worker.SetText(Sprachtools.Translate("Sachkonten werden gespeichert...\n\r\n\rExport Sachkonto {0} von {1}", geprüft, anz));
                }

                // Reset so the next run numbers from 1 again.
                zahl = 0;

                dbConn.Commit();

                erfolgreich = true;
            }
            finally
            {
                lvStamm.Visible = true;
                if (!erfolgreich) dbConn.Rollback();

                DatenspeicherungFertig();

                TimerThreadManager.EnableTimer();
            }
        }

        /// <summary>
        /// Reloads the list for the chosen data kind from the temporary tables. It returns at once
        /// when no Datev object, user or type exists yet, or when period mode has a missing or
        /// reversed period range. Archiv switches to rows already marked exported. Rows are
        /// collected first, added in one AddRange and then sorted.
        /// </summary>
        private void SucheBeginnen()
        {
            if (datev == null || user == null || datev.typ == null || (buchungsperiodeauswählbar && cobDatumAuswahl.SelectedIndex == 2 && (ucPeriodevon.BuchPeriode == null || ucPeriodebis.BuchPeriode == null || ucPeriodebis.BuchPeriode.Jahr * 12 + ucPeriodebis.BuchPeriode.Monat < ucPeriodevon.BuchPeriode.Jahr * 12 + ucPeriodevon.BuchPeriode.Monat)))
            {
                return;
            }

            try
            {
                int archiv = cbArchiv.Checked ? 1 : 0;
                int periodeabgeschlossen = cbAbgeschl_Perioden.Checked ? 1 : 0;
                int splitbuchungen = cbSplitbuchungen.Checked ? 1 : 0;
                int satzNr = 0;
                List<ListViewItem> lvlist = new List<ListViewItem>();

                // Ledger accounts get one running number per row. alterdatensatz is cleared
                // because only partner data can hold old records.
                if ((DatevSchema)cobDatenart.SelectedItem == DatevSchema.StammKonten)
                {
                    this.tabControl.SelectedTab = tabPageStammdaten;
                    lvStamm.Items.Clear();
                    alterdatensatz = false;
                    using (var ddr = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM DatevStammdaten WHERE bAusgelagert=" + archiv + " AND eDatenTyp=" + (int)datev.typ))
                    {

                        while (ddr.Read())
                        {
                            satzNr++;
                            var item = new ListViewItem(new string[lvStamm.Columns.Count]);
                            item.Tag = ddr.GetInt32("DatevStammdatenID");
                            item.SubItems[chSatzID.Index].Text = satzNr.ToString();
                            item.SubItems[chKZ.Index].Text = ddr.GetInt64("Kennzeichen").ToString();
                            item.SubItems[chBezeichnung.Index].Text = ddr.GetString("aKennzeichenBezeichnung");
                            item.SubItems[chWert.Index].Text = ddr.GetString("aWert");
                            lvlist.Add(item);
                        }
                    }

                    lvStamm.Items.AddRange(lvlist.ToArray());
                    lvStamm.SortBy();
                }
                if ((DatevSchema)cobDatenart.SelectedItem == DatevSchema.StammDebKred)
                {

                    this.tabControl.SelectedTab = tabPageStammdaten;
                    lvStamm.Items.Clear();

                    using (var ddr = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM datevstammdaten WHERE bAusgelagert=" + archiv + " AND eDatenTyp=" + (int)datev.typ))
                    {

                        while (ddr.Read())
                        {
                            // Partner rows: the number advances only on Kennzeichen 1, so all
                            // fields of a partner share it, as in AddStammDebiKredi.
                            if (ddr.GetInt64("Kennzeichen") == 1)
                            {
                                satzNr++;
                            }

                            var item = new ListViewItem(new string[lvStamm.Columns.Count]);
                            item.Tag = ddr.GetInt32("DatevStammdatenID");
                            item.SubItems[chSatzID.Index].Text = satzNr.ToString();
                            item.SubItems[chKZ.Index].Text = ddr.GetInt64("Kennzeichen").ToString();
                            // A Kennzeichen of -1 marks old master data, which Neu and Auslagerung
                            // then refuse until it is reset.
                            if (ddr.GetInt64("Kennzeichen") == -1)
                            {
                                alterdatensatz = true;
                            }
                            item.SubItems[chBezeichnung.Index].Text = ddr.GetString("aKennzeichenBezeichnung");
                            item.SubItems[chWert.Index].Text = ddr.GetString("aWert");

                            lvlist.Add(item);
                        }
                    }

                    lvStamm.Items.AddRange(lvlist.ToArray());
                    lvStamm.SortBy();
                }

                if ((DatevSchema)cobDatenart.SelectedItem == DatevSchema.Bewegungsdaten)
                {
                    this.tabControl.SelectedTab = tabPageBewegungsdaten;
                    lvBewegung.Items.Clear();

                    bool periodeausgewählt = buchungsperiodeauswählbar && cobDatumAuswahl.SelectedIndex == 2;

                    // The Stapel and split checkboxes and the date or period range filter this
                    // view the same way as the export queries do.
                    using (var ddr = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM datevbewegungsdaten WHERE bAusgelagert=" + archiv + " AND eDatenTyp=" + (int)datev.typ +
                        (periodeabgeschlossen == 1 ? " " : " AND (eStapelkennzeichen=0)") +
                        (splitbuchungen == 1 ? " " : " AND (eSplitbuchung=0)") +
                        (periodeausgewählt ? CondPeriode("DatevBewegungsdaten") : CondBewegung(null))))
                    {
                        alterdatensatz = false;
                        while (ddr.Read())
                        {
                            satzNr++;
                            alterdatensatz = false;
                            var item = new ListViewItem(new string[lvBewegung.Columns.Count]);

                            item.Tag = ddr.GetInt32("DatevBewegungsdatenID");

                            // Dates are stored as integers; zero or a negative value means none
                            // and shows an empty cell.
                            int LeistungsDatum = ddr.GetInt32("dateLeistungsDatum");
                            int SteuerPeriodeDatum = ddr.GetInt32("dateSteuerPeriodeDatum");
                            int DatumDatevBewegungsdaten = ddr.GetInt32("dateDatum");

                            item.SubItems[chBasisWBetrag.Index].Text = ddr.GetDecimal("fpBasiswaehrungsBetrag").ToString("n2");
                            item.SubItems[chBelegfeld1.Index].Text = ddr.GetString("aBelegfeld1");
                            item.SubItems[chBelegfeld2.Index].Text = ddr.GetString("aBelegfeld2");
                            item.SubItems[chBUSchl.Index].Text = ddr.GetInt32("Buchungsschluessel").ToString();
                            item.SubItems[chDatum.Index].Text = DatumDatevBewegungsdaten <= 0 ? "" : DatumDatevBewegungsdaten.ToString();
                            item.SubItems[chDatumLeistung.Index].Text = LeistungsDatum <= 0 ? "" : LeistungsDatum.ToString();
                            item.SubItems[chDatumSteuerperiode.Index].Text = SteuerPeriodeDatum <= 0 ? "" : SteuerPeriodeDatum.ToString();
                            item.SubItems[chGegenkonto.Index].Text = ddr.GetInt64("Gegenkonto").ToString();
                            item.SubItems[chKonto.Index].Text = ddr.GetInt64("Konto").ToString();
                            item.SubItems[chKost1.Index].Text = ddr.GetString("KOST1");
                            item.SubItems[chKost2.Index].Text = ddr.GetString("KOST2");
                            item.SubItems[chKostmenge.Index].Text = ddr.GetDecimal("fpKOSTMenge").ToString("n2");
                            item.SubItems[chKurs.Index].Text = ddr.GetDecimal("fpWaehrungskurs").ToString("n6");
                            item.SubItems[chSatzNr.Index].Text = satzNr.ToString();
                            item.SubItems[chSkonto.Index].Text = ddr.GetDecimal("fpSkonto").ToString("n2");

                            item.SubItems[chFestschreibeKennzeichen.Index].Text = ddr.GetBoolean("bFestschreibekennzeichen") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                            item.SubItems[chSollhabenkennzeichen.Index].Text = ddr.GetString("sollhabenkennzeichen");
                            item.SubItems[chSteuersatz.Index].Text = ddr.GetDecimal("fpEUSteuersatz").ToString("n2");
                            item.SubItems[chText.Index].Text = ddr.GetString("aBuchungstext");
                            item.SubItems[chUmsatz.Index].Text = ddr.GetDecimal("fpUmsatz").ToString("n2");
                            item.SubItems[chUST.Index].Text = ddr.GetString("aUStIdentifikationsNr");
                            item.SubItems[chWKZ.Index].Text = ddr.GetString("aWaehrungsKZUmsatz");
                            item.SubItems[chWKZBasisW.Index].Text = ddr.GetString("aWaehrungsKZBasiswaehrung");
                            lvlist.Add(item);
                        }
                    }

                    lvBewegung.Items.AddRange(lvlist.ToArray());
                    lvBewegung.SortBy();
                }
            }
            catch (ApplicationException appex)
            {
                ZephirEvents.Notification(appex);
            }
        }

        /// <summary>
        /// Only checks that both dates are set; the order and business-year checks are in
        /// Speichern.
        /// </summary>
        private bool TesteDatum()
        {
            if (dateVon.ZephirValue == null || dateBis.ZephirValue == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte stellen Sie das Datum von und das Datum bis ein."));
                dateVon.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only checks that both periods are set; their order and business-year checks are in
        /// Speichern.
        /// </summary>
        private bool TestePeriode()
        {
            if (ucPeriodebis.BuchPeriode == null || ucPeriodevon.BuchPeriode == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte stellen Sie den Periodenabschnitt ein."));
                ucPeriodevon.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Edit and delete need a selected row in either list, and nothing is allowed while a run
        /// is going. Neu stays off in Wiederholung mode, where already exported rows are read
        /// again.
        /// </summary>
        protected override void UpdateButtons()
        {
            tsBearbeiten.Enabled = (this.lvStamm.SelectedItems.Count != 0 || this.lvBewegung.SelectedItems.Count != 0) && !AuslagerungLäuft();
            tsLöschen.Enabled = (this.lvStamm.SelectedItems.Count != 0 || this.lvBewegung.SelectedItems.Count != 0) && !AuslagerungLäuft();
            tsSpeichern.Enabled = !AuslagerungLäuft();
            tsNeu.Enabled = !AuslagerungLäuft() && !cbWiederholung.Checked;
        }

        /// <summary>
        /// Refreshes the row whose Tag matches the record's ID after an edit. Missing sub-items are
        /// added first so every column index exists, and the row number is taken from the row's
        /// position in the list.
        /// </summary>
        public void UpdateItemBewegung(DatevBewegungsdaten Bewegung)
        {
            try
            {
                ListViewItem item = lvBewegung.FindByTag(Bewegung.ID);

                if (item != null)
                {
                    while (item.SubItems.Count < lvBewegung.Columns.Count)
                    {
                        item.SubItems.Add("");
                    }

                    item.SubItems[chBasisWBetrag.Index].Text = Bewegung.Basiswährungsbetrag.ToString("n2");
                    item.SubItems[chBelegfeld1.Index].Text = Bewegung.Belegfeld1;
                    item.SubItems[chBelegfeld2.Index].Text = Bewegung.Belegfeld2;
                    item.SubItems[chBUSchl.Index].Text = Bewegung.Buchungsschlüssel.ToString();
                    item.SubItems[chDatum.Index].Text = Bewegung.Datum.Date.ToString("ddMMyyyy");
                    item.SubItems[chDatumLeistung.Index].Text = Bewegung.DatumLeistung != null ? Bewegung.DatumLeistung.Date.ToString("ddMMyyyy") : "";
                    item.SubItems[chDatumSteuerperiode.Index].Text = Bewegung.DatumSteuerPeriode != null ? Bewegung.DatumSteuerPeriode.Date.ToString("ddMMyyyy") : "";
                    item.SubItems[chGegenkonto.Index].Text = Bewegung.Gegenkonto.ToString();
                    item.SubItems[chKonto.Index].Text = Bewegung.Konto.ToString();
                    item.SubItems[chKost1.Index].Text = Bewegung.KOST1;
                    item.SubItems[chKost2.Index].Text = Bewegung.KOST2;
                    item.SubItems[chKostmenge.Index].Text = Bewegung.KOSTMenge.ToString("n2");
                    item.SubItems[chKurs.Index].Text = Bewegung.Währungskurs.ToString("n6");
                    item.SubItems[chSatzNr.Index].Text = (item.Index + 1).ToString();
                    item.SubItems[chSkonto.Index].Text = Bewegung.Skonto.ToString("n2");
                    item.SubItems[chFestschreibeKennzeichen.Index].Text = Bewegung.Festschreibekennzeichen ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                    item.SubItems[chSollhabenkennzeichen.Index].Text = Bewegung.Sollhabenkennzeichen;
                    item.SubItems[chSteuersatz.Index].Text = Bewegung.EuSteuersatz.ToString("n2");
                    item.SubItems[chText.Index].Text = Bewegung.Buchungstext;
                    item.SubItems[chUmsatz.Index].Text = bewegung.Umsatz.ToString("n2");
                    item.SubItems[chUST.Index].Text = Bewegung.UStIDNummer;
                    item.SubItems[chWKZ.Index].Text = Bewegung.WährungsKZUmsatz;
                    item.SubItems[chWKZBasisW.Index].Text = Bewegung.WährungsKZBasiswährung;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Refreshes the master row whose Tag matches the record's ID. Missing sub-items are added
        /// first, and the number shown is the row's position plus one.
        /// </summary>
        public void UpdateItemStamm(DatevStammdaten Stamm)
        {
            try
            {
                ListViewItem item = lvStamm.FindByTag(Stamm.ID);

                if (item != null)
                {
                    while (item.SubItems.Count < lvStamm.Columns.Count)
                    {
                        item.SubItems.Add("");
                    }

                    item.SubItems[chSatzID.Index].Text = (item.Index + 1).ToString();
                    item.SubItems[chKZ.Index].Text = Stamm.Kennzeichen.ToString();
                    item.SubItems[chBezeichnung.Index].Text = Stamm.KennzeichenBezeichnung;
                    item.SubItems[chWert.Index].Text = Stamm.Wert;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Captures the checkbox and date settings into the thread data and counts the temporary
        /// rows the worker will export, using the same filters the worker uses. When nothing is
        /// there, or the account-length check for the schema fails, it sets fehler, clears the run
        /// flag and refreshes the buttons.
        /// </summary>
        private ThreadSteuerelementDaten ValidierungAuslagerung(ThreadSteuerelementDaten Threaddaten)
        {
            Threaddaten.wiederholung = cbWiederholung.Checked ? 1 : 0;
            Threaddaten.periodeausgewählt = buchungsperiodeauswählbar && cobDatumAuswahl.SelectedIndex == 2;

            if (Threaddaten.datenart == datenart.Bewegungsdaten)
            {
                // Switches to the movement tab before the run.
                this.tabControl.SelectedTab = tabPageBewegungsdaten;
                Threaddaten.gebucht = cbAbgeschl_Perioden.Checked ? 1 : 0;
                Threaddaten.splitbuchungen = cbSplitbuchungen.Checked ? 1 : 0;
                Threaddaten.anzahldaten = 0;
                Threaddaten.datumvon = dateVon.ZephirValue;
                Threaddaten.datumbis = dateBis.ZephirValue;

                Threaddaten.anzahldaten = int.Parse(User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM datevbewegungsdaten WHERE bAusgelagert=" + Threaddaten.wiederholung + " AND eDatenTyp=" + Threaddaten.datenartzahl + (Threaddaten.periodeausgewählt ? CondPeriode("DatevBewegungsdaten") : CondBewegung(Threaddaten)) + (Threaddaten.gebucht == 1 ? " " : " AND (eStapelkennzeichen=0)") + (Threaddaten.splitbuchungen == 1 ? " " : " AND (eSplitbuchung=0)")));

                if (Threaddaten.periodeausgewählt)
                {
                    // In period mode, rows outside the calendar year of the business-year start
                    // are only reported here; BewegungsdatenAuslagern puts them into separate
                    // files.
                    if (int.Parse(User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM datevbewegungsdaten WHERE bAusgelagert=" + Threaddaten.wiederholung + " AND eDatenTyp=" + Threaddaten.datenartzahl + CondPeriode("DatevBewegungsdaten") + (Threaddaten.gebucht == 1 ? " " : " AND (eStapelkennzeichen=0)") + (Threaddaten.splitbuchungen == 1 ? " " : " AND (eSplitbuchung=0)") + " AND (dateDatum<'" + einrichtung.Datum.Date.Year + "0101' OR dateDatum>'" + einrichtung.Datum.Date.Year + "1231')")) > 0)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Es befinden sich Buchungssätze außerhalb des angegebenen Wirtschaftsjahres! Es werden separate Exportdateien erstellt."));
                    }
                }
            }
            else
            {
                this.tabControl.SelectedTab = tabPageStammdaten;
                // For partners only the closing rows (Kennzeichen 255) are counted, one per
                // partner; for accounts every row counts.
                Threaddaten.anzahldaten = int.Parse(dbConn.gettext("SELECT count(*) FROM datevstammdaten WHERE bAusgelagert=" + Threaddaten.wiederholung + " AND eDatenTyp=" + Threaddaten.datenartzahl + (Threaddaten.datenart == datenart.StammdatenGeschäftspartner ? " AND Kennzeichen= 255" : "")));
            }

            if (Threaddaten.anzahldaten == 0)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Keine DATEV-Datensätze vorhanden!"));
                auslagerungLäuft = false;
                UpdateButtons();
                Threaddaten.fehler = true;
            }
            else if (!DatevEinrichtung.KontonummernPrüfen((DatevSchema)cobDatenart.SelectedItem))
            {
                ZephirEvents.Notification(Sprachtools.Translate("Keine Daten können ausgelagert werden!\nPrüfen Sie bitte die Kontonummernlänge!"));
                auslagerungLäuft = false;
                UpdateButtons();
                Threaddaten.fehler = true;
            }

            return Threaddaten;
        }

        protected override void Verwerfen()
        {
        }

        #endregion

        #region Ereignisse Checkbox

        /// <summary>
        /// The flag is updated before the run check, so it always follows the checkbox; only the
        /// list refresh is skipped during a run.
        /// </summary>
        private void cbAbgeschl_Perioden_CheckedChanged(object sender, EventArgs e)
        {
            alleStapel = cbAbgeschl_Perioden.Checked;

            if (AuslagerungLäuft())
            {
                return;
            }

            SucheBeginnen();
        }

        /// <summary>
        /// Wiederholung is only possible with the archive view. It is unchecked whenever the
        /// archive setting changes, and if it was checked, its own handler then enables Neu again.
        /// </summary>
        private void cbArchiv_CheckedChanged(object sender, EventArgs e)
        {
            cbWiederholung.Enabled = cbArchiv.Checked;

            if (cbWiederholung.Checked)
            {
                cbWiederholung.Checked = false;
            }

            if (AuslagerungLäuft())
            {
                return;
            }

            SucheBeginnen();
        }

        private void cbLeistungsdatum_CheckedChanged(object sender, EventArgs e)
        {
            leistungsdatum = cbLeistungsdatum.Checked;
        }

        private void cbsplitbuchungen_checkedchanged(object sender, EventArgs e)
        {
            if (AuslagerungLäuft())
            {
                return;
            }

            SucheBeginnen();
        }

        /// <summary>
        /// Neu regenerates the temporary rows, so it is off while exported rows are to be repeated.
        /// </summary>
        private void cbWiederholung_CheckedChanged(object sender, EventArgs e)
        {
            tsNeu.Enabled = !cbWiederholung.Checked;
        }

        #endregion

        #region Ereignisse ComboBoxen

        /// <summary>
        /// Ignored during a run. Otherwise the Mahnschlüssel box is shown only for partner data, a
        /// new Datev object is built for the kind and the list is reloaded. Wiederholung is then
        /// locked when that reload found old partner data.
        /// </summary>
        private void cobDatenart_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (AuslagerungLäuft())
            {
                return;
            }

            DatevSchema Daten = (DatevSchema)cobDatenart.SelectedItem;
            groupBox2.Visible = Daten == DatevSchema.StammDebKred;

            datev = new Datev(Daten, fibuParameter);

            SucheBeginnen();

            if (alterdatensatz == true)
            {
                cbWiederholung.Protected = true;
            }
            else
            {
                cbWiederholung.Protected = false;
            }
        }

        /// <summary>
        /// Visibility is switched even during a run; only the reload waits for the run to end.
        /// Index 2 shows the period pickers and hides the date pickers.
        /// </summary>
        private void cobDatumAuswahl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ucPeriodevon.Visible = buchungsperiodeauswählbar && cobDatumAuswahl.SelectedIndex == 2;
            ucPeriodebis.Visible = buchungsperiodeauswählbar && cobDatumAuswahl.SelectedIndex == 2;

            dateVon.Visible = !(cobDatumAuswahl.SelectedIndex == 2);
            dateBis.Visible = !(cobDatumAuswahl.SelectedIndex == 2);

            if (AuslagerungLäuft())
            {
                return;
            }

            SucheBeginnen();
        }

        #endregion

        #region Ereignisse Schaltflächen

        /// <summary>
        /// The current directory is the fallback start folder when the text box holds no existing
        /// path.
        /// </summary>
        private void buPfadSuchen_Click(object sender, EventArgs e)
        {
            tbPfad.Text = SetDir(tbPfad.Text, Directory.GetCurrentDirectory());
        }

        #endregion

        #region Ereignisse Listenansichten

        /// <summary>
        /// Edit requests from the list are ignored while a run is going.
        /// </summary>
        private void lvBewegung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (AuslagerungLäuft())
            {
                return;
            }

            Bearbeiten();
        }

        /// <summary>
        /// Delete requests from the list are ignored while a run is going.
        /// </summary>
        private void lvBewegung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (AuslagerungLäuft())
            {
                return;
            }

            Löschen();
        }

        /// <summary>
        /// Loads the selected movement record by the ID in its Tag and clears both the master
        /// list's selection and stamm, so only one record is current for Bearbeiten and Löschen.
        /// </summary>
        private void lvBewegung_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (AuslagerungLäuft())
            {
                return;
            }

            stamm = null;

            try
            {
                if (this.lvBewegung.SelectedItems.Count > 0 && this.lvBewegung.SelectedItems[0].Tag != null)
                {
                    foreach (ListViewItem item in this.lvStamm.SelectedItems)
                    {
                        item.Selected = false;
                        item.Focused = false;
                    }

                    bewegung = new DatevBewegungsdaten(int.Parse(this.lvBewegung.SelectedItems[0].Tag.ToString()));

                }
                else
                {
                    bewegung = null;
                }

                UpdateButtons();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        private void lvStamm_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (AuslagerungLäuft())
            {
                return;
            }

            Bearbeiten();
        }

        private void lvStamm_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (AuslagerungLäuft())
            {
                return;
            }

            Löschen();
        }

        /// <summary>
        /// Loads the selected master record by the ID in its Tag and clears both the movement
        /// list's selection and bewegung, so only one record is current for Bearbeiten and Löschen.
        /// </summary>
        private void lvStamm_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (AuslagerungLäuft())
            {
                return;
            }

            bewegung = null;

            try
            {
                if (this.lvStamm.SelectedItems.Count > 0 && this.lvStamm.SelectedItems[0].Tag != null)
                {
                    foreach (ListViewItem item in this.lvBewegung.SelectedItems)
                    {
                        item.Selected = false;
                        item.Focused = false;
                    }

                    stamm = new DatevStammdaten(int.Parse(this.lvStamm.SelectedItems[0].Tag.ToString()));

                }
                else
                {
                    stamm = null;
                }

                UpdateButtons();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        #endregion

        #region Ereignisse Dialogfeld

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        /// <summary>
        /// Neu runs stage one and Speichern runs stage two through Auslagerung rather than a plain
        /// save; Beenden closes the form, and every other item goes to the base form.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsNeu)
            {
                this.Neu();
            }
            else if (e.ClickedItem == tsSpeichern)
            {
                this.Auslagerung();
            }
            else if (e.ClickedItem == tsBeenden)
            {
                Close();
            }
            else
            {
                base.OnToolstripItemClick(e);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of the form. cbSplitbuchungen and cbAbgeschl_Perioden start checked and
        /// hidden, so their filters take all rows unless code changes them. zcbMahnschl_Override
        /// offers a blank, 0 and 9, sorted so that the blank comes first.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatevFormular));
            this.laDecklabel = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbLeistungsdatum = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucPeriodebis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.ucPeriodevon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.cbSplitbuchungen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbVersionsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateWJ = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cbAbgeschl_Perioden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.zcbMahnschl_Override = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobKontonummern = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobDatumAuswahl = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbWiederholung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbPfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buPfadSuchen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBeraterNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbMandant = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbDFV = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobDatenart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laToleranz = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageStammdaten = new System.Windows.Forms.TabPage();
            this.fgbStamm = new WindowsControlLibrary.FocusableGroupBox();
            this.lvStamm = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chSatzID = new System.Windows.Forms.ColumnHeader();
            this.chKZ = new System.Windows.Forms.ColumnHeader();
            this.chWert = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.tabPageBewegungsdaten = new System.Windows.Forms.TabPage();
            this.fgbBewegung = new WindowsControlLibrary.FocusableGroupBox();
            this.lvBewegung = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chSatzNr = new System.Windows.Forms.ColumnHeader();
            this.chKonto = new System.Windows.Forms.ColumnHeader();
            this.chGegenkonto = new System.Windows.Forms.ColumnHeader();
            this.chUmsatz = new System.Windows.Forms.ColumnHeader();
            this.chBUSchl = new System.Windows.Forms.ColumnHeader();
            this.chBelegfeld1 = new System.Windows.Forms.ColumnHeader();
            this.chBelegfeld2 = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chKost1 = new System.Windows.Forms.ColumnHeader();
            this.chKost2 = new System.Windows.Forms.ColumnHeader();
            this.chKostmenge = new System.Windows.Forms.ColumnHeader();
            this.chSkonto = new System.Windows.Forms.ColumnHeader();
            this.chText = new System.Windows.Forms.ColumnHeader();
            this.chUST = new System.Windows.Forms.ColumnHeader();
            this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.chWKZ = new System.Windows.Forms.ColumnHeader();
            this.chBasisWBetrag = new System.Windows.Forms.ColumnHeader();
            this.chWKZBasisW = new System.Windows.Forms.ColumnHeader();
            this.chKurs = new System.Windows.Forms.ColumnHeader();
            this.chSollhabenkennzeichen = new System.Windows.Forms.ColumnHeader();
            this.chFestschreibeKennzeichen = new System.Windows.Forms.ColumnHeader();
            this.chDatumLeistung = new System.Windows.Forms.ColumnHeader();
            this.chDatumSteuerperiode = new System.Windows.Forms.ColumnHeader();
            this.tabPageFehler = new System.Windows.Forms.TabPage();
            this.tbFehler = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.controlPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageStammdaten.SuspendLayout();
            this.fgbStamm.SuspendLayout();
            this.tabPageBewegungsdaten.SuspendLayout();
            this.fgbBewegung.SuspendLayout();
            this.tabPageFehler.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(808, 544);
            this.buAbbrechen.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(888, 544);
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(728, 544);
            this.buOK.Visible = false;
            // 
            // laDecklabel
            // 
            this.laDecklabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laDecklabel.Location = new System.Drawing.Point(16, 56);
            this.laDecklabel.Name = "laDecklabel";
            this.laDecklabel.Size = new System.Drawing.Size(704, 24);
            this.laDecklabel.TabIndex = 0;
            this.laDecklabel.Text = "Belege werden auf Konsistenz geprüft. bitte warten.";
            this.laDecklabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.laDecklabel.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 24);
            this.label3.TabIndex = 2;
            this.label3.Text = "Geprüft:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(200, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 24);
            this.label4.TabIndex = 2;
            this.label4.Text = "Inkonsistent:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // controlPanel
            // 
            this.controlPanel.Controls.Add(this.groupBox1);
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.controlPanel.Location = new System.Drawing.Point(0, 45);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(1008, 184);
            this.controlPanel.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cbLeistungsdatum);
            this.groupBox1.Controls.Add(this.ucPeriodebis);
            this.groupBox1.Controls.Add(this.ucPeriodevon);
            this.groupBox1.Controls.Add(this.cbSplitbuchungen);
            this.groupBox1.Controls.Add(this.tbVersionsnummer);
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.dateWJ);
            this.groupBox1.Controls.Add(this.cbAbgeschl_Perioden);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.cobKontonummern);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobDatumAuswahl);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.cbWiederholung);
            this.groupBox1.Controls.Add(this.cbArchiv);
            this.groupBox1.Controls.Add(this.tbPfad);
            this.groupBox1.Controls.Add(this.buPfadSuchen);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbBeraterNr);
            this.groupBox1.Controls.Add(this.tbMandant);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.tbDFV);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cobDatenart);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.dateBis);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.dateVon);
            this.groupBox1.Controls.Add(this.laToleranz);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1005, 184);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Einstellungen";
            // 
            // cbLeistungsdatum
            // 
            this.cbLeistungsdatum.Checked = true;
            this.cbLeistungsdatum.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLeistungsdatum.Location = new System.Drawing.Point(862, 120);
            this.cbLeistungsdatum.Name = "cbLeistungsdatum";
            this.cbLeistungsdatum.Size = new System.Drawing.Size(136, 19);
            this.cbLeistungsdatum.TabIndex = 74;
            this.cbLeistungsdatum.Text = "Leistungsdatum";
            this.toolTip.SetToolTip(this.cbLeistungsdatum, "Gibt an ob das Leistungsdatum und der Periodendatum geladen werden soll");
            this.cbLeistungsdatum.UseVisualStyleBackColor = true;
            this.cbLeistungsdatum.CheckedChanged += new System.EventHandler(this.cbLeistungsdatum_CheckedChanged);
            // 
            // ucPeriodebis
            // 
            this.ucPeriodebis.BuchPeriode = null;
            this.ucPeriodebis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucPeriodebis.Location = new System.Drawing.Point(525, 56);
            this.ucPeriodebis.Name = "ucPeriodebis";
            this.ucPeriodebis.PeriodeID = 0;
            this.ucPeriodebis.Protected = false;
            this.ucPeriodebis.Size = new System.Drawing.Size(126, 24);
            this.ucPeriodebis.TabIndex = 73;
            this.ucPeriodebis.Visible = false;
            // 
            // ucPeriodevon
            // 
            this.ucPeriodevon.BuchPeriode = null;
            this.ucPeriodevon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucPeriodevon.Location = new System.Drawing.Point(353, 56);
            this.ucPeriodevon.Name = "ucPeriodevon";
            this.ucPeriodevon.PeriodeID = 0;
            this.ucPeriodevon.Protected = false;
            this.ucPeriodevon.Size = new System.Drawing.Size(126, 24);
            this.ucPeriodevon.TabIndex = 72;
            this.ucPeriodevon.Visible = false;
            // 
            // cbSplitbuchungen
            // 
            this.cbSplitbuchungen.Checked = true;
            this.cbSplitbuchungen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSplitbuchungen.Location = new System.Drawing.Point(661, 120);
            this.cbSplitbuchungen.Name = "cbSplitbuchungen";
            this.cbSplitbuchungen.Size = new System.Drawing.Size(198, 19);
            this.cbSplitbuchungen.TabIndex = 71;
            this.cbSplitbuchungen.Text = "Buchungen mit Splitbuchungen";
            this.toolTip.SetToolTip(this.cbSplitbuchungen, "Der Gesamtbetrag wird brutto auf ein Verrechnungskonto gebucht und die jeweiligen " +
        "Warengruppen auf die Erlöskonten netto.");
            this.cbSplitbuchungen.UseVisualStyleBackColor = true;
            this.cbSplitbuchungen.Visible = false;
            this.cbSplitbuchungen.CheckedChanged += new System.EventHandler(this.cbsplitbuchungen_checkedchanged);
            // 
            // tbVersionsnummer
            // 
            this.tbVersionsnummer.BackColor = System.Drawing.Color.Beige;
            this.tbVersionsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersionsnummer.Location = new System.Drawing.Point(151, 150);
            this.tbVersionsnummer.MaxLength = 32767;
            this.tbVersionsnummer.Name = "tbVersionsnummer";
            this.tbVersionsnummer.Protected = true;
            this.tbVersionsnummer.ReadOnly = true;
            this.tbVersionsnummer.Size = new System.Drawing.Size(72, 21);
            this.tbVersionsnummer.TabIndex = 70;
            this.tbVersionsnummer.TabStop = false;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(10, 150);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(135, 21);
            this.zephirLabel2.TabIndex = 69;
            this.zephirLabel2.Text = "Versionsnummer";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateWJ
            // 
            this.dateWJ.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateWJ.Location = new System.Drawing.Point(151, 58);
            this.dateWJ.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateWJ.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateWJ.Name = "dateWJ";
            this.dateWJ.Size = new System.Drawing.Size(88, 24);
            this.dateWJ.TabIndex = 68;
            this.dateWJ.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateWJ.Uhrzeitmöglich = false;
            // 
            // cbAbgeschl_Perioden
            // 
            this.cbAbgeschl_Perioden.Checked = true;
            this.cbAbgeschl_Perioden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAbgeschl_Perioden.Location = new System.Drawing.Point(855, 150);
            this.cbAbgeschl_Perioden.Name = "cbAbgeschl_Perioden";
            this.cbAbgeschl_Perioden.Size = new System.Drawing.Size(138, 20);
            this.cbAbgeschl_Perioden.TabIndex = 67;
            this.cbAbgeschl_Perioden.Text = "Abgeschl. Sitzungen";
            this.toolTip.SetToolTip(this.cbAbgeschl_Perioden, "Nur abgeschlossene Sitzungen auswerten.");
            this.cbAbgeschl_Perioden.Visible = false;
            this.cbAbgeschl_Perioden.CheckedChanged += new System.EventHandler(this.cbAbgeschl_Perioden_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.zcbMahnschl_Override);
            this.groupBox2.Controls.Add(this.zephirLabel1);
            this.groupBox2.Location = new System.Drawing.Point(658, 24);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(124, 59);
            this.groupBox2.TabIndex = 66;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Mahnschl. (121)";
            this.groupBox2.Visible = false;
            // 
            // zcbMahnschl_Override
            // 
            this.zcbMahnschl_Override.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zcbMahnschl_Override.Items.AddRange(new object[] {
            " ",
            "0",
            "9"});
            this.zcbMahnschl_Override.Location = new System.Drawing.Point(52, 22);
            this.zcbMahnschl_Override.Name = "zcbMahnschl_Override";
            this.zcbMahnschl_Override.SelectedID = 0;
            this.zcbMahnschl_Override.Size = new System.Drawing.Size(39, 23);
            this.zcbMahnschl_Override.Sorted = true;
            this.zcbMahnschl_Override.TabIndex = 64;
            this.toolTip.SetToolTip(this.zcbMahnschl_Override, "(Leer) Schlüssel aus Mahnstufe (Standard)\r\n    0     Schlüssel aus Mandantendaten\r\n " +
        "   9     keine Mahnung");
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(2, 22);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(47, 23);
            this.zephirLabel1.TabIndex = 65;
            this.zephirLabel1.Text = "Wert";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobKontonummern
            // 
            this.cobKontonummern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKontonummern.Location = new System.Drawing.Point(353, 120);
            this.cobKontonummern.Name = "cobKontonummern";
            this.cobKontonummern.SelectedID = 0;
            this.cobKontonummern.Size = new System.Drawing.Size(298, 23);
            this.cobKontonummern.Sorted = true;
            this.cobKontonummern.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(232, 121);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 21);
            this.label1.TabIndex = 63;
            this.label1.Text = "Kontonummern";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobDatumAuswahl
            // 
            this.cobDatumAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobDatumAuswahl.Location = new System.Drawing.Point(353, 150);
            this.cobDatumAuswahl.Name = "cobDatumAuswahl";
            this.cobDatumAuswahl.SelectedID = 0;
            this.cobDatumAuswahl.Size = new System.Drawing.Size(298, 23);
            this.cobDatumAuswahl.Sorted = true;
            this.cobDatumAuswahl.TabIndex = 10;
            this.cobDatumAuswahl.SelectedIndexChanged += new System.EventHandler(this.cobDatumAuswahl_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(235, 151);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(115, 21);
            this.label15.TabIndex = 59;
            this.label15.Text = "Auswahlkriterium";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbWiederholung
            // 
            this.cbWiederholung.Location = new System.Drawing.Point(661, 150);
            this.cbWiederholung.Name = "cbWiederholung";
            this.cbWiederholung.Size = new System.Drawing.Size(121, 20);
            this.cbWiederholung.TabIndex = 14;
            this.cbWiederholung.Text = "Wiederholung";
            this.toolTip.SetToolTip(this.cbWiederholung, "Ausgelagerte DATEV-Daten für den gewählten Zeitraum wiederholt auslagern.");
            this.cbWiederholung.CheckedChanged += new System.EventHandler(this.cbWiederholung_CheckedChanged);
            // 
            // cbArchiv
            // 
            this.cbArchiv.Location = new System.Drawing.Point(788, 150);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(61, 20);
            this.cbArchiv.TabIndex = 15;
            this.cbArchiv.Text = "Archiv";
            this.toolTip.SetToolTip(this.cbArchiv, "Alle archivierten Daten anzeigen.");
            this.cbArchiv.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
            // 
            // tbPfad
            // 
            this.tbPfad.BackColor = System.Drawing.Color.Beige;
            this.tbPfad.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPfad.Location = new System.Drawing.Point(353, 88);
            this.tbPfad.MaxLength = 32767;
            this.tbPfad.Name = "tbPfad";
            this.tbPfad.Protected = true;
            this.tbPfad.ReadOnly = true;
            this.tbPfad.Size = new System.Drawing.Size(298, 21);
            this.tbPfad.TabIndex = 7;
            this.tbPfad.TabStop = false;
            // 
            // buPfadSuchen
            // 
            this.buPfadSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buPfadSuchen.Image")));
            this.buPfadSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buPfadSuchen.Location = new System.Drawing.Point(651, 88);
            this.buPfadSuchen.Name = "buPfadSuchen";
            this.buPfadSuchen.Size = new System.Drawing.Size(19, 21);
            this.buPfadSuchen.TabIndex = 8;
            this.buPfadSuchen.Click += new System.EventHandler(this.buPfadSuchen_Click);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(232, 88);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(118, 21);
            this.label10.TabIndex = 47;
            this.label10.Text = "Verzeichnis";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 21);
            this.label2.TabIndex = 46;
            this.label2.Text = "Berater-Nr.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBeraterNr
            // 
            this.tbBeraterNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbBeraterNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBeraterNr.Location = new System.Drawing.Point(151, 24);
            this.tbBeraterNr.MaxLength = 7;
            this.tbBeraterNr.Name = "tbBeraterNr";
            this.tbBeraterNr.Size = new System.Drawing.Size(72, 21);
            this.tbBeraterNr.TabIndex = 0;
            // 
            // tbMandant
            // 
            this.tbMandant.BackColor = System.Drawing.SystemColors.Window;
            this.tbMandant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMandant.Location = new System.Drawing.Point(151, 120);
            this.tbMandant.MaxLength = 5;
            this.tbMandant.MaxValue = 99999;
            this.tbMandant.MinValue = 0;
            this.tbMandant.Name = "tbMandant";
            this.tbMandant.Size = new System.Drawing.Size(72, 21);
            this.tbMandant.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 120);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(136, 21);
            this.label11.TabIndex = 41;
            this.label11.Text = "Mandantennummer";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbDFV
            // 
            this.tbDFV.BackColor = System.Drawing.SystemColors.Window;
            this.tbDFV.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbDFV.Location = new System.Drawing.Point(151, 88);
            this.tbDFV.MaxLength = 2;
            this.tbDFV.Name = "tbDFV";
            this.tbDFV.Size = new System.Drawing.Size(72, 21);
            this.tbDFV.TabIndex = 2;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 88);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(134, 21);
            this.label9.TabIndex = 37;
            this.label9.Text = "DFV-Kennzeichen";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(134, 24);
            this.label6.TabIndex = 30;
            this.label6.Text = "Wirtschaftsjahr Beginn";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobDatenart
            // 
            this.cobDatenart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobDatenart.Location = new System.Drawing.Point(353, 24);
            this.cobDatenart.Name = "cobDatenart";
            this.cobDatenart.SelectedID = 0;
            this.cobDatenart.Size = new System.Drawing.Size(298, 23);
            this.cobDatenart.Sorted = true;
            this.cobDatenart.TabIndex = 11;
            this.cobDatenart.SelectedIndexChanged += new System.EventHandler(this.cobDatenart_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(484, 54);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 24);
            this.label7.TabIndex = 20;
            this.label7.Text = "bis";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateBis
            // 
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(533, 58);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(88, 24);
            this.dateBis.TabIndex = 13;
            this.dateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateBis.Uhrzeitmöglich = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(246, 54);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 24);
            this.label5.TabIndex = 19;
            this.label5.Text = "Zeitraum von";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateVon
            // 
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(353, 58);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(88, 24);
            this.dateVon.TabIndex = 12;
            this.dateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateVon.Uhrzeitmöglich = false;
            // 
            // laToleranz
            // 
            this.laToleranz.Location = new System.Drawing.Point(227, 25);
            this.laToleranz.Name = "laToleranz";
            this.laToleranz.Size = new System.Drawing.Size(123, 21);
            this.laToleranz.TabIndex = 17;
            this.laToleranz.Text = "Datenart";
            this.laToleranz.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.ControlGuid = new System.Guid("14e09698-2bb6-4347-8b9e-d3dfd99fbf80");
            this.tabControl.Controls.Add(this.tabPageStammdaten);
            this.tabControl.Controls.Add(this.tabPageBewegungsdaten);
            this.tabControl.Controls.Add(this.tabPageFehler);
            this.tabControl.Location = new System.Drawing.Point(0, 235);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1005, 342);
            this.tabControl.TabIndex = 57;
            // 
            // tabPageStammdaten
            // 
            this.tabPageStammdaten.Controls.Add(this.fgbStamm);
            this.tabPageStammdaten.Location = new System.Drawing.Point(4, 24);
            this.tabPageStammdaten.Name = "tabPageStammdaten";
            this.tabPageStammdaten.Size = new System.Drawing.Size(997, 314);
            this.tabPageStammdaten.TabIndex = 0;
            this.tabPageStammdaten.Text = "DATEV-Stammdaten";
            // 
            // fgbStamm
            // 
            this.fgbStamm.Controls.Add(this.lvStamm);
            this.fgbStamm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgbStamm.ForeColor = System.Drawing.Color.Black;
            this.fgbStamm.Location = new System.Drawing.Point(0, 0);
            this.fgbStamm.Name = "fgbStamm";
            this.fgbStamm.Size = new System.Drawing.Size(997, 314);
            this.fgbStamm.TabIndex = 0;
            this.fgbStamm.TabStop = false;
            // 
            // lvStamm
            // 
            this.lvStamm.AllowColumnReorder = true;
            this.lvStamm.BackColor = System.Drawing.SystemColors.Window;
            this.lvStamm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSatzID,
            this.chKZ,
            this.chWert,
            this.chBezeichnung});
            this.lvStamm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStamm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvStamm.FullRowSelect = true;
            this.lvStamm.GridLines = true;
            this.lvStamm.HideSelection = false;
            this.lvStamm.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvStamm.Location = new System.Drawing.Point(3, 17);
            this.lvStamm.Name = "lvStamm";
            this.lvStamm.Protected = false;
            this.lvStamm.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvStamm.RecoverConditions = new bool[5];
            this.lvStamm.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvStamm.RecoverText = "";
            this.lvStamm.Size = new System.Drawing.Size(991, 294);
            this.lvStamm.SpalteAnpassen = true;
            this.lvStamm.SpaltenGeschützt = new int[4];
            this.lvStamm.TabIndex = 0;
            this.lvStamm.UseCompatibleStateImageBehavior = false;
            this.lvStamm.View = System.Windows.Forms.View.Details;
            this.lvStamm.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStamm_ItemLöschen);
            this.lvStamm.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStamm_ItemBearbeiten);
            this.lvStamm.SelectedIndexChanged += new System.EventHandler(this.lvStamm_SelectedIndexChanged);
            // 
            // chSatzID
            // 
            this.chSatzID.Text = "Satz-Nr.";
            this.chSatzID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSatzID.Width = 66;
            // 
            // chKZ
            // 
            this.chKZ.Text = "Kennziffer";
            this.chKZ.Width = 84;
            // 
            // chWert
            // 
            this.chWert.Text = "Wert";
            this.chWert.Width = 454;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "KZ-Bezeichnung";
            this.chBezeichnung.Width = 297;
            // 
            // tabPageBewegungsdaten
            // 
            this.tabPageBewegungsdaten.Controls.Add(this.fgbBewegung);
            this.tabPageBewegungsdaten.Location = new System.Drawing.Point(4, 24);
            this.tabPageBewegungsdaten.Name = "tabPageBewegungsdaten";
            this.tabPageBewegungsdaten.Size = new System.Drawing.Size(997, 314);
            this.tabPageBewegungsdaten.TabIndex = 2;
            this.tabPageBewegungsdaten.Text = "DATEV-Bewegungsdaten";
            // 
            // fgbBewegung
            // 
            this.fgbBewegung.Controls.Add(this.lvBewegung);
            this.fgbBewegung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgbBewegung.ForeColor = System.Drawing.Color.Black;
            this.fgbBewegung.Location = new System.Drawing.Point(0, 0);
            this.fgbBewegung.Name = "fgbBewegung";
            this.fgbBewegung.Size = new System.Drawing.Size(997, 314);
            this.fgbBewegung.TabIndex = 1;
            this.fgbBewegung.TabStop = false;
            // 
            // lvBewegung
            // 
            this.lvBewegung.AllowColumnReorder = true;
            this.lvBewegung.BackColor = System.Drawing.SystemColors.Window;
            this.lvBewegung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSatzNr,
            this.chKonto,
            this.chGegenkonto,
            this.chUmsatz,
            this.chBUSchl,
            this.chBelegfeld1,
            this.chBelegfeld2,
            this.chDatum,
            this.chKost1,
            this.chKost2,
            this.chKostmenge,
            this.chSkonto,
            this.chText,
            this.chUST,
            this.chSteuersatz,
            this.chWKZ,
            this.chBasisWBetrag,
            this.chWKZBasisW,
            this.chKurs,
            this.chSollhabenkennzeichen,
            this.chFestschreibeKennzeichen,
            this.chDatumLeistung,
            this.chDatumSteuerperiode});
            this.lvBewegung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBewegung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBewegung.FullRowSelect = true;
            this.lvBewegung.GridLines = true;
            this.lvBewegung.HideSelection = false;
            this.lvBewegung.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvBewegung.Location = new System.Drawing.Point(3, 17);
            this.lvBewegung.Name = "lvBewegung";
            this.lvBewegung.Protected = false;
            this.lvBewegung.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvBewegung.RecoverConditions = new bool[5];
            this.lvBewegung.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvBewegung.RecoverText = "";
            this.lvBewegung.Size = new System.Drawing.Size(991, 294);
            this.lvBewegung.SpalteAnpassen = true;
            this.lvBewegung.SpaltenGeschützt = new int[23];
            this.lvBewegung.TabIndex = 1;
            this.lvBewegung.UseCompatibleStateImageBehavior = false;
            this.lvBewegung.View = System.Windows.Forms.View.Details;
            this.lvBewegung.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvBewegung_ItemLöschen);
            this.lvBewegung.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvBewegung_ItemBearbeiten);
            this.lvBewegung.SelectedIndexChanged += new System.EventHandler(this.lvBewegung_SelectedIndexChanged);
            // 
            // chSatzNr
            // 
            this.chSatzNr.Text = "Satz-Nr.";
            this.chSatzNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSatzNr.Width = 61;
            // 
            // chKonto
            // 
            this.chKonto.Text = "Konto";
            this.chKonto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKonto.Width = 74;
            // 
            // chGegenkonto
            // 
            this.chGegenkonto.Text = "Gegenkonto";
            this.chGegenkonto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGegenkonto.Width = 83;
            // 
            // chUmsatz
            // 
            this.chUmsatz.Text = "Umsatz";
            this.chUmsatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatz.Width = 118;
            // 
            // chBUSchl
            // 
            this.chBUSchl.Text = "BU-Schlüssel";
            this.chBUSchl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBUSchl.Width = 98;
            // 
            // chBelegfeld1
            // 
            this.chBelegfeld1.Text = "Belegfeld1";
            this.chBelegfeld1.Width = 78;
            // 
            // chBelegfeld2
            // 
            this.chBelegfeld2.Text = "Belegfeld2";
            this.chBelegfeld2.Width = 75;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            // 
            // chKost1
            // 
            this.chKost1.Text = "Kost1";
            // 
            // chKost2
            // 
            this.chKost2.Text = "Kost2";
            // 
            // chKostmenge
            // 
            this.chKostmenge.Text = "Kostmenge";
            this.chKostmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostmenge.Width = 77;
            // 
            // chSkonto
            // 
            this.chSkonto.Text = "Skonto";
            this.chSkonto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chText
            // 
            this.chText.Text = "Text";
            // 
            // chUST
            // 
            this.chUST.Text = "?";
            // 
            // chSteuersatz
            // 
            this.chSteuersatz.Text = "EU-Steuersatz";
            this.chSteuersatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chWKZ
            // 
            this.chWKZ.Text = "WKZ-Umsatz";
            // 
            // chBasisWBetrag
            // 
            this.chBasisWBetrag.Text = "BasisW-Betrag";
            this.chBasisWBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chWKZBasisW
            // 
            this.chWKZBasisW.Text = "WKZ-BasisW";
            // 
            // chKurs
            // 
            this.chKurs.Text = "Kurs";
            this.chKurs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chSollhabenkennzeichen
            // 
            this.chSollhabenkennzeichen.Text = "Soll/Habenkennzeichen";
            this.chSollhabenkennzeichen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chFestschreibeKennzeichen
            // 
            this.chFestschreibeKennzeichen.Text = "Festschreibekennzeichen";
            this.chFestschreibeKennzeichen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chDatumLeistung
            // 
            this.chDatumLeistung.Text = "Leistungsdatum";
            // 
            // chDatumSteuerperiode
            // 
            this.chDatumSteuerperiode.Text = "Datum Steuerperiode";
            // 
            // tabPageFehler
            // 
            this.tabPageFehler.Controls.Add(this.tbFehler);
            this.tabPageFehler.Location = new System.Drawing.Point(4, 24);
            this.tabPageFehler.Name = "tabPageFehler";
            this.tabPageFehler.Size = new System.Drawing.Size(997, 314);
            this.tabPageFehler.TabIndex = 1;
            this.tabPageFehler.Text = "Fehlerbericht";
            // 
            // tbFehler
            // 
            this.tbFehler.AcceptsTab = true;
            this.tbFehler.BackColor = System.Drawing.Color.Beige;
            this.tbFehler.BilderNichtMöglich = true;
            this.tbFehler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbFehler.HideSelection = false;
            this.tbFehler.IsBeschreibung = true;
            this.tbFehler.Location = new System.Drawing.Point(0, 0);
            this.tbFehler.Maxspeicherplatz = 0;
            this.tbFehler.Name = "tbFehler";
            this.tbFehler.Palette = null;
            this.tbFehler.Protected = true;
            this.tbFehler.ReadOnly = true;
            this.tbFehler.Size = new System.Drawing.Size(997, 314);
            this.tbFehler.TabIndex = 0;
            this.tbFehler.TabStop = false;
            this.tbFehler.Text = "";
            // 
            // DatevFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1008, 573);
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.laDecklabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DatevFormular";
            this.Text = "DATEV-Export";
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.laDecklabel, 0);
            this.Controls.SetChildIndex(this.controlPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.controlPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageStammdaten.ResumeLayout(false);
            this.fgbStamm.ResumeLayout(false);
            this.tabPageBewegungsdaten.ResumeLayout(false);
            this.fgbBewegung.ResumeLayout(false);
            this.tabPageFehler.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
