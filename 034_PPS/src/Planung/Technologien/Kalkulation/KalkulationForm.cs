/*
 * Manages the cost calculations of one technology in a form: it lists them, shows the one chosen,
 * creates new ones, edits a few header fields, prints or archives selected quantity tiers as PDF,
 * and transfers costs into the article. Picking an entry in the search panel loads a Kalkulation
 * into aktKalkulation, MaskenLaden copies it into the controls, and picking a tier shows that
 * tier's detail result. Neu, DefaultKalkulation, SchnellKalkulation and the static
 * CreateKalkulation build a new calculation and then call Kalkulieren or an equivalent loop. For
 * each quantity tier that loop first runs ErmittleMaterialLieferant to choose suppliers and
 * subcontractors, then the calculator. The supplier lookup is shared across all tiers of one run,
 * and the static WarteWin is hidden around every selection dialog the lookup opens.
 */
namespace PPS.Planung.Technologien.Kalkulation {
    using Planung.Technologien.Druckoptionen;
    using Planung.Technologien.Kalkulation.Controls;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using FormularModul;
    using CrystalDecisions.Shared;
    using System.Collections;
    using System.Collections.Generic;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using Enumerations;
    using Einrichtung;
    using FormularModul.CRXI_R2;
    using PPSUtils;
    using WaWi.Artikel.Artikelstamm;
    using WaWi.Artikel.Lieferantenkatalog;
    using WaWi.Artikel.Rabatte;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls;
    using static DatabaseLibrary.TransactionWrapper;
    using static WindowsControlLibrary.Globalization.Sprachtools;
    using WindowsControlLibrary.SpecialControls.ProgressDialoge;
    using PPS.Planung.Technologien.Kalkulation.Datenklassen;
    using PPS.Planung.Technologien.Kalkulation.Anwendungsfallsteuerung;
    using PPS.Planung.Technologien.Logging;

    /// <summary>Kalkulationsform</summary>
    public class KalkulationForm : ZephirBaseForm3 {
        /// <summary>
        /// Mode passed to the public constructor. NurAnzeigen disables new and edit in
        /// UpdateButtons and blocks the automatic new calculation.
        /// KalkulierenUndStatusänderungErlauben shows the technology status combo and lets
        /// Speichern store the status. WarnenBeiNeuerKalkulation makes Neu ask for confirmation
        /// first.
        /// </summary>
        private KalkFormModus optionen;

        /// <summary>
        /// Static, so Kalkulieren, the static CreateKalkulation and the supplier methods all share
        /// one wait window. It is null outside a calculation run, which is why the supplier methods
        /// only reach it through ?. when they hide it before a dialog and show it again afterwards.
        /// </summary>
        public static WarteWin WarteWin;

        /// <summary>
        /// Foreign currencies of the tier shown in the detail control, taken from that control
        /// whenever a different tier is selected. The currency button is enabled only while this
        /// list has entries.
        /// </summary>
        private IList<WährungsModul.Währung> fremdwährungen;

        /// <summary>
        /// The calculation shown in the mask. It is null when no search entry is selected, and it
        /// is returned to the base class as Datensatz and to callers as GewählteKalkulation.
        /// </summary>
        private Kalkulation aktKalkulation;
        private PPS.Einrichtung.PPSEinrichtung ppseinrichtung;
        /// <summary>
        /// The technology whose calculations the form shows and creates. Both constructors set it,
        /// and Init, MaskenLaden and every creation path read it without a null check in several
        /// places.
        /// </summary>
        private Technologie aktTechTemp;
        /// <summary>
        /// Quantity the caller wants highlighted. SelectListViewItem uses it to pick the matching
        /// tier, and Neu passes it to the tier dialog. When it is null the constructor never starts
        /// a new calculation automatically.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit zeigemenge;
        private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einrichtung;
        /// <summary>
        /// Tier whose detail result is shown at the moment. Its ID is compared so that the detail
        /// control is rebuilt only when a different tier gets selected, and it is reset to null
        /// whenever another calculation is chosen.
        /// </summary>
        private KalkMengenStaffel kms;
        /// <summary>
        /// Set only by DefaultKalkulation, when the user cancels the selection or the question
        /// about uncertified assemblies. Callers read it through AbbruchDurchBenutzer.
        /// </summary>
        private bool abbruch;
        /// <summary>
        /// Set to true by Kalkulieren after it has shown its own error box and rethrown. The
        /// callers' catch blocks check it so the same failure is not reported a second time. Every
        /// creation path resets it to false before it calculates.
        /// </summary>
        private bool Kalkulationsfehler;
        /// <summary>
        /// Becomes true once Kalkulieren has finished at least one tier. Init resets it, so the
        /// value covers only this form instance.
        /// </summary>
        private bool neuKalkuliert;
        /// <summary>
        /// An exported PDF path of this length or longer is rejected before export. 260 characters
        /// is the classic Windows path limit.
        /// </summary>
        private const int MAX_PATH = 260;

        private IContainer components;
        private Button buWährungen;
        private DecimalTextBox tbZuschlagFL;
        private DecimalTextBox tbZuschlagLohn;
        private DecimalTextBox tbZuschlagMaschine;
        private DecimalTextBox tbZuschlagMaterial;
        private FocusableGroupBox gbKopf;
        private GroupBox gbDetails;
        private GroupBox gbDruckparameter;
        private GroupBox gbSeparator;
        private GroupBox gbZuschlagsfaktoren;
        private ImageList imageList1;
        private KalkPrintCheckBoxes ucKalkPrintOptions;
        private KalkulationErgebnisControl ucKalkulationErgebnis;
        private KalkulationStaffelErgebnisControl ucKalkStaffelErgebnis;
        private KalkulationSuchPanel kalkulationSuchPanel1;
        private TabPage tabGrundl;
        private TabPage tabKalkPrintOptions;
        private TechnologiePicker ucTechnologie;
        private ToolStripButton tsGrafik;
        private ToolStripButton tsArchivieren;
        private ToolStripButton tsGrossAnsicht;
        private ToolStripButton tsWaWiÜberführen;
        private UserPicker ucBearbKalk;
        private ZephirCheckBox cbAktuell;
        private ZephirCheckBox cbFremdleistungkosten;
        private ZephirCheckBox cbLohnkosten;
        private ZephirCheckBox cbMaschinenkosten;
        private ZephirCheckBox cbMaterialkosten;
        private ZephirComboBox cobTechStatus;
        private ZephirDatePicker ucDateKalkAm;
        private ZephirDatePicker ucDateLetzteWaWiÜbernahme;
        private ZephirLabel label1;
        private ZephirLabel label5;
        private ZephirLabel label8;
        private ZephirLabel label9;
        private ZephirLabel label11;
        private ZephirLabel label12;
        private ZephirLabel label13;
        private ZephirLabel label14;
        private ZephirLabel label15;
        private ZephirLabel label16;
        private ZephirLabel label26;
        private ZephirLabel label27;
        private ZephirLabel lAusschussBezug;
        private ZephirLabel lStrategie;
        private ZephirLabel zephirLabel1;
        private ZephirLabel zephirLabel2;
        private ZephirLabel zephirLabel3;
        private ZephirLabel zLabel;
        private ZephirRichTextBox rtbKommentar;
        private ZephirSplitter splitter;
        private ZephirTabControl tabControl;
        private ZephirTextBox tbBeschreibung;
        private ZephirCheckBox cbTechnologiePreise;

        /// <summary>
        /// Bold highlighting of operations. The Klein flag controls the detail control and the Groß
        /// flag controls the large view dialog. Both are stored per user under the keys kalkKlein
        /// and kalkGross.
        /// </summary>
        private bool agHervorhebenGroß = true, agHervorhebenKlein = true;

        /// <summary>
        ///     Konstruktor ohne Maske für die Lieferantenermittlung
        /// </summary>
        private KalkulationForm(Technologie Technologie)
            : base(CallaTia.LizenzTyp.Mastermodul, "00") {
            // This constructor builds no controls and runs no Init. CreateKalkulation uses the
            // instance only to call the instance method ErmittleMaterialLieferant and as the owner
            // of the wait window.
            aktTechTemp = Technologie;
        }

        /// <summary>
        ///     Konstruktor für Winforms
        /// </summary>
        public KalkulationForm(Form Owner, Technologie Technologie,
            WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ZeigeMenge, KalkFormModus Optionen, KalkFormAutoNeu AutoNeu)
            : base(CallaTia.LizenzTyp.Mastermodul | CallaTia.LizenzTyp.Technologien, "50") {
            // The owner is set before the controls are built. It matters later, because the tier
            // dialog in Neu and some supplier dialogs choose their parent by whether Owner is
            // null.
            this.Owner = Owner;

            InitializeComponent();
            // With no logged-in user the controls exist, but Init, the button state and the
            // initial selection are all skipped.
            if (User.Current == null) {
                return;
            }

            ucTechnologie.TextBoxWidth = 69;
            this.InitZephirBaseClass(kalkulationSuchPanel1, tabControl, false);
            // Catalog lookups are cached across calls. Clearing the cache here makes this form
            // start from fresh supplier data.
            KalkulationLieferantenCache.ClearCache();
            optionen = Optionen;

            // isLoading keeps change handlers such as cbAktuell_CheckedChanged from reacting while
            // Init and the first fill run.
            isLoading = true;
            abbruch = false;
            zeigemenge = ZeigeMenge;
            aktTechTemp = Technologie;

            Init();

            UpdateButtons();
            isLoading = false;

            // Selecting the first search hit fires the SelectedIndexChanged handler attached in
            // Init, which loads that calculation and its tiers. Only after that can a tier be
            // matched to ZeigeMenge; if nothing matches, the first tier is selected.
            if (kalkulationSuchPanel1.ActiveListView.Items.Count > 0) {
                kalkulationSuchPanel1.ActiveListView.Items[0].Selected = true;

                if (!SelectListViewItem(ZeigeMenge)) {
                    if (ucKalkStaffelErgebnis.ActiveListView.Items.Count > 0) {
                        ucKalkStaffelErgebnis.ActiveListView.Select();
                        ucKalkStaffelErgebnis.Focus();
                        ucKalkStaffelErgebnis.ActiveListView.Items[0].Selected = true;
                    }
                }

                // BeiBedarf means a new calculation is made only when none exists yet. With at
                // least one existing entry it becomes Nie, so neither Neu nor edit mode follows.
                // Example: two existing calculations and BeiBedarf lead to no new calculation.
                if (AutoNeu == KalkFormAutoNeu.BeiBedarf) {
                    AutoNeu = KalkFormAutoNeu.Nie;
                }
            }

            // DefaultKalkulation runs whatever the quantity and mode are. Neu runs only when a
            // quantity was passed, the mode is not NurAnzeigen, and AutoNeu is BeiBedarf (no
            // existing entries) or Immer.
            if (AutoNeu == KalkFormAutoNeu.DefaultKalkulation) {
                DefaultKalkulation();
            } else if (zeigemenge != null &&
                       optionen != KalkFormModus.NurAnzeigen) {
                if (AutoNeu == KalkFormAutoNeu.BeiBedarf || AutoNeu == KalkFormAutoNeu.Immer) {
                    Neu();
                }
            }

            // Any value other than Nie requests edit mode, but StarteBearbeitenModus acts only
            // when a search entry is selected.
            if (AutoNeu != KalkFormAutoNeu.Nie) {
                StarteBearbeitenModus();
            }
        }

        /// <summary>
        /// Liefert den aktuellen Einrichtungdatensatz
        /// </summary>
        private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung aktEinrichtung {
            // Loaded on first use and then kept for the lifetime of the form.
            get => einrichtung ?? (einrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung());
        }

        /// <summary>
        /// Liefert den aktuellen Einrichtungdatensatz
        /// </summary>
        private PPS.Einrichtung.PPSEinrichtung aktPPSEinrichtung {
            // Loaded on first use and then kept, like aktEinrichtung. Unlike this property,
            // ErmittleMaterialLieferant and ZuschlagsfaktorenSetzen call
            // PPSEinrichtung.GetEinrichtung directly.
            get { return ppseinrichtung ?? (ppseinrichtung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung()); }
        }

        /// <summary>Liefert die zu markierende Menge</summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ZeigeMenge {
            get { return zeigemenge; }
        }

        /// <summary>Liefert die gewählte Kalkulation</summary>
        public Kalkulation GewählteKalkulation {
            get { return aktKalkulation; }
        }

        /// <summary>Liefert den aktuellen Datensatz</summary>
        protected override IDatensatz Datensatz {
            get => aktKalkulation;
        }

        /// <summary>Liefert TRUE, wenn neu kalkuliert wurde, sonst false</summary>
        public bool NeuKalkuliert {
            get { return neuKalkuliert; }
        }

        #region Dialog-spezifischen Properties

        /// <summary>Liefert TRUE, wenn die Kalkulation vom Benutzer aktiv abgebrochen wurde, sonst false</summary>
        public bool AbbruchDurchBenutzer {
            get => abbruch;
        }

        #endregion Dialog-spezifischen Properties

        /// <summary>
        /// The translated text is also a marker. The supplier methods throw an ApplicationException
        /// carrying it when a dialog is cancelled, and Kalkulieren compares ex.Message with a
        /// freshly translated copy to suppress the error box.
        /// </summary>
        private static string abbruchDerKalkulation {
            get { return Translate("Abbruch der Kalkulation."); }
        }

        /// <summary>
        /// Builds a standard .NET numeric format string from the configured minimum number of
        /// decimals. For example, 3 gives "N3", so 1234.5 is shown as 1,234.500. Being static, it
        /// reads the setup again on every call.
        /// </summary>
        private static string anzahlNachkomma {
            get { return "N" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAnzeigenMinNKS_PPS; }
        }

        /// <summary>
        /// Same pattern for unit prices, using the setting that aktEinrichtung caches for the form.
        /// </summary>
        private string anzahlNachkommaGeld {
            get { return "N" + aktEinrichtung.EinzelpreiseNKS_PPS; }
        }

        /// <summary>
        /// Archives the tiers selected in the tier list as PDF documents. Without a selection, or
        /// when no selected row carries a tier in its Tag, nothing happens. Any exception,
        /// including export and database errors, ends in a warning box.
        /// </summary>
        private void Archivieren() {
            if (ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count == 0) {
                return;
            }

            ArrayList Kms2Print = new ArrayList();
            foreach (ListViewItem item in ucKalkStaffelErgebnis.ActiveListView.SelectedItems) {
                KalkMengenStaffel kms = (KalkMengenStaffel)item.Tag;
                if (kms != null) {
                    Kms2Print.Add(kms);
                }
            }

            if (Kms2Print.Count == 0) {
                return;
            }

            try {
                IKernel kernel;
                kernel = KernelBase.CreateKernel(User.Current);

                // If a kernel could be created and its viewer type is not NONE, the report is
                // built and exported through the kernel. Otherwise it goes through a PreviewForm.
                if (kernel != null && kernel.CRViewerType != CRViewerType.NONE) {
                    CreatePDFNoThread(null, Kms2Print, kernel);
                } else {
                    CreatePDFThread(Kms2Print);
                }
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, Translate("Kalkulation"), MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// editiermodus is set before SetProtected because SetProtected unlocks the current flag,
        /// the description and the comment only when it is true and a calculation is loaded.
        /// </summary>
        protected override void Bearbeiten() {
            editiermodus = true;
            Editiermodus(true);
            SetProtected();
        }

        /// <summary>
        /// Both flags default to true when nothing is stored yet.
        /// </summary>
        protected override void BenutzereinstellungenLaden() {
            base.BenutzereinstellungenLaden();
            agHervorhebenKlein = User.Current.GetBoolValue(GetType(), "kalkKlein", true);
            agHervorhebenGroß = User.Current.GetBoolValue(GetType(), "kalkGross", true);
        }

        /// <summary>
        /// The small flag is taken from the detail control, where the user may have toggled it. The
        /// large flag comes from the field that the large view dialog updates.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern() {
            base.BenutzereinstellungenSpeichern();
            User.Current.SetBoolValue(GetType(), "kalkKlein", ucKalkulationErgebnis.ArbeitsgängeInFettdruck);
            User.Current.SetBoolValue(GetType(), "kalkGross", agHervorhebenGroß);
        }

        private void CreatePDFNoThread(Object Obj, ArrayList Kms2Print, IKernel Kernel) {
            // Builds the report dataset from the technology, the calculation and the chosen tiers,
            // then prepares the report with one subreport. It stores the PDF with the technology
            // documents and, when the setup asks for it, also with the documents of the
            // technology's base article. The second copy is made only after the first one
            // succeeded.
            try {
                KalkulationDataSet objDataSet = TechnologieDruck.CreateDataSet(aktTechTemp, aktKalkulation, Kms2Print);

                ProgressDialogAsync.StartProgressbar(this, Translate("PDF-Datei wird erstellt..."));

                // The form ID is built from module, mask, submask and 1, and GetPrefForm may then
                // swap it for the form preferred under this ID.
                int FormularID = Tools.EncodeID(
                    ModulNummer.PPSModul,
                    Formular.Maske.TechnologieStammdatenMaske,
                    Formular.SubMaske.PPS_KalkDruck,
                    1);
                FormularID = Tools.GetPrefForm(dbConn, FormularID, "");
                DateTime version;
                ReportDocumentHolder FormularDoc = Kernel.LoadFormular(FormularID, out version);
                DataSet subDS = new DataSet();
                // DataTable.Clone copies only the structure, so the subreport receives an empty
                // table with the same columns as NichtKalkPositionen.
                DataTable subDT = objDataSet.Tables["NichtKalkPositionen"].Clone();
                subDS.Tables.Add(subDT);
                SubreportDataSource[] sds = {
                    new SubreportDataSource("KalkulationTeilbericht.rpt", subDS)
                };
                Kernel.PrepareReport(FormularDoc, false, true, null, objDataSet, sds, null, "report");

                bool archiviert = InsertToDocumentControl(Kernel, FormularDoc,
                        aktTechTemp.Bezeichnung, aktTechTemp.Nummer, aktKalkulation.Nummer, aktTechTemp.ID,
                        "technologiedokumente");
                if (archiviert) {
                    if (aktPPSEinrichtung.ArchivToArtikelstamm) {
                        InsertToDocumentControl(Kernel, FormularDoc,
                            aktTechTemp.Bezeichnung, aktTechTemp.Nummer, aktKalkulation.Nummer,
                            aktTechTemp.BasisArtikel.ID,
                            "artikeldokumente");
                    }
                }

                // The progress bar is closed before the success message so it does not cover the
                // message box. The finally block closes it again for the case where an exception
                // skipped this line.
                ProgressDialogAsync.DisposeProgressbar();

                if (archiviert) {
                    MessageBox.Show(this,
                        Translate("Die Kalkulation wurde den Dokumenten der Technologie hinzugefügt."),
                        Translate("Archivieren"), MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            finally {
                ProgressDialogAsync.DisposeProgressbar();
            }
        }

        private void CreatePDFThread(ArrayList Kms2Print) {
            // Builds the same dataset and empty subreport table as CreatePDFNoThread, then exports
            // through a PreviewForm created for the calculation print mask. The same rule for the
            // second copy applies: it goes to the base article only when the technology copy
            // succeeded and the setup asks for it.
            ArrayList kmss = Kms2Print;

            KalkulationDataSet objDataSet = TechnologieDruck.CreateDataSet(aktTechTemp, aktKalkulation, kmss);

            DataSet subDS = new DataSet();
            DataTable subDT = objDataSet.Tables["NichtKalkPositionen"].Clone();
            subDS.Tables.Add(subDT);
            SubreportDataSource[] sds = {
                new SubreportDataSource("KalkulationTeilbericht.rpt", subDS)
            };

            using (
                PreviewForm previewForm =
                    new PreviewForm(User.Current, ModulNummer.PPSModul, Formular.Maske.TechnologieStammdatenMaske, Formular.SubMaske.PPS_KalkDruck, 0, null,
                        objDataSet, null, true, null, -1, sds)) {
                // A failed first insert has already shown its own error box inside
                // InsertToDocumentControl, so this method reports nothing itself.
                if (InsertToDocumentControl(previewForm, aktTechTemp.Bezeichnung,
                        aktTechTemp.Nummer, aktKalkulation.Nummer, aktTechTemp.ID, "technologiedokumente")) {
                    if (aktPPSEinrichtung.ArchivToArtikelstamm) {
                        InsertToDocumentControl(previewForm, aktTechTemp.Bezeichnung,
                            aktTechTemp.Nummer, aktKalkulation.Nummer, aktTechTemp.BasisArtikel.ID, "artikeldokumente");
                    }
                }
            }
        }

        private void DatenAusDialog() {
            // Writes the editable values back into aktKalkulation. The calculation date comes from
            // the database server rather than from the local clock.
            if (aktKalkulation != null) {
                aktKalkulation.ZuletztKalkAm = new ZephirDate(User.Current.Datenbankverbindung.GetDate());
                aktKalkulation.Bearbeiter = ucBearbKalk.Mitarbeiter;
                aktKalkulation.DruckFlags = (int)ucKalkPrintOptions.Flags;
                aktKalkulation.Bezeichnung = tbBeschreibung.Text;
                // A long text is created only when the comment box has text or a long text already
                // exists, so an empty comment never creates a new record. A new MehrsprachenText
                // is saved right after creation, before a language text is attached to it.
                if (rtbKommentar.Text.Trim().Length > 0 || aktKalkulation.LangText != null) {
                    if (aktKalkulation.LangText == null) {
                        aktKalkulation.LangText = new MehrsprachenText();
                        aktKalkulation.LangText.Save();
                    }

                    // The first stored text is reused. When none exists, a text in the client's
                    // language is created for the long text.
                    SprachText sprTxt = aktKalkulation.LangText.Texte.Count == 0
                        ? new SprachText(aktKalkulation.LangText, User.Current.Mandant.SprachID)
                        : aktKalkulation.LangText.Texte[0];
                    if (sprTxt != null) sprTxt.Rtf = rtbKommentar.Rtf;
                }
            }
        }

        private void DecimalTextboxenEinfärben() {
            // Recolors all four surcharge boxes. Editiermodus and SetProtected call this after
            // each change of state, and the TextChanged handler recolors a single box.
            DecimalTextboxEinfärben(tbZuschlagFL);
            DecimalTextboxEinfärben(tbZuschlagLohn);
            DecimalTextboxEinfärben(tbZuschlagMaschine);
            DecimalTextboxEinfärben(tbZuschlagMaterial);
        }

        private void DecimalTextboxEinfärben(DecimalTextBox TB) {
            // Only negative values turn red. Zero and positive values keep the default font color.
            if (TB.Value < decimal.Zero) {
                TB.ForeColor = Color.Red;
            } else {
                TB.ForeColor = ZephirColors.DefaultFontColor;
            }
        }

        protected void DefaultKalkulation() {
            // The setup may name an existing calculation to be used as a template. If the number
            // is 0 or no such calculation exists, the normal interactive path Neu runs instead.
            if (aktPPSEinrichtung.StaffelNummer > 0 && Kalkulation.Exists(aktPPSEinrichtung.StaffelNummer)) {
                // Events are buffered until the finally block, which ends buffering only if it is
                // still active.
                ZephirEvents.BeginCacheEvents();
                dbConn.BeginTransaction();
                try {
                    SetProtected();
                    var oldKalkulation = new Kalkulation(aktPPSEinrichtung.StaffelNummer.ToString());
                    Kalkulation NewKalk = new Kalkulation(aktTechTemp, true);
                    // The template's contents are copied into a fresh calculation for the current
                    // technology. The template itself is not changed.
                    oldKalkulation.CopyTo(NewKalk);

                    using (TechnologieChoozerDialog tcd = new TechnologieChoozerDialog(NewKalk)) {
                        var result = DialogResult.OK;
                        // When the dialog says it must be shown, the user picks the structure.
                        // Otherwise the calculation basics are built straight from its tree
                        // without any user input.
                        if (tcd.MustShow) {
                            result = tcd.ShowDialog(this);
                        } else {
                            tcd.CreateKalkulationGrundlagenFromKalkulationTreeView();
                        }
                        // The returned text names the uncertified assemblies. If it is not empty,
                        // the user decides: Yes keeps going without them, No cancels with a
                        // notification.
                        string uncert = tcd.UnZertifiziert();
                        if (uncert.Length > 0) {
                            if (MessageBox.Show(this,
                                    Translate(
                                        @"Die Technologie der Baugruppe 
{0}

ist nicht zertifiziert.

Wollen Sie die Kalkulation ohne die Baugruppe durchführen?",
                                        new[] {
                                            uncert
                                        }),
                                    Translate("Nicht zertifizierte Baugruppen"),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes) {
                                result = DialogResult.OK;
                            } else {
                                result = DialogResult.Cancel;
                                ZephirEvents.Notification(
                                    Translate(
                                        "Kalkulation wurde durch den Benutzer abgebrochen"));
                            }
                        }

                        if (result == DialogResult.OK) {
                            // The order decides which values win. Setup surcharges and the setup
                            // schema are applied first, and loaded technology settings then
                            // overwrite surcharges, cost flags, schema and scrap basis. Example:
                            // setup material surcharge 10, technology 15, so the calculation gets
                            // 15.
                            ZuschlagsfaktorenSetzen(NewKalk);

                            NewKalk.SetPPSKalkulationsSchema(aktPPSEinrichtung.GetPPSKalkulationsSchema());

                            if (aktTechTemp.KalkulationsEinstellungen.IsGeladen) {
                                ZuschlagsfaktorenSetzenVonTechnologie(NewKalk, aktTechTemp);
                                NewKalk.SetPPSKalkulationsSchema(aktTechTemp.KalkulationsEinstellungen.KalkulationsSchema);
                                NewKalk.AusschussNachProduktionsmenge = aktTechTemp.KalkulationsEinstellungen.AusschussNachProduktionsmenge;
                            }

                            // The calculation is stored before Kalkulieren because Kalkulieren
                            // reloads its tier collection and works on the stored basics.
                            NewKalk.Save();
                            NewKalk.Bearbeiter = User.Current;

                            Kalkulationsfehler = false;
                            // Kalkulieren shows its own error box, sets Kalkulationsfehler and
                            // rethrows. The catch below then rolls back without a second
                            // notification.
                            Kalkulieren(NewKalk);
                            repairStaffeln();
                            // Every calculation of the technology is marked not current, and then
                            // only the new one is flagged current.
                            Kalkulation.SetKalksNotActual(aktTechTemp);
                            NewKalk.Status = true;

                            NewKalk.SaveDateLastKalk();
                            NewKalk.Save();
                            NewKalk.LeaveEditmode();
                            dbConn.Commit();

                            // The new calculation becomes the current one only after the commit,
                            // so a failure earlier leaves the previous selection in place.
                            aktKalkulation = NewKalk;
                            MaskenLaden();
                            UpdateButtons();

                            // Eintrag aktuellem Suchergebnis hinzu
                            kalkulationSuchPanel1.ActiveListView.InsertNewItem(aktKalkulation.ID);
                            kalkulationSuchPanel1.UpdateListView();
                            kalkulationSuchPanel1.ActiveListView.SelectNextItem();

                            History.SaveLogInfo(
                                Translate("Technologie kalkuliert"),
                                aktTechTemp, HistoryTables.Technologie);

                            MaskenLaden();
                            UpdateListViews();
                            return;
                        }
                    }

                    // Reached when the structure dialog or the uncertified question was cancelled.
                    // The rollback discards the copied calculation, and abbruch tells the caller
                    // that the user stopped.
                    dbConn.Rollback();
                    abbruch = true;

                    kalkulationSuchPanel1.UpdateListView();
                    kalkulationSuchPanel1.ActiveListView.SelectNextItem();
                    MaskenLaden();
                    UpdateListViews();
                }
                catch (Exception ex) {
                    // Errors from Kalkulieren were already shown, so only other errors are
                    // reported here.
                    dbConn.Rollback();
                    if (!Kalkulationsfehler) {
                        ZephirEvents.Notification(ex);
                    }
                }
                finally {
                    if (ZephirEvents.IsCacheEventsActive) {
                        ZephirEvents.EndCacheEvents();
                    }
                }
            } else {
                Neu();
            }
        }

        protected override void Drucken() {
            // Collects the tiers of the selected rows the same way Archivieren does. Rows whose
            // Tag is not a tier are skipped, and with nothing collected no print starts.
            if (ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count == 0) {
                return;
            }

            ArrayList Kms2Print = new ArrayList();
            foreach (ListViewItem item in ucKalkStaffelErgebnis.ActiveListView.SelectedItems) {
                KalkMengenStaffel kms = (KalkMengenStaffel)item.Tag;
                if (kms != null) {
                    Kms2Print.Add(kms);
                }
            }

            if (Kms2Print.Count == 0) {
                return;
            }

            TechnologieDruck.KalkulationDrucken(Kms2Print, aktKalkulation, this);
        }

        protected override void Editiermodus(bool Editable) {
            // The base class switches the controls first. The surcharge boxes are recolored
            // afterwards because switching may reset their font color.
            base.Editiermodus(Editable);
            DecimalTextboxenEinfärben();
        }

        /// <summary>
        /// Kalkulation eines Grund- oder Kaufartikels mit Suche des besten Lieferanten
        /// </summary>
        internal LieferantenZuordnung ErmittleBGLieferant(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeAb,
            WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Menge, KalkAGGrundlagen KalkAGGrundl,
            Dictionary<int, LieferantenZuordnung> LieferantenListe,
            int VariantenID, decimal Ekp) {
            // Chooses the supplier of a purchased assembly. It returns an empty assignment when
            // the article cannot be loaded, or when no usable catalog entry exists and the article
            // has no manufacturing costs. Cancelling the dialog throws the abort
            // ApplicationException, which ends the whole calculation.
            LieferantenZuordnung lz = new LieferantenZuordnung();

            Artikel MatArt = Artikel.Load(VariantenID);
            if (MatArt != null) {
                // Catalog entries come from the shared cache. Entries whose supplier has an order
                // block, and archived entries, are filtered out before the dialog is considered.
                Lieferantenkatalog[] LK = KalkulationLieferantenCache.GetLieferantenkatalog(MatArt.ID);
                ArrayList arrLK = new ArrayList();

                for (int i = 0; i < LK.Length; i++) {
                    if (!LK[i].Lieferant.Auftragssperre && !LK[i].Archiviert) {
                        arrLK.Add(LK[i]);
                    }
                }

                // An article with manufacturing costs always gets the dialog, even when no usable
                // catalog entry exists.
                bool baugruppeMitHerstellkosten = MatArt.BasisArtikel.GetKostenHerstellung().Length > 0;

                if (arrLK.Count > 0 || baugruppeMitHerstellkosten) {
                    // The count is taken from the unfiltered catalog, and the dialog receives it
                    // too. Example: two entries, one archived, still show the dialog. A single
                    // entry shows it only when individual prices are enabled and that entry has
                    // more than one tiered price.
                    if (((LK != null) && (LK.Length > 1 ||
                                          (LK.Length == 1 &&
                                           LieferantenAuswahlDialog.PreiseEinzelnChecked &&
                                           RabattCollection.EinkaufArtikelStaffelpreiseByKatalogartikel(MatArt,
                                               decimal.Zero, false,
                                               LK[0].ID).Rabatte.Length > 1)))
                        || baugruppeMitHerstellkosten) {
                        string Titel = Translate(
                            "Staffel: {0}, Menge: {1}, Arbeitsgang: {2}-{3}",
                            MengeAb.ToString(anzahlNachkomma), Menge.ToString(anzahlNachkomma),
                            KalkAGGrundl.Nummer, KalkAGGrundl.Bezeichnung);

                        // The supplier last stored for this variant is the default choice. After
                        // the dialog the chosen supplier is stored as the new default.
                        int MatVarArtID = MatArt.VariantenID;
                        int DefaultLieferant = MaterialVoreinstellung.LadeLieferantID(MatVarArtID);

                        // The wait window is hidden so it cannot cover the modal dialog.
                        // Afterwards it is shown again and DoEvents lets it repaint.
                        WarteWin?.Hide();

                        /* bester Beschaffer allgemein definiert */
                        using (
                            BaugruppenLieferantenAuswahlDialog LAD = new BaugruppenLieferantenAuswahlDialog(LK, MatArt,
                                Titel, DefaultLieferant, Menge)) {
                            // The form is the parent when it has an owner. Otherwise the main
                            // window is used, which also covers the instance created in
                            // CreateKalkulation.
                            if (LAD.ShowDialog(Owner != null ? (IWin32Window)this : MainWindow) != DialogResult.OK) {
                                throw new ApplicationException(abbruchDerKalkulation);
                            }
                            lz = LAD.LieferantenZuordnung;
                            // With a fixed supplier, an entry already in the list is marked as
                            // matching the tier. This method does not add a missing entry.
                            if (LAD.FixerLieferant) {
                                if (LieferantenListe.ContainsKey(VariantenID)) {
                                    LieferantenListe[VariantenID].SetStaffelPasst();
                                }
                            }

                            MaterialVoreinstellung.Speichern(MatVarArtID, lz.LieferantID);
                        }

                        WarteWin?.Show(this);
                        Application.DoEvents();
                    } else if (LK != null && LK.Length > 0) {
                        /* nur ein Beschaffer vorhanden, kein Auswahldialog notwendig */
                        lz.LieferantID = LK[0].LieferantenID;
                    }
                }
            }

            return lz;
        }

        /// <summary>
        /// Kalkulation einer Fremdleistung mit Ermittlung des besten Anbieters
        /// </summary>
        internal LieferantenZuordnung
            ErmittleFremdleistungLieferant(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeAb, decimal Menge,
                KalkAGGrundlagen KalkAGGrundl, Hashtable FLAnbieterListe, Hashtable FLRabatte) {
            // Chooses the subcontractor for an operation. It returns an empty assignment when no
            // usable price entry exists, takes the single entry directly when there is one, and
            // opens a selection dialog for two or more.
            LieferantenZuordnung lz = new LieferantenZuordnung();

            // FLRabatte keeps the filtered price entries per technology position for the whole
            // run. The database is read once per position, and later tiers reuse the list.
            ArrayList FLR = (ArrayList)FLRabatte[KalkAGGrundl.KalkFremdleistung.TechPosID];
            if (FLR == null) {
                RabattCollection RC =
                    RabattCollection.TechnologiePositionStaffelpreise(KalkAGGrundl.KalkFremdleistung.TechPosID, false);
                FLR = new ArrayList();

                for (int i = 0; i < RC.Rabatte.Length; i++) {
                    // Entries are dropped when their supplier has an order block or the entry
                    // itself is blocked for calculation.
                    if (!RC.Rabatte[i].Lieferant.Auftragssperre &&
                        !RC.Rabatte[i].KalkulationSperre) {
                        FLR.Add(RC.Rabatte[i]);
                    }
                }

                FLRabatte.Add(KalkAGGrundl.KalkFremdleistung.TechPosID, FLR);
            }

            // FLR cannot be null past the block above, so the else branch only separates exactly
            // one entry from none.
            if (FLR != null && FLR.Count > 1) {
                int DefaultLieferant =
                    FremdleisterVoreinstellung.LadeFremdleisterID(KalkAGGrundl.KalkFremdleistung.ArtikelNummer);

                string ArtikelBezeichnung = KalkAGGrundl.KalkFremdleistung.ArtikelBezeichnung;
                // The article number is put in front of the name unless it is "*" or blank.
                // Example: "4711" and "Verzinken" give "4711 - Verzinken".
                if (KalkAGGrundl.KalkFremdleistung.ArtikelNummer.Trim() != "*" &&
                    KalkAGGrundl.KalkFremdleistung.ArtikelNummer.Trim() != "") {
                    ArtikelBezeichnung = KalkAGGrundl.KalkFremdleistung.ArtikelNummer.Trim() + " - " +
                                         ArtikelBezeichnung;
                }

                WarteWin?.Hide();

                using (FremdleisterAuswahlDialog FAD = new FremdleisterAuswahlDialog(FLR,
                    Translate("Staffel: {0}, FL-Anbieterwahl für Artikel: '{1}'",
                        MengeAb.ToString(anzahlNachkomma), ArtikelBezeichnung) +
                    "\r\n" + string.Format("{0}", KalkAGGrundl.Position), DefaultLieferant, KalkAGGrundl.MengeAGSoll)
                ) {
                    if (FAD.ShowDialog(Owner != null ? (IWin32Window)this : MainWindow) != DialogResult.OK) {
                        throw new ApplicationException(abbruchDerKalkulation);
                    }

                    lz = FAD.LieferantenZuordnung;
                    // A fixed subcontractor is stored on the first choice and only marked as
                    // matching on later tiers, so following tiers can skip the dialog through
                    // GetStaffelPasst.
                    if (FAD.FixerLieferant) {
                        if (FLAnbieterListe[KalkAGGrundl.KalkFremdleistung.TechPosID] == null) {
                            FLAnbieterListe[KalkAGGrundl.KalkFremdleistung.TechPosID] = lz;
                        } else {
                            ((LieferantenZuordnung)FLAnbieterListe[KalkAGGrundl.KalkFremdleistung.TechPosID]).
                                SetStaffelPasst();
                        }
                    }

                    // The choice becomes the default for this article number. The single-entry
                    // branch below stores its result as the default too.
                    FremdleisterVoreinstellung.Speichern(KalkAGGrundl.KalkFremdleistung.ArtikelNummer,
                        lz.LieferantID);
                }

                WarteWin?.Show(this);
                Application.DoEvents();
            } else if (FLR.Count == 1) {
                /* nur ein Anbieter vorhanden, kein Auswahldialog notwendig */
                lz.LieferantID = ((Rabatt)FLR[0]).LieferantID;
                FremdleisterVoreinstellung.Speichern(KalkAGGrundl.KalkFremdleistung.ArtikelNummer, lz.LieferantID);
            }

            return lz;
        }

        /// <summary>
        /// Kalkulation eines Materials mit Ermittlung des preiswertesten Lieferanten
        /// </summary>
        private void ErmittleMaterialLieferant(
            KalkMengenStaffel KMS, Kalkulation Kalk, KalkulationMatrix KM,
            Dictionary<int, LieferantenZuordnung> LieferantenListe,
            Hashtable FLAnbieterListe,
            Hashtable MatRabatte, Hashtable FLRabatte) {
            try {
                // falls die Staffel importiert ist Matrix nochmals sicherheitshalber aktualisieren
                KM.BerechneMengen2(Kalk, KMS.MengeAb, Kalk.AusschussNachProduktionsmenge);
            }
            catch {
                return;
            }

            // The recursive walk starts at the top-level operations and uses the calculation's
            // schema and technology-price flag.
            ErmittleMaterialLieferant(KMS, Kalk.Losgröße, KM, Kalk.KalkulationsGrundlagen, LieferantenListe, FLAnbieterListe, MatRabatte, FLRabatte, Kalk.GetPPSKalkulationsSchema(), Kalk.MitTechnologiePreisenKalkuliert);
        }

        /// <summary>
        /// Kalkulation eines Materials mit Ermittlung des preiswertesten Lieferanten
        /// </summary>
        internal LieferantenZuordnung ErmittleMaterialLieferant(KalkMengenStaffel Kms, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Menge,
            KalkAGGrundlagen KalkAGGrundl,
            Dictionary<int, LieferantenZuordnung> LieferantenListe,
            Hashtable MatRabatte, int MatPosID, int VariantenID, string Artikelbez, bool Baugruppe, decimal Ekp,
            bool MitTechnologiePreisenKalkuliert) {
            // Chooses a supplier for one material. With technology prices, the prices of the
            // material position are used. Otherwise the article's supplier catalog is used with
            // the same rules as ErmittleBGLieferant. Cancelling any dialog throws the abort
            // ApplicationException.
            WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeAb = Kms.MengeAb;
            LieferantenZuordnung lz = new LieferantenZuordnung();

            Artikel MatArt = Artikel.Load(VariantenID);
            // VariantenID 1 or lower means no real article, so the base article is looked at only
            // for higher IDs.
            bool Baugruppenmaterial = VariantenID > 1 ? MatArt.BasisArtikel.GetKostenHerstellung().Length > 0 : false;

            #region Technologiepreise

            if (MitTechnologiePreisenKalkuliert) {
                ArrayList arrMR = new ArrayList();
                RabattCollection RC = RabattCollection.materialPositionStaffelpreise(MatPosID, MatArt, Artikelbez);
                // If the material position has any price entries, the method returns inside this
                // branch. That return holds even when all entries were filtered out and no dialog
                // opened, so the assignment stays empty. Only a position with no price entries at
                // all falls through to the catalog.
                if (RC.Rabatte.Length > 0) {
                    for (int j = 0; j < RC.Rabatte.Length; j++) {
                        if (!RC.Rabatte[j].Lieferant.Auftragssperre && !RC.Rabatte[j].KalkulationSperre) {
                            arrMR.Add(RC.Rabatte[j]);
                        }
                    }

                    if (arrMR.Count > 0 || Baugruppenmaterial) {
                        string Titel = Translate(
                            "Staffel: {0}, Menge: {1}, Arbeitsgang: {2}-{3}",
                            MengeAb.ToString(anzahlNachkomma), Menge.ToString(anzahlNachkomma),
                            KalkAGGrundl.Nummer, KalkAGGrundl.Bezeichnung);

                        int MatVarArtID = 0;
                        int DefaultLieferant = 0;

                        // Without a real article the default supplier stays 0, and the choice is
                        // stored under variant 0.
                        if (MatArt != null && MatArt.ID > 1) {
                            MatVarArtID = MatArt.VariantenID;
                            DefaultLieferant = MaterialVoreinstellung.LadeLieferantID(MatVarArtID);
                        }

                        WarteWin?.Hide();

                        using (
                            LieferantenMAtAuswahlDialog LMAD =
                                new LieferantenMAtAuswahlDialog(
                                    arrMR, MatArt, Artikelbez, Titel, DefaultLieferant, false,
                                    Menge, Ekp)) {
                            if (LMAD.ShowDialog(this) != DialogResult.OK) {
                                throw new ApplicationException(abbruchDerKalkulation);
                            }

                            lz = LMAD.LieferantenZuordnung;
                            // In this branch a fixed supplier only marks an existing list entry. A
                            // missing entry is not added.
                            if (LMAD.FixerLieferant) {
                                if (LieferantenListe.ContainsKey(VariantenID)) {
                                    LieferantenListe[VariantenID].SetStaffelPasst();
                                }
                            }

                            MaterialVoreinstellung.Speichern(MatVarArtID, lz.LieferantID);
                        }

                        WarteWin?.Show(this);
                        Application.DoEvents();
                    }

                    return lz;
                }
            }

            #endregion Technologiepreise

            // Catalog path. It is used when technology prices are off or the position has no price
            // entries.
            if (MatArt != null && MatArt.ID > 1) {
                Lieferantenkatalog[] LK = KalkulationLieferantenCache.GetLieferantenkatalog(MatArt.ID);
                ArrayList arrLK = new ArrayList();
                for (int iI = 0; iI < LK.Length; iI++) {
                    if (!LK[iI].Lieferant.Auftragssperre && !LK[iI].Archiviert) {
                        arrLK.Add(LK[iI]);
                    }
                }

                if (arrLK.Count > 0 || Baugruppenmaterial) {
                    if (((LK != null) && (LK.Length > 1 || (LK.Length == 1 &&
                                                            LieferantenAuswahlDialog.PreiseEinzelnChecked &&
                                                            RabattCollection.EinkaufArtikelStaffelpreiseByKatalogartikel(
                                                                MatArt,
                                                                decimal.Zero, false, LK[0].ID).Rabatte.Length > 1))) ||
                        Baugruppenmaterial) {
                        string Titel = Translate(
                            "Staffel: {0}, Menge: {1}, Arbeitsgang: {2}-{3}",
                            MengeAb.ToString(anzahlNachkomma), Menge.ToString(anzahlNachkomma),
                            KalkAGGrundl.Nummer, KalkAGGrundl.Bezeichnung);

                        int MatVarArtID = MatArt.VariantenID;
                        int DefaultLieferant = MaterialVoreinstellung.LadeLieferantID(MatVarArtID);
                        // The technology passed to the dialog comes from the tier's calculation,
                        // and the ?. operators allow a null tier. This local aktKalkulation hides
                        // the form field of the same name.
                        Kalkulation aktKalkulation = Kms?.GetKalkulation;
                        Technologie aktTechnologie = aktKalkulation?.AktuelleTechnologie;

                        WarteWin?.Hide();

                        using (LieferantenAuswahlDialog LAD = new LieferantenAuswahlDialog(LK, MatArt, Titel,
                            DefaultLieferant,
                            Baugruppe, Menge, Ekp, aktTechnologie)) {
                            if (LAD.ShowDialog(this) != DialogResult.OK) {
                                throw new ApplicationException(abbruchDerKalkulation);
                            }

                            lz = LAD.LieferantenZuordnung;
                            // Unlike the other material branch, a fixed supplier is added here
                            // when the variant is not yet in the list. Later tiers can then reuse
                            // it through GetStaffelPasst.
                            if (LAD.FixerLieferant) {
                                if (!LieferantenListe.ContainsKey(VariantenID)) {
                                    LieferantenListe.Add(VariantenID, lz);
                                } else {
                                    LieferantenListe[VariantenID].SetStaffelPasst();
                                }
                            }

                            MaterialVoreinstellung.Speichern(MatVarArtID, lz.LieferantID);
                        }

                        WarteWin?.Show(this);
                        Application.DoEvents();
                    } else if (LK != null && LK.Length > 0) {
                        /* nur ein Beschaffer vorhanden, kein Auswahldialog notwendig */
                        lz.LieferantID = LK[0].LieferantenID;
                    }
                }
            }

            return lz;
        }

        private void ErmittleMaterialLieferant(KalkMengenStaffel KMS, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Losgroesse,
            KalkulationMatrix KM,
            ArrayList KalkGL, Dictionary<int, LieferantenZuordnung> LieferantenListe, Hashtable FLAnbieterListe,
            Hashtable MatRabatte, Hashtable FLRabatte, PPSEinrichtungKalkSchema KalkulationsSchema, bool MitTechnologiePreisenKalkuliert) {
            // Walks the operations of one level. Operations with a calculation block are skipped.
            // Normal assemblies recurse into their own operations with the same shared lists, so
            // the whole structure is handled in one pass per tier.
            foreach (KalkAGGrundlagen KalkAGGrundl in KalkGL) {
                if (!KalkAGGrundl.Kalkulationssperre) {
                    // The planned operation quantity comes from the matrix node. With no node, the
                    // previous value stays.
                    KalkNode kalkAGNode = KM.GetKalkNode(KalkAGGrundl.ID);
                    if (kalkAGNode != null) {
                        KalkAGGrundl.MengeAGSoll = kalkAGNode.Arbeitsgänge;
                    }

                    #region Materialkosten

                    // Suppliers for materials are chosen only under the FesterAnbieter schema.
                    // Under other schemas materials keep their stored supplier and price.
                    if (KalkulationsSchema == PPSEinrichtungKalkSchema.FesterAnbieter) {
                        foreach (KalkMatGrundlagen KalkMatGrundl in KalkAGGrundl.KalkMaterialien) {
                            int MatVarArtID = KalkMatGrundl.VariantenID;
                            if (MatVarArtID > 1) {
                                WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MatBezug =
                                    KalkMatGrundl.GetMaterialFaktorMitEinheit();
                                // The material quantity is based either on the operation's output
                                // quantity or on its planned operation quantity, as the material's
                                // reference setting says.
                                WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MatMenge =
                                    KalkMatGrundl.MaterialBezug == MatBgBezug.BezugAufAusbringgröße
                                        ? KalkulationMatrix.BerechneMaterialMenge(KalkAGGrundl.Ausbringmenge,
                                            KalkMatGrundl.MengeVar,
                                            KalkMatGrundl.MengeFix, MatBezug)
                                        : KalkulationMatrix.BerechneMaterialMenge(KalkAGGrundl.MengeAGSoll,
                                            KalkMatGrundl.MengeVar, KalkMatGrundl.MengeFix, MatBezug);

                                LieferantenZuordnung lz = new LieferantenZuordnung();
                                // A supplier fixed in an earlier tier is reused when its tier rule
                                // fits this quantity. Otherwise the material is looked up again,
                                // which may open a dialog.
                                if (LieferantenListe.ContainsKey(MatVarArtID)) {
                                    lz = LieferantenListe[MatVarArtID];
                                    if (!lz.GetStaffelPasst(MatMenge.Wert)) {
                                        lz = ErmittleMaterialLieferant(KMS, MatMenge, KalkAGGrundl, LieferantenListe,
                                            MatRabatte, KalkMatGrundl.MatPositionID,
                                            MatVarArtID, KalkMatGrundl.Bezeichnung, false, KalkMatGrundl.EK, MitTechnologiePreisenKalkuliert);
                                    }
                                } else {
                                    lz = ErmittleMaterialLieferant(KMS, MatMenge, KalkAGGrundl, LieferantenListe,
                                        MatRabatte, KalkMatGrundl.MatPositionID,
                                        MatVarArtID, KalkMatGrundl.Bezeichnung, false, KalkMatGrundl.EK, MitTechnologiePreisenKalkuliert);
                                }

                                // Supplier, price entry and purchase price are written into the
                                // basics and saved at once, inside the transaction the caller
                                // opened.
                                KalkMatGrundl.LieferantID = lz.LieferantID;
                                KalkMatGrundl.RabattID = lz.RabattID;
                                KalkMatGrundl.EK = lz.Ekp;
                                KalkMatGrundl.Save();
                            } else if (MitTechnologiePreisenKalkuliert) {
                                WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MatBezug = KalkMatGrundl.GetMaterialFaktorMitEinheit();
                                WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MatMenge =
                                    KalkMatGrundl.MaterialBezug == MatBgBezug.BezugAufAusbringgröße
                                        ? KalkulationMatrix.BerechneMaterialMenge(KalkAGGrundl.Ausbringmenge,
                                            KalkMatGrundl.MengeVar,
                                            KalkMatGrundl.MengeFix, MatBezug)
                                        : KalkulationMatrix.BerechneMaterialMenge(KalkAGGrundl.MengeAGSoll,
                                            KalkMatGrundl.MengeVar, KalkMatGrundl.MengeFix, MatBezug);

                                LieferantenZuordnung lz = ErmittleMaterialLieferant(KMS, MatMenge, KalkAGGrundl,
                                    LieferantenListe,
                                    MatRabatte, KalkMatGrundl.MatPositionID,
                                    MatVarArtID, KalkMatGrundl.Bezeichnung, false, KalkMatGrundl.EK, true);

                                KalkMatGrundl.LieferantID = lz.LieferantID;
                                KalkMatGrundl.RabattID = lz.RabattID;
                                KalkMatGrundl.EK = lz.Ekp;
                                KalkMatGrundl.Save();
                            }
                        }
                    }

                    #endregion Materialkosten

                    #region Kaufbaugruppenkosten

                    foreach (KalkBgGrundlagen KalkBGGL in KalkAGGrundl.KalkBaugruppen) {
                        WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MatMenge;
                        // Assemblies have no material factor. A zero value with the unit of
                        // MengeVar takes the place of that factor.
                        WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Zeroval =
                            new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit((decimal)0.0, KalkBGGL.MengeVar.AktEinheit);
                        MatMenge = KalkBGGL.BaugruppenBezug == MatBgBezug.BezugAufAusbringgröße
                            ? KalkulationMatrix.BerechneMaterialMenge(KalkAGGrundl.Ausbringmenge, KalkBGGL.MengeVar,
                                KalkBGGL.MengeFix, Zeroval)
                            : KalkulationMatrix.BerechneMaterialMenge(KalkAGGrundl.MengeAGSoll,
                                KalkBGGL.MengeVar, KalkBGGL.MengeFix, Zeroval);

                        // The first entry of s_Baugruppenbezugsart marks a normal assembly, which
                        // is calculated through its own operations. Any other reference type is
                        // handled as a purchased assembly below.
                        if (KalkBGGL.Baugruppenbezugsart == KalkBGGL.s_Baugruppenbezugsart[0]) {
                            /* normale Baugruppe */
                            ErmittleMaterialLieferant(KMS, KalkBGGL.Losgroesse, KM,
                                KalkBGGL.KalkArbeitsgänge,
                                LieferantenListe,
                                FLAnbieterListe, MatRabatte, FLRabatte,
                                KalkulationsSchema, MitTechnologiePreisenKalkuliert);
                            continue;
                        }

                        // A purchased assembly gets a supplier only under FesterAnbieter, and only
                        // while the setup does not have KalkBGkalkuliert set.
                        if (KalkulationsSchema == PPSEinrichtungKalkSchema.FesterAnbieter &&
                            !PPSEinrichtung.GetEinrichtung().KalkBGkalkuliert) {
                            /* Kaufbaugruppe */
                            int MatVarArtID = KalkBGGL.VariantenID;
                            if (MatVarArtID > 1) {
                                LieferantenZuordnung lz = new LieferantenZuordnung();
                                if (LieferantenListe.ContainsKey(MatVarArtID)) {
                                    lz = LieferantenListe[MatVarArtID];
                                    if (!lz.GetStaffelPasst(MatMenge.Wert)) {
                                        lz = ErmittleBGLieferant(KMS.MengeAb, MatMenge, KalkAGGrundl,
                                            LieferantenListe,
                                            MatVarArtID, decimal.Zero);
                                    }
                                } else {
                                    lz = ErmittleBGLieferant(KMS.MengeAb, MatMenge, KalkAGGrundl, LieferantenListe,
                                        MatVarArtID, decimal.Zero);
                                }

                                KalkBGGL.LieferantID = lz.LieferantID;
                                KalkBGGL.RabattID = lz.RabattID;
                                KalkBGGL.KatalogartikelID = lz.KatalogartikelID;
                                KalkBGGL.Save();
                            }
                        }
                    }

                    #endregion Kaufbaugruppenkosten

                    #region Fremdleistungskosten

                    // The subcontract of an operation is looked up under every schema. A provider
                    // fixed earlier is reused when it fits the planned operation quantity.
                    if (KalkAGGrundl.KalkFremdleistung != null) {
                        LieferantenZuordnung lz = new LieferantenZuordnung();
                        if (FLAnbieterListe.ContainsKey(KalkAGGrundl.KalkFremdleistung.TechPosID)) {
                            lz = (LieferantenZuordnung)FLAnbieterListe[KalkAGGrundl.KalkFremdleistung.TechPosID];
                            if (!lz.GetStaffelPasst(KalkAGGrundl.MengeAGSoll)) {
                                lz = ErmittleFremdleistungLieferant(KMS.MengeAb, KalkAGGrundl.MengeAGSoll,
                                    KalkAGGrundl,
                                    FLAnbieterListe, FLRabatte);
                            }
                        } else {
                            lz = ErmittleFremdleistungLieferant(KMS.MengeAb, KalkAGGrundl.MengeAGSoll,
                                KalkAGGrundl,
                                FLAnbieterListe, FLRabatte);
                        }

                        KalkAGGrundl.KalkFremdleistung.LieferantenID = lz.LieferantID;
                        KalkAGGrundl.KalkFremdleistung.RabattID = lz.RabattID;
                        KalkAGGrundl.KalkFremdleistung.Save();
                    }

                    #endregion Fremdleistungskosten
                }
            }
        }

        private string GetDocumentPath(string Column, int TechID) {
            // Reads the first row of the given column of Dokumentenpfade, makes sure it ends with
            // a separator and appends the ID as a folder. Example: "D:\Docs" and ID 17 give
            // "D:\Docs\17\". Any error, or no row, gives an empty result.
            string path = string.Empty;
            string query = "SELECT " + Column + " FROM Dokumentenpfade";
            try {
                using (IDataReaderEx reader =
                    User.Current.Datenbankverbindung.getResultReaderEx(query)) {
                    if (reader.Read()) {
                        path = reader.GetString(Column);
                        if (path[path.Length - 1] != Path.DirectorySeparatorChar)
                            path += Path.DirectorySeparatorChar;
                        path += TechID.ToString() + Path.DirectorySeparatorChar;
                    }
                }
            } catch {
            }

            return path;
        }

        /// <summary>
        /// Initialisierung des Kalkulationsform
        /// </summary>
        private void Init() {
            // The detail control gets the bold flag before the first calculation is loaded into
            // it.
            ucKalkulationErgebnis.ArbeitsgängeInFettdruck = agHervorhebenKlein;

            LeereMaskeLaden(tabControl);

            // The status combo appears only in the status mode with a technology. Otherwise it is
            // hidden and the technology picker is widened into its place. MaskenLaden repeats this
            // on every load.
            if (optionen == KalkFormModus.KalkulierenUndStatusänderungErlauben && aktTechTemp != null) {
                cobTechStatus.Protected = false;
                cobTechStatus.DropDownStyle = ComboBoxStyle.DropDownList;
                cobTechStatus.Items.Clear();
                cobTechStatus.Items.AddRange(TechnologieStatus.GetValues());
                cobTechStatus.SelectedItem = aktTechTemp.Status;
            }
            else {
                cobTechStatus.Visible = false;
                ucTechnologie.Size = new Size(484, 23);
            }

            ChangedHandlerInstallieren(tabControl);

            cbAktuell.Protected = true;
            ucKalkPrintOptions.Protected = true;

            kalkulationSuchPanel1.User = User.Current;
            kalkulationSuchPanel1.AktTechnologie = aktTechTemp;

            kalkulationSuchPanel1.KalkulationListView.SpaltenGeschützt = new int[11];

            tsDrucken.Visible = true;
            // aktTechTemp and its base article are dereferenced here, so the public constructor
            // needs a technology.
            tsWaWiÜberführen.ToolTipText =
                Translate(
                    "Überführen der Herstellkosten in den Produktionsartikel: '{0}' - F12",
                    aktTechTemp.BasisArtikel.DefaultVariante.Bezeichnung);
            // The four extra buttons go in at positions 3 to 6 in this order and so appear side by
            // side. The copy button is removed.
            toolStripBase.Items.Insert(3, tsWaWiÜberführen);
            toolStripBase.Items.Insert(4, tsGrafik);
            toolStripBase.Items.Insert(5, tsGrossAnsicht);
            toolStripBase.Items.Insert(6, tsArchivieren);
            toolStripBase.Items.Remove(tsKopieren);

            // These handlers drive the form: a change of selection loads the calculation, and
            // activating an entry starts edit mode.
            kalkulationSuchPanel1.KalkulationListView.SelectedIndexChanged += KalkulationListView_SelectedIndexChanged;
            kalkulationSuchPanel1.KalkulationListView.ItemActivate += KalkulationListView_ItemActivate;

            ucKalkStaffelErgebnis.ActiveListView.SelectedIndexChanged += ActiveListView_SelectedIndexChanged;
            // Multi-select lets Drucken and Archivieren handle several tiers in one go.
            ucKalkStaffelErgebnis.ActiveListView.MultiSelect = true;

            // The decimal constructor with 9990, scale 1 and the sign flag gives -999.0. Together
            // with the maximum below, the range becomes -999.0 to 999.0, replacing the limits set
            // when the controls were built.
            tbZuschlagMaterial.MinValue = new decimal(9990, 0, 0, true, 1);
            tbZuschlagMaschine.MinValue = new decimal(9990, 0, 0, true, 1);
            tbZuschlagLohn.MinValue = new decimal(9990, 0, 0, true, 1);
            tbZuschlagFL.MinValue = new decimal(9990, 0, 0, true, 1);

            tbZuschlagMaterial.MaxValue = new decimal(9990, 0, 0, false, 1);
            tbZuschlagMaschine.MaxValue = new decimal(9990, 0, 0, false, 1);
            tbZuschlagLohn.MaxValue = new decimal(9990, 0, 0, false, 1);
            tbZuschlagFL.MaxValue = new decimal(9990, 0, 0, false, 1);

            // "n4" shows the surcharges with four decimals.
            tbZuschlagMaterial.Format = "n4";
            tbZuschlagMaschine.Format = "n4";
            tbZuschlagLohn.Format = "n4";
            tbZuschlagFL.Format = "n4";

            neuKalkuliert = false;
        }

        private bool InsertFileToDocumentTable(string DocTable, int TechID, string PathName) {
            bool Result = false;

            // A missing file only returns false, with no error. Otherwise a row with the file's
            // metadata is added inside a transaction of its own.
            if (File.Exists(PathName)) {
                try {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    string DTquery = "SELECT * FROM " + DocTable;

                    ColumnDescriptor[] columns = { new ColumnDescriptor("aUser") };

                    ZephirDataTable objDataTable = new ZephirDataTable(User.Current.Datenbankverbindung,
                        DocTable,
                        DTquery,
                        columns,
                        new string[] { "ID" });
                    // A database error rolls back the row and is passed on to the caller, which
                    // reports it.
                    objDataTable.AddDataRow();
                    // The row links the file to the given ID through the document ID and records
                    // its path parts, timestamps and size.
                    objDataTable["dokumentenid"] = TechID;
                    objDataTable["aPfad"] = PathName;
                    objDataTable["aDateiName"] = Path.GetFileName(PathName);
                    objDataTable["aVerzeichnis"] = Path.GetDirectoryName(PathName);
                    // Substring(1) removes the leading dot, so ".pdf" becomes "pdf".
                    objDataTable["aTyp"] = Path.GetExtension(PathName).Substring(1);
                    objDataTable["DateErstellt"] = File.GetCreationTime(PathName);
                    objDataTable["DateGeaendert"] = File.GetLastWriteTime(PathName);
                    FileInfo fi = new FileInfo(PathName);
                    objDataTable["fpGroesse"] = fi.Length;
                    objDataTable["bMove"] = 0;
                    objDataTable["aQuelle"] = "";
                    // An empty description is replaced by a text with the current local date and
                    // time.
                    if (tbBeschreibung.Text == "") {
                        objDataTable["aBeschreibung"] = "Kalkulation vom " + DateTime.Now.ToString();
                    }
                    else {
                        objDataTable["aBeschreibung"] = tbBeschreibung.Text;
                    }

                    objDataTable["dateRunAt"] = DateTime.Now;
                    objDataTable["dateRunTo"] = 0;
                    // The target folder name is the ID, the same folder name that GetDocumentPath
                    // appends.
                    objDataTable["aZielVerzeichnis"] = TechID.ToString();
                    objDataTable["aPcName"] = SystemInformation.ComputerName;
                    objDataTable.Update();
                    User.Current.Datenbankverbindung.Commit();
                    Result = true;
                }
                catch {
                    User.Current.Datenbankverbindung.Rollback();
                    throw;
                }
            }

            return Result;
        }

        private bool InsertToDocumentControl(PreviewForm PF, string Name, string techNumber, int KalkNumber, int ID,
            string TableName) {
            string fnBase = "";
            string PathName = "";
            // Builds the file name from name, number and calculation number and replaces invalid
            // characters. The file goes in the ID folder of the Artikel document path, which is
            // created when missing. Any exception is shown with its type and the file name, and
            // the method returns false.
            try {
                fnBase = Name.Trim() + "_" + techNumber.Trim() + "_" + KalkNumber;
                fnBase = ValidateFileName(fnBase);

                string path = GetDocumentPath("Artikel", ID);

                if (path.Length > 0) {
                    if (!Directory.Exists(path)) {
                        Directory.CreateDirectory(path);
                    }
                }

                // This also catches an empty path from GetDocumentPath, for which no directory was
                // created.
                if (!Directory.Exists(path)) {
                    throw new DirectoryNotFoundException(Translate("Der Dokumentenpfad ist ungültig."));
                }

                string FileName = fnBase + ".pdf";
                int i = 0;
                // Picks a free name. Example: with "A_1_3.pdf" taken, the next tries are
                // "A_1_3(0).pdf", then "A_1_3(1).pdf", and so on.
                while (File.Exists(path + FileName)) {
                    FileName = fnBase + "(" + i++ + ").pdf";
                }

                fnBase = FileName;
                PathName = path + fnBase;

                // The check uses the final name including any counter, so long names can fail only
                // after the counter was added.
                if (PathName.Length >= MAX_PATH) {
                    throw new PathTooLongException(Translate(
                        "Der Dokumentenpfad ist länger als {0} Zeichen.", MAX_PATH));
                }

                PF.ExportToDisk(ExportFormatType.PortableDocFormat, PathName);
                // The file is registered only after the export has written it, because
                // InsertFileToDocumentTable skips files that do not exist.
                InsertFileToDocumentTable(TableName, ID, PathName);

                return true;
            }
            catch (Exception ex) {
                // The message shows the full path once it is known. Before that it shows the file
                // name base.
                string strErr = ex.Message + "\r\r" +
                                "Ausnahme: " + ex.GetType().ToString() + "\r" +
                                "Dateiname: " + (PathName == "" ? fnBase : PathName);

                MessageBox.Show(this, strErr, "Fehler", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
        }

        private bool InsertToDocumentControl(IKernel Kernel, ReportDocumentHolder Rdh, string Name,
            string TechNumber,
            int kalkNumber, int ID, string TableName) {
            string fnBase = "";
            string PathName = "";
            // Same steps as the PreviewForm overload, but the report is exported through the
            // kernel. true is returned only when the export and the database registration finish
            // without an exception.
            try {
                fnBase = Name.Trim() + "_" + TechNumber.Trim() + "_" + kalkNumber;
                fnBase = ValidateFileName(fnBase);

                string path = GetDocumentPath("Artikel", ID);

                if (path.Length > 0) {
                    if (!Directory.Exists(path)) {
                        Directory.CreateDirectory(path);
                    }
                }

                if (!Directory.Exists(path)) {
                    throw new DirectoryNotFoundException(Translate("Der Dokumentenpfad ist ungültig."));
                }

                string FileName = fnBase + ".pdf";
                int i = 0;
                while (File.Exists(path + FileName)) {
                    FileName = fnBase + "(" + i++ + ").pdf";
                }

                fnBase = FileName;
                PathName = path + fnBase;

                if (PathName.Length >= MAX_PATH) {
                    throw new PathTooLongException(Translate(
                        "Der Dokumentenpfad ist länger als {0} Zeichen.", MAX_PATH));
                }

                Kernel.ExportToDisk(
                    Rdh,
                    ExportFormatType2.PortableDocFormat,
                    PathName);
                InsertFileToDocumentTable(TableName, ID, PathName);
            }
            catch (Exception ex) {
                string strErr = ex.Message + "\r\r" +
                                "Ausnahme: " + ex.GetType().ToString() + "\r" +
                                "Dateiname: " + (PathName == "" ? fnBase : PathName);

                MessageBox.Show(this, strErr, "Fehler", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Startet das rekrusive Kalkulieren beginnend mit der ersten Arbeidsganggrundlage
        /// </summary>
        private void Kalkulieren(Kalkulation Kalk) {
            // Runs the calculator over every tier of the calculation in one transaction and shows
            // a wait window with progress. On any error it rolls back, shows a message unless the
            // user cancelled, sets Kalkulationsfehler and rethrows, so the caller's own rollback
            // and cleanup still run.
            KalkulationLieferantenCache.ClearCache();
            Kalkulation Kalkulation = Kalk;
            if (Kalkulation == null) {
                return;
            }

            // The supplier and subcontractor lists live for the whole run, so a supplier fixed in
            // one tier carries over to the following tiers.
            Dictionary<int, LieferantenZuordnung> LieferantenListe =
                new Dictionary<int, LieferantenZuordnung>();
            Hashtable FLAnbieterListe = new Hashtable();
            Hashtable FLRabatte = new Hashtable();

            dbConn.BeginTransaction();

            try {
                using (WarteWin = new WarteWin(Translate("Die Kalkulation erfolgt..."), true)) {
                    WarteWin.timer1.Start();
                    WarteWin.Show(this);
                    Application.DoEvents();
                    // Tiers are reloaded from the technology before the loop, so tiers stored just
                    // before this call are included.
                    Kalkulation.KalkulationCollection.ReLoad(Kalkulation.AktuelleTechnologie);

                    StringBuilder Error_messages = new StringBuilder();
                    // One matrix serves all tiers. ErmittleMaterialLieferant recalculates its
                    // quantities for each tier before suppliers are chosen.
                    PPSUtils.KalkulationMatrix KM = new PPSUtils.KalkulationMatrix(Kalkulation);

                    // Price-aware article caching is on only during the run, and the finally block
                    // turns it off again.
                    Artikel.CacheDataFromDBmitPreisen = true;

                    foreach (KalkMengenStaffel staffel in Kalkulation.KalkulationCollection) {
                        // A new material price table is made for each tier, while subcontract
                        // prices in FLRabatte are kept across tiers.
                        Hashtable FLRabattsatzTemp = new Hashtable();

                        // The supplier lookup uses the loop's current tier, the same one that is
                        // passed to Kalkulator.
                        ErmittleMaterialLieferant(staffel, Kalkulation, KM,
                            LieferantenListe, FLAnbieterListe,
                            FLRabattsatzTemp, FLRabatte);

                        if (!Kalkulation2.Kalkulator.KalkulierenOptionalMitCache(staffel, Kalkulation, true, KM, Error_messages,
                            false)) {
                            // The collected calculator messages are added to the exception text,
                            // so the error box shows them.
                            throw new Exception(Translate("Fehler bei der Kalkulation.") + "\r\n\r\n" + Error_messages);
                        }

                        neuKalkuliert = true;
                        WarteWin.PerformStep();
                        Application.DoEvents();
                    }

                    dbConn.Commit();

                    // Non-fatal messages collected during a successful run are shown after the
                    // commit.
                    if (Error_messages.Length > 0) {
                        ZephirEvents.Notification(Error_messages.ToString());
                    }
                }
            }
            catch (Exception ex) {
                dbConn.Rollback();
                // When the user cancels a supplier or subcontractor selection dialog, an
                // ApplicationException is thrown that carries exactly this text. In that case the
                // message box is skipped. Any other error message is
                // shown.
                if (ex.Message != abbruchDerKalkulation) {
                    MessageBox.Show(this, ex.Message, WindowsControlLibrary.Globalization.Sprachtools.S_Fehler,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

                Kalkulationsfehler = true;
                throw;
            }
            finally {
                Artikel.CacheDataFromDBmitPreisen = false;

                // The wait window is closed and the static field cleared, even on errors, so the
                // supplier methods no longer show it through ?. afterwards.
                if (WarteWin != null) {
                    WarteWin.bDenyClosing = false;
                    WarteWin.Close();
                    WarteWin = null;
                }
            }
        }

        private void KeineKalkulationAusgewählt() {
            // Ends editing through the base class, clears the mask unless pageflag is set, and
            // leaves no current calculation.
            BearbeitenVerlassen(true);
            if (!pageflag) {
                LeereMaskeLaden(this);
            }

            aktKalkulation = null;
            UpdateButtons();
        }

        protected override void Löschen() {
            if (aktKalkulation != null) {
                try {
                    // A current calculation gets a warning that another one has to be marked
                    // current. Answering No is the default button.
                    string message = (aktKalkulation.Status == true) ? Translate("Soll die aktuelle Kalkulation wirklich gelöscht werden?\r\nEine andere muss als aktuell markiert werden.")
                    : Translate("Soll die aktuelle Kalkulation wirklich gelöscht werden?");
                    if (MessageBox.Show(this,
                            message,
                            WindowsControlLibrary.Globalization.Sprachtools.S_Frage, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                        aktKalkulation.Delete();
                        if (aktKalkulation.Deleted) {
                            // The selected position is noted before the list is rebuilt, and the
                            // same position is selected afterwards. Example: deleting entry 2 of 5
                            // selects the entry that moved up to position 2. Nothing is selected
                            // when the list got shorter than that position.
                            int index = -1;
                            if (kalkulationSuchPanel1.KalkulationListView.SelectedIndices.Count > 0)
                                index = kalkulationSuchPanel1.KalkulationListView.SelectedIndices[0];
                            else
                                index = 0;
                            UpdateKalkulationsSuchPanel();
                            if (kalkulationSuchPanel1.KalkulationListView.Items.Count > index) {
                                kalkulationSuchPanel1.KalkulationListView.Items[index].Selected = true;
                                kalkulationSuchPanel1.KalkulationListView.Items[index].Focused = true;
                            }
                        }
                    }

                    MainWindow.Select();
                }
                catch (ApplicationException aex) {
                    ZephirEvents.Notification(aex);
                }
            }
        }

        protected override void MaskenLaden() {
            // isLoading blocks change handlers while filling. editiermodus is false during the
            // fill and restored at the end, and SetProtected then applies the edit state again.
            isLoading = true;
            bool editiermodus_old = editiermodus;
            editiermodus = false;
            // The tier list is emptied first, so it stays empty when no calculation or technology
            // is available.
            ucKalkStaffelErgebnis.ActiveListView.Empty();

            if (aktKalkulation != null && aktTechTemp != null) {
                ucTechnologie.Technologie = aktTechTemp;

                if (optionen == KalkFormModus.KalkulierenUndStatusänderungErlauben && aktTechTemp != null) {
                    cobTechStatus.Protected = false;
                    cobTechStatus.DropDownStyle = ComboBoxStyle.DropDownList;
                    cobTechStatus.Items.Clear();
                    cobTechStatus.Items.AddRange(TechnologieStatus.GetValues());
                    cobTechStatus.SelectedItem = aktTechTemp.Status;
                }
                else {
                    cobTechStatus.Visible = false;
                    ucTechnologie.Size = new Size(484, 23);
                }

                ucDateKalkAm.ZephirValue = aktKalkulation.ZuletztKalkAm;
                ucDateLetzteWaWiÜbernahme.ZephirValue = aktKalkulation.ZuletztInWawiÜbernommen;
                ucBearbKalk.Mitarbeiter = aktKalkulation.Bearbeiter;
                cbAktuell.Checked = aktKalkulation.Status;
                tbZuschlagMaterial.Value = aktKalkulation.FaktorMaterial;
                tbZuschlagFL.Value = aktKalkulation.FaktorFremdleistung;
                tbZuschlagLohn.Value = aktKalkulation.FaktorPersonal;
                tbZuschlagMaschine.Value = aktKalkulation.FaktorRessourcen;
                ucKalkPrintOptions.Flags = (KalkPrintOptions)aktKalkulation.DruckFlags;
                ucKalkPrintOptions.Refresh();
                // The currency button stays disabled until a tier is selected and its result
                // contains foreign currencies.
                buWährungen.Enabled = false;

                cbMaschinenkosten.Checked = aktKalkulation.MaschinenKosten;
                cbLohnkosten.Checked = aktKalkulation.LohnKosten;
                cbFremdleistungkosten.Checked = aktKalkulation.FremdleistungsKosten;
                cbMaterialkosten.Checked = aktKalkulation.MaterialKosten;
                tbBeschreibung.Text = aktKalkulation.Bezeichnung;
                cbTechnologiePreise.Checked = aktKalkulation.MitTechnologiePreisenKalkuliert;
                rtbKommentar.Text = string.Empty;
                // Texte[0] is read without a count check, so an existing long text has to contain
                // at least one text here.
                if (aktKalkulation.LangText != null) {
                    SprachText sprTxt = aktKalkulation.LangText.Texte[0];
                    if (sprTxt != null)
                        rtbKommentar.Rtf = sprTxt.Rtf;
                }

                lStrategie.Text = PPSEinrichtung.KalkulationsSchemaBezeichnung(aktKalkulation.GetPPSKalkulationsSchema());
                // The scrap label reads "abzügl." when scrap is taken off the production quantity
                // and "zuzügl." when it is added.
                if (aktKalkulation.AusschussNachProduktionsmenge) {
                    lAusschussBezug.Text = Translate("abzügl.");
                } else {
                    lAusschussBezug.Text = Translate("zuzügl.");
                }

                // The tier list is filled last, after all header fields show the calculation.
                ucKalkStaffelErgebnis.Init(aktKalkulation);
            }

            UpdateButtons();
            editiermodus = editiermodus_old;
            SetProtected();
            isLoading = false;
        }

        protected override void Neu() {
            // In edit mode the current search selection is cleared first.
            if (IstImEditiermodus && kalkulationSuchPanel1.ActiveListView.Items.Count > 0) {
                for (int i = 0; i < kalkulationSuchPanel1.ActiveListView.SelectedItems.Count; i++) {
                    if (kalkulationSuchPanel1.ActiveListView.SelectedItems[i].Selected) {
                        kalkulationSuchPanel1.ActiveListView.SelectedItems[i].Selected = false;
                    }
                }
            }

            // In this mode the user has to confirm before a calculation is made for a completed
            // production order, and answering No leaves everything unchanged.
            if (optionen == KalkFormModus.WarnenBeiNeuerKalkulation) {
                if (MessageBox.Show(this,
                        Translate(
                            "Der Fertigungsauftrag ist hat den Status 'abgeschlossen'.\r\nSoll dennoch eine neue Kalkulation erstellt werden?"),
                        Translate("Kalkulation erstellen"), MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No) {
                    return;
                }
            }

            Kalkulation NewKalk = null;
            Kalkulationsfehler = false;
            ZephirEvents.BeginCacheEvents();
            // The wrapper transaction is disposed before each modal dialog and restarted after it,
            // so no transaction stays open while the user is working in a dialog.
            using (var trans = Wrap(User.Current.Datenbankverbindung)) {
                try {
                    SetProtected();

                    NewKalk = new Kalkulation(aktTechTemp, true);

                    using (TechnologieChoozerDialog tcd = new TechnologieChoozerDialog(NewKalk)) {
                        var result = DialogResult.OK;
                        if (tcd.MustShow) {
                            trans.Dispose();
                            result = tcd.ShowDialog(this);
                            trans.Restart();
                        } else {
                            tcd.CreateKalkulationGrundlagenFromKalkulationTreeView();
                        }
                        string uncert = tcd.UnZertifiziert();
                        if (uncert.Length > 0) {
                            if (MessageBox.Show(this, Translate(
                                        @"Die Technologie der Baugruppe 
{0}

ist nicht zertifiziert.

Wollen Sie die Kalkulation ohne die Baugruppe durchführen?",
                                        new[] {
                                            uncert
                                        }),
                                    Translate("Nicht zertifizierte Baugruppen"),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes) {
                                result = DialogResult.OK;
                            } else {
                                result = DialogResult.Cancel;
                                ZephirEvents.Notification(
                                    Translate(
                                        "Kalkulation wurde durch den Benutzer abgebrochen"));
                            }
                        }

                        if (result == DialogResult.OK) {
                            using (KalkulationStaffelDialog KSD = new KalkulationStaffelDialog(aktTechTemp, NewKalk, zeigemenge)) {
                                // The technology's settings property is set to null and then read
                                // again for the dialog. If they are loaded, the dialog takes its
                                // starting parameters from them.
                                aktTechTemp.KalkulationsEinstellungen = null;
                                KSD.TechnologieKalkEinstellungen = aktTechTemp.KalkulationsEinstellungen;
                                if (KSD.TechnologieKalkEinstellungen.IsGeladen) {
                                    KSD.LadeParameterVonTechnologieKalkEinstellungen();
                                }

                                KSD.TechnologieID = aktTechTemp.ID;

                                trans.Dispose();
                                // The tier dialog opens over the caller's owner when there is one,
                                // otherwise over this form.
                                result = KSD.ShowDialog(Owner == null ? this : Owner);
                                trans.Restart();

                                if (result == DialogResult.OK) {
                                    // Schema and the technology-price flag come from the tier
                                    // dialog, not from the setup as in DefaultKalkulation.
                                    NewKalk.SetPPSKalkulationsSchema(KSD.KalkulationsSchema);
                                    NewKalk.MitTechnologiePreisenKalkuliert = KSD.MitTechnologiePreisenKalkulieren;

                                    NewKalk.Save();
                                    NewKalk.Bearbeiter = User.Current;

                                    // Kalkulieren uses the calculation stored just above. If it
                                    // fails, the catch below removes the new calculation again.
                                    Kalkulieren(NewKalk);
                                    repairStaffeln();
                                    Kalkulation.SetKalksNotActual(aktTechTemp);
                                    NewKalk.Status = true;

                                    NewKalk.SaveDateLastKalk();
                                    NewKalk.Save();
                                    NewKalk.LeaveEditmode();

                                    aktKalkulation = NewKalk;

                                    MaskenLaden();
                                    UpdateButtons();

                                    // neuen Datensatz der aktuellen Suche hinzufügen
                                    kalkulationSuchPanel1.ActiveListView.InsertNewItem(aktKalkulation.ID);
                                    kalkulationSuchPanel1.UpdateListView();
                                    kalkulationSuchPanel1.ActiveListView.SelectNextItem();

                                    History.SaveLogInfo(
                                        Translate("Technologie kalkuliert"),
                                        aktTechTemp, HistoryTables.Technologie);

                                    // The new entry is selected explicitly, which loads it through
                                    // the selection handler before the mask is refreshed.
                                    kalkulationSuchPanel1.KalkulationListView.FindByTag(NewKalk.ID).Selected = true;

                                    MaskenLaden();
                                    UpdateListViews();

                                    // Only the successful path ends in edit mode.
                                    StarteBearbeitenModus();
                                    return;
                                }
                            }
                        }
                    }

                    // Cancel path. A calculation that was never stored is stored first, so that
                    // Delete works on a stored record.
                    if (NewKalk.IsNew) {
                        NewKalk.Save();
                    }

                    NewKalk.LeaveEditmode();
                    NewKalk.Delete();

                    kalkulationSuchPanel1.UpdateListView();
                    kalkulationSuchPanel1.ActiveListView.SelectNextItem();
                    MaskenLaden();
                    UpdateListViews();
                }
                catch (System.Exception ex) {
                    // On errors the transaction is rolled back, all calculations of the technology
                    // are marked not current, and the new calculation is deleted.
                    trans.Rollback();
                    if (NewKalk != null && NewKalk.AktuelleTechnologie != null) {
                        Kalkulation.SetKalksNotActual(NewKalk.AktuelleTechnologie);
                        NewKalk.Save();
                        NewKalk.LeaveEditmode();
                        NewKalk.Delete();
                    }

                    // The buffered events are dropped before notifying. Errors from Kalkulieren
                    // are not reported again.
                    ZephirEvents.ClearCache();
                    if (!Kalkulationsfehler) {
                        ZephirEvents.Notification(ex);
                    }
                }
                finally {
                    if (ZephirEvents.IsCacheEventsActive) {
                        ZephirEvents.EndCacheEvents();
                    }
                }
            }
        }

        void repairStaffeln() {
            /* es darf nur 1 Staffel mit keiner Technologie geben. 
             * Falls Fehler davor (Kalkulationsfehler), kann ansonsten beim 
             * Wechsel des Technologiestatus Exception geworfen werden */
            dbConn.nonquery("update kalkulation set bAktuell = 0 where technologieid is null");
        }

        protected void SchnellKalkulation() {
            if (aktKalkulation == null) {
                // When no calculation is selected, the technology's current one is loaded. A
                // calculation without a number or without tiers goes to the normal
                // new-calculation flow instead.
                aktKalkulation = new Kalkulation(aktTechTemp);
            }
            if (aktKalkulation == null || aktKalkulation.Nummer == 0 ||
                       aktKalkulation.KalkulationCollection.Count == 0) {
                Neu();
                return;
            }

            // The search is restarted before the temporary calculation is created.
            kalkulationSuchPanel1.SucheBeginnen();
            Kalkulation tempKalk = null;
            ZephirEvents.BeginCacheEvents();
            try {
                SetProtected();
                // A fresh calculation receives the structure from the dialog. Surcharges and tiers
                // come from the calculation that was current.
                tempKalk = new Kalkulation(aktTechTemp, true);

                using (TechnologieChoozerDialog tcd = new TechnologieChoozerDialog(tempKalk)) {
                    var result = DialogResult.OK;
                    if (tcd.MustShow) {
                        result = tcd.ShowDialog(this);
                    } else {
                        tcd.CreateKalkulationGrundlagenFromKalkulationTreeView();
                    }

                    string uncert = tcd.UnZertifiziert();
                    if (uncert.Length > 0) {
                        if (MessageBox.Show(this, Translate(
                                    @"Die Technologie der Baugruppe 
{0}

ist nicht zertifiziert.

Möchten Sie die Kalkulation ohne die Baugruppe durchführen?",
                                    new[] {
                                        uncert
                                    }),
                                Translate("Nicht zertifizierte Baugruppen"),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes) {
                            result = DialogResult.OK;
                        } else {
                            result = DialogResult.Cancel;
                            ZephirEvents.Notification(
                                Translate(
                                    "Kalkulation wurde durch den Benutzer abgebrochen"));
                        }
                    }

                    if (result == DialogResult.OK) {
                        // aktKalkulation is not null here, so this branch always copies the
                        // surcharges of the current calculation.
                        if (aktKalkulation == null) {
                            ZuschlagsfaktorenSetzen(tempKalk);
                        } else {
                            ZuschlagsfaktorenSetzen(tempKalk, aktKalkulation.FaktorRessourcen,
                                aktKalkulation.FaktorMaterial, aktKalkulation.FaktorPersonal,
                                aktKalkulation.FaktorFremdleistung);
                        }

                        // The tiers of the current calculation are copied into the new one, so the
                        // quick run uses the same tier quantities.
                        aktKalkulation.KalkCollectionCopy(tempKalk);
                        // The schema always comes from the setup, not from technology settings or
                        // the tier dialog.
                        tempKalk.SetPPSKalkulationsSchema(aktPPSEinrichtung.GetPPSKalkulationsSchema());

                        tempKalk.Save();
                        tempKalk.Bearbeiter = User.Current;
                        // This transaction is opened before Kalkulieren, which opens and commits
                        // its own on the same connection. The commit below runs only if a
                        // transaction is still open.
                        dbConn.BeginTransaction();
                        Kalkulationsfehler = false;
                        Kalkulieren(tempKalk);
                        repairStaffeln();
                        Kalkulation.SetKalksNotActual(aktTechTemp);
                        tempKalk.Status = true;

                        tempKalk.SaveDateLastKalk();
                        tempKalk.Save();
                        tempKalk.LeaveEditmode();
                        if (dbConn.InTransaction)
                            dbConn.Commit();
                        aktKalkulation = tempKalk;
                        MaskenLaden();
                        UpdateButtons();

                        // neuen Datensatz der aktuellen Suche hinzufügen
                        kalkulationSuchPanel1.ActiveListView.InsertNewItem(aktKalkulation.ID);
                        kalkulationSuchPanel1.UpdateListView();
                        kalkulationSuchPanel1.ActiveListView.SelectNextItem();

                        History.SaveLogInfo(
                            Translate("Technologie kalkuliert"),
                            aktTechTemp, HistoryTables.Technologie);

                        MaskenLaden();
                        UpdateListViews();
                        return;
                    }
                }

                // Cancel path. The temporary calculation is stored and then deleted, and the list
                // and mask are refreshed.
                tempKalk.Save();
                tempKalk.LeaveEditmode();
                tempKalk.Delete();

                kalkulationSuchPanel1.UpdateListView();
                kalkulationSuchPanel1.ActiveListView.SelectNextItem();
                MaskenLaden();
                UpdateListViews();
            }
            catch (Exception ex) {
                // The rollback runs only while a transaction is open. The temporary calculation is
                // then removed, and all calculations of the technology are marked not current.
                if (dbConn.InTransaction)
                    dbConn.Rollback();
                if (tempKalk != null && tempKalk.AktuelleTechnologie != null) {
                    Kalkulation.SetKalksNotActual(tempKalk.AktuelleTechnologie);
                    tempKalk.Save();
                    tempKalk.LeaveEditmode();
                    tempKalk.Delete();
                }

                ZephirEvents.ClearCache();
                if (!Kalkulationsfehler) {
                    ZephirEvents.Notification(ex);
                }
            }
            finally {
                if (ZephirEvents.IsCacheEventsActive) {
                    ZephirEvents.EndCacheEvents();
                }
            }
        }

        private bool SelectListViewItem(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ZeigeMenge) {
            // Returns false only when there is no quantity or the tier list is empty. Otherwise it
            // returns true, whether or not a row could be selected.
            if (ZeigeMenge == null || ucKalkStaffelErgebnis.ActiveListView.Items.Count == 0) {
                return false;
            }

            ListViewItem lvi = null;
            // Selects the last tier whose starting quantity does not exceed the target, assuming
            // the rows are in ascending order. Example: tiers 1, 100 and 500 with target 250 stop
            // at 500, so 100 is selected. Rows with another unit category never stop the loop, and
            // the first row is always taken.
            foreach (ListViewItem objLVI in ucKalkStaffelErgebnis.ActiveListView.Items) {
                if (lvi != null) {
                    KalkMengenStaffel objKMS = objLVI.Tag as KalkMengenStaffel;
                    if (objKMS != null) {
                        if (objKMS.MengeAb.AktEinheit.Kategorie == ZeigeMenge.AktEinheit.Kategorie) {
                            if (objKMS.MengeAb > ZeigeMenge) {
                                break;
                            }
                        }
                    }
                }

                lvi = objLVI;
            }

            if (lvi != null) {
                ucKalkStaffelErgebnis.ActiveListView.Select();
                ucKalkStaffelErgebnis.ActiveListView.Focus();
                lvi.Selected = true;
                lvi.EnsureVisible();
            }

            return true;
        }

        private void SetProtected() {
            // Every field except the current flag, the description and the comment is always
            // locked. Those three unlock only while a calculation is loaded and edit mode is
            // active.
            ucTechnologie.Protected = true;
            ucDateKalkAm.Protected = true;
            ucDateLetzteWaWiÜbernahme.Protected = true;
            ucBearbKalk.Protected = true;
            cbAktuell.Protected = (aktKalkulation == null || !editiermodus);
            tbZuschlagMaterial.Protected = true;
            tbZuschlagFL.Protected = true;
            tbZuschlagLohn.Protected = true;
            tbZuschlagMaschine.Protected = true;
            cbFremdleistungkosten.Protected = true;
            cbLohnkosten.Protected = true;
            cbMaschinenkosten.Protected = true;
            cbMaterialkosten.Protected = true;
            cbTechnologiePreise.Protected = true;
            tbBeschreibung.Protected = (aktKalkulation == null || !editiermodus);
            rtbKommentar.Protected = (aktKalkulation == null || !editiermodus);

            ucKalkStaffelErgebnis.ActiveListView.Protected = true;
            ucKalkulationErgebnis.TreeListView.Protected = true;

            DecimalTextboxenEinfärben();
        }

        protected override bool Speichern() {
            // The order matters: dialog values are copied first, the technology status is stored
            // next, and only then is the calculation saved and edit mode left. Any error becomes a
            // notification and the method returns false.
            if (aktKalkulation == null) {
                return false;
            }

            try {
                DatenAusDialog();
                TechStatusSpeichern();
                aktKalkulation.Bearbeiter = User.Current;
                aktKalkulation.Save();
                Editiermodus(false);
                SetProtected();
                // Only this calculation's entry in the search list is refreshed.
                kalkulationSuchPanel1.UpdateListView(aktKalkulation);
                UpdateButtons();
                return true;
            }
            catch (Exception ex) {
                ZephirEvents.Notification(ex);
                return false;
            }
        }

        /// <summary>
        /// Startet den Bearbeiten-Modus, falls ein Datensatz ausgewählt ist
        /// </summary>
        private void StarteBearbeitenModus() {
            // Without a selected search entry this does nothing, whatever the caller asked for.
            if (kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0) {
                Bearbeiten();
            }
        }

        private void TechStatusSpeichern() {
            // The status is saved only if it differs from the stored one. An error while saving
            // or logging it restores the previous status in memory and is reported.
            if (optionen == KalkFormModus.KalkulierenUndStatusänderungErlauben && aktTechTemp != null &&
                aktTechTemp.Status != (TechnologieStatus)cobTechStatus.SelectedItem) {
                // The old status is kept both for the log text and to restore the in-memory value
                // if saving fails.
                TechnologieStatus altStatus = aktTechTemp.Status;
                try {
                    aktTechTemp.Status = (TechnologieStatus)cobTechStatus.SelectedItem;
                    aktTechTemp.Save();
                    History.SaveLogInfo(
                        "Technologiestatus von \"" + altStatus.Bezeichnung + "\" in \"" +
                        cobTechStatus.SelectedItem.ToString() + "\" geändert",
                        aktTechTemp, HistoryTables.Technologie);
                }
                catch (Exception ex) {
                    aktTechTemp.Status = altStatus;
                    ZephirEvents.Notification(ex);
                }
            }
        }

        private void TechStatusVerwerfen() {
            // Sets the combo back to the technology's stored status when it was changed in the
            // form.
            if (optionen == KalkFormModus.KalkulierenUndStatusänderungErlauben && aktTechTemp != null &&
                aktTechTemp.Status != (TechnologieStatus)cobTechStatus.SelectedItem) {
                cobTechStatus.SelectedItem = aktTechTemp.Status;
            }
        }

        private void TestKalkulation(Kalkulation kalk) {
            // Calculates all tiers without a wait window or result check. Scrap is taken from the
            // setup, and one material price table is used for all tiers. Errors are rolled back
            // and shown in a simple message box, and nothing is rethrown.
            KalkulationLieferantenCache.ClearCache();
            dbConn.BeginTransaction();
            try {
                StringBuilder Error_messages = new StringBuilder();
                kalk.AusschussNachProduktionsmenge = aktPPSEinrichtung.AusschussNachProduktionsmenge;

                Dictionary<int, LieferantenZuordnung> LieferantenListe =
                    new Dictionary<int, LieferantenZuordnung>();
                Hashtable MatRabatte = new Hashtable();
                Hashtable FLAnbieterListe = new Hashtable();
                Hashtable FLRabatte = new Hashtable();

                PPSUtils.KalkulationMatrix KM = new PPSUtils.KalkulationMatrix(kalk);

                // Plain article caching is switched on here, not the price-aware caching
                // Kalkulieren uses, and it is reset on both the success and the error path.
                Artikel.CacheDataFromDB = true;

                foreach (KalkMengenStaffel kms in kalk.KalkulationCollection) {
                    ErmittleMaterialLieferant(kms, kalk,
                         KM, LieferantenListe, FLAnbieterListe, MatRabatte, FLRabatte);

                    Kalkulation2.Kalkulator.KalkulierenOptionalMitCache(kms, kalk, true, KM, Error_messages, false);
                }

                Artikel.CacheDataFromDB = false;
                dbConn.Commit();

                if (Error_messages.Length > 0) {
                    ZephirEvents.Notification(Error_messages.ToString());
                }
            }
            catch (Exception ex) {
                Artikel.CacheDataFromDB = false;
                dbConn.Rollback();
                MessageBox.Show(this, ex.Message);
            }
        }

        protected override void UpdateButtons() {
            // Save and discard are enabled only for a changed or unsaved calculation.
            bool changed = aktKalkulation != null && (aktKalkulation.Modified || aktKalkulation.IsNew);
            tsVerwerfen.Enabled = changed;
            tsSpeichern.Enabled = changed;
            tsBearbeiten.Enabled = (aktKalkulation != null && !editiermodus);

            // Tools that work on a calculation need a search entry. Print and archive also need at
            // least one selected tier.
            if (kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0) {
                tsLöschen.Enabled = (aktKalkulation != null &&
                                     !aktKalkulation.IsNew && !editiermodus);
                tsBearbeiten.Enabled = (aktKalkulation != null && !editiermodus);
                if (tsWaWiÜberführen != null) {
                    tsWaWiÜberführen.Enabled = (aktKalkulation != null);
                }

                tsGrafik.Enabled = (aktKalkulation != null);
                tsGrossAnsicht.Enabled = (aktKalkulation != null);
                tsArchivieren.Enabled = (aktKalkulation != null && ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count > 0);
                tsDrucken.Enabled = (aktKalkulation != null && ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count > 0);
            } else {
                tsBearbeiten.Enabled = false;
                tsLöschen.Enabled = false;
                if (tsWaWiÜberführen != null) {
                    tsWaWiÜberführen.Enabled = false;
                }

                tsGrafik.Enabled = false;
                tsGrossAnsicht.Enabled = false;
                tsArchivieren.Enabled = false;
                tsDrucken.Enabled = false;
            }

            tsNeu.Enabled = true;


            // Display-only mode disables edit and new, whatever was set above.
            if (optionen == KalkFormModus.NurAnzeigen) {
                tsBearbeiten.Enabled = false;
                tsNeu.Enabled = false;
            }

            // This last assignment sets delete from the mode alone and replaces the value set
            // above.
            tsLöschen.Enabled = optionen == KalkFormModus.KalkulierenErlauben ||
                                optionen == KalkFormModus.KalkulierenUndStatusänderungErlauben;
        }

        private void UpdateKalkulationsSuchPanel() {
            // Removes the current calculation's entry from the list after a delete. If the entry
            // is not found, the search is run once more first. When it is found, the mask is
            // cleared and there is no current calculation.
            if (aktKalkulation != null) {
                ListViewItem lvi = kalkulationSuchPanel1.KalkulationListView.FindByTag(aktKalkulation.ID);

                if (lvi == null) {
                    kalkulationSuchPanel1.SucheBeginnen();
                    lvi = kalkulationSuchPanel1.KalkulationListView.FindByTag(aktKalkulation.ID);
                }

                if (lvi != null) {
                    kalkulationSuchPanel1.KalkulationListView.Items.Remove(lvi);
                    aktKalkulation = null;
                    editiermodus = false;
                    LeereMaskeLaden(tabControl);

                    kalkulationSuchPanel1.UpdateListView();
                }
            }
        }

        private void UpdateListViews() {
            // Reselects the tier for ZeigeMenge, or the first tier. With an empty tier list both
            // result controls are cleared.
            if (ucKalkStaffelErgebnis.ActiveListView.Items.Count > 0) {
                if (!SelectListViewItem(ZeigeMenge)) {
                    ucKalkStaffelErgebnis.Select();
                    ucKalkStaffelErgebnis.Focus();
                    ucKalkStaffelErgebnis.ActiveListView.Items[0].Selected = true;
                }
            } else {
                ucKalkStaffelErgebnis.Clear();
                ucKalkulationErgebnis.Clear();
            }
        }

        private string ValidateFileName(string StrFileName) {
            // Every character that is invalid in a file name is replaced with an underscore, and
            // the result is trimmed. Example: "Welle 10/20" becomes "Welle 10_20".
            foreach (char ch in Path.GetInvalidFileNameChars()) {
                StrFileName = StrFileName.Replace(ch, '_');
            }

            return StrFileName.Trim();
        }

        protected override void Verwerfen() {
            // The status combo is reset before the calculation rejects its changes, and the mask
            // is then reloaded from the restored values.
            TechStatusVerwerfen();
            if (aktKalkulation != null)
                aktKalkulation.Reject();
            Editiermodus(false);
            MaskenLaden();
        }

        private void ActiveListView_SelectedIndexChanged(object sender, EventArgs e) {
            // The currency button is disabled first and enabled again only when a newly chosen
            // tier has foreign currencies.
            buWährungen.Enabled = false;
            if (ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count == 0) {
                kms = null;
                ucKalkulationErgebnis.TreeListView.Empty();
            } else {
                KalkMengenStaffel k = (KalkMengenStaffel)ucKalkStaffelErgebnis.ActiveListView.SelectedItems[0].Tag;
                if (k != null) {
                    // The detail control is rebuilt only when a different tier gets selected, so
                    // reselecting the same tier keeps the view as it is.
                    if (kms == null || kms.ID != k.ID) {
                        kms = k;
                        ucKalkulationErgebnis.Init(kms, aktKalkulation);
                        fremdwährungen = ucKalkulationErgebnis.Fremdwährungen;
                        buWährungen.Enabled = (fremdwährungen.Count > 0);
                    }
                }
            }

            UpdateButtons();
        }

        private void buWährungen_Click(object sender, EventArgs e) {
            // Shows the foreign currencies collected for the current tier.
            using (Kalkulation2.Controls.FremdwährungenAnzeigenDialog FAD = new Kalkulation2.Controls.FremdwährungenAnzeigenDialog(fremdwährungen)) {
                FAD.ShowDialog(this);
            }
        }

        private void cbAktuell_CheckedChanged(object sender, EventArgs e) {
            // Ignored while loading or when the box is locked, which also covers values set by
            // MaskenLaden.
            if (isLoading || cbAktuell.Protected) {
                return;
            }

            bool update = false;

            try {
                if (cbAktuell.Checked == false) {
                    // The last current calculation cannot be switched off. The box is set back
                    // with the handler detached, so this handler does not run again.
                    if (Kalkulation.PrüfenObWeitereKalkVorhanden(aktTechTemp.ID) < 1) {
                        MessageBox.Show(this,
                            Translate(
                                "Die Standardkalkulation kann nicht auf 'nicht aktuell' formatiert werden, wenn keine weitere Kalkulation existiert."),
                            Translate("Kalkulation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        cbAktuell.CheckedChanged -= new EventHandler(this.cbAktuell_CheckedChanged);
                        cbAktuell.Checked = true;
                        cbAktuell.CheckedChanged += new EventHandler(this.cbAktuell_CheckedChanged);
                        return;
                    }
                }

                if (aktKalkulation != null) {
                    // ChangeActually may throw an ApplicationException, which is shown as a
                    // message. The finally block then reloads the mask and so restores the box.
                    aktKalkulation.ChangeActually(cbAktuell.Checked);
                }

                update = true;
            }
            catch (ApplicationException aex) {
                MessageBox.Show(this, aex.Message, WindowsControlLibrary.Globalization.Sprachtools.S_Achtung,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1);
            }
            finally {
                if (update) {
                    // After a successful change the search is run again and the current
                    // calculation of the technology is selected.
                    kalkulationSuchPanel1.SucheBeginnen();
                    LeereMaskeLaden(tabControl);
                    Editiermodus(false);
                    kalkulationSuchPanel1.SelectAktuelleKalkulation();
                }
                else {
                    MaskenLaden();
                }
            }
        }

        private void KalkulationListView_ItemActivate(object sender, EventArgs e) {
            // Activating an entry only starts edit mode. Loading it is done by the selection
            // handler.
            StarteBearbeitenModus();
        }

        /// <summary>Wird aufgerufen wenn die Auswahl eines Listenelements geändert wird</summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void KalkulationListView_SelectedIndexChanged(object sender, EventArgs e) {
            // Changes are saved only in edit mode, for a modified calculation, and only when the
            // user answers OK. With Cancel the next calculation replaces the object without
            // saving.
            if (editiermodus && aktKalkulation != null && aktKalkulation.Modified &&
                MessageBox.Show(this, Translate("Soll der aktuelle Inhalt gespeichert werden?"), WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question) == DialogResult.OK) {
                Speichern();
            }

            if (kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0) {
                // The list entry's Tag holds the calculation ID, and the calculation is loaded
                // fresh for the current technology.
                aktKalkulation = new Kalkulation(aktTechTemp,
                    (int)kalkulationSuchPanel1.KalkulationListView.SelectedItems[0].Tag);
                MaskenLaden();
            }
            else {
                BearbeitenVerlassen(true);
                aktKalkulation = null;
                LeereMaskeLaden(tabControl);
            }

            Editiermodus(false);
            kms = null;
            UpdateButtons();
        }

        protected override void OnClosing(CancelEventArgs e) {
            // DialogResult is always set to OK on closing, so callers cannot tell from it how the
            // form was left.
            KalkulationLieferantenCache.ClearCache();
            DialogResult = DialogResult.OK;
            MainWindow.Select();
            base.OnClosing(e);
        }

        /// <summary>
        /// Wird aufgerufen wenn ein Toolbar-Button angeklickt wird
        /// </summary>
        /// <param name="e">ToolStripItemClickedEventArgs</param>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e) {
            if (e.ClickedItem == tsWaWiÜberführen) {
                // The status chosen in the combo is stored before the check, so a technology
                // certified in this form can be transferred right away.
                TechStatusSpeichern();
                if (aktTechTemp.Status != TechnologieStatus.Zertifiziert) {
                    MessageBox.Show(this, Translate("Die Technologie besitzt nicht den Status \"Zertifiziert\"."),
                        WindowsControlLibrary.Globalization.Sprachtools.S_Achtung,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                    Select();
                    return;
                }

                var SpeicherTyp = EnumSpeichertyp.Zuschlagsfaktor;
                // When old manufacturing costs exist, the user picks the storage type. Yes
                // replaces them, the Cancel button captioned Überschreiben overwrites matching
                // tiers, and No keeps the surcharge-only default.
                if (aktKalkulation != null && Fertigungskosten.CheckVorhanden(aktKalkulation.VariantenID)) {
                    using (ZephirNichtMehrAnzeigenDlg ZMDlg = new ZephirNichtMehrAnzeigenDlg(false,
                        Translate("Im Artikel sind alte Herstellungskosten hinterlegt. Sollen diese gelöscht werden?") + "\r\n\r\n" +
                        Translate("Wählen Sie Überschreiben, wenn nur die alten Herstellungskosten mit den gleichen Mengenstaffeln überschrieben werden sollen."),
                        Translate("Kalkulation"),
                        MessageBoxButtons.YesNoCancel)) {
                        ZMDlg.CheckBoxVisible = false;
                        ZMDlg.SetButtonCaption(DialogResult.Cancel, Translate("Überschreiben"));
                        ZMDlg.ShowDialog(this);
                        if (ZMDlg.DialogResult == DialogResult.Yes) {
                            SpeicherTyp = EnumSpeichertyp.Herstellungskosten;
                        } else if (ZMDlg.DialogResult == DialogResult.Cancel) {
                            SpeicherTyp = EnumSpeichertyp.Zuschlagsfaktor_Herstellungskosten;
                        }
                    }
                }

                // A successful transfer is logged and the form closes.
                if (aktKalkulation != null && aktKalkulation.KalkulationInWaWi(SpeicherTyp)) {
                    MessageBox.Show(this,
                        Translate("Produktionskosten wurden für Produktionsartikel: '{0}' in die Warenwirtschaft übernommen.",
                            aktTechTemp.BasisArtikel.DefaultVariante.Bezeichnung),
                        Translate("Übernehmen"), MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    PPS.Planung.Technologien.Logging.History.SaveLogInfo(
                        "Kosten für Produktionsartikel: '" + aktTechTemp.BasisArtikel.DefaultVariante.Bezeichnung +
                        "' in Warenwirtschaft übernommen.",
                        aktTechTemp, PPS.Planung.Technologien.Logging.HistoryTables.Technologie);
                    Close();
                }
                else {
                    MessageBox.Show(this,
                        Translate(
                            "Fehler beim Überführen der Produktionskosten für Produktionsartikel: '{0}' in die Warenwirtschaft.",
                            aktTechTemp.BasisArtikel.DefaultVariante.Bezeichnung));
                }

                MaskenLaden();
            } else if (e.ClickedItem == tsGrafik) {
                /* Grafik */
                if (aktKalkulation != null &&
                    (tabControl.SelectedTab == tabGrundl || tabControl.SelectedTab == tabKalkPrintOptions)) {
                    // The chart opens only on the two tabs listed.
                    using (KalkulationGrafikDialog KGD = new KalkulationGrafikDialog(aktKalkulation)) {
                        KGD.ShowDialog(this);
                    }
                }
            } else if (e.ClickedItem == tsArchivieren) {
                Archivieren();
            } else if (e.ClickedItem == tsGrossAnsicht) {
                /* Großansicht */
                if (aktKalkulation != null &&
                    (tabControl.SelectedTab == tabGrundl || tabControl.SelectedTab == tabKalkPrintOptions)) {
                    // The large view returns the user's choice for bold highlighting, which is
                    // kept for the next opening and for saving.
                    using (KalkulationGrossAnsichtDialog KGD = new KalkulationGrossAnsichtDialog(aktKalkulation,
                        agHervorhebenGroß)) {
                        KGD.ShowDialog(this);
                        agHervorhebenGroß = KGD.AgHervorheben;
                    }
                }
            } else {
                base.OnToolstripItemClick(e);
            }
        }

        /// <summary>Bearbeitet Tastaturbefehle</summary>
        /// <param name="msg">Message</param>
        /// <param name="keyData">Keys</param>
        /// <returns>True, wenn Taste verarbeitet wurde, sonst false</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // Unlike the toolbar button, this key does not store the combo status first, and it
            // throws an ApplicationException instead of showing a message when the technology is
            // not certified. true is returned only when the transfer succeeded.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.AktuelleKalkulationInWawi)) {
                if (aktTechTemp != null && aktKalkulation != null) {
                    if (aktTechTemp.Status != TechnologieStatus.Zertifiziert) {
                        throw new ApplicationException(Translate(
                            "Die Technologie besitzt nicht den Status \"Zertifiziert\"."));
                    }

                    var SpeicherTyp = EnumSpeichertyp.Zuschlagsfaktor;
                    if (Fertigungskosten.CheckVorhanden(aktKalkulation.VariantenID)) {
                        using (ZephirNichtMehrAnzeigenDlg ZMDlg = new ZephirNichtMehrAnzeigenDlg(false,
                            Translate("Im Artikel sind alte Herstellungskosten hinterlegt. Sollen diese gelöscht werden?") + "\r\n" +
                            Translate("Wählen Sie Überschreiben, wenn nur die alten Herstellungskosten mit den gleichen Mengenstaffeln überschrieben werden sollen."),
                            Translate("Kalkulation"),
                            MessageBoxButtons.YesNoCancel)) {
                            ZMDlg.CheckBoxVisible = false;
                            ZMDlg.SetButtonCaption(DialogResult.Cancel, Translate("Überschreiben"));
                            ZMDlg.ShowDialog(this);
                            if (ZMDlg.DialogResult == DialogResult.Yes) {
                                SpeicherTyp = EnumSpeichertyp.Herstellungskosten;
                            } else if (ZMDlg.DialogResult == DialogResult.Cancel) {
                                SpeicherTyp = EnumSpeichertyp.Zuschlagsfaktor_Herstellungskosten;
                            }
                        }
                    }

                    if (aktKalkulation.KalkulationInWaWi(SpeicherTyp)) {
                        MessageBox.Show(this,
                            Translate(
                                "Produktionskosten wurden für Produktionsartikel: '{0}' in die Warenwirtschaft übernommen.",
                                aktTechTemp.BasisArtikel.DefaultVariante.Bezeichnung));
                        PPS.Planung.Technologien.Logging.History.SaveLogInfo(
                            "Kosten für Produktionsartikel: '" + aktTechTemp.BasisArtikel.DefaultVariante.Bezeichnung +
                            "' in Warenwirtschaft übernommen.",
                            aktTechTemp, PPS.Planung.Technologien.Logging.HistoryTables.Technologie);
                        Close();
                    }
                    else {
                        MessageBox.Show(this,
                            Translate(
                                "Fehler beim Überführen der Produktionskosten für Produktionsartikel: '{0}' in die Warenwirtschaft.",
                                aktTechTemp.BasisArtikel.DefaultVariante.Bezeichnung));
                        return false;
                    }

                    MaskenLaden();
                    return true;
                }

                return false;
            } else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.NeueKalkulation)) {
                // The key always counts as handled, even when SchnellKalkulation falls back to Neu
                // or stops.
                SchnellKalkulation();
                return true;
            } else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.VergrößertesKalkulationErgebnis)) {
                /* Großansicht */
                if (aktKalkulation != null && tabControl.SelectedTab == tabGrundl) {
                    // Handled only on the tab shown first. Elsewhere false goes back to the
                    // caller.
                    using (KalkulationGrossAnsichtDialog KGD = new KalkulationGrossAnsichtDialog(aktKalkulation,
                        agHervorhebenGroß)) {
                        KGD.ShowDialog(this);
                        agHervorhebenGroß = KGD.AgHervorheben;
                    }

                    return true;
                } else {
                    return false;
                }
            } else if (keyData == (Keys.Control | ZephirTastenBelegung.GetKey(ZephirKeyActions.VergrößertesKalkulationErgebnis))) {
                /* Grafik */
                if (aktKalkulation != null && tabControl.SelectedTab == tabGrundl) {
                    // Control combined with the large-view key opens the chart, again only on the
                    // tab shown first.
                    using (KalkulationGrafikDialog KGD = new KalkulationGrafikDialog(aktKalkulation)) {
                        KGD.ShowDialog(this);
                    }

                    return true;
                } else {
                    return false;
                }
            } else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ArchiviereKalkulation)) {
                // The key counts as handled even when Archivieren finds no selected tier.
                Archivieren();
                return true;
            } else {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        private void tabGrundl_Resize(object sender, EventArgs e) {
            // Keeps at least 50 pixels for the tier list by shrinking the details box. Example:
            // client height 400, header 279, splitter 15 and details 143 leave -37, so details
            // become 400-279-15-50 = 56.
            if (tabGrundl.Height > 200) {
                if ((tabGrundl.ClientSize.Height - gbKopf.Height - splitter.Height - gbDetails.Height) < 50) {
                    gbDetails.Height = (tabGrundl.ClientSize.Height - gbKopf.Height - splitter.Height - 50);
                }
            }
        }

        private void tbZuschläge_TextChanged(object sender, EventArgs e) {
            // Shared TextChanged handler of the four surcharge boxes.
            if (sender is DecimalTextBox) {
                DecimalTextboxEinfärben((DecimalTextBox)sender);
            }
        }

        /// <summary>
        /// Initialisierung der Kalkulation
        /// </summary>
        public static Kalkulation CreateKalkulation(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeGesamt, Technologie Technologie,
            bool BAusschussNachProduktionsmenge, System.Text.StringBuilder Error_messages) {
            /* aus dem Dialog Kalkulation */
            if (Technologie == null) {
                // Builds and calculates a single-tier calculation for a production order without
                // showing the form. It returns null for no technology or on any error, and the
                // error text is appended to Error_messages. When the structure dialog is not
                // confirmed, the transaction is still committed and the calculation is returned
                // without a tier.
                return null;
            }

            KalkulationLieferantenCache.ClearCache();
            // A missing message buffer is replaced locally, so a caller passing null does not get
            // the error text.
            if (Error_messages == null) {
                Error_messages = new System.Text.StringBuilder();
            }

            try {
                User.Current.Datenbankverbindung.BeginTransaction();
                /* Erstellen eines neuen Kalkulations-Datensatzes */
                Kalkulation NewKalk = new Kalkulation(Technologie, true);

                using (TechnologieChoozerDialog tcd = new TechnologieChoozerDialog(NewKalk)) {
                    var result = DialogResult.OK;
                    if (tcd.MustShow) {
                        result = tcd.ShowDialog(MainWindow);
                    } else {
                        tcd.CreateKalkulationGrundlagenFromKalkulationTreeView();
                    }

                    if (result == DialogResult.OK) {
                        ZuschlagsfaktorenSetzen(NewKalk);
                        // The caller's scrap setting applies unless loaded technology settings
                        // overwrite it below.
                        NewKalk.AusschussNachProduktionsmenge = BAusschussNachProduktionsmenge;

                        // The tier factor is 1.0 unless the technology settings have a tier whose
                        // starting quantity equals the total. Example: settings tiers 100 with
                        // factor 0.9 and 500 with 0.8, total 500, so the factor is 0.8.
                        Decimal tempfaktor = 1.0M;
                        if (Technologie.KalkulationsEinstellungen.IsGeladen) {
                            ZuschlagsfaktorenSetzenVonTechnologie(NewKalk, Technologie);
                            NewKalk.SetPPSKalkulationsSchema(Technologie.KalkulationsEinstellungen.KalkulationsSchema);
                            NewKalk.AusschussNachProduktionsmenge = Technologie.KalkulationsEinstellungen.AusschussNachProduktionsmenge;
                            foreach (KalkMengenStaffel kms in Technologie.KalkulationsEinstellungen.KalkulationCollection) {
                                if (kms.MengeAb == MengeGesamt) {
                                    tempfaktor = kms.Faktor;
                                    break;
                                }
                            }
                        }

                        // The only tier starts at the total quantity and is stored before the
                        // matrix is built, because the matrix reads the calculation.
                        KalkMengenStaffel NewKalkMS = new KalkMengenStaffel(NewKalk.KalkulationCollection, NewKalk);
                        NewKalkMS.MengeAb = MengeGesamt;
                        NewKalkMS.Faktor = tempfaktor;
                        NewKalkMS.Save();
                        NewKalk.Save();

                        PPSUtils.KalkulationMatrix KM = new PPSUtils.KalkulationMatrix(NewKalk);

                        Dictionary<int, LieferantenZuordnung> LieferantenListe =
                            new Dictionary<int, LieferantenZuordnung>();
                        Hashtable FLAnbieterListe = new Hashtable();
                        Hashtable FLRabatte = new Hashtable();

                        Artikel.CacheDataFromDB = true;
                        // Instance made through the private constructor, needed to call the
                        // instance supplier method and to own the wait window.
                        KalkulationForm parent = new KalkulationForm(Technologie);

                        /* die Kalkulation läuft rekursiv ab - startend bei der ersten Arbeidsganggrundlage */
                        using (WarteWin = new WarteWin(Translate("Kalkulation erfolgt..."), false)) {
                            WarteWin.timer1.Start();
                            WarteWin.Show(parent);
                            Application.DoEvents();

                            foreach (KalkMengenStaffel kms in NewKalk.KalkulationCollection) {
                                Hashtable FLRabattsatzTemp = new Hashtable();
                                parent.ErmittleMaterialLieferant(kms, NewKalk, KM, LieferantenListe,
                                    FLAnbieterListe, FLRabattsatzTemp, FLRabatte);
                                if (!Kalkulation2.Kalkulator.KalkulierenOptionalMitCache(kms, NewKalk, true, KM, Error_messages,
                                    false)) {
                                    // Unlike Kalkulieren, the collected messages are not added
                                    // here. They are already in Error_messages, which the catch
                                    // extends with this text.
                                    throw new Exception("Fehler bei der Kalkulation.");
                                }
                            }
                        }

                        Artikel.CacheDataFromDB = false;
                    }
                }

                User.Current.Datenbankverbindung.Commit();

                return NewKalk;
            }
            catch (Exception ex) {
                // Caching is turned off on both paths, and the rollback discards the whole
                // calculation.
                Artikel.CacheDataFromDB = false;
                User.Current.Datenbankverbindung.Rollback();

                Error_messages.Append(ex.Message);
                return null;
            }
            finally {
                // The static wait window is closed and cleared here as well, so a later run cannot
                // reach it through WarteWin.
                if (WarteWin != null) {
                    WarteWin.bDenyClosing = false;
                    WarteWin.Close();
                    WarteWin = null;
                }
            }
        }

        /// <summary>
        /// Takes surcharges and cost flags entirely from the PPS setup.
        /// </summary>
        private static void ZuschlagsfaktorenSetzen(Kalkulation NewKalk) {
            PPSEinrichtung aktEinrichtung = PPSEinrichtung.GetEinrichtung();
            NewKalk.FaktorRessourcen = aktEinrichtung.MaschineZuschlag;
            NewKalk.FaktorMaterial = aktEinrichtung.MaterialZuschlag;
            NewKalk.FaktorPersonal = aktEinrichtung.LohnZuschlag;
            NewKalk.FaktorFremdleistung = aktEinrichtung.FremdleistungZuschlag;
            NewKalk.MaterialKosten = aktEinrichtung.MaterialKosten;
            NewKalk.LohnKosten = aktEinrichtung.LohnKosten;
            NewKalk.FremdleistungsKosten = aktEinrichtung.FremdleistungsKosten;
            NewKalk.MaschinenKosten = aktEinrichtung.MaschinenKosten;
        }

        /// <summary>
        /// Uses the given surcharges, for example those of the calculation being repeated, but
        /// always takes the cost flags from the setup.
        /// </summary>
        private static void ZuschlagsfaktorenSetzen(Kalkulation NewKalk, Decimal FaktorRessourcen,
            Decimal FaktorMaterial, Decimal FaktorPersonal, Decimal FaktorFremdleistung) {
            PPSEinrichtung aktEinrichtung = PPSEinrichtung.GetEinrichtung();
            NewKalk.FaktorRessourcen = FaktorRessourcen;
            NewKalk.FaktorMaterial = FaktorMaterial;
            NewKalk.FaktorPersonal = FaktorPersonal;
            NewKalk.FaktorFremdleistung = FaktorFremdleistung;
            NewKalk.MaterialKosten = aktEinrichtung.MaterialKosten;
            NewKalk.LohnKosten = aktEinrichtung.LohnKosten;
            NewKalk.FremdleistungsKosten = aktEinrichtung.FremdleistungsKosten;
            NewKalk.MaschinenKosten = aktEinrichtung.MaschinenKosten;
        }

        /// <summary>
        /// Takes surcharges and cost flags from the technology's settings. Callers use it only when
        /// those settings are loaded.
        /// </summary>
        private static void ZuschlagsfaktorenSetzenVonTechnologie(Kalkulation NewKalk, Technologie AktTech) {
            NewKalk.FaktorRessourcen = AktTech.KalkulationsEinstellungen.MaschineZuschlag;
            NewKalk.FaktorMaterial = AktTech.KalkulationsEinstellungen.MaterialZuschlag;
            NewKalk.FaktorPersonal = AktTech.KalkulationsEinstellungen.LohnZuschlag;
            NewKalk.FaktorFremdleistung = AktTech.KalkulationsEinstellungen.FremdleistungZuschlag;
            NewKalk.MaschinenKosten = AktTech.KalkulationsEinstellungen.MaschineFlag;
            NewKalk.MaterialKosten = AktTech.KalkulationsEinstellungen.MaterialFlag;
            NewKalk.LohnKosten = AktTech.KalkulationsEinstellungen.LohnFlag;
            NewKalk.FremdleistungsKosten = AktTech.KalkulationsEinstellungen.FremdleistungFlag;
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The component container owns the image list and other non-control components created
            // with it.
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the tabs, header fields, surcharge boxes, result controls, extra toolbar buttons
        /// and the search panel. It wires the change, click and resize handlers and sets the
        /// starting sizes. Init later changes some of these values, such as the surcharge limits
        /// and the picker width.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(KalkulationForm));
            imageList1 = new ImageList(components);
            tabKalkPrintOptions = new TabPage();
            gbDruckparameter = new GroupBox();
            ucKalkPrintOptions = new KalkPrintCheckBoxes();
            tabGrundl = new TabPage();
            ucKalkStaffelErgebnis = new KalkulationStaffelErgebnisControl();
            gbKopf = new FocusableGroupBox();
            cbTechnologiePreise = new ZephirCheckBox();
            buWährungen = new Button();
            ucTechnologie = new TechnologiePicker();
            cobTechStatus = new ZephirComboBox();
            rtbKommentar = new ZephirRichTextBox();
            zephirLabel3 = new ZephirLabel();
            zephirLabel2 = new ZephirLabel();
            tbBeschreibung = new ZephirTextBox();
            lAusschussBezug = new ZephirLabel();
            zephirLabel1 = new ZephirLabel();
            gbZuschlagsfaktoren = new GroupBox();
            label5 = new ZephirLabel();
            tbZuschlagMaterial = new DecimalTextBox();
            tbZuschlagFL = new DecimalTextBox();
            tbZuschlagLohn = new DecimalTextBox();
            tbZuschlagMaschine = new DecimalTextBox();
            label13 = new ZephirLabel();
            label14 = new ZephirLabel();
            label15 = new ZephirLabel();
            label16 = new ZephirLabel();
            label12 = new ZephirLabel();
            label8 = new ZephirLabel();
            label9 = new ZephirLabel();
            gbSeparator = new GroupBox();
            cbMaterialkosten = new ZephirCheckBox();
            cbFremdleistungkosten = new ZephirCheckBox();
            cbLohnkosten = new ZephirCheckBox();
            cbMaschinenkosten = new ZephirCheckBox();
            lStrategie = new ZephirLabel();
            zLabel = new ZephirLabel();
            ucDateLetzteWaWiÜbernahme = new ZephirDatePicker();
            label11 = new ZephirLabel();
            label27 = new ZephirLabel();
            label26 = new ZephirLabel();
            ucBearbKalk = new UserPicker();
            ucDateKalkAm = new ZephirDatePicker();
            cbAktuell = new ZephirCheckBox();
            label1 = new ZephirLabel();
            splitter = new ZephirSplitter();
            gbDetails = new GroupBox();
            ucKalkulationErgebnis = new KalkulationErgebnisControl();
            tabControl = new ZephirTabControl();
            tsGrafik = new ToolStripButton();
            tsArchivieren = new ToolStripButton();
            tsGrossAnsicht = new ToolStripButton();
            tsWaWiÜberführen = new ToolStripButton();
            kalkulationSuchPanel1 = new KalkulationSuchPanel();
            panelDetails.SuspendLayout();
            splitterDetails.SuspendLayout();
            buttonpanel.SuspendLayout();
            tabKalkPrintOptions.SuspendLayout();
            gbDruckparameter.SuspendLayout();
            tabGrundl.SuspendLayout();
            gbKopf.SuspendLayout();
            gbZuschlagsfaktoren.SuspendLayout();
            gbSeparator.SuspendLayout();
            gbDetails.SuspendLayout();
            tabControl.SuspendLayout();
            SuspendLayout();
            // 
            // panelDetails
            // 
            panelDetails.Controls.Add(tabControl);
            panelDetails.Location = new Point(390, 45);
            panelDetails.Size = new Size(670, 560);
            // 
            // splitterDetails
            // 
            splitterDetails.Location = new Point(369, 45);
            splitterDetails.MinExtra = 375;
            splitterDetails.MinSize = 670;
            splitterDetails.Size = new Size(21, 560);
            // 
            // buttonD
            // 
            buttonD.Location = new Point(0, 1243);
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.Images.SetKeyName(0, "");
            imageList.Images.SetKeyName(1, "");
            imageList.Images.SetKeyName(2, "");
            imageList.Images.SetKeyName(3, "");
            imageList.Images.SetKeyName(4, "");
            imageList.Images.SetKeyName(5, "");
            imageList.Images.SetKeyName(6, "");
            imageList.Images.SetKeyName(7, "");
            imageList.Images.SetKeyName(8, "");
            imageList.Images.SetKeyName(9, "");
            imageList.Images.SetKeyName(10, "");
            imageList.Images.SetKeyName(11, "");
            imageList.Images.SetKeyName(12, "");
            imageList.Images.SetKeyName(13, "");
            imageList.Images.SetKeyName(14, "");
            imageList.Images.SetKeyName(15, "");
            imageList.Images.SetKeyName(16, "");
            imageList.Images.SetKeyName(17, "");
            imageList.Images.SetKeyName(18, "");
            imageList.Images.SetKeyName(19, "");
            imageList.Images.SetKeyName(20, "");
            // 
            // buttonpanel
            // 
            buttonpanel.Location = new Point(0, 568);
            buttonpanel.Size = new Size(369, 37);
            // 
            // imageList1
            // 
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "");
            imageList1.Images.SetKeyName(1, "");
            imageList1.Images.SetKeyName(2, "");
            imageList1.Images.SetKeyName(3, "");
            imageList1.Images.SetKeyName(4, "");
            // 
            // tabKalkPrintOptions
            // 
            tabKalkPrintOptions.Controls.Add(gbDruckparameter);
            tabKalkPrintOptions.Location = new Point(4, 24);
            tabKalkPrintOptions.Name = "tabKalkPrintOptions";
            tabKalkPrintOptions.Size = new Size(662, 310);
            tabKalkPrintOptions.TabIndex = 4;
            tabKalkPrintOptions.Text = "Druckoptionen";
            // 
            // gbDruckparameter
            // 
            gbDruckparameter.Controls.Add(ucKalkPrintOptions);
            gbDruckparameter.Dock = DockStyle.Fill;
            gbDruckparameter.Location = new Point(0, 0);
            gbDruckparameter.Name = "gbDruckparameter";
            gbDruckparameter.Size = new Size(662, 310);
            gbDruckparameter.TabIndex = 0;
            gbDruckparameter.TabStop = false;
            gbDruckparameter.Text = "Druckparameter";
            // 
            // ucKalkPrintOptions
            // 
            ucKalkPrintOptions.Dock = DockStyle.Fill;
            ucKalkPrintOptions.Location = new Point(3, 17);
            ucKalkPrintOptions.Name = "ucKalkPrintOptions";
            ucKalkPrintOptions.Protected = false;
            ucKalkPrintOptions.Size = new Size(656, 290);
            ucKalkPrintOptions.TabIndex = 0;
            // 
            // tabGrundl
            // 
            tabGrundl.Controls.Add(ucKalkStaffelErgebnis);
            tabGrundl.Controls.Add(gbKopf);
            tabGrundl.Controls.Add(splitter);
            tabGrundl.Controls.Add(gbDetails);
            tabGrundl.Location = new Point(4, 24);
            tabGrundl.Name = "tabGrundl";
            tabGrundl.Size = new Size(662, 532);
            tabGrundl.TabIndex = 5;
            tabGrundl.Text = "Summenkalkulation";
            tabGrundl.Resize += new EventHandler(tabGrundl_Resize);
            // 
            // ucKalkStaffelErgebnis
            // 
            ucKalkStaffelErgebnis.Dock = DockStyle.Fill;
            ucKalkStaffelErgebnis.Location = new Point(0, 279);
            ucKalkStaffelErgebnis.Name = "ucKalkStaffelErgebnis";
            ucKalkStaffelErgebnis.Size = new Size(662, 95);
            ucKalkStaffelErgebnis.TabIndex = 104;
            // 
            // gbKopf
            // 
            gbKopf.BackColor = SystemColors.Control;
            gbKopf.Controls.Add(cbTechnologiePreise);
            gbKopf.Controls.Add(buWährungen);
            gbKopf.Controls.Add(ucTechnologie);
            gbKopf.Controls.Add(cobTechStatus);
            gbKopf.Controls.Add(rtbKommentar);
            gbKopf.Controls.Add(zephirLabel3);
            gbKopf.Controls.Add(zephirLabel2);
            gbKopf.Controls.Add(tbBeschreibung);
            gbKopf.Controls.Add(lAusschussBezug);
            gbKopf.Controls.Add(zephirLabel1);
            gbKopf.Controls.Add(gbZuschlagsfaktoren);
            gbKopf.Controls.Add(gbSeparator);
            gbKopf.Controls.Add(lStrategie);
            gbKopf.Controls.Add(zLabel);
            gbKopf.Controls.Add(ucDateLetzteWaWiÜbernahme);
            gbKopf.Controls.Add(label11);
            gbKopf.Controls.Add(label27);
            gbKopf.Controls.Add(label26);
            gbKopf.Controls.Add(ucBearbKalk);
            gbKopf.Controls.Add(ucDateKalkAm);
            gbKopf.Controls.Add(cbAktuell);
            gbKopf.Controls.Add(label1);
            gbKopf.Dock = DockStyle.Top;
            gbKopf.Location = new Point(0, 0);
            gbKopf.Name = "gbKopf";
            gbKopf.Size = new Size(662, 279);
            gbKopf.TabIndex = 88;
            gbKopf.TabStop = false;
            gbKopf.Text = "Kalkulation";
            // 
            // cbTechnologiePreise
            // 
            cbTechnologiePreise.AutoSize = true;
            cbTechnologiePreise.Location = new Point(13, 255);
            cbTechnologiePreise.Name = "cbTechnologiePreise";
            cbTechnologiePreise.Protected = true;
            cbTechnologiePreise.Size = new Size(275, 19);
            cbTechnologiePreise.TabIndex = 111;
            cbTechnologiePreise.TabStop = false;
            cbTechnologiePreise.Text = "Mit technologiespezifischen Preisen kalkuliert";
            cbTechnologiePreise.UseVisualStyleBackColor = true;
            // 
            // buWährungen
            // 
            buWährungen.Enabled = false;
            buWährungen.ImageAlign = ContentAlignment.TopLeft;
            buWährungen.ImageIndex = 4;
            buWährungen.ImageList = imageList1;
            buWährungen.Location = new Point(628, 221);
            buWährungen.Name = "buWährungen";
            buWährungen.Size = new Size(28, 28);
            buWährungen.TabIndex = 110;
            toolTip.SetToolTip(buWährungen, "Umrechnungskurse Fremdwährungen");
            buWährungen.Click += new EventHandler(buWährungen_Click);
            // 
            // ucTechnologie
            // 
            ucTechnologie.Location = new Point(90, 19);
            ucTechnologie.Name = "ucTechnologie";
            ucTechnologie.Protected = true;
            ucTechnologie.Size = new Size(366, 23);
            ucTechnologie.TabIndex = 89;
            ucTechnologie.TabStop = false;
            // 
            // cobTechStatus
            // 
            cobTechStatus.BackColor = SystemColors.Window;
            cobTechStatus.ForeColor = SystemColors.ControlText;
            cobTechStatus.FormattingEnabled = true;
            cobTechStatus.Location = new Point(456, 19);
            cobTechStatus.Name = "cobTechStatus";
            cobTechStatus.SelectedID = 0;
            cobTechStatus.Size = new Size(118, 23);
            cobTechStatus.TabIndex = 109;
            // 
            // rtbKommentar
            // 
            rtbKommentar.AcceptsTab = true;
            rtbKommentar.BackColor = Color.Beige;
            rtbKommentar.HideSelection = false;
            rtbKommentar.IsBeschreibung = true;
            rtbKommentar.Location = new Point(90, 66);
            rtbKommentar.Name = "rtbKommentar";
            rtbKommentar.Protected = true;
            rtbKommentar.ReadOnly = true;
            rtbKommentar.Size = new Size(566, 42);
            rtbKommentar.TabIndex = 108;
            rtbKommentar.TabStop = false;
            rtbKommentar.Text = "";
            // 
            // zephirLabel3
            // 
            zephirLabel3.Location = new Point(6, 64);
            zephirLabel3.Name = "zephirLabel3";
            zephirLabel3.Size = new Size(80, 24);
            zephirLabel3.TabIndex = 107;
            zephirLabel3.Text = "Kommentar";
            zephirLabel3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            zephirLabel2.Location = new Point(6, 41);
            zephirLabel2.Name = "zephirLabel2";
            zephirLabel2.Size = new Size(80, 24);
            zephirLabel2.TabIndex = 105;
            zephirLabel2.Text = "Bezeichnung";
            zephirLabel2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbBeschreibung
            // 
            tbBeschreibung.BackColor = Color.Beige;
            tbBeschreibung.ForeColor = SystemColors.ControlText;
            tbBeschreibung.Location = new Point(90, 43);
            tbBeschreibung.Name = "tbBeschreibung";
            tbBeschreibung.Protected = true;
            tbBeschreibung.ReadOnly = true;
            tbBeschreibung.Size = new Size(566, 21);
            tbBeschreibung.TabIndex = 91;
            tbBeschreibung.TabStop = false;
            // 
            // lAusschussBezug
            // 
            lAusschussBezug.Location = new Point(570, 139);
            lAusschussBezug.Name = "lAusschussBezug";
            lAusschussBezug.Size = new Size(80, 20);
            lAusschussBezug.TabIndex = 103;
            lAusschussBezug.Text = "unbekannt";
            lAusschussBezug.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            zephirLabel1.Location = new Point(463, 139);
            zephirLabel1.Name = "zephirLabel1";
            zephirLabel1.Size = new Size(101, 20);
            zephirLabel1.TabIndex = 102;
            zephirLabel1.Text = "Ausschuss:";
            zephirLabel1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // gbZuschlagsfaktoren
            // 
            gbZuschlagsfaktoren.Controls.Add(label5);
            gbZuschlagsfaktoren.Controls.Add(tbZuschlagMaterial);
            gbZuschlagsfaktoren.Controls.Add(tbZuschlagFL);
            gbZuschlagsfaktoren.Controls.Add(tbZuschlagLohn);
            gbZuschlagsfaktoren.Controls.Add(tbZuschlagMaschine);
            gbZuschlagsfaktoren.Controls.Add(label13);
            gbZuschlagsfaktoren.Controls.Add(label14);
            gbZuschlagsfaktoren.Controls.Add(label15);
            gbZuschlagsfaktoren.Controls.Add(label16);
            gbZuschlagsfaktoren.Controls.Add(label12);
            gbZuschlagsfaktoren.Controls.Add(label8);
            gbZuschlagsfaktoren.Controls.Add(label9);
            gbZuschlagsfaktoren.Location = new Point(6, 161);
            gbZuschlagsfaktoren.Name = "gbZuschlagsfaktoren";
            gbZuschlagsfaktoren.Size = new Size(651, 51);
            gbZuschlagsfaktoren.TabIndex = 101;
            gbZuschlagsfaktoren.TabStop = false;
            gbZuschlagsfaktoren.Text = "Zuschlagsfaktoren auf";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = Color.Transparent;
            label5.Location = new Point(469, 24);
            label5.Name = "label5";
            label5.Size = new Size(18, 15);
            label5.TabIndex = 85;
            label5.Text = "%";
            label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbZuschlagMaterial
            // 
            tbZuschlagMaterial.BackColor = Color.Beige;
            tbZuschlagMaterial.ForeColor = SystemColors.ControlText;
            tbZuschlagMaterial.Location = new Point(560, 22);
            tbZuschlagMaterial.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            tbZuschlagMaterial.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            tbZuschlagMaterial.Name = "tbZuschlagMaterial";
            tbZuschlagMaterial.Protected = true;
            tbZuschlagMaterial.ReadOnly = true;
            tbZuschlagMaterial.Size = new Size(61, 21);
            tbZuschlagMaterial.TabIndex = 99;
            tbZuschlagMaterial.TabStop = false;
            tbZuschlagMaterial.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            tbZuschlagMaterial.TextChanged += new EventHandler(tbZuschläge_TextChanged);
            // 
            // tbZuschlagFL
            // 
            tbZuschlagFL.BackColor = Color.Beige;
            tbZuschlagFL.ForeColor = SystemColors.ControlText;
            tbZuschlagFL.Location = new Point(406, 22);
            tbZuschlagFL.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            tbZuschlagFL.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            tbZuschlagFL.Name = "tbZuschlagFL";
            tbZuschlagFL.Protected = true;
            tbZuschlagFL.ReadOnly = true;
            tbZuschlagFL.Size = new Size(60, 21);
            tbZuschlagFL.TabIndex = 98;
            tbZuschlagFL.TabStop = false;
            tbZuschlagFL.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            tbZuschlagFL.TextChanged += new EventHandler(tbZuschläge_TextChanged);
            // 
            // tbZuschlagLohn
            // 
            tbZuschlagLohn.BackColor = Color.Beige;
            tbZuschlagLohn.ForeColor = SystemColors.ControlText;
            tbZuschlagLohn.Location = new Point(225, 22);
            tbZuschlagLohn.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            tbZuschlagLohn.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            tbZuschlagLohn.Name = "tbZuschlagLohn";
            tbZuschlagLohn.Protected = true;
            tbZuschlagLohn.ReadOnly = true;
            tbZuschlagLohn.Size = new Size(60, 21);
            tbZuschlagLohn.TabIndex = 97;
            tbZuschlagLohn.TabStop = false;
            tbZuschlagLohn.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            tbZuschlagLohn.TextChanged += new EventHandler(tbZuschläge_TextChanged);
            // 
            // tbZuschlagMaschine
            // 
            tbZuschlagMaschine.BackColor = Color.Beige;
            tbZuschlagMaschine.ForeColor = SystemColors.ControlText;
            tbZuschlagMaschine.Location = new Point(83, 22);
            tbZuschlagMaschine.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            tbZuschlagMaschine.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            tbZuschlagMaschine.Name = "tbZuschlagMaschine";
            tbZuschlagMaschine.Protected = true;
            tbZuschlagMaschine.ReadOnly = true;
            tbZuschlagMaschine.Size = new Size(60, 21);
            tbZuschlagMaschine.TabIndex = 96;
            tbZuschlagMaschine.TabStop = false;
            tbZuschlagMaschine.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            tbZuschlagMaschine.TextChanged += new EventHandler(tbZuschläge_TextChanged);
            // 
            // label13
            // 
            label13.Location = new Point(492, 23);
            label13.Name = "label13";
            label13.Size = new Size(62, 18);
            label13.TabIndex = 80;
            label13.Text = "Material";
            label13.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            label14.Location = new Point(306, 23);
            label14.Name = "label14";
            label14.Size = new Size(95, 18);
            label14.TabIndex = 79;
            label14.Text = "Fremdleistung";
            label14.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            label15.Location = new Point(166, 23);
            label15.Name = "label15";
            label15.Size = new Size(53, 18);
            label15.TabIndex = 78;
            label15.Text = "Lohn";
            label15.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            label16.Location = new Point(8, 23);
            label16.Name = "label16";
            label16.Size = new Size(67, 18);
            label16.TabIndex = 77;
            label16.Text = "Maschinen";
            label16.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.BackColor = Color.Transparent;
            label12.Location = new Point(624, 24);
            label12.Name = "label12";
            label12.Size = new Size(18, 15);
            label12.TabIndex = 76;
            label12.Text = "%";
            label12.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.BackColor = Color.Transparent;
            label8.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            label8.Location = new Point(146, 24);
            label8.Name = "label8";
            label8.Size = new Size(18, 15);
            label8.TabIndex = 74;
            label8.Text = "%";
            label8.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.BackColor = Color.Transparent;
            label9.Location = new Point(287, 24);
            label9.Name = "label9";
            label9.Size = new Size(18, 15);
            label9.TabIndex = 75;
            label9.Text = "%";
            label9.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // gbSeparator
            // 
            gbSeparator.Controls.Add(cbMaterialkosten);
            gbSeparator.Controls.Add(cbFremdleistungkosten);
            gbSeparator.Controls.Add(cbLohnkosten);
            gbSeparator.Controls.Add(cbMaschinenkosten);
            gbSeparator.Location = new Point(6, 214);
            gbSeparator.Name = "gbSeparator";
            gbSeparator.Size = new Size(618, 40);
            gbSeparator.TabIndex = 100;
            gbSeparator.TabStop = false;
            gbSeparator.Text = "Kalkulation der";
            // 
            // cbMaterialkosten
            // 
            cbMaterialkosten.AutoSize = true;
            cbMaterialkosten.Location = new Point(488, 16);
            cbMaterialkosten.Name = "cbMaterialkosten";
            cbMaterialkosten.Protected = true;
            cbMaterialkosten.Size = new Size(106, 19);
            cbMaterialkosten.TabIndex = 103;
            cbMaterialkosten.TabStop = false;
            cbMaterialkosten.Text = "Materialkosten";
            // 
            // cbFremdleistungkosten
            // 
            cbFremdleistungkosten.AutoSize = true;
            cbFremdleistungkosten.Location = new Point(308, 16);
            cbFremdleistungkosten.Name = "cbFremdleistungkosten";
            cbFremdleistungkosten.Protected = true;
            cbFremdleistungkosten.Size = new Size(150, 19);
            cbFremdleistungkosten.TabIndex = 102;
            cbFremdleistungkosten.TabStop = false;
            cbFremdleistungkosten.Text = "Fremdleistungskosten";
            // 
            // cbLohnkosten
            // 
            cbLohnkosten.AutoSize = true;
            cbLohnkosten.Location = new Point(176, 16);
            cbLohnkosten.Name = "cbLohnkosten";
            cbLohnkosten.Protected = true;
            cbLohnkosten.Size = new Size(91, 19);
            cbLohnkosten.TabIndex = 101;
            cbLohnkosten.TabStop = false;
            cbLohnkosten.Text = "Lohnkosten";
            // 
            // cbMaschinenkosten
            // 
            cbMaschinenkosten.AutoSize = true;
            cbMaschinenkosten.Location = new Point(8, 16);
            cbMaschinenkosten.Name = "cbMaschinenkosten";
            cbMaschinenkosten.Protected = true;
            cbMaschinenkosten.Size = new Size(123, 19);
            cbMaschinenkosten.TabIndex = 100;
            cbMaschinenkosten.TabStop = false;
            cbMaschinenkosten.Text = "Maschinenkosten";
            // 
            // lStrategie
            // 
            lStrategie.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lStrategie.Location = new Point(90, 137);
            lStrategie.Name = "lStrategie";
            lStrategie.Size = new Size(330, 20);
            lStrategie.TabIndex = 99;
            lStrategie.Text = "unbekannt";
            lStrategie.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zLabel
            // 
            zLabel.Location = new Point(6, 136);
            zLabel.Name = "zLabel";
            zLabel.Size = new Size(80, 20);
            zLabel.TabIndex = 98;
            zLabel.Text = "Strategie:";
            zLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ucDateLetzteWaWiÜbernahme
            // 
            ucDateLetzteWaWiÜbernahme.Location = new Point(570, 112);
            ucDateLetzteWaWiÜbernahme.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            ucDateLetzteWaWiÜbernahme.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            ucDateLetzteWaWiÜbernahme.Name = "ucDateLetzteWaWiÜbernahme";
            ucDateLetzteWaWiÜbernahme.Protected = true;
            ucDateLetzteWaWiÜbernahme.Size = new Size(88, 21);
            ucDateLetzteWaWiÜbernahme.TabIndex = 95;
            ucDateLetzteWaWiÜbernahme.TabStop = false;
            // 
            // label11
            // 
            label11.Location = new Point(182, 110);
            label11.Name = "label11";
            label11.Size = new Size(40, 24);
            label11.TabIndex = 96;
            label11.Text = "durch";
            label11.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label27
            // 
            label27.Location = new Point(463, 110);
            label27.Name = "label27";
            label27.Size = new Size(104, 24);
            label27.TabIndex = 95;
            label27.Text = "übernommen am";
            label27.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label26
            // 
            label26.Location = new Point(6, 110);
            label26.Name = "label26";
            label26.Size = new Size(80, 24);
            label26.TabIndex = 94;
            label26.Text = "kalkuliert am";
            label26.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ucBearbKalk
            // 
            ucBearbKalk.Location = new Point(225, 112);
            ucBearbKalk.Name = "ucBearbKalk";
            ucBearbKalk.Protected = true;
            ucBearbKalk.Size = new Size(232, 24);
            ucBearbKalk.TabIndex = 94;
            ucBearbKalk.TabStop = false;
            // 
            // ucDateKalkAm
            // 
            ucDateKalkAm.Location = new Point(90, 112);
            ucDateKalkAm.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            ucDateKalkAm.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            ucDateKalkAm.Name = "ucDateKalkAm";
            ucDateKalkAm.Protected = true;
            ucDateKalkAm.Size = new Size(88, 21);
            ucDateKalkAm.TabIndex = 93;
            ucDateKalkAm.TabStop = false;
            // 
            // cbAktuell
            // 
            cbAktuell.Location = new Point(582, 20);
            cbAktuell.Name = "cbAktuell";
            cbAktuell.Size = new Size(75, 21);
            cbAktuell.TabIndex = 90;
            cbAktuell.Text = "aktuell";
            cbAktuell.CheckedChanged += new EventHandler(cbAktuell_CheckedChanged);
            // 
            // label1
            // 
            label1.Location = new Point(6, 17);
            label1.Name = "label1";
            label1.Size = new Size(80, 24);
            label1.TabIndex = 90;
            label1.Text = "Technologie";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // splitter
            // 
            splitter.Dock = DockStyle.Bottom;
            splitter.Location = new Point(0, 374);
            splitter.MinExtra = 50;
            splitter.MinSize = 50;
            splitter.Name = "splitter";
            splitter.Size = new Size(662, 15);
            splitter.TabIndex = 107;
            splitter.TabStop = false;
            // 
            // gbDetails
            // 
            gbDetails.Controls.Add(ucKalkulationErgebnis);
            gbDetails.Dock = DockStyle.Bottom;
            gbDetails.Location = new Point(0, 389);
            gbDetails.Name = "gbDetails";
            gbDetails.Size = new Size(662, 143);
            gbDetails.TabIndex = 105;
            gbDetails.TabStop = false;
            gbDetails.Text = "Kalkulation";
            // 
            // ucKalkulationErgebnis
            // 
            ucKalkulationErgebnis.Dock = DockStyle.Fill;
            ucKalkulationErgebnis.Location = new Point(3, 17);
            ucKalkulationErgebnis.Name = "ucKalkulationErgebnis";
            ucKalkulationErgebnis.Size = new Size(656, 123);
            ucKalkulationErgebnis.TabIndex = 105;
            // 
            // tabControl
            // 
            tabControl.ControlGuid = new Guid("3e3079c0-e893-4718-94ec-043dcafa670e");
            tabControl.Controls.Add(tabGrundl);
            tabControl.Controls.Add(tabKalkPrintOptions);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(670, 560);
            tabControl.TabIndex = 46;
            // 
            // tsGrafik
            // 
            tsGrafik.AutoSize = false;
            tsGrafik.Image = (Image)resources.GetObject("tsGrafik.Image");
            tsGrafik.ImageAlign = ContentAlignment.TopCenter;
            tsGrafik.ImageScaling = ToolStripItemImageScaling.None;
            tsGrafik.ImageTransparentColor = Color.Magenta;
            tsGrafik.Name = "tsGrafik";
            tsGrafik.Size = new Size(70, 36);
            tsGrafik.Text = "Grafik";
            tsGrafik.TextAlign = ContentAlignment.BottomCenter;
            tsGrafik.TextImageRelation = TextImageRelation.Overlay;
            tsGrafik.ToolTipText = "STRG+F6 - Zeigt eine grafische Auswertung der Mengenstaffeln";
            // 
            // tsArchivieren
            // 
            tsArchivieren.AutoSize = false;
            tsArchivieren.Image = (Image)resources.GetObject("tsArchivieren.Image");
            tsArchivieren.ImageAlign = ContentAlignment.TopCenter;
            tsArchivieren.ImageScaling = ToolStripItemImageScaling.None;
            tsArchivieren.ImageTransparentColor = Color.Magenta;
            tsArchivieren.Name = "tsArchivieren";
            tsArchivieren.Size = new Size(70, 36);
            tsArchivieren.Text = "Archivieren";
            tsArchivieren.TextAlign = ContentAlignment.BottomCenter;
            tsArchivieren.TextImageRelation = TextImageRelation.Overlay;
            tsArchivieren.ToolTipText = "F11 - Archiviert die aktuelle Kalkulation";
            // 
            // tsGrossAnsicht
            // 
            tsGrossAnsicht.AutoSize = false;
            tsGrossAnsicht.Image = (Image)resources.GetObject("tsGrossAnsicht.Image");
            tsGrossAnsicht.ImageAlign = ContentAlignment.TopCenter;
            tsGrossAnsicht.ImageScaling = ToolStripItemImageScaling.None;
            tsGrossAnsicht.ImageTransparentColor = Color.Magenta;
            tsGrossAnsicht.Name = "tsGrossAnsicht";
            tsGrossAnsicht.Size = new Size(71, 36);
            tsGrossAnsicht.Text = "Großansicht";
            tsGrossAnsicht.TextAlign = ContentAlignment.BottomCenter;
            tsGrossAnsicht.TextImageRelation = TextImageRelation.Overlay;
            tsGrossAnsicht.ToolTipText = "F6 - Zeigt eine vergrößerte Ansicht des Kalkulationsergebnisses";
            // 
            // tsWaWiÜberführen
            // 
            tsWaWiÜberführen.AutoSize = false;
            tsWaWiÜberführen.Image = (Image)resources.GetObject("tsWaWiÜberführen.Image");
            tsWaWiÜberführen.ImageAlign = ContentAlignment.TopCenter;
            tsWaWiÜberführen.ImageScaling = ToolStripItemImageScaling.None;
            tsWaWiÜberführen.ImageTransparentColor = Color.Magenta;
            tsWaWiÜberführen.Name = "tsWaWiÜberführen";
            tsWaWiÜberführen.Size = new Size(70, 36);
            tsWaWiÜberführen.Text = "Überführen";
            tsWaWiÜberführen.TextAlign = ContentAlignment.BottomCenter;
            tsWaWiÜberführen.TextImageRelation = TextImageRelation.Overlay;
            // 
            // kalkulationSuchPanel1
            // 
            kalkulationSuchPanel1.AktTechnologie = null;
            kalkulationSuchPanel1.AutomatischeSuche = true;
            kalkulationSuchPanel1.Dock = DockStyle.Fill;
            kalkulationSuchPanel1.Location = new Point(0, 45);
            kalkulationSuchPanel1.Name = "kalkulationSuchPanel1";
            kalkulationSuchPanel1.ProtectedSperre = true;
            kalkulationSuchPanel1.Size = new Size(369, 523);
            kalkulationSuchPanel1.SucheBeimStart = true;
            kalkulationSuchPanel1.TabIndex = 47;
            // 
            // KalkulationForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            ClientSize = new Size(1060, 605);
            Controls.Add(kalkulationSuchPanel1);
            Name = "KalkulationForm";
            Text = "Kalkulation";
            Controls.SetChildIndex(panelDetails, 0);
            Controls.SetChildIndex(splitterDetails, 0);
            Controls.SetChildIndex(buttonpanel, 0);
            Controls.SetChildIndex(kalkulationSuchPanel1, 0);
            panelDetails.ResumeLayout(false);
            splitterDetails.ResumeLayout(false);
            buttonpanel.ResumeLayout(false);
            tabKalkPrintOptions.ResumeLayout(false);
            gbDruckparameter.ResumeLayout(false);
            tabGrundl.ResumeLayout(false);
            gbKopf.ResumeLayout(false);
            gbKopf.PerformLayout();
            gbZuschlagsfaktoren.ResumeLayout(false);
            gbZuschlagsfaktoren.PerformLayout();
            gbSeparator.ResumeLayout(false);
            gbSeparator.PerformLayout();
            gbDetails.ResumeLayout(false);
            tabControl.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
