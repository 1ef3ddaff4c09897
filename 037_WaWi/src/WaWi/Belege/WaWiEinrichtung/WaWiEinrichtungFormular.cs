/*
 * Builds a setup form for document settings. It fills its list controls, takes record actions off
 * the base toolbar, loads the setup record and its print presets, and switches into edit mode on
 * demand. The two-argument constructor does all of the initialisation. The three-argument
 * constructor chains to it and, when Vertreter is set, enters edit mode at once and prefills the
 * settlement period. Datensatz hands the record to the base form, and AddItem keeps the document
 * list box and the parallel belegTypen list in step. Bearbeiten re-runs the checkbox handlers so
 * the dependent fields match the loaded values, while the XMLRechnung license decides whether the
 * electronic-invoice tab is present at all.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Zahlungsbedingungen;
using FormularModul;
using static FormularModul.Formular;
using Stammdaten;
using Textmodul;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using WaWi.Rechnungsbücher;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using CallaTia;

namespace WaWi.Belege.WaWiEinrichtung
{
    public partial class WaWiEinrichtungFormular : ZephirBaseForm2
    {
        #region Felder

        private Token token = new Token();

        /// <summary>
        /// Starts as null and stays null if the constructor returns early because there is no
        /// current user. Bearbeiten and the Vertreter constructor dereference it without a check,
        /// so it must hold a record before either of them runs.
        /// </summary>
        private WaWiEinrichtung einrichtung = null;

        private BelegTyp letzterBelegTyp = BelegTyp.Unbekannt;

        /// <summary>
        /// Runs parallel to lbBelege.Items because AddItem appends to both in one call, so the
        /// document type for list entry i is belegTypen[i]. Adding to one list without the other
        /// breaks this index mapping.
        /// </summary>
        private List<BelegTyp> belegTypen = new List<BelegTyp>();

        bool chaotischesLagerFürAlle = false;
        bool keinePreiseSpeichernChanging = false;
        bool standardLagerFürAlle = false;
        /// <summary>
        /// Holds the result of the XMLRechnung license check, which is true when the license count
        /// is above zero. When it is false, the electronic-invoice tab is removed from tcFormular.
        /// </summary>
        bool xmlmöglich = false;
        private int alleLagerPlätzeSchalten;

        #endregion

        #region Control Members

        /// <summary>
        /// Designer container for the components created by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ZephirTabControl tcFormular;
        private TabPage tabAllgemein;
        private ZephirCheckBox cbLagerplanungErstNachBelegabschluss;
        private TabPage tabPageEinkauf;
        private TabPage tabPageVerkauf;
        private GroupBox gbAllgemein;
        private TabPage tabPageDruck;
        private ZephirCheckBox cbRüstscheinErzeugen;
        private GroupBox gbVKFristen;
        private GroupBox gbEKFristen;
        private ZephirCheckBox cbEinlagerungErzeugen;
        private ZephirLabel label1;
        private IntegerTextBox tbBestellbestätigungsfrist;
        private ZephirCheckBox cbBestellbestätigungsfrist;
        private ZephirLabel label3;
        private IntegerTextBox tbPreisanfragefrist;
        private ZephirCheckBox cbPreisanfragefrist;
        private ZephirLabel label7;
        private IntegerTextBox tbEinlagerungsfrist;
        private ZephirCheckBox cbEinlagerungsfrist;
        private ZephirLabel label2;
        private ZephirLabel label8;
        private IntegerTextBox tbAuftragsbestätigungsfrist;
        private ZephirCheckBox cbAuftragsbestätigungsfrist;
        private GroupBox groupBox5;
        private ZephirButton buArchiv;
        private ZephirDatePicker dateAbschlussVon;
        private ZephirLabel label10;
        private ZephirLabel label11;
        private ZephirDatePicker dateAbschlussBis;
        /// <summary>
        /// Document types chosen for archiving; Bearbeiten enables buArchiv only when at least one
        /// entry here is checked.
        /// </summary>
        private ZephirCheckedListBox clbBelegTypen;
        private ZephirRadioButton rbArchivTrue;
        private ZephirRadioButton rbArchivAufheb;
        private ZephirCheckBox cballeMarkieren;
        private ZephirLabel label12;
        private KostenstellePicker ucKSTEK;
        private GroupBox gbVoreinstellung;
        private KostenstellePicker ucKTREK;
        private ZephirLabel label13;
        private ZephirLabel label14;
        private GroupBox groupBox6;
        private ZephirLabel label15;
        private ZephirLabel label16;
        private KostenstellePicker ucKTRVK;
        private KostenstellePicker ucKSTVK;
        private ZephirLabel label17;
        private IntegerTextBox tbAngebotsfrist;
        private ZephirCheckBox cbAngebotsfrist;
        private ZephirLabel label18;
        private IntegerTextBox tbLieferfrist;
        private ZephirCheckBox cbLieferfrist;
        private ZephirLabel label19;
        private ZephirLabel label20;
        private GroupBox groupBox7;
        private GroupBox groupBox8;
        private ZahlungsbedingungenPicker ucVKZahlungsbedingung;
        private ZephirComboBox cobVKZahlungsart;
        private ZephirComboBox cobEKZahlungsart;
        private ZahlungsbedingungenPicker ucEKZahlungsbedingung;
        private ZephirLabel label21;
        private ZephirLabel label22;
        private IntegerTextBox tbAngebotswiedervorlagefrist;
        private ZephirCheckBox cbAngebotswiedervorlagefrist;
        private ZephirLabel label23;
        private IntegerTextBox tbLiefererinnerungVorFrist;
        private ZephirCheckBox cbLiefererinnerungVorFrist;
        private GroupBox gbVertreter;
        private ZephirCheckBox cbBezahlteBelege;
        private ZephirLabel label4;
        private ZephirLabel label24;
        /// <summary>
        /// tbMonatVon, tbJahrVon, tbMonatBis and tbJahrBis hold the settlement period. The
        /// Vertreter constructor prefills them from the record's current period or from the
        /// database date.
        /// </summary>
        private IntegerTextBox tbMonatVon;
        private IntegerTextBox tbJahrVon;
        private IntegerTextBox tbMonatBis;
        private IntegerTextBox tbJahrBis;
        private ZephirLabel label25;
        private ZephirComboBox cobAbrechnungsablauf;
        private ZephirLabel label26;
        private IntegerTextBox tbBelegeArchivierenAb;
        private ZephirLabel label27;
        private ZephirLabel label9;
        private ZephirLabel label28;
        private GroupBox gbAutoArchiv;
        private ZephirCheckBox cbBelegeArchivierenAb;
        private ZephirCheckBox cbAngebotePreisanfragenArchivierenAb;
        private IntegerTextBox tbAngebotePreisanfragenArchivierenAb;
        private ZephirLabel label29;
        private IntegerTextBox tbEKLieferfrist;
        private ZephirCheckBox cbEKLieferfrist;
        private GroupBox gbAuswertungsPeriode;
        private ZephirLabel laAuswertungVon;
        private ZephirButton buAbschliessen;
        private WaWiAuswertungsPeriodePicker ucAuswertungsPeriodePicker;
        private GroupBox gbAuswahlBelegtyp;
        /// <summary>
        /// Holds only the translated display texts built by AddItem, so the matching BelegTyp for a
        /// selected entry has to be read from belegTypen at the same index.
        /// </summary>
        private ZephirListBox lbBelege;
        private Panel panel3;
        private ZephirLabel label33;
        private ZephirNumericUpDown tbPositionsnummernSchrittweite;
        private ZephirCheckBox cbKeinePreiseSpeichernEK;
        private ZephirCheckBox cbKeinePreiseSpeichernVK;
        private ZephirLabel label6;
        private IntegerTextBox tbLiefervorlaufzeit;
        private ZephirCheckBox cbLiefervorlaufzeit;
        private GroupBox gbVKBelegNeu;
        private ZephirComboBox cobBelegTypVK;
        private ZephirRadioButton raImmerFolgenderBelegTypVK;
        private ZephirRadioButton raImmerLetzterBelegTypVK;
        private GroupBox gbEKBelegNeu;
        private ZephirComboBox cobBelegTypEK;
        private ZephirRadioButton raImmerFolgenderBelegTypEK;
        private ZephirRadioButton raImmerLetzterBelegTypEK;
        private GroupBox gbPositionNeu;
        private ZephirComboBox cobPositionstyp;
        private ZephirRadioButton raImmerFolgendePositionstyp;
        private StücklistenImportTypeControl cobStücklistenImportType;
        private ZephirLabel label5;
        private GroupBox gbBelegposvoreinst;
        private DruckEinstellungenControl ucDruckEinstellungen;
        private Panel panel1;
        private GroupBox gbBelegkopfvoreinst;
        private DruckParameterControl ucBelegkopfDruckparameter;
        private GroupBox gbBelegfußtext;
        private RichTextControl ucBelegfußtext;
        private ZephirLabel label30;
        private ZephirComboBox cobRohstoffaufschlägeAusweisen;
        private ZephirCheckBox cbNurAbgeschlosseneBelegeÜberführbar;
        private ZephirLabel labelGewicht;
        /// <summary>
        /// Filled with the symbol strings of the weight units, not with Einheit objects, so a
        /// selection yields only the symbol text.
        /// </summary>
        private ZephirComboBox cobGewichtseinheiten;
        private ZephirCheckBox cbStuecklistenObjekte;
        private IntegerTextBox tbLieferzeitpuffer;
        private ZephirLabel label34;
        private IntegerTextBox tbEKLieferzeitpuffer;
        private ZephirLabel label35;
        private ZephirCheckBox cbLieferzeitpuffer;
        private ZephirCheckBox cbEKLieferzeitpuffer;
        private ZephirLabel zephirLabel1;
        private ZephirTextBox tbBelegbez;
        private ZephirCheckBox cbPreisanfrageWiedervorlagefrist;
        private ZephirLabel zephirLabel2;
        private IntegerTextBox tbPreisanfrageWiederforlageFrist;
        private ZephirLabel laSoforteintrag;
        /// <summary>
        /// Filled in the constructor with three translated entries in the fixed order always, after
        /// query, never. Anything that maps these entries by index depends on that order.
        /// </summary>
        private ZephirComboBox cobSoforteintrag;
        private ZephirCheckBox cbProduktReservieren;
        private GroupBox groupBox1;
        private ZephirCheckBox zcbReparaturLager;
        /// <summary>
        /// Offers every Abrechnungsquelle value when the WawiAbrechnungErweitert license exists;
        /// otherwise it contains only Verkauf and is locked.
        /// </summary>
        private ZephirComboBox cobAbrechnungsQuelle;
        private ZephirLabel laAbrechnungsQuelle;
        private ZephirRadioButton raImmerLetzterPositionstyp;
        private ZephirTextBox tbAbsenderEMail;
        private ZephirLabel zephirLabel3;
        private ZephirTextBox tbAbsenderName;
        private ZephirLabel zephirLabel4;
        private ZephirCheckBox cbGPAnschriftvergleich;
        private GroupBox gbAnzeige;
        private ZephirCheckBox cbChargenNrVorschlag;
        private ZephirCheckBox cbChaotischeLagerführung;
        private ZephirComboBox cobLagerhaltungsstrategie;
        private ZephirLabel lLagerhaltungsstrategie;
        private ZephirLabel zephirLabel5;
        private IntegerTextBox tbLiefererinnerungEinkauf;
        private ZephirCheckBox cbLiefererinnerungEinkauf;
        private ZephirCheckBox cbZahlungBed;
        private ZephirCheckBox cbKundenpreiseOhneAblaufdatumSpeichern;
        /// <summary>
        /// Removed from tcFormular by the constructors when there is no XMLRechnung license, so
        /// code must not assume this page is part of the tab control.
        /// </summary>
        private TabPage tabElektronischeRechnung;
        private GroupBox gbSoftwareLieferant;
        private ZephirTextBox tbSoftwareNummer;
        private ZephirTextBox tbLieferantennummer;
        private ZephirLabel zephirLabel6;
        private ZephirLabel lLieferantnummer;
        private GroupBox gbVersandArt;
        private ZephirRadioButton raWebService;
        private ZephirRadioButton raDatei;
        private ZephirTextBox tbCITec;
        private ZephirTextBox tbSoftwarePin;
        private ZephirLabel lCITec;
        private ZephirLabel lSoftwarePin;
        private GroupBox gbWebservice;
        private ZephirTextBox tbBenutzerPW;
        private ZephirTextBox tbBenutzername;
        private ZephirLabel lBenutzerpasswort;
        private ZephirLabel lBenutzername;
        private Button buSoftwarePW;
        private Button buBenutzerPW;
        private ZephirComboBox cobNummernVergabe;
        private ZephirLabel laNummernvergabe;
        private MehrsprachenTextTab tabSprachen;
        private GroupBox gbElekAllgemein;
        private ZephirComboBox cobElektronischeRechnung;
        private ZephirLabel zephirLabel7;
        private ZephirTextBox tbLieferantennummerAuthorisiert;
        private ZephirLabel lLieferantenummerautorisiert;
        private TabPage tabPage9;
        private ZephirTextBox tbPräfix;
        private ZephirLabel lPräfix;
        private FormularPicker ucERechnungFormular;
        private ZephirLabel laDruckFormular;
        private ZephirTextBox tbPfad;
        private ZephirButton buPfadSuchen;
        private ZephirLabel lVerzeichnis;
        private ZephirLabel label53;
        private DecimalTextBox tbEnergiezuschlag;
        private ZephirLabel lEnergiezuschlag;


        #endregion

        #region Konstruktoren

        /// <summary>
        /// Konstruktor des Klasse WaWi-Einrichtung
        /// </summary>
        public WaWiEinrichtungFormular(User User, 
                                       EinkaufVerkauf Ekvk,
                                       bool Vertreter)
            :this(User,
                  Ekvk)
        {
            // Without a current user the chained constructor has already stopped right after
            // InitializeComponent, so nothing is loaded and the Vertreter setup below is skipped
            // as well.
            if (User.Current == null) return;

            if (Vertreter)
            {
                // Edit mode is entered before the period is written, so the values set below
                // belong to the edit that DatensatzWurdeVerändert then marks as changed.
                this.Bearbeiten();
                // Each bound comes from AktBerechnungPeriode when the record has a current period.
                // Otherwise all four take the database server's current month and year; for
                // example, with no period in month 5 both months become 5 and both years the
                // current year, which gives a one-month range.
                this.tbMonatVon.Value = this.einrichtung.AktBerechnungPeriode != null ? this.einrichtung.AktBerechnungPeriode.MonatAnfang : User.Current.Datenbankverbindung.GetDate().Month;
                this.tbMonatBis.Value = this.einrichtung.AktBerechnungPeriode != null ? this.einrichtung.AktBerechnungPeriode.MonatEnde : User.Current.Datenbankverbindung.GetDate().Month;
                this.tbJahrVon.Value  = this.einrichtung.AktBerechnungPeriode != null ? this.einrichtung.AktBerechnungPeriode.JahrAnfang : User.Current.Datenbankverbindung.GetDate().Year;
                this.tbJahrBis.Value  = this.einrichtung.AktBerechnungPeriode != null ? this.einrichtung.AktBerechnungPeriode.JahrEnde : User.Current.Datenbankverbindung.GetDate().Year;
                
                // Focusing and selecting the start month lets the user overwrite it by typing
                // straight away.
                this.ActiveControl = this.tbMonatVon;
                this.tbMonatVon.SelectAll();
                
                // Flags the record as changed, because the period was set in code rather than by
                // the user, and then refreshes the toolbar buttons to match.
                this.DatensatzWurdeVerändert();
                this.UpdateButtons();
            }

            // Repeats the license check that the chained constructor already made, and removes the
            // electronic-invoice tab again when there is no license.
            xmlmöglich = Lizenzen.GetLicenseCount(LizenzTyp.XMLRechnung) > 0;
            if (!xmlmöglich)
                tcFormular.TabPages.Remove(tabElektronischeRechnung);
        }

        /// <summary>
        /// Konstruktor des Klasse WaWi-Einrichtung
        /// </summary>
        public WaWiEinrichtungFormular(User User, 
                                       EinkaufVerkauf Ekvk):
            base((LizenzTyp) 0, 
                 "48")
        {
            #region Vorbedingungen prüfen

            // Must run first so the designer controls exist. Even the early return below leaves a
            // fully built form, but one whose lists are empty and which has no record.
            InitializeComponent();

            if (User.Current == null) return;

            #endregion

            // Must follow InitializeComponent, because it receives tcFormular, which the designer
            // creates.
            InitZephirBaseClass(null, this.tcFormular, false);

            this.HandBuchTyp = HandBuchTyp.Wawi_Einrichtung_WaWi;

            // The form edits one existing setup record, so the create, delete, copy and print
            // actions are removed from the base toolbar.
            base.toolStripBase.Items.Remove(this.tsNeu);
            base.toolStripBase.Items.Remove(this.tsLöschen);
            base.toolStripBase.Items.Remove(this.tsKopieren);
            base.toolStripBase.Items.Remove(this.tsDrucken);

            // Installs the base form's change handlers on this form's controls before the default
            // values and list items below are set.
            this.ChangedHandlerInstallieren(this);

            // The archive option starts selected. The archive button stays disabled until
            // Bearbeiten finds at least one checked document type in clbBelegTypen.
            rbArchivTrue.Checked  = true;
            buArchiv.Enabled      = false;

            ucKSTEK.TextBoxVisible = true;
            ucKTREK.TextBoxVisible = true;
            ucKSTVK.TextBoxVisible = true;
            ucKTRVK.TextBoxVisible = true;

            // EK and VK each get one picker for cost centres and one for cost units; Typ decides
            // which kind each picker offers.
            ucKSTEK.Typ = KstKtrTyp.Kostenstelle;
            ucKSTVK.Typ = KstKtrTyp.Kostenstelle;
            ucKTREK.Typ = KstKtrTyp.Kostenträger;
            ucKTRVK.Typ = KstKtrTyp.Kostenträger;
            
            cobEKZahlungsart.Items.AddRange(ZahlungsArt.GetValues());
            cobVKZahlungsart.Items.AddRange(ZahlungsArt.GetValues());
            cobAbrechnungsablauf.Items.AddRange(Abrechnungsablauf.GetValues());

            //Abrechnungsquelle
            if (Lizenzen.GetLicenseCount(LizenzTyp.WawiAbrechnungErweitert) > 0)
                cobAbrechnungsQuelle.Items.AddRange(Abrechnungsquelle.GetValues());
            else
            {   //keine Lizenz, dann das als einzige Einstellung und sperren
                cobAbrechnungsQuelle.Items.Add(Abrechnungsquelle.Verkauf);
                cobAbrechnungsQuelle.Protected = true;
                cobAbrechnungsQuelle.ProtectedSperre = true;
            }

            cobSoforteintrag.Items.AddRange(new object[] { Sprachtools.Translate("immer"), Sprachtools.Translate("nach Rückfrage"), Sprachtools.Translate("nie") });

            // The items are the Lagerhaltungsstrategien objects themselves, not text, so
            // SelectedItem returns a strategy value; the electronic-invoice types below are added
            // the same way.
            foreach (Lagerhaltungsstrategien l in Lagerhaltungsstrategien.GetValues())
                cobLagerhaltungsstrategie.Items.Add(l);


            foreach (ElektronischeRechnungArt z in ElektronischeRechnungArt.GetValues())
                cobElektronischeRechnung.Items.Add(z);

            // Lets the period picker report selection changes to this form through
            // ucAuswertungsPeriodePicker_AuswahlGeändert.
            this.ucAuswertungsPeriodePicker.AuswahlGeändert += new EventHandler(this.ucAuswertungsPeriodePicker_AuswahlGeändert);

            // Opens on the purchasing or the sales tab according to Ekvk; any other value leaves
            // the designer's default tab selected.
            if (Ekvk == EinkaufVerkauf.Einkauf)
                this.tcFormular.SelectedTab = this.tabPageEinkauf;
            else if (Ekvk == EinkaufVerkauf.Verkauf)
                this.tcFormular.SelectedTab = this.tabPageVerkauf;

            InitListBoxBelegTyp();

            this.cobRohstoffaufschlägeAusweisen.Items.AddRange(RohstoffAufschlägeAusweisen.GetValues());
            this.cobNummernVergabe.Items.AddRange(Nummervergabe.GetValues());
            
            this.cobPositionstyp.Items.AddRange(NeuPositionsTyp.GetValues());

            this.cobBelegTypVK.Items.AddRange(BelegTypenEnum.GetVKBelege());
            this.cobBelegTypEK.Items.AddRange(BelegTypenEnum.GetEKBelege());

            // The weight units are copied into an ArrayList and each is cast back to Einheit, and
            // only its symbol is added to the combo box.
            ArrayList alleEinheitenGewicht = new ArrayList();
            alleEinheitenGewicht.AddRange(EinheitenTabelle.GetEinheitenByKategorie(EinheitKategorie.Gewicht));
            for (int i = 0; i < alleEinheitenGewicht.Count; i++)
            {
                this.cobGewichtseinheiten.Items.Add(((Einheit)alleEinheitenGewicht[i]).Einheitenzeichen);
            }

            // Hidden regardless of licenses or loaded settings.
            zcbReparaturLager.Visible = false;

            xmlmöglich = Lizenzen.GetLicenseCount(LizenzTyp.XMLRechnung) > 0;
            if (!xmlmöglich)
                tcFormular.TabPages.Remove(tabElektronischeRechnung);
            else
            {
                // Limits the form picker to invoice-copy forms of the documents module.
                // VariantenLaden makes the picker load form variants as well.
                ucERechnungFormular.FormularFilter = Tools.EncodeID(ModulNummer.WaWiBelegeModul, Maske.FormularMaske, SubMaske.Rechnungskopie, 0);
                ucERechnungFormular.VariantenLaden = true;
            }
            this.tabSprachen.User = user;
            this.tabSprachen.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
            this.tabSprachen.ContentChanged += tabSprachen_ContentChanged;
            // Loading runs last, after every list control already has its items; the print presets
            // are loaded after the record.
            Laden();
            DruckvoreinstellungenLaden();

        }



        #endregion

        /// <summary>
        /// Properties
        /// </summary>

        #region Properties

        /// <summary>
        /// Datensatzobjekt
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                // Null until a record is held, for example when the constructor returned early
                // because there was no current user.
                return this.einrichtung;
            }
        }

        #endregion
        /// <summary>
        /// Adds one document type to lbBelege with a translated label and a purchasing or sales
        /// suffix, and appends the type to belegTypen at the same index.
        /// </summary>
        private void AddItem(BelegTyp Belegtyp)
        {
            string typString = Belegtyp.ToString();
            string itemString = Sprachtools.TranslateVar(BelegTypenEnum.GetByID(Belegtyp).Bezeichnung);

            // A type counts as EK when it is one of the three listed types or its enum name ends
            // in EK. LiefererAnfrage, for example, gets " (EK)" even though its name has no such
            // ending.
            bool istEK = Belegtyp == BelegTyp.BestellBestätigungEK
                      || Belegtyp == BelegTyp.LiefererAnfrageEK
                      || Belegtyp == BelegTyp.LiefererAnfrage
                      || typString.EndsWith("EK");

            if (istEK)
            {
                itemString += Sprachtools.Translate(" (EK)");
            }
            else
            {
                //und hier die Bezeichnung mit (VK) dahinter
                bool istVK = Belegtyp == BelegTyp.KursZettelVK
                          || Belegtyp == BelegTyp.AufAngebotVK
                          || Belegtyp == BelegTyp.KursZettel
                          || typString.EndsWith("VK");

                // This check runs only when the type is not EK, so the EK test takes precedence.
                // KursZettel counts as VK through the list, other types through a name ending in
                // VK, and a type that matches neither keeps its plain label.
                if (istVK)
                    itemString += Sprachtools.Translate(" (VK)");
            }

            //fertig, in die Liste damit.....
            this.lbBelege.Items.Add(itemString);
            // Must stay paired with the Items.Add above so that the list index and the belegTypen
            // index refer to the same type.
            this.belegTypen.Add(Belegtyp);
        }

        #region ZephirBaseForm Members

        /// <summary>
        /// Bearbeiten
        /// </summary>
        protected override void Bearbeiten()
        {
            // If the record is already in edit mode the method returns, so a second call neither
            // reloads the masks nor replays the handlers.
            if (einrichtung.Editiermodus)
                return;

            try
            {
                // MaskenLaden runs only when QueryEditmode returns true, but edit mode is switched
                // on below either way.
                if (einrichtung.QueryEditmode())
                    MaskenLaden();

                Editiermodus(true);
                // Each checkbox and text handler is replayed with this form as sender and empty
                // arguments, so the fields that depend on them match the values now in the
                // controls. Only the handlers listed here are replayed, in this order.
                cbAngebotePreisanfragenArchivierenAb_CheckedChanged(this, System.EventArgs.Empty);
                cbAuftragsbestätigungsfrist_CheckedChanged(this, System.EventArgs.Empty);
                cbAngebotsfrist_CheckedChanged(this, System.EventArgs.Empty);
                cbLieferfrist_CheckedChanged(this, System.EventArgs.Empty);
                cbLieferbestätigungsfrist_CheckedChanged(this, System.EventArgs.Empty);
                cbLiefererinnerungEinkauf_CheckedChanged(this, System.EventArgs.Empty);
                cbBestellbestätigungsfrist_CheckedChanged(this, System.EventArgs.Empty);
                cbPreisanfragefrist_CheckedChanged(this, System.EventArgs.Empty);
                cbPreisanfrageWiedervorlagefrist_CheckedChanged(this, System.EventArgs.Empty);
                cbEinlagerungsfrist_CheckedChanged(this, System.EventArgs.Empty);
                cbAngebotswiedervorlagefrist_CheckedChanged(this, System.EventArgs.Empty);
                cbEKLieferfrist_CheckedChanged(this, System.EventArgs.Empty);
                cbLiefervorlaufzeit_CheckedChanged(this, System.EventArgs.Empty);
                cbLieferpufferzeit_CheckedChanged(this, System.EventArgs.Empty);
                tbLieferpufferzeit_TextChanged(this, System.EventArgs.Empty);
                cbEKLieferpufferzeit_CheckedChanged(this, System.EventArgs.Empty);
                tbEKLieferpufferzeit_TextChanged(this, System.EventArgs.Empty);
                cbBelegeArchivierenAb_CheckedChanged(this, System.EventArgs.Empty);

                // Applies the matching enable state to the electronic-invoice controls after edit
                // mode is set.
                ElektronischeRechnungControlsEnableSetzen();

                // Archiving needs at least one checked document type; with none checked the button
                // stays disabled.
                buArchiv.Enabled = (clbBelegTypen.CheckedItems.Count != 0);
            }
            catch (ApplicationException ex)
            {
                // Only an ApplicationException is reported to the user as a notification; any
                // other exception leaves this method.
                ZephirEvents.Notification(ex);
            }
        }
        #endregion
    }
}
