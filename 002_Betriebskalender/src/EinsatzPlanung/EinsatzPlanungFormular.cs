/*
 * Provides a search-and-print screen for planned assignments of staff, external personnel,
 * machines and workplaces, shown in a week timetable control. Every change to a search input calls
 * Suchen. Suchen builds a new EinsatzplanungListe, runs one AbfrageBeginnen per checked category,
 * joins the results and their auxiliary lists, and hands both to ucEinsatzPlan. Printing runs
 * through Einsatzplandrucken, which resets the shared fields kalenderwoche, wochentage and
 * datenliste, lets drucklistenfüllen fill them from the timetable control, turns them into a
 * one-table DataSet with DataSetLaden and shows a PreviewForm. The base form's record commands are
 * hidden or empty here, and Bearbeiten only opens the color choice.
 */
namespace Betriebskalender.EinsatzPlanung
{
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using FormularModul;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Interfaces;
    using WindowsControlLibrary.Strukturen;
    using CallaTia;

    public class EinsatzPlanungFormular : ZephirBaseForm2
    {
        /// <summary>
        /// Replaced by a new instance on every Suchen call and exposed to the base form through
        /// Datensatz; it is null until the first search has run.
        /// </summary>
        private EinsatzplanungListe aktEinsatzplanung;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Print rows. DataSetLaden reads only the first row of each array: [0,0] is the label,
        /// [0,1] to [0,8] are the day cells and [0,9] is the highlight value.
        /// </summary>
        private List<string[,]> datenliste = new List<string[,]>();
        /// <summary>
        /// Starts true, but the Load handler calls buErw_Click once, which flips it to false, so
        /// the form opens with the search group collapsed.
        /// </summary>
        private bool extended = true;
        private ImageList imageList1;
        /// <summary>
        /// Filled by drucklistenfüllen and passed to the print preview as the form parameter
        /// "Kalenderwoche".
        /// </summary>
        private string kalenderwoche = "";
        private IOrganisationseinheitPicker ucWerkbereich;
        /// <summary>
        /// Full height of gbSuche, captured in the Load handler before the first collapse, so
        /// expanding can restore it.
        /// </summary>
        private int originalHeight;
        /// <summary>
        /// Two print header rows. Column 0 goes to dcDaten and columns 1 to 8 go to dcTag1 to
        /// dcTag8 in DataSetLaden.
        /// </summary>
        private string[,] wochentage = new string[2, 9];

        private ToolStripSplitButton tsDruckenDropDown;
        private ToolStripMenuItem miEinsatzplanDrucken;
        private ToolStripMenuItem miEinsatzplanAktKWDrucken;
        private ToolStripMenuItem miEinsatzplanNächsteKWDruck;
        private ZephirTabControl tabControl1;
        private TabPage tabPageEinsatzPlanung;
        private GroupBox groupBox2;
        public ZephirTextBox tbSuche;
        private ZephirLabel laSuche;
        private TimeTableControl ucEinsatzPlan;
        private ZephirCheckBox cbMitarbeiter;
        private ZephirCheckBox cbMaschine;
        private StrukturenPicker ucTypVon;
        private ZephirLabel labelTyp;
        private Button buErw;
        private GroupBox gbSuche;
        private RadioButton raDESC;
        private RadioButton raASC;
        private ZephirCheckBox cbArbeitsplätze;
        private ZephirLabel lWerkbereich;
        private ZephirCheckBox cbSchichtmodelle;
        private ZephirCheckBox cbWerkbereiche;
        private ZephirCheckBox cbArbeitskräfte;
        private ZephirCheckBox cbFremdpersonal;

        #region Konstruktor

        public EinsatzPlanungFormular(User User)
            : base(User, LizenzTyp.Undefiniert, "3E")
        {
            // Stores the static current user, not the constructor argument; Einsatzplandrucken
            // later passes this field to the preview form.
            user = User.Current;
            InitializeComponent();

            InitZephirBaseClass(null, tabControl1, false);
            // Without a current user, only the base initialisation has run; the pickers, timetable
            // and toolbar stay unconfigured.
            if (User.Current == null)
            {
                return;
            }

            // Replaces the designer height of 370 with 334 for the timetable control.
            ucEinsatzPlan.Size = new Size(1067, 334);

            // The type picker is limited to machine structures; Suchen uses the subtype chosen
            // here as a filter.
            ucTypVon.StrukturTyp = StrukturTyp.Maschine;
            ucTypVon.User = User.Current;

            buAbbrechen.Visible = false;
            buOK.Visible = false;
            buErweitern.Visible = false;
            // The timetable starts at the database server's time rather than the local clock.
            ucEinsatzPlan.AktDate = User.Current.Datenbankverbindung.GetDateTime();

            LeereMaskeLaden(tabControl1);

            tsLöschen.Visible = false;
            tsNeu.Visible = false;
            tsKopieren.Visible = false;
            tsBearbeiten.Visible = false;
            tsSpeichern.Visible = false;
            tsVerwerfen.Visible = false;

            // The standard print button is hidden and the split button is inserted at its index,
            // so the three print variants appear where normal printing would be.
            tsDrucken.Visible = false;
            tsDruckenDropDown.Image = WindowsControlLibrary.Properties.Resources.drucker;
            toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsDrucken), tsDruckenDropDown);

            Editiermodus(true);

            ChangedHandlerInstallieren(tabControl1);
            // Fills the week, day and month headers of the timetable; each call queries the
            // database time separately.
            MaskenLaden();

            // Farbe auswählen aufrufen
            ucEinsatzPlan.LVTag.ContextMenu.MenuItems.Add(Sprachtools.Translate("Farbe auswählen"), miFarbe_Click);
            AddWerkbereichPicker();
        }

        #endregion Konstruktor

        #region Verwaltung

        protected override IDatensatz Datensatz => aktEinsatzplanung;

        public bool ArbeitsplätzeAktiv
        {
            get { return cbArbeitsplätze.Checked; }
            set { cbArbeitsplätze.Checked = value; }
        }

        /// <summary>
        /// Loads the work-area picker by type name from the PPS library and places it on gbSuche at
        /// the search box's X and the machine picker's Y, with the picker's width. The casts need
        /// the loaded object to be both a Control and a BasePicker. Its selection change triggers
        /// Suchen like the other inputs.
        /// </summary>
        private void AddWerkbereichPicker()
        {
            // Werkbereichpicker
            ucWerkbereich =
                (IOrganisationseinheitPicker)
                ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Organisationseinheiten.OrganisationseinheitPicker");
            ucWerkbereich.StrukturTyp = StrukturTyp.Werkbereich;
            gbSuche.Controls.Add((Control)ucWerkbereich);
            ((Control)ucWerkbereich).Location = new Point(tbSuche.Location.X, ucTypVon.Location.Y);
            ((Control)ucWerkbereich).Width = ucTypVon.Width;
            ((BasePicker)ucWerkbereich).AuswahlGeändert += new EventHandler(ucWerkbereich_AuswahlGeändert);
        }

        /// <summary>
        /// Editing on this form means recoloring the selected entry, not editing a record.
        /// </summary>
        protected override void Bearbeiten()
        {
            miFarbe_Click(null, null);
        }

        /// <summary>
        /// die einzelnen Tabellen mit den dazugehörigen Spalten für
        /// den DataSet erstellen
        /// </summary>
        /// <returns>der soeben gefüllte DataSet</returns>
        private DataSet DataSetLaden()
        {
            // One table named Einsatzplan with ten string columns: a label, eight day columns and
            // a highlight column.
            DataSet ds = new DataSet("Einsatzplan");
            DataTable dt = new DataTable("Einsatzplan");
            DataColumn dcd = new DataColumn("dcDaten", typeof(string));
            DataColumn dct1 = new DataColumn("dcTag1", typeof(string));
            DataColumn dct2 = new DataColumn("dcTag2", typeof(string));
            DataColumn dct3 = new DataColumn("dcTag3", typeof(string));
            DataColumn dct4 = new DataColumn("dcTag4", typeof(string));
            DataColumn dct5 = new DataColumn("dcTag5", typeof(string));
            DataColumn dct6 = new DataColumn("dcTag6", typeof(string));
            DataColumn dct7 = new DataColumn("dcTag7", typeof(string));
            DataColumn dct8 = new DataColumn("dcTag8", typeof(string));
            DataColumn dcdhx = new DataColumn("dcHervorhebung", typeof(string));

            dt.Columns.Add(dcd);
            dt.Columns.Add(dct1);
            dt.Columns.Add(dct2);
            dt.Columns.Add(dct3);
            dt.Columns.Add(dct4);
            dt.Columns.Add(dct5);
            dt.Columns.Add(dct6);
            dt.Columns.Add(dct7);
            dt.Columns.Add(dct8);
            dt.Columns.Add(dcdhx);

            // Index 0 als array, der beide Zeilen des headerarrays enthält, einfügen
            for (int i = 0; i <= 1; i++)
            {
                DataRow dr = dt.NewRow();
                dr[dcd] = wochentage[i, 0];
                dr[dct1] = wochentage[i, 1];
                if (wochentage[i, 2] != null)
                    dr[dct2] = wochentage[i, 2];
                if (wochentage[i, 3] != null)
                    dr[dct3] = wochentage[i, 3];
                if (wochentage[i, 4] != null)
                    dr[dct4] = wochentage[i, 4];
                if (wochentage[i, 5] != null)
                    dr[dct5] = wochentage[i, 5];
                if (wochentage[i, 6] != null)
                    dr[dct6] = wochentage[i, 6];
                if (wochentage[i, 7] != null)
                    dr[dct7] = wochentage[i, 7];
                if (wochentage[i, 8] != null)
                    dr[dct8] = wochentage[i, 8];
                dt.Rows.Add(dr);
            }

            // Index 1 als array, der alle anderen Zeilen enthält
            foreach (string[,] datensatz in datenliste)
            {
                DataRow dr = dt.NewRow();
                dr[dcd] = datensatz[0, 0].TrimStart();
                if (datensatz[0, 1] == "2")
                    dr[dct1] = "24h";
                else
                    dr[dct1] = datensatz[0, 1];
                if (datensatz[0, 2] != null)
                {
                    if (datensatz[0, 2] == "2")
                        dr[dct2] = "24h";
                    else
                        dr[dct2] = datensatz[0, 2];
                }
                if (datensatz[0, 3] != null)
                {
                    if (datensatz[0, 3] == "2")
                        dr[dct3] = "24h";
                    else
                        dr[dct3] = datensatz[0, 3];
                }
                if (datensatz[0, 4] != null)
                {
                    if (datensatz[0, 4] == "2")
                        dr[dct4] = "24h";
                    else
                        dr[dct4] = datensatz[0, 4];
                }
                if (datensatz[0, 5] != null)
                {
                    if (datensatz[0, 5] == "2")
                        dr[dct5] = "24h";
                    else
                        dr[dct5] = datensatz[0, 5];
                }
                if (datensatz[0, 6] != null)
                {
                    if (datensatz[0, 6] == "2")
                        dr[dct6] = "24h";
                    else
                        dr[dct6] = datensatz[0, 6];
                }
                if (datensatz[0, 7] != null)
                {
                    if (datensatz[0, 7] == "2")
                        dr[dct7] = "24h";
                    else
                        dr[dct7] = datensatz[0, 7];
                }
                if (datensatz[0, 8] != null)
                {
                    if (datensatz[0, 8] == "2")
                        dr[dct8] = "24h";
                    else
                        dr[dct8] = datensatz[0, 8];
                }
                if (datensatz[0, 9] != null)
                    dr[dcdhx] = datensatz[0, 9];
                dt.Rows.Add(dr);
            }
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// Left empty because printing only runs through the three drop-down entries.
        /// </summary>
        protected override void Drucken()
        {
        }

        /// <summary>
        /// Fills the print fields for mode I. Mode 0 uses the timetable's current date, mode 1 the
        /// local clock and mode 2 the timetable date plus seven days.
        /// </summary>
        private void drucklistenfüllen(int I)
        {
            DateTime AktDate = DateTime.Now;

            if (I == 0)
                AktDate = ucEinsatzPlan.date;
            else if (I == 2)
                AktDate = ucEinsatzPlan.date.AddDays(7);

            // Modes 1 and 2 step back day by day to the previous Sunday (DayOfWeek 0). For
            // example, a Wednesday steps back three days; the loop allows at most eight steps,
            // which is enough to reach a Sunday. Mode 0 keeps the date unchanged.
            if (I > 0)
            {
                for (int j = 0; j <= 7; j++)
                {
                    if (AktDate.DayOfWeek == 0) break;
                    AktDate = AktDate.AddDays(-1);
                }
            }
            // The week number is taken from the day after AktDate, which is the Monday after that
            // Sunday in modes 1 and 2.
            kalenderwoche = ucEinsatzPlan.KWDruck(AktDate.AddDays(1));

            // Only mode 0 passes true to the header fill. The data is filled from the lists last
            // stored by Suchen, so the printout shows the most recent search result.
            wochentage = ucEinsatzPlan.TagHeadDruck(wochentage, AktDate, I == 0 ? true : false);
            datenliste = ucEinsatzPlan.TagAusfuellungDruck(ucEinsatzPlan.ArrEinsatzObj, ucEinsatzPlan.ArrEinsatzHilfsObj, AktDate, datenliste);
        }

        private void Einsatzplandrucken(int I)
        {
            // Clears the fields left by an earlier print before they are filled again; order is
            // fill, convert to DataSet, preview.
            kalenderwoche = "";
            wochentage = null;
            wochentage = new string[2, 9];
            datenliste = null;
            datenliste = new List<string[,]>();

            drucklistenfüllen(I);

            DataSet ds = DataSetLaden();

            ArrayList arrFormularParameter = new ArrayList(1);
            arrFormularParameter.Add(new FormParam("Kalenderwoche", kalenderwoche));

            // Mode 0 selects the Einsatzplandruck sub-form, and both week modes select Formular2.
            FormularModul.Formular.SubMaske Wahl;
            if (I == 0)
                Wahl = FormularModul.Formular.SubMaske.Einsatzplandruck;
            else
                Wahl = FormularModul.Formular.SubMaske.Formular2;

            // The preview is shown modally and disposed by the using block when it closes.
            using (PreviewForm printForm = new PreviewForm(user, ModulNummer.Betriebskalender,
                FormularModul.Formular.Maske.EinsatzplandruckMaske, Wahl, 0, arrFormularParameter, null, -1, ds))
            {
                printForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// die Löschfunktion darf hier nicht aufgerufen werden,
        /// weil ich im prizip nichts lösche, ich erstelle nur meine suche neu
        /// </summary>
        protected override void Löschen()
        {
        }

        protected override void MaskenLaden()
        {
            ucEinsatzPlan.KWHeadAusfuellung(User.Current.Datenbankverbindung.GetDateTime());
            ucEinsatzPlan.TagHeadAusfuellung(User.Current.Datenbankverbindung.GetDateTime());
            ucEinsatzPlan.MonatHeadAusfuellung(User.Current.Datenbankverbindung.GetDateTime());
        }

        /// <summary>
        /// die Neu - Funktion darf hier nicht aufgerufen werden,
        /// weil ich im prizip nichts neues erstelle, ich erstelle nur eine suche neu
        /// </summary>
        protected override void Neu()
        {
        }

        /// <summary>
        /// die Speicher - Funktion darf hier nicht aufgerufen werden,
        /// weil ich im prizip nichts neues erstelle, ich erstelle nur eine suche neu
        /// </summary>
        protected override bool Speichern()
        {
            return true;
        }

        /// <summary>
        /// in dieser Funktion suche ich nach den einzelnen möglichen Auswahl kriterien
        /// da ich mehrere Tabellen durstehen muss, in der ich eventuell
        /// die ID suche kann
        /// </summary>
        private void Suchen()
        {
            // Wenn nach Werkbereichen gruppiert werden soll, muss die Liste entsprechend sortiert sein!
            ucEinsatzPlan.werkbereich = cbWerkbereiche.Checked;
            ucEinsatzPlan.schichtmodelle = cbSchichtmodelle.Checked;
            // Structure filter: it stays 0 unless a subtype other than the tree's root is chosen,
            // so the root counts as no filter.
            int I = 0;
            if (ucTypVon.StrukturenID != 0 && ucTypVon.Struktur != null)
                if (ucTypVon.Struktur.Root != ucTypVon.StrukturenID)
                {
                    I = ucTypVon.StrukturenID;
                }

            // Stays empty when neither radio button is checked, which is the state the designer
            // leaves them in.
            string SortReihenfolge = "";
            if (raASC.Checked)
                SortReihenfolge = "asc";
            if (raDESC.Checked)
                SortReihenfolge = "desc";

            ArrayList ArrEinsatzObj = new ArrayList();
            ArrayList ArrEinsatzHilfsObj = new ArrayList();
            ArrayList ArrSucheArb = new ArrayList();
            ArrayList ArrSucheFrm = new ArrayList();
            ArrayList ArrSucheMs = new ArrayList();
            ArrayList ArrSucheArbHilfs = new ArrayList();
            ArrayList ArrSucheFrmHilfs = new ArrayList();
            ArrayList ArrSucheMsHilfs = new ArrayList();
            ArrayList ArrSucheAp = new ArrayList();
            ArrayList ArrSucheApHilfs = new ArrayList();

            // After Editiermodus(false), the search inputs are set back to unprotected so they
            // stay editable.
            Editiermodus(false);

            tbSuche.Protected = false;
            cbMitarbeiter.Protected = false;
            cbFremdpersonal.Protected = false;
            cbArbeitskräfte.Protected = false;
            cbMaschine.Protected = false;
            cbArbeitsplätze.Protected = false;
            cbWerkbereiche.Protected = false;
            cbSchichtmodelle.Protected = false;

            aktEinsatzplanung = new EinsatzplanungListe();

            if (user != null)
            {
                // Each checked category runs its own query. ArrHilfsEinsatzObj is read right after
                // that call, so each auxiliary list belongs to the query just run. Mitarbeiter and
                // Arbeitskräfte both write ArrSucheArb; their CheckedChanged handlers keep the two
                // boxes from being checked together.
                if (cbMitarbeiter.Checked)
                {
                    // The work-area filter is 0 when no organisation unit is chosen.
                    ArrSucheArb = aktEinsatzplanung.AbfrageBeginnen(tbSuche.Text, EinsatzplanungListe.Mitarbeiter, I, SortReihenfolge, ucWerkbereich.Organisationseinheit == null ? 0 : ucWerkbereich.Organisationseinheit.ID, cbWerkbereiche.Checked, cbSchichtmodelle.Checked);
                    ArrSucheArbHilfs = aktEinsatzplanung.ArrHilfsEinsatzObj;
                }
                if (cbArbeitskräfte.Checked)
                {
                    ArrSucheArb = aktEinsatzplanung.AbfrageBeginnen(tbSuche.Text, EinsatzplanungListe.Arbeitskräfte, I, SortReihenfolge, ucWerkbereich.Organisationseinheit == null ? 0 : ucWerkbereich.Organisationseinheit.ID, cbWerkbereiche.Checked, cbSchichtmodelle.Checked);
                    ArrSucheArbHilfs = aktEinsatzplanung.ArrHilfsEinsatzObj;
                }
                if (cbFremdpersonal.Checked)
                {
                    ArrSucheFrm = aktEinsatzplanung.AbfrageBeginnen(tbSuche.Text, EinsatzplanungListe.Fremdpersonal, I, SortReihenfolge, ucWerkbereich.Organisationseinheit == null ? 0 : ucWerkbereich.Organisationseinheit.ID, cbWerkbereiche.Checked, cbSchichtmodelle.Checked);
                    ArrSucheFrmHilfs = aktEinsatzplanung.ArrHilfsEinsatzObj;
                }
                if (cbMaschine.Checked)
                {
                    ArrSucheMs = aktEinsatzplanung.AbfrageBeginnen(tbSuche.Text, EinsatzplanungListe.Maschinen, I, SortReihenfolge, ucWerkbereich.Organisationseinheit == null ? 0 : ucWerkbereich.Organisationseinheit.ID, cbWerkbereiche.Checked, cbSchichtmodelle.Checked);
                    ArrSucheMsHilfs = aktEinsatzplanung.ArrHilfsEinsatzObj;
                }
                if (cbArbeitsplätze.Checked)
                {
                    ArrSucheAp = aktEinsatzplanung.AbfrageBeginnen(tbSuche.Text, EinsatzplanungListe.Arbeitsplaetze, I, SortReihenfolge, ucWerkbereich.Organisationseinheit == null ? 0 : ucWerkbereich.Organisationseinheit.ID, cbWerkbereiche.Checked, cbSchichtmodelle.Checked);
                    ArrSucheApHilfs = aktEinsatzplanung.ArrHilfsEinsatzObj;
                }
            }
            // Results are joined as staff, external personnel, machines, then workplaces, and the
            // auxiliary lists are joined in the same order.
            ArrEinsatzObj.AddRange(ArrSucheArb);
            ArrEinsatzObj.AddRange(ArrSucheFrm);
            ArrEinsatzObj.AddRange(ArrSucheMs);
            ArrEinsatzObj.AddRange(ArrSucheAp);

            ArrEinsatzHilfsObj.AddRange(ArrSucheArbHilfs);
            ArrEinsatzHilfsObj.AddRange(ArrSucheFrmHilfs);
            ArrEinsatzHilfsObj.AddRange(ArrSucheMsHilfs);
            ArrEinsatzHilfsObj.AddRange(ArrSucheApHilfs);

            // Both lists are stored on the control, so drucklistenfüllen prints exactly this
            // result later.
            ucEinsatzPlan.ArrEinsatzObj = ArrEinsatzObj;
            ucEinsatzPlan.ArrEinsatzHilfsObj = ArrEinsatzHilfsObj;
            ucEinsatzPlan.TagAusfuellung(ArrEinsatzObj, ArrEinsatzHilfsObj, ucEinsatzPlan.AktDate.Date);

            ucTypVon.Protected = false;
            ((BasePicker)ucWerkbereich).Protected = false;
        }

        protected override void UpdateButtons()
        {
            // Printing needs at least one checked category; sort order and grouping options alone
            // do not enable it.
            tsDruckenDropDown.Enabled = cbMitarbeiter.Checked || cbMaschine.Checked || cbArbeitsplätze.Checked || cbArbeitskräfte.Checked || cbFremdpersonal.Checked;
        }

        /// <summary>
        /// die Verwerfenfunktion darf hier nicht aufgerufen werden,
        /// weil ich im prizip nichts neues erstelle, ich erstelle nur eine suche neu
        /// </summary>
        protected override void Verwerfen()
        {
        }

        //in den folgenden Funktion werden einfache Benutzereingaben entgegengenommen
        //und dementsprechend reagiert

        private void buErw_Click(object sender, EventArgs e)
        {
            extended = !extended;
            if (extended)
            {
                gbSuche.Height = originalHeight;
                buErw.Text = Sprachtools.Translate("Verringern");
                buErw.ImageIndex = 1;
            }
            else
            {
                // The collapsed height is the Y of a point 8 pixels above ucTypVon's top,
                // converted to gbSuche coordinates. The group then ends just above the picker row
                // and hides the second and third rows of options.
                gbSuche.Height = gbSuche.PointToClient(ucTypVon.PointToScreen(new Point(0, -8))).Y;
                buErw.Text = Sprachtools.Translate("Erweitern");
                buErw.ImageIndex = 0;
            }
        }

        /// <summary>
        /// Arbeitskräfte excludes both Mitarbeiter and Fremdpersonal. Unchecking them fires their
        /// handlers, and suchbeginnen is false meanwhile so they skip searching. For example, if
        /// Mitarbeiter was checked, its handler runs without a search, and only the single Suchen
        /// call at the end runs.
        /// </summary>
        private void cbArbeitskräfte_CheckedChanged(object sender, EventArgs e)
        {
            if (cbArbeitskräfte.Checked)
            {
                suchbeginnen = false;
                if (cbMitarbeiter.Checked)
                    cbMitarbeiter.Checked = false;
                if (cbFremdpersonal.Checked)
                    cbFremdpersonal.Checked = false;
                suchbeginnen = true;
            }
            if (suchbeginnen)
                Suchen();
            ActiveControl = tbSuche;
        }

        private void cbArbeitsplätze_CheckedChanged(object sender, EventArgs e)
        {
            Suchen();
            ActiveControl = tbSuche;
        }

        /// <summary>
        /// Fremdpersonal excludes only Arbeitskräfte, so it can be combined with Mitarbeiter; the
        /// same suchbeginnen guard avoids a nested search.
        /// </summary>
        private void cbFremdpersonal_CheckedChanged(object sender, EventArgs e)
        {
            if (cbFremdpersonal.Checked)
            {
                suchbeginnen = false;
                if (cbArbeitskräfte.Checked)
                    cbArbeitskräfte.Checked = false;
                suchbeginnen = true;
            }
            if (suchbeginnen)
                Suchen();
            ActiveControl = tbSuche;
        }

        private void cbMaschine_CheckedChanged(object sender, EventArgs e)
        {
            Suchen();
            ActiveControl = tbSuche;
        }

        /// <summary>
        /// Mitarbeiter also excludes only Arbeitskräfte, using the same guard.
        /// </summary>
        private void cbMitarbeiter_CheckedChanged(object sender, EventArgs e)
        {
            if (cbMitarbeiter.Checked)
            {
                suchbeginnen = false;
                if (cbArbeitskräfte.Checked)
                    cbArbeitskräfte.Checked = false;
                suchbeginnen = true;
            }
            if (suchbeginnen)
                Suchen();
            ActiveControl = tbSuche;
        }

        /// <summary>
        /// False only while a category handler unchecks a conflicting box, so the nested
        /// CheckedChanged calls do not each run a query.
        /// </summary>
        private bool suchbeginnen = true;

        private void cbSchichtmodelle_CheckedChanged(object sender, EventArgs e)
        {
            Suchen();
        }

        private void cbWerkbereiche_CheckedChanged(object sender, EventArgs e)
        {
            Suchen();
        }

        private void EinsatzPlanungFormular_Load(object sender, EventArgs e)
        {
            // The height must be captured before the collapse, or expanding would restore the
            // collapsed height.
            originalHeight = gbSuche.Height;
            buErw_Click(null, null);
        }

        private void miEinsatzplanAktKWDrucken_Click(object sender, EventArgs e)
        {
            // Mode 1: current calendar week from the local clock.
            Einsatzplandrucken(1);
        }

        private void miEinsatzplanDrucken_Click(object sender, EventArgs e)
        {
            // Mode 0: the week starting at the date shown in the timetable.
            Einsatzplandrucken(0);
        }

        private void miEinsatzplanNächsteKWDruck_Click(object sender, EventArgs e)
        {
            // Mode 2: the week after the timetable's date.
            Einsatzplandrucken(2);
        }

        /// <summary>
        /// die farbe des gewhlten Fensters kann mit dieser Funktion geändert werden
        /// </summary>
        private void miFarbe_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens when the timetable reports no point color.
                if (ucEinsatzPlan.PointColor == Color.Empty)
                {
                    return;
                }
                // den Benutzer eine Farbe auswählen lassen
                using (ColorDialog aktColorDialog = new ColorDialog())
                {
                    // der Benutzer hat auf 'OK' geklickt.
                    if (aktColorDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The selected index is kept on the control during the new search and
                        // reset to -1 afterwards. With nothing selected, index 0 throws, and the
                        // catch below handles it.
                        ucEinsatzPlan.selectedindex = ucEinsatzPlan.lvTag.SelectedIndices[0];

                        // The key passed to SetAuftragColor is the Tag text after the last '*'.
                        // For example, "12*A4711" gives "A4711"; with no '*', LastIndexOf returns
                        // -1 and the whole text is used.
                        int posTrenn = ucEinsatzPlan.lvTag.SelectedItems[0].Tag.ToString().LastIndexOf("*");

                        EinsatzplanungListe.SetAuftragColor(
                            ucEinsatzPlan.lvTag.SelectedItems[0].Tag.ToString().Substring(posTrenn + 1,
                            (ucEinsatzPlan.lvTag.SelectedItems[0].Tag.ToString().Length - posTrenn - 1))
                            , aktColorDialog.Color);

                        // Searches again so the timetable redraws with the new color.
                        Suchen();

                        ucEinsatzPlan.selectedindex = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the database connection is rolled back and the message is shown
                // to the user.
                User.Current.Datenbankverbindung.Rollback();
                MessageBox.Show(this, Sprachtools.Translate("Bei der Farbveränderung ist ein Fehler aufgetreten! {0}", ex.Message));
            }
        }

        #endregion Verwaltung

        #region Toolstrip

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            // Clicking the split button itself opens its drop-down instead of passing the click to
            // the base toolbar handling.
            if (e.ClickedItem == tsDruckenDropDown)
            {
                tsDruckenDropDown.ShowDropDown();
            }
            else
            {
                base.OnToolstripItemClick(e);
            }
        }

        private void raASC_CheckedChanged(object sender, EventArgs e)
        {
            // Switching between the radio buttons fires both handlers, one for the box losing its
            // check and one for the box gaining it, so two searches run.
            Suchen();
        }

        private void raDESC_CheckedChanged(object sender, EventArgs e)
        {
            Suchen();
        }

        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke in the search box runs the full set of queries.
            Suchen();
        }

        private void ucTypVon_AuswahlGeändert(object sender, EventArgs e)
        {
            Suchen();
        }

        private void ucWerkbereich_AuswahlGeändert(object sender, EventArgs e)
        {
            Suchen();
        }

        #endregion Toolstrip

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which holds imageList1, before the base form
            // disposes the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Designer layout. The timetable's size and AktDate set here are replaced in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EinsatzPlanungFormular));
            this.tsDruckenDropDown = new System.Windows.Forms.ToolStripSplitButton();
            this.miEinsatzplanDrucken = new System.Windows.Forms.ToolStripMenuItem();
            this.miEinsatzplanAktKWDrucken = new System.Windows.Forms.ToolStripMenuItem();
            this.miEinsatzplanNächsteKWDruck = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPageEinsatzPlanung = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ucEinsatzPlan = new Betriebskalender.EinsatzPlanung.TimeTableControl();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.cbFremdpersonal = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbArbeitskräfte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSchichtmodelle = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbWerkbereiche = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lWerkbereich = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbArbeitsplätze = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.raDESC = new System.Windows.Forms.RadioButton();
            this.raASC = new System.Windows.Forms.RadioButton();
            this.buErw = new System.Windows.Forms.Button();
            this.ucTypVon = new WindowsControlLibrary.Strukturen.StrukturenPicker();
            this.labelTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbMaschine = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageEinsatzPlanung.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(112, 544);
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
            this.buErweitern.Location = new System.Drawing.Point(200, 544);
            this.buErweitern.Size = new System.Drawing.Size(88, 21);
            this.buErweitern.TabIndex = 2;
            this.buErweitern.Text = "Erweitert  ";
            this.buErweitern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(24, 544);
            // 
            // tsDruckenDropDown
            // 
            this.tsDruckenDropDown.AutoSize = false;
            this.tsDruckenDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miEinsatzplanDrucken,
            this.miEinsatzplanAktKWDrucken,
            this.miEinsatzplanNächsteKWDruck});
            this.tsDruckenDropDown.Image = ((System.Drawing.Image)(resources.GetObject("tsDruckenDropDown.Image")));
            this.tsDruckenDropDown.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsDruckenDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsDruckenDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDruckenDropDown.Name = "tsDruckenDropDown";
            this.tsDruckenDropDown.Size = new System.Drawing.Size(81, 36);
            this.tsDruckenDropDown.Text = "Drucken";
            this.tsDruckenDropDown.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsDruckenDropDown.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsDruckenDropDown.ToolTipText = "Den ausgewählten Einsatzplan ausdrucken";
            // 
            // miEinsatzplanDrucken
            // 
            this.miEinsatzplanDrucken.Name = "miEinsatzplanDrucken";
            this.miEinsatzplanDrucken.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.miEinsatzplanDrucken.Size = new System.Drawing.Size(291, 22);
            this.miEinsatzplanDrucken.Text = "Einsatzplandruck";
            this.miEinsatzplanDrucken.Click += new System.EventHandler(this.miEinsatzplanDrucken_Click);
            // 
            // miEinsatzplanAktKWDrucken
            // 
            this.miEinsatzplanAktKWDrucken.Name = "miEinsatzplanAktKWDrucken";
            this.miEinsatzplanAktKWDrucken.Size = new System.Drawing.Size(291, 22);
            this.miEinsatzplanAktKWDrucken.Text = "Einsatzplandruck aktuelle Kalenderwoche";
            this.miEinsatzplanAktKWDrucken.Click += new System.EventHandler(this.miEinsatzplanAktKWDrucken_Click);
            // 
            // miEinsatzplanNächsteKWDruck
            // 
            this.miEinsatzplanNächsteKWDruck.Name = "miEinsatzplanNächsteKWDruck";
            this.miEinsatzplanNächsteKWDruck.Size = new System.Drawing.Size(291, 22);
            this.miEinsatzplanNächsteKWDruck.Text = "Einsatzplandruck nächste Kalenderwoche";
            this.miEinsatzplanNächsteKWDruck.Click += new System.EventHandler(this.miEinsatzplanNächsteKWDruck_Click);
            // 
            // tabPageEinsatzPlanung
            // 
            this.tabPageEinsatzPlanung.Controls.Add(this.groupBox2);
            this.tabPageEinsatzPlanung.Controls.Add(this.gbSuche);
            this.tabPageEinsatzPlanung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabPageEinsatzPlanung.Location = new System.Drawing.Point(4, 24);
            this.tabPageEinsatzPlanung.Name = "tabPageEinsatzPlanung";
            this.tabPageEinsatzPlanung.Size = new System.Drawing.Size(976, 500);
            this.tabPageEinsatzPlanung.TabIndex = 0;
            this.tabPageEinsatzPlanung.Text = "Übersicht";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ucEinsatzPlan);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 110);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(976, 390);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Einsatzplan";
            // 
            // ucEinsatzPlan
            // 
            this.ucEinsatzPlan.AktDate = new System.DateTime(2006, 6, 20, 15, 35, 31, 859);
            this.ucEinsatzPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucEinsatzPlan.ArrEinsatzHilfsObj = ((System.Collections.ArrayList)(resources.GetObject("ucEinsatzPlan.ArrEinsatzHilfsObj")));
            this.ucEinsatzPlan.ArrEinsatzObj = ((System.Collections.ArrayList)(resources.GetObject("ucEinsatzPlan.ArrEinsatzObj")));
            this.ucEinsatzPlan.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucEinsatzPlan.Location = new System.Drawing.Point(3, 17);
            this.ucEinsatzPlan.Name = "ucEinsatzPlan";
            this.ucEinsatzPlan.Size = new System.Drawing.Size(1067, 370);
            this.ucEinsatzPlan.TabIndex = 0;
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.cbFremdpersonal);
            this.gbSuche.Controls.Add(this.cbArbeitskräfte);
            this.gbSuche.Controls.Add(this.cbSchichtmodelle);
            this.gbSuche.Controls.Add(this.cbWerkbereiche);
            this.gbSuche.Controls.Add(this.lWerkbereich);
            this.gbSuche.Controls.Add(this.cbArbeitsplätze);
            this.gbSuche.Controls.Add(this.raDESC);
            this.gbSuche.Controls.Add(this.raASC);
            this.gbSuche.Controls.Add(this.buErw);
            this.gbSuche.Controls.Add(this.ucTypVon);
            this.gbSuche.Controls.Add(this.labelTyp);
            this.gbSuche.Controls.Add(this.cbMitarbeiter);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Controls.Add(this.cbMaschine);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(976, 110);
            this.gbSuche.TabIndex = 18;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // cbFremdpersonal
            // 
            this.cbFremdpersonal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFremdpersonal.Location = new System.Drawing.Point(412, 24);
            this.cbFremdpersonal.Name = "cbFremdpersonal";
            this.cbFremdpersonal.Size = new System.Drawing.Size(115, 24);
            this.cbFremdpersonal.TabIndex = 21;
            this.cbFremdpersonal.Text = "Fremdpersonal";
            this.cbFremdpersonal.UseVisualStyleBackColor = true;
            this.cbFremdpersonal.CheckedChanged += new System.EventHandler(this.cbFremdpersonal_CheckedChanged);
            // 
            // cbArbeitskräfte
            // 
            this.cbArbeitskräfte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbArbeitskräfte.Location = new System.Drawing.Point(533, 24);
            this.cbArbeitskräfte.Name = "cbArbeitskräfte";
            this.cbArbeitskräfte.Size = new System.Drawing.Size(94, 24);
            this.cbArbeitskräfte.TabIndex = 20;
            this.cbArbeitskräfte.Text = "Arbeitskräfte";
            this.cbArbeitskräfte.UseVisualStyleBackColor = true;
            this.cbArbeitskräfte.CheckedChanged += new System.EventHandler(this.cbArbeitskräfte_CheckedChanged);
            // 
            // cbSchichtmodelle
            // 
            this.cbSchichtmodelle.Location = new System.Drawing.Point(720, 80);
            this.cbSchichtmodelle.Name = "cbSchichtmodelle";
            this.cbSchichtmodelle.Size = new System.Drawing.Size(227, 26);
            this.cbSchichtmodelle.TabIndex = 19;
            this.cbSchichtmodelle.Text = "nach Schichtmodellen gruppieren";
            this.cbSchichtmodelle.UseVisualStyleBackColor = true;
            this.cbSchichtmodelle.CheckedChanged += new System.EventHandler(this.cbSchichtmodelle_CheckedChanged);
            // 
            // cbWerkbereiche
            // 
            this.cbWerkbereiche.Location = new System.Drawing.Point(471, 80);
            this.cbWerkbereiche.Name = "cbWerkbereiche";
            this.cbWerkbereiche.Size = new System.Drawing.Size(227, 26);
            this.cbWerkbereiche.TabIndex = 18;
            this.cbWerkbereiche.Text = "nach Werkbereichen gruppieren";
            this.cbWerkbereiche.UseVisualStyleBackColor = true;
            this.cbWerkbereiche.CheckedChanged += new System.EventHandler(this.cbWerkbereiche_CheckedChanged);
            // 
            // lWerkbereich
            // 
            this.lWerkbereich.Location = new System.Drawing.Point(6, 55);
            this.lWerkbereich.Name = "lWerkbereich";
            this.lWerkbereich.Size = new System.Drawing.Size(76, 22);
            this.lWerkbereich.TabIndex = 17;
            this.lWerkbereich.Text = "Werkbereich";
            this.lWerkbereich.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbArbeitsplätze
            // 
            this.cbArbeitsplätze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbArbeitsplätze.Location = new System.Drawing.Point(737, 24);
            this.cbArbeitsplätze.Name = "cbArbeitsplätze";
            this.cbArbeitsplätze.Size = new System.Drawing.Size(148, 24);
            this.cbArbeitsplätze.TabIndex = 16;
            this.cbArbeitsplätze.Text = "Arbeitsplätze";
            this.cbArbeitsplätze.CheckedChanged += new System.EventHandler(this.cbArbeitsplätze_CheckedChanged);
            // 
            // raDESC
            // 
            this.raDESC.Location = new System.Drawing.Point(245, 80);
            this.raDESC.Name = "raDESC";
            this.raDESC.Size = new System.Drawing.Size(218, 26);
            this.raDESC.TabIndex = 15;
            this.raDESC.Text = "nach absteigender Reihenfolge";
            this.raDESC.CheckedChanged += new System.EventHandler(this.raDESC_CheckedChanged);
            // 
            // raASC
            // 
            this.raASC.Location = new System.Drawing.Point(11, 80);
            this.raASC.Name = "raASC";
            this.raASC.Size = new System.Drawing.Size(227, 26);
            this.raASC.TabIndex = 14;
            this.raASC.Text = "nach aufsteigender Reihenfolge";
            this.raASC.CheckedChanged += new System.EventHandler(this.raASC_CheckedChanged);
            // 
            // buErw
            // 
            this.buErw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buErw.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buErw.Location = new System.Drawing.Point(891, 22);
            this.buErw.Name = "buErw";
            this.buErw.Size = new System.Drawing.Size(72, 23);
            this.buErw.TabIndex = 13;
            this.buErw.Text = "Erweitert  ";
            this.buErw.Click += new System.EventHandler(this.buErw_Click);
            // 
            // ucTypVon
            // 
            this.ucTypVon.Location = new System.Drawing.Point(569, 56);
            this.ucTypVon.Name = "ucTypVon";
            this.ucTypVon.Protected = false;
            this.ucTypVon.Size = new System.Drawing.Size(290, 21);
            this.ucTypVon.TabIndex = 12;
            this.ucTypVon.AuswahlGeändert += new System.EventHandler(this.ucTypVon_AuswahlGeändert);
            // 
            // labelTyp
            // 
            this.labelTyp.Location = new System.Drawing.Point(417, 56);
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.Size = new System.Drawing.Size(146, 20);
            this.labelTyp.TabIndex = 11;
            this.labelTyp.Text = "Untertyp der Maschinen";
            this.labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMitarbeiter
            // 
            this.cbMitarbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbMitarbeiter.Location = new System.Drawing.Point(322, 24);
            this.cbMitarbeiter.Name = "cbMitarbeiter";
            this.cbMitarbeiter.Size = new System.Drawing.Size(87, 24);
            this.cbMitarbeiter.TabIndex = 4;
            this.cbMitarbeiter.Text = "Mitarbeiter";
            this.cbMitarbeiter.CheckedChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
            this.tbSuche.MaxLength = 100;
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(216, 21);
            this.tbSuche.TabIndex = 3;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 24);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(72, 21);
            this.laSuche.TabIndex = 2;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMaschine
            // 
            this.cbMaschine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbMaschine.Location = new System.Drawing.Point(635, 24);
            this.cbMaschine.Name = "cbMaschine";
            this.cbMaschine.Size = new System.Drawing.Size(96, 24);
            this.cbMaschine.TabIndex = 4;
            this.cbMaschine.Text = "Maschinen";
            this.cbMaschine.CheckedChanged += new System.EventHandler(this.cbMaschine_CheckedChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ControlGuid = new System.Guid("8c529e78-8d8d-44cc-9ed3-e16c6091c3f2");
            this.tabControl1.Controls.Add(this.tabPageEinsatzPlanung);
            this.tabControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabControl1.ItemSize = new System.Drawing.Size(90, 20);
            this.tabControl1.Location = new System.Drawing.Point(0, 48);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(984, 528);
            this.tabControl1.TabIndex = 47;
            // 
            // EinsatzPlanungFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(984, 573);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EinsatzPlanungFormular";
            this.Text = "Einsatzplanung";
            this.Load += new System.EventHandler(this.EinsatzPlanungFormular_Load);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tabPageEinsatzPlanung.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Vom Windows Form-Designer generierter Code

        #endregion Dispose
    }
}
