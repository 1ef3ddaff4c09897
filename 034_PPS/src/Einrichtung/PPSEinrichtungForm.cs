/*
 * Provides the editing window for the settings record of the PPS module. The constructor first
 * fills the selection lists and then runs Init, which sets units, value ranges, number formats and
 * captions. After that, MaskenLaden, the change-handler setup on tabControl1 and
 * Editiermodus(false) prepare the tabs in view mode. The record being edited sits in
 * aktEinrichtung and reaches the base form through the Datensatz override, so base-form handling
 * acts on that object. New, delete and copy are taken off the toolbar, leaving the form to edit an
 * existing record.
 */
using WindowsControlLibrary.Base.Helper;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using System.ComponentModel;
using DatabaseLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien.Druckoptionen;
using PPS.Fertigungsaufträge.Druckoptionen;
using PPS.Planung.Technologien.Kalkulation;

namespace PPS.Einrichtung
{
    public partial class PPSEinrichtungForm : ZephirBaseForm2
    {
        /// <summary>
        /// Settings record behind the form. The constructor sets it to null before MaskenLaden
        /// runs, and Datensatz hands whatever it holds, null included, to the base form.
        /// </summary>
        private PPSEinrichtung aktEinrichtung;
        private IContainer components;
        private ColorLabel lbMaterialFarbe;
        private ColorLabel lbRessourcenFarbe;
        private ColorLabel lbBaugruppenFarbe;
        private TabPage tabKalkulation;
        private GroupBox groupBox10;
        private ZephirLabel label2;
        private ZephirLabel label25;
        private ZephirLabel laKaFremdLeistung;
        private ZephirLabel label27;
        private ZephirLabel percentZeichen1;
        private ZephirLabel percentZeichen2;
        private ZephirLabel percentZeichen3;
        private ZephirLabel percentZeichen4;
        private DecimalTextBox tbZuschlagMaschine;
        private DecimalTextBox tbZuschlagLohn;
        private DecimalTextBox tbZuschlagFL;
        private DecimalTextBox tbZuschlagMaterial;
        private TabPage tabDruckOptionen;
        private ColorDialog colorDialog1;
        private GroupBox groupBox4;
        private EinheitenControl einheitenControl1;
        private ZephirTabControl tabControl1;
        private TabPage tabFarben;
        private GroupBox groupBox2;
        private ZephirLabel label6;
        private ZephirLabel label5;
        private ZephirLabel label4;
        private TabPage tabLager;
        private GroupBox groupBox3;
        private TabPage tbFertigung;
        private GroupBox groupBox5;
        private GroupBox gpTechnologie;
        private ZephirLabel label21;
        private GroupBox gbFertigungsaufträge;
        private ZephirLabel label23;
        private ZephirLabel label22;
        private EinheitenControl ecAblaufWunschende;
        private GroupBox gbFertigungsangebote;
        private EinheitenControl ecAblaufAngebot;
        private ZephirLabel label20;
        private ZephirLabel label19;
        private GroupBox gbProduktionsliste;
        private ZephirLabel label24;
        private ZephirLabel label9;
        private ZephirLabel label10;
        private IntegerTextBox tbGreenHigh;
        private IntegerTextBox tbRedLow;
        private ZephirLabel label8;
        private IntegerTextBox tbRedMedium;
        private ZephirLabel label13;
        private IntegerTextBox tbGreenMedium;
        private ZephirLabel label15;
        private ZephirLabel label14;
        private ZephirLabel label18;
        private ZephirLabel label11;
        private ZephirLabel label17;
        private ZephirLabel label16;
        private ZephirLabel label7;
        private ZephirLabel label3;
        private ZephirNumericUpDown ucProduktionslistenAnzeigeStart;
        private GroupBox groupBox11;
        private ZephirCheckBox cbPDFToArtikelstamm;
        private ZephirLabel zephirLabel1;
        private KalkSchemaPicker ucStandardStaffel;
        private GroupBox groupBox12;
        private ZephirCheckBox cbMaterialKosten;
        private ZephirCheckBox cbFremdleistungsKosten;
        private ZephirCheckBox cbLohnKosten;
        private ZephirCheckBox cbMaschinenKosten;
        private ZephirCheckBox cbDurchlaufzeit;
        private GroupBox gbReservierungsStrategie;
        private ZephirRadioButton rbFIFODate;
        private ZephirRadioButton rbFIFO;
        private ColorLabel lbTechnologieFarbe;
        private ZephirLabel zephirLabel3;
        private ColorLabel lbArbeitsgangFarbe;
        private ZephirLabel zephirLabel4;
        private ColorLabel lbEntnommenesMaterial;
        private ZephirLabel zephirLabel5;
        private Label label1;
        private GroupBox groupBox13;
        private ZephirTabControl ztcOptionen;
        private TabPage tabTechnologie;
        private TechPrintCheckBox techPrintCheckBox1;
        private ImageList imageList1;
        private TabPage tabFertigungsauftrag;
        private FertigungsauftragDruckoptionCheckBox ucFADruckOption1;
        private GroupBox groupBox1;
        private ZephirRadioButton rbAusBezProdmenge;
        private ZephirRadioButton rbAusBezGutmenge;
        private GroupBox gpBedarf;
        private ZephirRadioButton rbBedarfsliste;
        private ZephirRadioButton rbProduktionsliste;
        private GroupBox gbFL;
        private ZephirRadioButton rbKatalogartikel;
        private ZephirRadioButton rbStammartikel;
        private ZephirLabel zephirLabel2;
        private GroupBox groupBox14;
        private ZephirLabel zephirLabel6;
        private ZephirComboBox cobEinheit;
        private GroupBox gbDisposition;
        private ZephirRadioButton rbDispoManual;
        private ZephirRadioButton rbDispoAuto;
        private ZephirRadioButton rbDispoQuery;
        private TabPage tabPlantafel;
        private GroupBox groupBox6;
        private GroupBox gbFAD;
        private ZephirCheckBox cbBearbBaugrupp;
        private GroupBox gbTerminierung;
        private GroupBox groupBox9;
        private GroupBox groupBox15;
        private ZephirRadioButton rbTermManual;
        private ZephirRadioButton rbTermAuto;
        private ZephirRadioButton rbTermQuery;
        private ZephirRadioButton rbMatTermBestätigt;
        private ZephirRadioButton rbMatTermBestellungen;
        private ZephirRadioButton rbMatTermVLZ;
        private ZephirRadioButton rbMatTermAus;
        private GroupBox groupBox16;
        private GroupBox groupBox17;
        private ZephirRadioButton rbStandardBGausStamm;
        private ZephirRadioButton rbStandardBGmanuell;
        private GroupBox groupBox8;
        private ZephirRadioButton rbStandardEKPStamm;
        private ZephirRadioButton rbStandardEKPmanuell;
        private ZephirRadioButton rbBGausKalkulation;
        private ZephirRadioButton rbBGwieMaterial;
        private ZephirRadioButton rbStandardBGausKalkulation;
        private ZephirButton buFLdruck;
        private GroupBox groupBox18;
        private GroupBox gbInventurwert;
        private ZephirRadioButton rbInventur3;
        private ZephirRadioButton rbInventur2;
        private ZephirRadioButton rbInventur1;
        private ZephirCheckBox cbRestriktiveBDE;
        private ZephirCheckBox cbTeilbestellungen;
        private ZephirCheckBox cbAutoZeitMeldung;
        private ZephirCheckBox cbGrobterminierung;
        private GroupBox gbFertigstellen;
        private ZephirCheckBox cbUAFertigstellen;
        private Label laFertigstellen;
        private ZephirComboBox cobTechStartStatus;
        private ZephirCheckBox cbKurztextÜbernehmen;
        private ZephirCheckBox cbBeiMehrmengenWarnen;
        private ZephirCheckBox cbAutoAuslagernBeiBde;
        private ZephirCheckBox cbAutoEinlagern;
        private ZephirCheckBox cbAutoEinlagernBDE;
        private ZephirComboBox cobFertigstellen;
        private ZephirComboBox cobKalkschema;
        private ZephirCheckBox cbUAmitHA;
        private ZephirButton buLef;
        private ZephirRadioButton rbFADfa;
        private ZephirRadioButton rbFADpds;
        private ZephirRadioButton rbFADlohn;
        private ZephirRadioButton rbFADml;
        private ZephirRadioButton rbFADletztes;
        private ZephirComboBox cobLagerhaltungsstrategie;
        private ZephirLabel lLagerhaltungsstrategie;
        private ZephirCheckBox cbPreiseAusPPS;
        private ZephirLabel zephirLabel8;
        private GroupBox groupBox19;
        private ZephirCheckBox cbKwTerminieung;
        private GroupBox groupBox21;
        private GroupBox groupBox20;
        private ZephirLabel zephirLabel9;
        private ZephirLabel laKwVorlauf;
        private ZephirNumericUpDown ucVorlauf;
        private ZephirCheckBox cbLeitsatndAnzeigen;
        private ZephirCheckBox cbAusschussgrund;

        /// <summary>
        /// Passes the PPS licence type and the key "54" to the base form, then builds the window in
        /// a fixed order: designer setup, list filling, permission check, Init, loading, change
        /// handlers, view mode, base initialisation.
        /// </summary>
        public PPSEinrichtungForm()
            : base(CallaTia.LizenzTyp.PPS, "54")
        {
            InitializeComponent();

            // Without a current user the constructor stops right after the designer setup. The
            // lists stay empty, nothing is loaded and the base form is not initialised, and the
            // User.Current calls below are never reached.
            if (User.Current == null)
                return;

            // Lets the standard scale picker be left with no scheme selected.
            ucStandardStaffel.AllowEmpty = true;

            // The calculation scheme list gets every value GetValues returns, in that order.
            foreach (PPSEinrichtungKalkSchemaWrapper kalk in PPSEinrichtungKalkSchemaWrapper.GetValues())
            {
                cobKalkschema.Items.Add(kalk);
            }

            cobKalkschema.SelectedItem = 1;

            // The button is enabled only when the current role has edit access for key "53", a
            // different key from the "54" given to the base form.
            buLef.Enabled = User.Current.RolePermission("53", RoleAccess.Edit);

            foreach (PPSEinrichtungFerigstellenStrategieWrapper sw in PPSEinrichtungFerigstellenStrategieWrapper.GetValues())
            {
                cobFertigstellen.Items.Add(sw);
            }

            cobFertigstellen.SelectedItem = 2;

            // The storage strategy list is filled here but no entry is preselected in the
            // constructor.
            foreach (WaWi.Artikel.Lagerverwaltung.Lagerhaltungsstrategien s in WaWi.Artikel.Lagerverwaltung.Lagerhaltungsstrategien.GetValues())
            {
                cobLagerhaltungsstrategie.Items.Add(s);
            }

            // The current user is stored before Init and MaskenLaden run.
            user = User.Current;
            aktEinrichtung = null;
            Init();
            MaskenLaden();
            // Change handlers are attached only after MaskenLaden has filled the controls, so
            // values set during loading happen before these handlers exist; Editiermodus(false)
            // then shows the data in view mode.
            ChangedHandlerInstallieren(tabControl1);
            Editiermodus(false);
            InitZephirBaseClass(null, tabControl1, false);

            // Sets the manual type to Kalender whenever it holds any other value.
            if (HandBuchTyp != WindowsControlLibrary.Base.Helper.HandBuchTyp.Kalender)
                HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Kalender;
        }

        /// <summary>
        /// Base-form operations reach the edited record only through this property, so they see
        /// null until aktEinrichtung is assigned.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return aktEinrichtung; }
        }

        /// <summary>
        /// Called once from the constructor, before MaskenLaden, so the control settings made here
        /// are in place when the values are loaded.
        /// </summary>
        private void Init()
        {
            // Both expiry controls are limited to time units and start with unit 14 from the unit
            // table, the same default for offers and desired end dates.
            ecAblaufAngebot.EinheitKategorie = EinheitKategorie.Zeit;
            ecAblaufAngebot.Einheit = EinheitenTabelle.GetEinheitByID(14);
            ecAblaufWunschende.EinheitKategorie = EinheitKategorie.Zeit;
            ecAblaufWunschende.Einheit = EinheitenTabelle.GetEinheitByID(14);

            // The technology start status list holds every TechnologieStatus value.
            cobTechStartStatus.Items.AddRange(PPS.Enumerations.TechnologieStatus.GetValues());

            // Removing these three buttons leaves the toolbar without create, delete and copy for
            // this form.
            toolStripBase.Items.Remove(tsNeu);
            toolStripBase.Items.Remove(tsLöschen);
            toolStripBase.Items.Remove(tsKopieren);

            // All four surcharges share the range -999.9 to 999.9, so negative surcharges are
            // allowed; for example, -12.5 lies inside the range while 1000 lies outside it.
            tbZuschlagMaterial.MinValue = -999.9M;
            tbZuschlagMaschine.MinValue = -999.9M;
            tbZuschlagLohn.MinValue = -999.9M;
            tbZuschlagFL.MinValue = -999.9M;
            tbZuschlagMaterial.MaxValue = 999.9M;
            tbZuschlagMaschine.MaxValue = 999.9M;
            tbZuschlagLohn.MaxValue = 999.9M;
            tbZuschlagFL.MaxValue = 999.9M;

            // The standard numeric format "n4" shows four decimals with group separators, so a
            // surcharge of 12.5 appears as 12.5000, with separators following the current culture.
            tbZuschlagMaterial.Format = "n4";
            tbZuschlagMaschine.Format = "n4";
            tbZuschlagLohn.Format = "n4";
            tbZuschlagFL.Format = "n4";

            lbMaterialFarbe.FixedSize = true;
            lbArbeitsgangFarbe.FixedSize = true;
            lbBaugruppenFarbe.FixedSize = true;
            lbRessourcenFarbe.FixedSize = true;
            lbTechnologieFarbe.FixedSize = true;
            lbEntnommenesMaterial.FixedSize = true;

            // The PDF option starts unchecked before any loaded value is applied.
            cbPDFToArtikelstamm.Checked = false;

            label3.FixedSize = true;
            label7.FixedSize = true;
            label8.FixedSize = true;
            label9.FixedSize = true;
            label19.FixedSize = true;
            label23.FixedSize = true;

            // The unit list holds only the symbol strings of units 11 to 15, in that order, not
            // the unit objects, so an entry maps back to a unit by its text or position.
            cobEinheit.Items.Add(EinheitenTabelle.GetEinheitByID(11).Einheitenzeichen);
            cobEinheit.Items.Add(EinheitenTabelle.GetEinheitByID(12).Einheitenzeichen);
            cobEinheit.Items.Add(EinheitenTabelle.GetEinheitByID(13).Einheitenzeichen);
            cobEinheit.Items.Add(EinheitenTabelle.GetEinheitByID(14).Einheitenzeichen);
            cobEinheit.Items.Add(EinheitenTabelle.GetEinheitByID(15).Einheitenzeichen);

            // Captions and button states are set last, after every control above is configured.
            SetzeBeschriftungen();
            UpdateButtons();
        }

        /// <summary>
        /// Sets caption and tooltip of the restrictive operating data checkbox through
        /// Sprachtools.Translate, so both follow the current language.
        /// </summary>
        private void SetzeBeschriftungen()
        {
            cbRestriktiveBDE.Text = Sprachtools.Translate("Restriktive Betriebsdatenerfassung");

            // The tooltip says that when the option is set, quantity reports for an operation are
            // checked against earlier operations, so no more can be reported than those operations
            // reported. It also says the option is set by default for new technologies, production
            // orders and operations.
            toolTip.SetToolTip(cbRestriktiveBDE, Sprachtools.Translate("Wenn gesetzt, werden Mengenmeldungen bei Arbeitsgängen während der Betriebsdatenerfassung mit vorherigen Arbeitsgängen abgeglichen.\r\nEs kann dann nicht mehr zurückgemeldet werden wie die zurückgemeldete Menge vorheriger Arbeitsgänge.\r\n\r\nDiese Einstellung wird für neue Technologien, Fertigungsaufträge und Arbeitsgänge standardmäßig gesetzt."));
        }
    }
}
