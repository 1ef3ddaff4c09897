/*
 * Edits the single production settings record in a tabbed dialog. The constructor builds the
 * controls, fills the lookup lists, fetches the record and copies its values into the controls
 * through MaskenLaden, while a loading flag keeps the change handlers from marking the record
 * modified. Each handler then either flags the record as modified and refreshes the save and
 * discard buttons, or writes a value straight onto the record. Speichern checks some inputs,
 * copies the controls back onto the record, saves it and reloads the controls; Verwerfen reloads
 * the record and the controls and clears the modified state. All methods share the record through
 * one field, which is fetched lazily wherever it may still be null.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Fenvito;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Fertigungsauftrag;
using WindowsControlLibrary;
using PPS.Enumerations;
using CallaTia;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Fertigungsaufträge.Druckoptionen;
using PPS.Planung.Technologien.Druckoptionen;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS
{
	/// <summary>
	/// Settings dialog built on ZephirBaseForm. The base constructor receives the full-client
	/// license type and the code "54", and the base class supplies the toolbar buttons, the loading
	/// flag and the Datensatz hook overridden below.
	/// </summary>
	public class PPSEinrichtungForm : ZephirBaseForm
	{
		/// <summary>
		/// The one settings record this form edits. It stays null until MaskenLaden, Verwerfen or
		/// Speichern fetches it with PPSEinrichtung.GetEinrichtung, and every handler used after
		/// construction assumes it is set.
		/// </summary>
		private PPSEinrichtung		aktEinrichtung;

		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbMaterialFarbe;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbRessourcenFarbe;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbBaugruppenFarbe;
		private System.Windows.Forms.TabPage tabKalkulation;
		private System.Windows.Forms.GroupBox groupBox10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label25;
		private WindowsControlLibrary.BaseControls.ZephirLabel label26;
		private WindowsControlLibrary.BaseControls.ZephirLabel label27;
		private WindowsControlLibrary.BaseControls.ZephirLabel label28;
		private WindowsControlLibrary.BaseControls.ZephirLabel label29;
		private WindowsControlLibrary.BaseControls.ZephirLabel label30;
		private WindowsControlLibrary.BaseControls.ZephirLabel label31;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZuschlagMaschine;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZuschlagLohn;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZuschlagFL;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZuschlagMaterial;
		private System.Windows.Forms.TabPage tabDruckOptionen;
		/// <summary>
		/// Shared by all six colour buttons; buMat_Click tells them apart by the sender.
		/// </summary>
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.GroupBox groupBox4;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl einheitenControl1;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		private System.Windows.Forms.TabPage tabAllgemein;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buRessourcen;
		private System.Windows.Forms.Button buBaugruppen;
		private System.Windows.Forms.Button buMat;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private System.Windows.Forms.TabPage tabLager;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox cbAutoEinlagern;
		private System.Windows.Forms.TabPage tbFertigungsangebote;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox gpTechnologie;
		private System.Windows.Forms.ComboBox cobTechStartStatus;
		private WindowsControlLibrary.BaseControls.ZephirLabel label21;
		private System.Windows.Forms.GroupBox gbFertigungsaufträge;
		private WindowsControlLibrary.BaseControls.ZephirLabel label23;
		private WindowsControlLibrary.BaseControls.ZephirLabel label22;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ecAblaufWunschende;
		private System.Windows.Forms.GroupBox gbFertigungsangebote;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ecAblaufAngebot;
		private WindowsControlLibrary.BaseControls.ZephirLabel label20;
		private WindowsControlLibrary.BaseControls.ZephirLabel label19;
		private System.Windows.Forms.GroupBox gbProduktionsliste;
		private WindowsControlLibrary.BaseControls.ZephirLabel label24;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		/// <summary>
		/// The designer limits the four threshold boxes to 1 through 99, which keeps the byte casts
		/// in Speichern within range.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbGreenHigh;
		/// <summary>
		/// Read-only and never copied back in Speichern, so it only displays the stored RedLow
		/// value.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbRedLow;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbRedMedium;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbGreenMedium;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirLabel label17;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirNumericUpDown ucProduktionslistenAnzeigeStart;
		private CheckBox cbAutoAuslagernBeiBde;
		private GroupBox groupBox11;
        private ZephirCheckBox cbPDFToArtikelstamm;
		private ZephirLabel zephirLabel1;
		/// <summary>
		/// Picker for the default Staffel scheme. An empty choice is allowed, and OnStaffelChanged
		/// stores it as number 0.
		/// </summary>
		private PPS.Planung.Technologien.Kalkulation2.KalkSchemaPicker ucStandardStaffel;
		private GroupBox groupBox12;
        private ZephirCheckBox cbMaterialKosten;
        private ZephirCheckBox cbFremdleistungsKosten;
        private ZephirCheckBox cbLohnKosten;
        private ZephirCheckBox cbMaschinenKosten;
        private ZephirCheckBox cbDurchlaufzeit;
		private GroupBox gbReservierungsStrategie;
        private ZephirRadioButton rbFIFODate;
        private ZephirRadioButton rbFIFO;
		private ZephirLabel lbTechnologieFarbe;
		private Button buTechnologie;
		private ZephirLabel zephirLabel3;
		private ZephirLabel lbArbeitsgangFarbe;
		private Button buArbeitsgang;
		private ZephirLabel zephirLabel4;
		private ZephirLabel lbEntnommenesMaterial;
		private Button buEntnommenesMaterial;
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
		private CheckBox cbAutoEinlagernBDE;
        private GroupBox gbFL;
        private ZephirRadioButton rbKatalogartikel;
        private ZephirRadioButton rbStammartikel;
        private ZephirLabel zephirLabel2;
        private GroupBox groupBox14;
        private ZephirLabel zephirLabel6;
        /// <summary>
        /// Holds the MatchCode strings of units 11 to 15 rather than unit objects; Speichern maps
        /// the chosen string back to an ID with GetEinheitByMatchCode.
        /// </summary>
        private ZephirComboBox cobEinheit;
        private CheckBox cbBezug;
        private ZephirLabel zephirLabel7;
        /// <summary>
        /// Items come from PPSArtikelBedarfsAlgorithmus.GetValues, and only the selected index is
        /// stored, as BezugInProdliste.
        /// </summary>
        private ComboBox cobBezug;
        private GroupBox gbPlantafel;
        private CheckBox cbFilterAK;
        private CheckBox cbFilterWz;
        private CheckBox cbFilterMa;
        private GroupBox gbDisposition;
        private ZephirRadioButton rbDispoManual;
        private ZephirRadioButton rbDispoAuto;
        private ZephirRadioButton rbDispoQuery;
        private TabPage tabPlantafel;
        private GroupBox groupBox6;
        private CheckBox cbPlanFilterBenutzer;
        private GroupBox groupBox7;
        private ZephirRadioButton rbPlanFAzus;
        private ZephirRadioButton rbPlanAGeinzeln;
        private CheckBox cbPlanAnsichtBenutzer;
        private CheckBox cbSchichtmodelle;
        private CheckBox cbBeiMehrmengenWarnen;
        private GroupBox gbFAD;
        private RadioButton rbFADfa;
        private RadioButton rbFADpds;
        private RadioButton rbFADlohn;
        private RadioButton rbFADml;
        private RadioButton rbFADletztes;
		private CheckBox cbKurztextÜbernehmen;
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
        private CheckBox cbUAmitHA;
        private Button buLef;
        /// <summary>
        /// Holds PPSEinrichtungKalkSchemaWrapper items; SetKalkulationsSchema selects the one whose
        /// Schema matches the record.
        /// </summary>
        private ComboBox cobKalkschema;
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

		public PPSEinrichtungForm()
            : base(LizenzTyp.FullClient, "54")
		{
			// Set before InitializeComponent so that control events raised while the form is built
			// and filled do not mark the record as modified. It is cleared only after MaskenLaden
			// and the change-handler installation.
			this.isLoading = true;
			//
			// Erforderlich für die Unterstützung des Windows Form-Designer
			//
			InitializeComponent();

            // Without a logged-in user the constructor stops here, leaving the designer defaults
            // in place and no record loaded.
            if (Benutzerverwaltung.User.Current == null)
                return;

            this.ucStandardStaffel.AllowEmpty = true;
            // The wrappers are added before any record is loaded so that SetKalkulationsSchema,
            // called at the end of MaskenLaden, has items to match against.
            foreach (PPSEinrichtungKalkSchemaWrapper obj in PPSEinrichtungKalkSchemaWrapper.GetValues())
                cobKalkschema.Items.Add(obj);
            cobKalkschema.SelectedItem = PPSEinrichtungKalkSchema.SchemaSAS;

            // The button for the manual control-station settings is usable only with write
            // permission for role code "53".
            buLef.Enabled = Benutzerverwaltung.User.Current.RolePermission("53", RoleAccess.Write);
            
            // Filled once here; MaskenLaden only chooses an index within this list.
            cobBezug.Items.AddRange(PPS.Fertigungsaufträge.PPSArtikelBedarfsAlgorithmus.GetValues());

			// The Plantafel resource filters are shown only when at least one Box1 license exists.
			gbPlantafel.Visible = Lizenzen.GetLicenseCount(LizenzTyp.Box1) > 0;
			this.user = Benutzerverwaltung.User.Current;
			// Init runs while the record is still null, so its closing UpdateButtons call disables
			// save and discard; MaskenLaden then fetches the record.
			this.aktEinrichtung	= null;
			this.Init();
			this.MaskenLaden();
			// The form opens directly in edit mode, since Init removes the edit button from the
			// toolbar.
			this.Editiermodus(true);

			// Handlers are installed over the whole tab control after the controls hold the loaded
			// values and before the loading flag is dropped.
			this.ChangedHandlerInstallieren(tabControl1);

			this.isLoading = false;

			this.InitZephirBaseClass(null, this.tabControl1, false);
            // Forces the manual type for this form to PPS.
            if (HandBuchTyp != WindowsControlLibrary.Base.Helper.HandBuchTyp.PPS)
                HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.PPS;
		}

		/// <summary>
		/// One-time setup of units, lists, toolbar and input limits, called from the constructor
		/// before MaskenLaden.
		/// </summary>
		private void Init()
		{
			this.ecAblaufAngebot.EinheitKategorie = EinheitKategorie.Zeit;
			// Both expiry warnings use the time category and start with unit 14; the WertEinheit
			// values loaded in MaskenLaden then replace what is displayed.
			this.ecAblaufAngebot.Einheit		  = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(14);
			
            this.ecAblaufWunschende.EinheitKategorie = EinheitKategorie.Zeit;
			this.ecAblaufWunschende.Einheit			 = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(14);

			// The status list is filled once; MaskenLaden selects the stored value from it.
			this.cobTechStartStatus.Items.AddRange( TechnologieStatus.GetValues() );

			// Only one settings record exists, so new, delete, copy and edit are taken off the
			// toolbar.
			this.toolBar.Buttons.Remove(buNeu);
            this.toolBar.Buttons.Remove(buLöschen);
			this.toolBar.Buttons.Remove(buKopieren);
			this.toolBar.Buttons.Remove(this.buBearbeiten);
			
			// These limits replace the designer's 0 to 100 range, so surcharges of up to 999
			// percent are accepted.
			this.tbZuschlagMaterial.MinValue	= (decimal)0.0;		
			this.tbZuschlagMaschine.MinValue	= (decimal)0.0;
			this.tbZuschlagLohn.MinValue		= (decimal)0.0;
			this.tbZuschlagFL.MinValue			= (decimal)0.0;
			
			this.tbZuschlagMaterial.MaxValue	= (decimal)999.0;
			this.tbZuschlagMaschine.MaxValue	= (decimal)999.0;
			this.tbZuschlagLohn.MaxValue		= (decimal)999.0;
			this.tbZuschlagFL.MaxValue			= (decimal)999.0;
            
            // n4 shows four decimal places with group separators, for example 12.5 as 12.5000.
            this.tbZuschlagMaterial.Format		= "n4";
			this.tbZuschlagMaschine.Format		= "n4";
			this.tbZuschlagLohn.Format			= "n4";
			this.tbZuschlagFL.Format			= "n4";

			this.lbMaterialFarbe.FixedSize		= true;
			this.lbArbeitsgangFarbe.FixedSize	= true;
			this.lbBaugruppenFarbe.FixedSize	= true;
			this.lbRessourcenFarbe.FixedSize	= true;
			this.lbTechnologieFarbe.FixedSize	= true;
			this.lbEntnommenesMaterial.FixedSize = true;

            // Unchecked here only as a starting value; MaskenLaden sets it from
            // ArchivToArtikelstamm.
            this.cbPDFToArtikelstamm.Checked	= false;

			this.label3.FixedSize	= true;
			this.label7.FixedSize	= true;
			this.label8.FixedSize	= true;
			this.label9.FixedSize	= true;
			this.label19.FixedSize	= true;
			this.label23.FixedSize	= true;

            // The list shows the units in the order of IDs 11 to 15.
            cobEinheit.Items.Add(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11).MatchCode);
            cobEinheit.Items.Add(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(12).MatchCode);
            cobEinheit.Items.Add(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(13).MatchCode);
            cobEinheit.Items.Add(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(14).MatchCode);
            cobEinheit.Items.Add(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(15).MatchCode);

			UpdateButtons();
		}

		/// <summary>
		/// Hands the edited record to the base form; it is null until the record is first loaded.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return this.aktEinrichtung;
			}
		}

		/// <summary>
		/// Copies every stored setting into its control and is also used after save and discard. It
		/// does not set the loading flag itself, so outside the constructor the unguarded handlers
		/// fire as values are assigned.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (this.aktEinrichtung == null)
				this.aktEinrichtung = PPSEinrichtung.GetEinrichtung();
            // The print-settings button for external work is hidden when a user is logged in and
            // PPSEinrichtung.NotizInDB is false.
            if ((Benutzerverwaltung.User.Current != null) && (!PPSEinrichtung.NotizInDB))
                buFLdruck.Visible = false;

            // Read once here and compared against the three BGKalkschema values further down.
            BGKalkschema schema = aktEinrichtung.BGkalkschema;

			this.lbBaugruppenFarbe.BackColor	= this.aktEinrichtung.FarbeBaugruppen;
			this.lbMaterialFarbe.BackColor		= this.aktEinrichtung.FarbeMaterial;
			this.lbRessourcenFarbe.BackColor	= this.aktEinrichtung.FarbeRessourcen;
			this.lbTechnologieFarbe.BackColor	= this.aktEinrichtung.FarbeTechnologie;
			this.lbArbeitsgangFarbe.BackColor	= this.aktEinrichtung.FarbeArbeitsgang;
			this.lbEntnommenesMaterial.BackColor = this.aktEinrichtung.FarbeEntnommenesMaterial;

			this.cbAutoEinlagern.Checked	        = this.aktEinrichtung.AutomatischEinlagern;
			this.cbAutoEinlagernBDE.Checked         = this.aktEinrichtung.AutomatischEinlagernBDE;
			this.cbAutoAuslagernBeiBde.Checked      = this.aktEinrichtung.AutomatischAuslagernBeiBDE;
			this.cbBeiMehrmengenWarnen.Checked      = this.aktEinrichtung.BeiMehrArbeitWarnen;

			// The stored thresholds are cast to int for the integer boxes; Speichern casts them
			// back to byte.
			this.tbGreenHigh.Value			= (int)aktEinrichtung.GreenHigh;
			this.tbGreenMedium.Value		= (int)aktEinrichtung.GreenMedium;
			this.tbRedMedium.Value			= (int)aktEinrichtung.RedMedium;
			this.tbRedLow.Value				= (int)aktEinrichtung.RedLow;

			this.ecAblaufAngebot.WertEinheit		= this.aktEinrichtung.AblaufAngebotWE;
			this.ecAblaufWunschende.WertEinheit		= this.aktEinrichtung.AblaufWunschendeWE;
	
			this.cobTechStartStatus.SelectedItem	= this.aktEinrichtung.TechnologieStartStatus;

            this.ucProduktionslistenAnzeigeStart.Value = aktEinrichtung.ProduktionslistenAnzeigestart;

            // Both sets of print flags travel as the ID of their option object, and Speichern
            // reads them back with the matching getters.
            this.techPrintCheckBox1.SetFlagTechnologieUnterPos(this.aktEinrichtung.KalkDruckOptionen.ID);
            this.techPrintCheckBox1.SetFlagTechnologie(this.aktEinrichtung.TechPrintOptions.ID);

			this.tbZuschlagMaterial.Value	= aktEinrichtung.MaterialZuschlag;
			this.tbZuschlagMaschine.Value	= aktEinrichtung.MaschineZuschlag;
			this.tbZuschlagLohn.Value		= aktEinrichtung.LohnZuschlag;
			this.tbZuschlagFL.Value			= aktEinrichtung.FremdleistungZuschlag;

            this.cbPDFToArtikelstamm.Checked = this.aktEinrichtung.ArchivToArtikelstamm;

            this.cbMaschinenKosten.Checked = this.aktEinrichtung.MaschinenKosten;
            this.cbLohnKosten.Checked = this.aktEinrichtung.LohnKosten;
            this.cbFremdleistungsKosten.Checked = this.aktEinrichtung.FremdleistungsKosten;
            this.cbMaterialKosten.Checked = this.aktEinrichtung.MaterialKosten;
            this.cbDurchlaufzeit.Checked = this.aktEinrichtung.Durchlaufzeit;

            // Each two-way choice sets both buttons explicitly, so the result does not depend on
            // the designer's preset selection.
            this.rbFIFODate.Checked = aktEinrichtung.FifoStartDate;
            this.rbFIFO.Checked = !aktEinrichtung.FifoStartDate;

            this.rbAusBezGutmenge.Checked = !aktEinrichtung.AusschussNachProduktionsmenge;
            this.rbAusBezProdmenge.Checked = aktEinrichtung.AusschussNachProduktionsmenge;

            // rbProduktionsliste here and rbBedarfsliste further down are set as complements of
            // the same flag.
            this.rbProduktionsliste.Checked = aktEinrichtung.BedarfInProduktionsliste;

            cbFilterAK.Checked = aktEinrichtung.FilterArbeitskraft;
            cbFilterMa.Checked = aktEinrichtung.FilterMaschine;
            cbFilterWz.Checked = aktEinrichtung.FilterWerkzeug;
            cbPlanFilterBenutzer.Checked = aktEinrichtung.FilterNutzer;

            this.rbPlanAGeinzeln.Checked = !aktEinrichtung.PlantafelFAganzVerschieben;
            this.rbPlanFAzus.Checked = aktEinrichtung.PlantafelFAganzVerschieben;

            cbSchichtmodelle.Checked = aktEinrichtung.PlantafelSchichtmodelle;
            cbPlanAnsichtBenutzer.Checked = aktEinrichtung.PlantafelAnsichtNutzer;
            cbKurztextÜbernehmen.Checked = aktEinrichtung.KurztextAutomatischÜbernehmen;

            this.rbBedarfsliste.Checked = !aktEinrichtung.BedarfInProduktionsliste;

            this.ucFADruckOption1.SetFlagFA(this.aktEinrichtung.FAPrintOptions.ID);

            // A true FLArtikelTyp selects rbKatalogartikel, matching Speichern, which stores
            // rbKatalogartikel.Checked.
            this.rbStammartikel.Checked = !aktEinrichtung.FLArtikelTyp;
            this.rbKatalogartikel.Checked = aktEinrichtung.FLArtikelTyp;

            // At most one of AUTO, MANUAL and QUERY gets checked. A stored value matching none
            // leaves all three unchecked, and Speichern would then write QUERY. Checking
            // rbDispoManual also runs rbDispo_CheckedChanged, which clears cbAutoAuslagernBeiBde
            // after it was loaded above.
            this.rbDispoAuto.Checked = (aktEinrichtung.DispositionSchema == PPSEinrichtung.AUTO);
            this.rbDispoManual.Checked = (aktEinrichtung.DispositionSchema == PPSEinrichtung.MANUAL);
            this.rbDispoQuery.Checked = (aktEinrichtung.DispositionSchema == PPSEinrichtung.QUERY);
            this.rbTermAuto.Checked = (aktEinrichtung.TerminierungSchema == PPSEinrichtung.AUTO);
            this.rbTermManual.Checked = (aktEinrichtung.TerminierungSchema == PPSEinrichtung.MANUAL);
            this.rbTermQuery.Checked = (aktEinrichtung.TerminierungSchema == PPSEinrichtung.QUERY);

            // The quick-print default uses the same pattern; if no button matches, Speichern falls
            // back to FAD_FA.
            this.rbFADletztes.Checked = (aktEinrichtung.FaSchnellDruck == PPSEinrichtung.FAD_LETZTES);
            this.rbFADml.Checked = (aktEinrichtung.FaSchnellDruck == PPSEinrichtung.FAD_ML);
            this.rbFADlohn.Checked = (aktEinrichtung.FaSchnellDruck == PPSEinrichtung.FAD_LS);
            this.rbFADpds.Checked = (aktEinrichtung.FaSchnellDruck == PPSEinrichtung.FAD_PDLS);
            this.rbFADfa.Checked = (aktEinrichtung.FaSchnellDruck == PPSEinrichtung.FAD_FA);

            this.cbBearbBaugrupp.Checked = aktEinrichtung.BearbBaugrupp;
            this.cbUAmitHA.Checked = aktEinrichtung.UnteraufträgeTerminieren;
            // If the stored plan type matches none of the four, no button is checked and Speichern
            // keeps the record's current value, because it assigns only inside its four
            // if-statements.
            this.rbMatTermAus.Checked = (aktEinrichtung.Materialplanungstyp == PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus);
            this.rbMatTermVLZ.Checked = (aktEinrichtung.Materialplanungstyp == PPS.Planung.Kapazitätsplanung.Materialplanungstyp.vorlauf);
            this.rbMatTermBestellungen.Checked = (aktEinrichtung.Materialplanungstyp == PPS.Planung.Kapazitätsplanung.Materialplanungstyp.bestellungen);
            this.rbMatTermBestätigt.Checked = (aktEinrichtung.Materialplanungstyp == PPS.Planung.Kapazitätsplanung.Materialplanungstyp.bestellungenBestätigt);

			// A true KalkDefaultEinstellungen selects rbStandardEKPStamm and a false one selects
			// rbStandardEKPmanuell; Speichern stores rbStandardEKPStamm.Checked.
			this.rbStandardEKPmanuell.Checked = !this.aktEinrichtung.KalkDefaultEinstellungen;
			this.rbStandardEKPStamm.Checked = this.aktEinrichtung.KalkDefaultEinstellungen;
			this.rbBGwieMaterial.Checked = !this.aktEinrichtung.KalkBGkalkuliert;
			this.rbBGausKalkulation.Checked = this.aktEinrichtung.KalkBGkalkuliert;
			// The three BG scheme buttons mirror the three BGKalkschema values; Speichern writes
			// EKPKalkuliert when neither of the first two is checked.
			this.rbStandardBGmanuell.Checked = (schema == BGKalkschema.EKPManuell);
			this.rbStandardBGausStamm.Checked = (schema == BGKalkschema.EKPEingestellt);
			this.rbStandardBGausKalkulation.Checked = (schema == BGKalkschema.EKPKalkuliert);
            // The stored unit ID is looked up, and its MatchCode selects the equal string among
            // those added in Init.
            cobEinheit.SelectedItem = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(aktEinrichtung.MaxZeitEinheit).MatchCode;
			
			// The stored index is clamped into the list: with 3 items a stored 7 becomes min(2,
			// max(0, 7)) = 2, and a stored -1 becomes 0. An empty list leaves the selection unset.
			if (cobBezug.Items.Count > 0)
                cobBezug.SelectedIndex = Math.Min(cobBezug.Items.Count - 1, Math.Max(0, aktEinrichtung.BezugInProdliste));

			this.cbBezug.Checked = aktEinrichtung.BezugInProdlisteVerwenden;

			// Only a positive number that still exists as a Kalkulation is shown. Otherwise the
			// picker keeps what it showed before, which is empty on first load.
			if ((aktEinrichtung.StaffelNummer > 0) && (PPS.Planung.Technologien.Kalkulation.Kalkulation.Exists(aktEinrichtung.StaffelNummer)))
				this.ucStandardStaffel.KalkulationSchema = new PPS.Planung.Technologien.Kalkulation.Kalkulation(aktEinrichtung.StaffelNummer.ToString());

			// Runs last so the scheme combo reflects the record without counting as a user change.
			SetKalkulationsSchema();
		}

		
		/// <summary>
		/// Selects the wrapper whose Schema equals the record's stored scheme. The previous loading
		/// flag is saved and restored rather than reset to false, so a call during construction
		/// leaves the constructor's loading state intact. If no wrapper matches, the selection
		/// stays as it was.
		/// </summary>
		protected void SetKalkulationsSchema()
		{
			bool altesVal = isLoading;
			// While the flag is set, handlers that check isLoading ignore this programmatic
			// selection.
			isLoading = true;
			
			PPSEinrichtungKalkSchema schema	= aktEinrichtung.GetPPSKalkulationsSchema();
			foreach(PPSEinrichtungKalkSchemaWrapper schm in cobKalkschema.Items)
			{
				if (schm.Schema == schema)
				{
					cobKalkschema.SelectedItem = schm;
					break;
				}
			}
			
			isLoading = altesVal;
		}

		/// <summary>
		/// Save and discard are enabled only while the record reports Modified; with no record both
		/// stay disabled.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (this.aktEinrichtung != null)
			{
				this.buSpeichern.Enabled = this.aktEinrichtung.Modified;
				this.buVerwerfen.Enabled = this.aktEinrichtung.Modified;
			}
			else
			{
				this.buSpeichern.Enabled = false;
				this.buVerwerfen.Enabled = false;
			}
		}

		/// <summary>
		/// Discards edits by reading the record again from its source, or fetching it if none is
		/// held, and then refilling the controls.
		/// </summary>
		protected override void Verwerfen()
		{
			if (this.aktEinrichtung == null)
				this.aktEinrichtung = PPSEinrichtung.GetEinrichtung();
			else
				this.aktEinrichtung.ReLoad();

			// Cleared before refilling so the reloaded state starts out unmodified.
			this.aktEinrichtung.DeleteModified();

			this.MaskenLaden();
			this.UpdateButtons();
			// Cleared again because refilling the controls runs handlers without a loading guard,
			// such as rbDispo_CheckedChanged or cbFilter_CheckedChanged, which mark the record
			// modified.
			this.aktEinrichtung.DeleteModified();
		}

		/// <summary>
		/// Copies the controls onto the record, saves it and returns true. It shows a notification
		/// and returns false when an expiry warning or the probability thresholds are invalid, or
		/// when anything in the block throws. Values assigned before a failed check stay on the
		/// in-memory record without being saved.
		/// </summary>
		protected override bool Speichern()
		{
			if (this.aktEinrichtung == null)
				this.aktEinrichtung = PPSEinrichtung.GetEinrichtung();

			try
			{
				this.aktEinrichtung.AutomatischEinlagern				= this.cbAutoEinlagern.Checked;
				this.aktEinrichtung.AutomatischEinlagernBDE				= this.cbAutoEinlagernBDE.Checked;
				this.aktEinrichtung.AutomatischAuslagernBeiBDE          = this.cbAutoAuslagernBeiBde.Checked;
				this.aktEinrichtung.BeiMehrArbeitWarnen                 = this.cbBeiMehrmengenWarnen.Checked;
                this.aktEinrichtung.UnteraufträgeTerminieren            = this.cbUAmitHA.Checked;

                // These are four independent ifs, so when none of the buttons is checked,
                // Materialplanungstyp keeps its previous value.
                if (this.rbMatTermAus.Checked)
                    this.aktEinrichtung.Materialplanungstyp = PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus;
				if (this.rbMatTermVLZ.Checked)
                    this.aktEinrichtung.Materialplanungstyp = PPS.Planung.Kapazitätsplanung.Materialplanungstyp.vorlauf;
                if (this.rbMatTermBestellungen.Checked)
                    this.aktEinrichtung.Materialplanungstyp = PPS.Planung.Kapazitätsplanung.Materialplanungstyp.bestellungen;
                if (this.rbMatTermBestätigt.Checked)
                    this.aktEinrichtung.Materialplanungstyp = PPS.Planung.Kapazitätsplanung.Materialplanungstyp.bestellungenBestätigt;

				// A null WertEinheit means the expiry warning input could not be read, so saving
				// stops here.
				if (this.ecAblaufAngebot.WertEinheit != null)
					this.aktEinrichtung.AblaufAngebotWE				= this.ecAblaufAngebot.WertEinheit;
				else
				{
					ZephirEvents.Notification( Sprachtools.Translate("Überprüfen sie die Eingabe der Warnschwelle bei Angebotsablauf!") );
					return false;
				}

				if (this.ecAblaufWunschende.WertEinheit != null)
					this.aktEinrichtung.AblaufWunschendeWE			= this.ecAblaufWunschende.WertEinheit;
				else
				{
					ZephirEvents.Notification( Sprachtools.Translate("Überprüfen sie die Eingabe der Warnschwelle bei Ablauf des Wunschende!") );				
					return false;
				}

				// The thresholds must fall strictly: GreenHigh > GreenMedium > RedMedium > 1. For
				// example 80, 50, 20 passes, while 50, 50, 20 or 80, 50, 1 is rejected.
				if ((this.tbGreenHigh.Value > this.tbGreenMedium.Value) && (this.tbGreenMedium.Value > this.tbRedMedium.Value) && (this.tbRedMedium.Value > 1))
				{
					// The designer's 1 to 99 range keeps these byte casts within range.
					this.aktEinrichtung.GreenHigh					= (byte)this.tbGreenHigh.Value;
					this.aktEinrichtung.GreenMedium					= (byte)this.tbGreenMedium.Value;
					this.aktEinrichtung.RedMedium					= (byte)this.tbRedMedium.Value;
				}
				else
				{
					ZephirEvents.Notification( Sprachtools.Translate("Überprüfen sie die Eingaben im Reiter 'Produktion'!") );				

					return false;
				}

				// Direct cast of the selected item, which comes from the TechnologieStatus values
				// added in Init.
				this.aktEinrichtung.TechnologieStartStatus			= (TechnologieStatus)this.cobTechStartStatus.SelectedItem;
				this.aktEinrichtung.ProduktionslistenAnzeigestart   = (int)this.ucProduktionslistenAnzeigeStart.Value;
                this.aktEinrichtung.KalkDruckOptionen               = (KalkPrintOptions)this.techPrintCheckBox1.GetFlagTechnologieUnterPos();
                this.aktEinrichtung.TechPrintOptions                = (TechPrintOptions)this.techPrintCheckBox1.GetFlagTechnologie();                
				this.aktEinrichtung.MaterialZuschlag				= (decimal)this.tbZuschlagMaterial.Value;
				this.aktEinrichtung.MaschineZuschlag				= (decimal)this.tbZuschlagMaschine.Value;
				this.aktEinrichtung.LohnZuschlag					= (decimal)this.tbZuschlagLohn.Value;
				this.aktEinrichtung.FremdleistungZuschlag			= (decimal)this.tbZuschlagFL.Value;
                this.aktEinrichtung.ArchivToArtikelstamm			= this.cbPDFToArtikelstamm.Checked;
                this.aktEinrichtung.Durchlaufzeit                   = this.cbDurchlaufzeit.Checked;

                this.aktEinrichtung.FifoStartDate                   = this.rbFIFODate.Checked;

                this.aktEinrichtung.BedarfInProduktionsliste        = this.rbProduktionsliste.Checked;

				this.aktEinrichtung.FAPrintOptions                  = (FADruckOptionen)this.ucFADruckOption1.GetFlagFA();

				this.aktEinrichtung.FLArtikelTyp                    = this.rbKatalogartikel.Checked;

				this.aktEinrichtung.AusschussNachProduktionsmenge   = this.rbAusBezProdmenge.Checked;

                // SelectedItem.ToString() throws when no unit is selected; that exception reaches
                // the catch below, and the save returns false.
                aktEinrichtung.MaxZeitEinheit                       = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByMatchCode(cobEinheit.SelectedItem.ToString()).ID;

                // An unselected combo reports -1, which is stored as 0.
                aktEinrichtung.BezugInProdliste = Math.Max(0, cobBezug.SelectedIndex);
				aktEinrichtung.BezugInProdlisteVerwenden = cbBezug.Checked;

				this.aktEinrichtung.FilterArbeitskraft              = this.cbFilterAK.Checked;
				this.aktEinrichtung.FilterMaschine                  = this.cbFilterMa.Checked;
                this.aktEinrichtung.FilterWerkzeug                  = this.cbFilterWz.Checked;
                this.aktEinrichtung.FilterNutzer                    = this.cbPlanFilterBenutzer.Checked;

                this.aktEinrichtung.PlantafelFAganzVerschieben      = this.rbPlanFAzus.Checked;

                this.aktEinrichtung.PlantafelSchichtmodelle         = cbSchichtmodelle.Checked;
                this.aktEinrichtung.PlantafelAnsichtNutzer          = cbPlanAnsichtBenutzer.Checked;

                aktEinrichtung.KurztextAutomatischÜbernehmen        = cbKurztextÜbernehmen.Checked;

                this.aktEinrichtung.BearbBaugrupp                   = cbBearbBaugrupp.Checked;

                this.aktEinrichtung.KalkDefaultEinstellungen        = this.rbStandardEKPStamm.Checked;
				this.aktEinrichtung.KalkBGkalkuliert                = this.rbBGausKalkulation.Checked;
				
                // The last branch covers both rbStandardBGausKalkulation and the case where no
                // button is checked.
                if (this.rbStandardBGmanuell.Checked)
                    this.aktEinrichtung.BGkalkschema = BGKalkschema.EKPManuell;
                else if (this.rbStandardBGausStamm.Checked)
                    this.aktEinrichtung.BGkalkschema = BGKalkschema.EKPEingestellt;
                else
                    this.aktEinrichtung.BGkalkschema = BGKalkschema.EKPKalkuliert;

                // QUERY is the fallback when neither AUTO nor MANUAL is checked, and
                // TerminierungSchema below follows the same rule.
                if (this.rbDispoAuto.Checked)
                    aktEinrichtung.DispositionSchema = PPSEinrichtung.AUTO;
                else if (this.rbDispoManual.Checked)
                    aktEinrichtung.DispositionSchema = PPSEinrichtung.MANUAL;
                else
                    aktEinrichtung.DispositionSchema = PPSEinrichtung.QUERY;
                if (this.rbTermAuto.Checked)
                    aktEinrichtung.TerminierungSchema = PPSEinrichtung.AUTO;
                else if (this.rbTermManual.Checked)
                    aktEinrichtung.TerminierungSchema = PPSEinrichtung.MANUAL;
                else
                    aktEinrichtung.TerminierungSchema = PPSEinrichtung.QUERY;

                // FAD_FA is written whenever none of the first four options is checked.
                if (this.rbFADletztes.Checked)
                    aktEinrichtung.FaSchnellDruck = PPSEinrichtung.FAD_LETZTES;
                else if (this.rbFADml.Checked)
                    aktEinrichtung.FaSchnellDruck = PPSEinrichtung.FAD_ML;
                else if (this.rbFADlohn.Checked)
                    aktEinrichtung.FaSchnellDruck = PPSEinrichtung.FAD_LS;
                else if (this.rbFADpds.Checked)
                    aktEinrichtung.FaSchnellDruck = PPSEinrichtung.FAD_PDLS;
                else
                    aktEinrichtung.FaSchnellDruck = PPSEinrichtung.FAD_FA;

				// After saving, the controls are reloaded from the record, and the modified flag
				// is cleared only afterwards because refilling can trigger handlers that set it.
				this.aktEinrichtung.Save();
				this.MaskenLaden();
				this.aktEinrichtung.DeleteModified();

				this.UpdateButtons();

				return true;
			}
			catch (Exception ex)
			{
				// Any exception from the assignments, the unit lookup or Save is shown to the user
				// and reported as a failed save.
				ZephirEvents.Notification(ex);
				return false;
			}
		}

		/// <summary>
		/// Handles all six colour buttons. After OK in the shared colour dialog, it shows the
		/// chosen colour on the label next to the clicked button, writes it to the matching record
		/// property and marks the record modified. Cancel changes nothing. The cast assumes the
		/// sender is a Button, which holds for all six wirings in InitializeComponent.
		/// </summary>
		private void buMat_Click(object sender, System.EventArgs e)
		{
			if (this.colorDialog1 != null)
			{
				if (this.colorDialog1.ShowDialog() == DialogResult.OK)
				{
					if ((Button)sender == this.buMat)
					{
						this.lbMaterialFarbe.BackColor	= this.colorDialog1.Color;
						this.aktEinrichtung.FarbeMaterial = colorDialog1.Color;
					}
					else if ((Button)sender == this.buBaugruppen)
					{
						this.lbBaugruppenFarbe.BackColor = this.colorDialog1.Color;
						this.aktEinrichtung.FarbeBaugruppen	= colorDialog1.Color;
					}
					else if ((Button)sender == this.buRessourcen)
					{
						this.lbRessourcenFarbe.BackColor = this.colorDialog1.Color;
						this.aktEinrichtung.FarbeRessourcen	= colorDialog1.Color;
					}
					else if ((Button)sender == this.buTechnologie)
					{
						this.lbTechnologieFarbe.BackColor = this.colorDialog1.Color;
						this.aktEinrichtung.FarbeTechnologie = colorDialog1.Color;
					}
					else if ((Button)sender == this.buArbeitsgang)
					{
						this.lbArbeitsgangFarbe.BackColor = this.colorDialog1.Color;
						this.aktEinrichtung.FarbeArbeitsgang = colorDialog1.Color;
					}
					else if ((Button)sender == this.buEntnommenesMaterial)
					{
						this.lbEntnommenesMaterial.BackColor = this.colorDialog1.Color;
						this.aktEinrichtung.FarbeEntnommenesMaterial = colorDialog1.Color;
					}
					
					// Marked only after OK; by this point the colour property has already been
					// changed above.
					this.aktEinrichtung.SetModified();
					this.UpdateButtons();
				}
			}
		}

        /// <summary>
        /// Only flags the change; the checkbox value is copied to BeiMehrArbeitWarnen in Speichern.
        /// </summary>
        private void cbBeiMehrmengenWarnen_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading) return;
            this.aktEinrichtung.SetModified();
            UpdateButtons();
        }

		/// <summary>
		/// Shared by cbAutoEinlagern, cbAutoEinlagernBDE and cbAutoAuslagernBeiBde; their values
		/// are read from the checkboxes only in Speichern.
		/// </summary>
		private void cbAutoEinlagern_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.isLoading)
				return;

			this.aktEinrichtung.SetModified();
			this.UpdateButtons();
		}

		/// <summary>
		/// Shared by the three editable threshold boxes. It fires on every text change, before
		/// Speichern checks the ordering.
		/// </summary>
		private void tbRedMedium_TextChanged(object sender, System.EventArgs e)
		{
			if (this.isLoading)
				return;

			this.aktEinrichtung.SetModified();
			this.UpdateButtons();
		}

		/// <summary>
		/// Shared by both expiry EinheitenControls, and raised on validation rather than on each
		/// keystroke.
		/// </summary>
		private void ecAblaufAngebot_Validated(object sender, System.EventArgs e)
		{
			if (this.isLoading)
				return;
			
			this.aktEinrichtung.SetModified();
			this.UpdateButtons();
		}

		/// <summary>
		/// Selecting a start status only flags the change; the cast to TechnologieStatus happens in
		/// Speichern.
		/// </summary>
		private void cobTechStartStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.isLoading)
				return;
			
			this.aktEinrichtung.SetModified();
			this.UpdateButtons();
		}

        /// <summary>
        /// Raised when the day count is validated on leaving the box; the designer caps it at 500.
        /// </summary>
        private void ucProduktionslistenAnzeigeStart_Validated(object sender, System.EventArgs e)
        {
            if (this.isLoading)
                return;

            this.aktEinrichtung.SetModified();
            this.UpdateButtons();
        }

		/// <summary>
		/// The index is clamped and stored only in Speichern.
		/// </summary>
		private void cobBezug_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.isLoading)
				return;
			
			this.aktEinrichtung.SetModified();
			this.UpdateButtons();
		}

		/// <summary>
		/// According to the tooltip, an unchecked box means the user's own Bezug settings apply
		/// instead of the preselection.
		/// </summary>
		private void cbBezug_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.isLoading)
				return;

			this.aktEinrichtung.SetModified();
			this.UpdateButtons();
		}

		/// <summary>
		/// Writes the picked scheme number straight to the record, using 0 for no selection, which
		/// matches the positive-number test in MaskenLaden. It neither marks the record modified
		/// nor refreshes the buttons.
		/// </summary>
		private void OnStaffelChanged(object sender, EventArgs e)
		{
			if (this.ucStandardStaffel.KalkulationSchema == null)
			{
				this.aktEinrichtung.StaffelNummer = 0;
			}
			else
			{
				this.aktEinrichtung.StaffelNummer = this.ucStandardStaffel.KalkulationSchema.Nummer;
			}
		}

        /// <summary>
        /// Writes directly to the record on every change, also while loading. Speichern does not
        /// copy this checkbox, so this handler is the only path for the value, and the same holds
        /// for the lohn, fremdleistung and material cost handlers below.
        /// </summary>
        private void OnMaschinenKosten(object sender, EventArgs e)
        {
            aktEinrichtung.MaschinenKosten = cbMaschinenKosten.Checked;
        }

        private void OnLohnKosten(object sender, EventArgs e)
        {
            aktEinrichtung.LohnKosten = cbLohnKosten.Checked;
        }

        private void OnFremdleitungsKosten(object sender, EventArgs e)
        {
            aktEinrichtung.FremdleistungsKosten = cbFremdleistungsKosten.Checked;
        }

        private void OnMaterialKosten(object sender, EventArgs e)
        {
            aktEinrichtung.MaterialKosten = cbMaterialKosten.Checked;
        }
        /// <summary>
        /// Speichern also copies this checkbox, so on a save the value is written twice.
        /// </summary>
        private void OnDurchlaufzeit(object sender, EventArgs e)
        {
            aktEinrichtung.Durchlaufzeit = cbDurchlaufzeit.Checked;
        }

        /// <summary>
        /// Wired to both FIFO buttons; reading rbFIFODate gives the same result whichever button
        /// raised the event.
        /// </summary>
        private void OnFifoChanged(object sender, EventArgs e)
        {
            aktEinrichtung.FifoStartDate = rbFIFODate.Checked;
        }

		/// <summary>
		/// Applies the user's choice of calculation scheme to the record. With no selection it
		/// selects index 1 instead, which raises this handler again and applies that wrapper's
		/// scheme on the second pass.
		/// </summary>
		private void OnKalkulationsSchemaChanged(object sender, EventArgs e)
		{
			if (IsLoading)
				return;

			DatensatzWurdeVerändert();
			if (cobKalkschema.SelectedItem == null)
			{
				cobKalkschema.SelectedIndex		= 1;
				return;
			}

			PPSEinrichtungKalkSchemaWrapper wrapper = (PPSEinrichtungKalkSchemaWrapper)cobKalkschema.SelectedItem;
			aktEinrichtung.SetPPSKalkulationsSchema(wrapper.Schema);
		}

        /// <summary>
        /// Shared by the three resource filters. It has no loading guard, so it also runs when
        /// MaskenLaden sets them.
        /// </summary>
        private void cbFilter_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

        /// <summary>
        /// Manual disposition rules out automatic material removal at BDE, so the checkbox is
        /// cleared and locked. This part runs even while loading, so a stored manual strategy
        /// always shows the option cleared, and the next save writes false for it. Unlike most
        /// handlers it does not refresh the buttons.
        /// </summary>
        private void rbDispo_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDispoManual.Checked)
            {
                cbAutoAuslagernBeiBde.Checked = false;
                cbAutoAuslagernBeiBde.Enabled = false;
            }
            else
                cbAutoAuslagernBeiBde.Enabled = true;

            if (!isLoading)
                aktEinrichtung.SetModified();
        }

        /// <summary>
        /// Each of the three Terminierung buttons raises this, including the one being unchecked.
        /// </summary>
        private void rbTerm_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                aktEinrichtung.SetModified();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Using the user's own filter settings disables the three per-type filters without
        /// changing their checked state, so their values are still saved.
        /// </summary>
        private void cbPlanFilterBenutzer_CheckedChanged(object sender, EventArgs e)
        {
            cbFilterAK.Enabled = !cbPlanFilterBenutzer.Checked;
            cbFilterWz.Enabled = !cbPlanFilterBenutzer.Checked;
            cbFilterMa.Enabled = !cbPlanFilterBenutzer.Checked;

            DatensatzWurdeVerändert();
        }

        private void rbPlanAGeinzeln_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

        private void rbPlanFAzus_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

        private void cbSchichtmodelle_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

        /// <summary>
        /// The view options follow the same pattern: when the user's settings take over, the two
        /// move modes and the shift-model option are locked.
        /// </summary>
        private void cbPlanAnsichtBenutzer_CheckedChanged(object sender, EventArgs e)
        {
            rbPlanAGeinzeln.Enabled = !cbPlanAnsichtBenutzer.Checked;
            rbPlanFAzus.Enabled = !cbPlanAnsichtBenutzer.Checked;
            cbSchichtmodelle.Enabled = !cbPlanAnsichtBenutzer.Checked;

            DatensatzWurdeVerändert();
        }

        private void rbFAD_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

		private void cbKurztextÜbernehmen_CheckedChanged(object sender, EventArgs e)
		{
			DatensatzWurdeVerändert();
		}

        private void cbBearbBaugrupp_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            DatensatzWurdeVerändert();
        }

        private void cbUAmitHA_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;
            DatensatzWurdeVerändert();
        }

        /// <summary>
        /// Each material-plan button has its own handler, and all four only flag the change;
        /// Speichern decides the type from whichever button is checked.
        /// </summary>
        private void rbMatTermAus_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;
            DatensatzWurdeVerändert();
        }

        private void rbMatTermVLZ_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;
            DatensatzWurdeVerändert();
        }

        private void rbMatTermBestellungen_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;
            DatensatzWurdeVerändert();
        }

        private void rbMatTermBestätigt_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;
            DatensatzWurdeVerändert();
        }

        /// <summary>
        /// Opens the options for the manual control station with machine evaluation hidden. The
        /// dialog is not given the record, and its result is ignored.
        /// </summary>
        private void buLef_Click(object sender, EventArgs e)
        {
            using (LeitstandEFOptionenDialog lfefdlg = new LeitstandEFOptionenDialog())
            {
                lfefdlg.MaschinenauswertungSichtbar = false;
                lfefdlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// The EKP and BG buttons only flag the change; their states are read in Speichern.
        /// </summary>
        private void rbStandardEKPmanuell_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

        private void rbStandardEKPStamm_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

        private void rbBGwieMaterial_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

        private void rbBGausKalkulation_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

        private void rbStandardBGmanuell_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }
        private void rbStandardBGausStamm_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

        private void rbStandardBGausKalkulation_CheckedChanged(object sender, EventArgs e)
        {
            DatensatzWurdeVerändert();
        }

        /// <summary>
        /// The dialog receives the record itself, and only OK counts as a change. Its owner is the
        /// application's main window rather than this form.
        /// </summary>
        private void buFLdruck_Click(object sender, EventArgs e)
        {
            using (FremdleistungDruckoptionenDlg dlg = new FremdleistungDruckoptionenDlg(aktEinrichtung))
            {
                if (dlg.ShowDialog(ZephirBaseForm.MainWindow) == DialogResult.OK)
                    DatensatzWurdeVerändert();
            }
        }

		/// <summary>
		/// Releases the container, which owns imageList1, and then lets the base form dispose the
		/// rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the tabs and controls and wires their events. Handlers are attached here, before
		/// MaskenLaden runs, which is why the loading flag must already be set. Presets such as the
		/// 0 to 100 surcharge range and the pre-checked radio buttons are later replaced by Init
		/// and MaskenLaden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPSEinrichtungForm));
			this.einheitenControl1 = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabAllgemein = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lbEntnommenesMaterial = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buEntnommenesMaterial = new System.Windows.Forms.Button();
			this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbArbeitsgangFarbe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buArbeitsgang = new System.Windows.Forms.Button();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbTechnologieFarbe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buTechnologie = new System.Windows.Forms.Button();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbBaugruppenFarbe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbRessourcenFarbe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbMaterialFarbe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buRessourcen = new System.Windows.Forms.Button();
			this.buBaugruppen = new System.Windows.Forms.Button();
			this.buMat = new System.Windows.Forms.Button();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabKalkulation = new System.Windows.Forms.TabPage();
			this.groupBox16 = new System.Windows.Forms.GroupBox();
			this.rbBGausKalkulation = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbBGwieMaterial = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.groupBox17 = new System.Windows.Forms.GroupBox();
			this.rbStandardBGausKalkulation = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbStandardBGausStamm = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbStandardBGmanuell = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.groupBox14 = new System.Windows.Forms.GroupBox();
			this.cobEinheit = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbAusBezProdmenge = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbAusBezGutmenge = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.groupBox13 = new System.Windows.Forms.GroupBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.rbStandardEKPStamm = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbStandardEKPmanuell = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.cobKalkschema = new System.Windows.Forms.ComboBox();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.cbMaterialKosten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbFremdleistungsKosten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbLohnKosten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbMaschinenKosten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.cbDurchlaufzeit = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucStandardStaffel = new PPS.Planung.Technologien.Kalkulation2.KalkSchemaPicker();
			this.cbPDFToArtikelstamm = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbZuschlagMaterial = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbZuschlagFL = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbZuschlagLohn = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbZuschlagMaschine = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbFertigungsangebote = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.gbFL = new System.Windows.Forms.GroupBox();
			this.buFLdruck = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.rbKatalogartikel = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbStammartikel = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gpBedarf = new System.Windows.Forms.GroupBox();
			this.rbBedarfsliste = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbProduktionsliste = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.gpTechnologie = new System.Windows.Forms.GroupBox();
			this.cbBearbBaugrupp = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cobTechStartStatus = new System.Windows.Forms.ComboBox();
			this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbFertigungsaufträge = new System.Windows.Forms.GroupBox();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ecAblaufWunschende = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.gbFertigungsangebote = new System.Windows.Forms.GroupBox();
			this.ecAblaufAngebot = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbProduktionsliste = new System.Windows.Forms.GroupBox();
			this.cbBezug = new System.Windows.Forms.CheckBox();
			this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobBezug = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbGreenHigh = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbRedLow = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbRedMedium = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbGreenMedium = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucProduktionslistenAnzeigeStart = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
			this.tabDruckOptionen = new System.Windows.Forms.TabPage();
			this.ztcOptionen = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabTechnologie = new System.Windows.Forms.TabPage();
			this.techPrintCheckBox1 = new PPS.Planung.Technologien.Druckoptionen.TechPrintCheckBox();
			this.tabFertigungsauftrag = new System.Windows.Forms.TabPage();
			this.groupBox18 = new System.Windows.Forms.GroupBox();
			this.ucFADruckOption1 = new PPS.Fertigungsaufträge.Druckoptionen.FertigungsauftragDruckoptionCheckBox();
			this.gbFAD = new System.Windows.Forms.GroupBox();
			this.rbFADfa = new System.Windows.Forms.RadioButton();
			this.rbFADpds = new System.Windows.Forms.RadioButton();
			this.rbFADlohn = new System.Windows.Forms.RadioButton();
			this.rbFADml = new System.Windows.Forms.RadioButton();
			this.rbFADletztes = new System.Windows.Forms.RadioButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabPlantafel = new System.Windows.Forms.TabPage();
			this.gbTerminierung = new System.Windows.Forms.GroupBox();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.rbMatTermBestätigt = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbMatTermBestellungen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbMatTermVLZ = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbMatTermAus = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.groupBox15 = new System.Windows.Forms.GroupBox();
			this.cbUAmitHA = new System.Windows.Forms.CheckBox();
			this.rbTermManual = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbTermAuto = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbTermQuery = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.buLef = new System.Windows.Forms.Button();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.rbPlanFAzus = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbPlanAGeinzeln = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.cbPlanAnsichtBenutzer = new System.Windows.Forms.CheckBox();
			this.cbSchichtmodelle = new System.Windows.Forms.CheckBox();
			this.gbPlantafel = new System.Windows.Forms.GroupBox();
			this.cbPlanFilterBenutzer = new System.Windows.Forms.CheckBox();
			this.cbFilterWz = new System.Windows.Forms.CheckBox();
			this.cbFilterMa = new System.Windows.Forms.CheckBox();
			this.cbFilterAK = new System.Windows.Forms.CheckBox();
			this.tabLager = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbKurztextÜbernehmen = new System.Windows.Forms.CheckBox();
			this.cbBeiMehrmengenWarnen = new System.Windows.Forms.CheckBox();
			this.gbDisposition = new System.Windows.Forms.GroupBox();
			this.rbDispoManual = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbDispoAuto = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbDispoQuery = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.cbAutoEinlagernBDE = new System.Windows.Forms.CheckBox();
			this.gbReservierungsStrategie = new System.Windows.Forms.GroupBox();
			this.rbFIFO = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbFIFODate = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.cbAutoAuslagernBeiBde = new System.Windows.Forms.CheckBox();
			this.cbAutoEinlagern = new System.Windows.Forms.CheckBox();
			this.tabControl1.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabKalkulation.SuspendLayout();
			this.groupBox16.SuspendLayout();
			this.groupBox17.SuspendLayout();
			this.groupBox14.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox13.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.tbFertigungsangebote.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.gbFL.SuspendLayout();
			this.gpBedarf.SuspendLayout();
			this.gpTechnologie.SuspendLayout();
			this.gbFertigungsaufträge.SuspendLayout();
			this.gbFertigungsangebote.SuspendLayout();
			this.gbProduktionsliste.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ucProduktionslistenAnzeigeStart)).BeginInit();
			this.tabDruckOptionen.SuspendLayout();
			this.ztcOptionen.SuspendLayout();
			this.tabTechnologie.SuspendLayout();
			this.tabFertigungsauftrag.SuspendLayout();
			this.groupBox18.SuspendLayout();
			this.gbFAD.SuspendLayout();
			this.tabPlantafel.SuspendLayout();
			this.gbTerminierung.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.groupBox15.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.gbPlantafel.SuspendLayout();
			this.tabLager.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.gbDisposition.SuspendLayout();
			this.gbReservierungsStrategie.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(221, 379);
			this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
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
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(747, 50);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(317, 379);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(125, 379);
			this.buOK.Size = new System.Drawing.Size(86, 25);
			// 
			// einheitenControl1
			// 
			this.einheitenControl1.ComboboxProtected = false;
			this.einheitenControl1.EinheitenListe = null;
			this.einheitenControl1.Location = new System.Drawing.Point(0, 0);
			this.einheitenControl1.Name = "einheitenControl1";
			this.einheitenControl1.Protected = false;
			this.einheitenControl1.Size = new System.Drawing.Size(128, 22);
			this.einheitenControl1.TabIndex = 0;
			this.einheitenControl1.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.einheitenControl1.TextboxProtected = false;
			this.einheitenControl1.TextboxProtectedSperre = false;
			// 
			// groupBox4
			// 
			this.groupBox4.Location = new System.Drawing.Point(0, 0);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(200, 100);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			// 
			// tabControl1
			// 
			this.tabControl1.ControlGuid = new System.Guid("526efa14-7e1e-442d-b19f-e2cec931d5ae");
			this.tabControl1.Controls.Add(this.tabAllgemein);
			this.tabControl1.Controls.Add(this.tabKalkulation);
			this.tabControl1.Controls.Add(this.tbFertigungsangebote);
			this.tabControl1.Controls.Add(this.tabDruckOptionen);
			this.tabControl1.Controls.Add(this.tabPlantafel);
			this.tabControl1.Controls.Add(this.tabLager);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 50);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(747, 369);
			this.tabControl1.TabIndex = 47;
			// 
			// tabAllgemein
			// 
			this.tabAllgemein.Controls.Add(this.groupBox2);
			this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tabAllgemein.Name = "tabAllgemein";
			this.tabAllgemein.Size = new System.Drawing.Size(739, 341);
			this.tabAllgemein.TabIndex = 1;
			this.tabAllgemein.Text = "Allgemein";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lbEntnommenesMaterial);
			this.groupBox2.Controls.Add(this.buEntnommenesMaterial);
			this.groupBox2.Controls.Add(this.zephirLabel5);
			this.groupBox2.Controls.Add(this.lbArbeitsgangFarbe);
			this.groupBox2.Controls.Add(this.buArbeitsgang);
			this.groupBox2.Controls.Add(this.zephirLabel4);
			this.groupBox2.Controls.Add(this.lbTechnologieFarbe);
			this.groupBox2.Controls.Add(this.buTechnologie);
			this.groupBox2.Controls.Add(this.zephirLabel3);
			this.groupBox2.Controls.Add(this.lbBaugruppenFarbe);
			this.groupBox2.Controls.Add(this.lbRessourcenFarbe);
			this.groupBox2.Controls.Add(this.lbMaterialFarbe);
			this.groupBox2.Controls.Add(this.buRessourcen);
			this.groupBox2.Controls.Add(this.buBaugruppen);
			this.groupBox2.Controls.Add(this.buMat);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(739, 341);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Farbgebung des Technologiebaumes";
			// 
			// lbEntnommenesMaterial
			// 
			this.lbEntnommenesMaterial.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbEntnommenesMaterial.Location = new System.Drawing.Point(224, 189);
			this.lbEntnommenesMaterial.Name = "lbEntnommenesMaterial";
			this.lbEntnommenesMaterial.Size = new System.Drawing.Size(50, 25);
			this.lbEntnommenesMaterial.TabIndex = 24;
			this.lbEntnommenesMaterial.Text = "Text";
			this.lbEntnommenesMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buEntnommenesMaterial
			// 
			this.buEntnommenesMaterial.Location = new System.Drawing.Point(280, 189);
			this.buEntnommenesMaterial.Name = "buEntnommenesMaterial";
			this.buEntnommenesMaterial.Size = new System.Drawing.Size(80, 24);
			this.buEntnommenesMaterial.TabIndex = 23;
			this.buEntnommenesMaterial.Text = "Auswählen";
			this.buEntnommenesMaterial.Click += new System.EventHandler(this.buMat_Click);
			// 
			// zephirLabel5
			// 
			this.zephirLabel5.Location = new System.Drawing.Point(8, 189);
			this.zephirLabel5.Name = "zephirLabel5";
			this.zephirLabel5.Size = new System.Drawing.Size(200, 24);
			this.zephirLabel5.TabIndex = 22;
			this.zephirLabel5.Text = "Farbe entnommenes Material";
			this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbArbeitsgangFarbe
			// 
			this.lbArbeitsgangFarbe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbArbeitsgangFarbe.Location = new System.Drawing.Point(224, 155);
			this.lbArbeitsgangFarbe.Name = "lbArbeitsgangFarbe";
			this.lbArbeitsgangFarbe.Size = new System.Drawing.Size(50, 25);
			this.lbArbeitsgangFarbe.TabIndex = 21;
			this.lbArbeitsgangFarbe.Text = "Text";
			this.lbArbeitsgangFarbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buArbeitsgang
			// 
			this.buArbeitsgang.Location = new System.Drawing.Point(280, 155);
			this.buArbeitsgang.Name = "buArbeitsgang";
			this.buArbeitsgang.Size = new System.Drawing.Size(80, 24);
			this.buArbeitsgang.TabIndex = 20;
			this.buArbeitsgang.Text = "Auswählen";
			this.buArbeitsgang.Click += new System.EventHandler(this.buMat_Click);
			// 
			// zephirLabel4
			// 
			this.zephirLabel4.Location = new System.Drawing.Point(8, 155);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(200, 24);
			this.zephirLabel4.TabIndex = 19;
			this.zephirLabel4.Text = "Farbe Arbeitsgang in Listenansicht";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbTechnologieFarbe
			// 
			this.lbTechnologieFarbe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbTechnologieFarbe.Location = new System.Drawing.Point(224, 122);
			this.lbTechnologieFarbe.Name = "lbTechnologieFarbe";
			this.lbTechnologieFarbe.Size = new System.Drawing.Size(50, 25);
			this.lbTechnologieFarbe.TabIndex = 18;
			this.lbTechnologieFarbe.Text = "Text";
			this.lbTechnologieFarbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buTechnologie
			// 
			this.buTechnologie.Location = new System.Drawing.Point(280, 122);
			this.buTechnologie.Name = "buTechnologie";
			this.buTechnologie.Size = new System.Drawing.Size(80, 24);
			this.buTechnologie.TabIndex = 17;
			this.buTechnologie.Text = "Auswählen";
			this.buTechnologie.Click += new System.EventHandler(this.buMat_Click);
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.Location = new System.Drawing.Point(8, 122);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(200, 24);
			this.zephirLabel3.TabIndex = 16;
			this.zephirLabel3.Text = "Farbe Technologie in Listenansicht";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbBaugruppenFarbe
			// 
			this.lbBaugruppenFarbe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbBaugruppenFarbe.Location = new System.Drawing.Point(224, 55);
			this.lbBaugruppenFarbe.Name = "lbBaugruppenFarbe";
			this.lbBaugruppenFarbe.Size = new System.Drawing.Size(50, 25);
			this.lbBaugruppenFarbe.TabIndex = 15;
			this.lbBaugruppenFarbe.Text = "Text";
			this.lbBaugruppenFarbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbRessourcenFarbe
			// 
			this.lbRessourcenFarbe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbRessourcenFarbe.Location = new System.Drawing.Point(224, 88);
			this.lbRessourcenFarbe.Name = "lbRessourcenFarbe";
			this.lbRessourcenFarbe.Size = new System.Drawing.Size(50, 25);
			this.lbRessourcenFarbe.TabIndex = 14;
			this.lbRessourcenFarbe.Text = "Text";
			this.lbRessourcenFarbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbMaterialFarbe
			// 
			this.lbMaterialFarbe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbMaterialFarbe.Location = new System.Drawing.Point(224, 24);
			this.lbMaterialFarbe.Name = "lbMaterialFarbe";
			this.lbMaterialFarbe.Size = new System.Drawing.Size(50, 25);
			this.lbMaterialFarbe.TabIndex = 13;
			this.lbMaterialFarbe.Text = "Text";
			this.lbMaterialFarbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buRessourcen
			// 
			this.buRessourcen.Location = new System.Drawing.Point(280, 88);
			this.buRessourcen.Name = "buRessourcen";
			this.buRessourcen.Size = new System.Drawing.Size(80, 24);
			this.buRessourcen.TabIndex = 12;
			this.buRessourcen.Text = "Auswählen";
			this.buRessourcen.Click += new System.EventHandler(this.buMat_Click);
			// 
			// buBaugruppen
			// 
			this.buBaugruppen.Location = new System.Drawing.Point(280, 56);
			this.buBaugruppen.Name = "buBaugruppen";
			this.buBaugruppen.Size = new System.Drawing.Size(80, 24);
			this.buBaugruppen.TabIndex = 11;
			this.buBaugruppen.Text = "Auswählen";
			this.buBaugruppen.Click += new System.EventHandler(this.buMat_Click);
			// 
			// buMat
			// 
			this.buMat.Location = new System.Drawing.Point(280, 24);
			this.buMat.Name = "buMat";
			this.buMat.Size = new System.Drawing.Size(80, 24);
			this.buMat.TabIndex = 8;
			this.buMat.Text = "Auswählen";
			this.buMat.Click += new System.EventHandler(this.buMat_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 88);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(200, 24);
			this.label6.TabIndex = 6;
			this.label6.Text = "Farbe Ressourcen in Listenansicht";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(208, 24);
			this.label5.TabIndex = 4;
			this.label5.Text = "Farbe Baugruppen in Listenansicht";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(184, 24);
			this.label4.TabIndex = 2;
			this.label4.Text = "Farbe Material in Listenansicht";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabKalkulation
			// 
			this.tabKalkulation.Controls.Add(this.groupBox16);
			this.tabKalkulation.Controls.Add(this.groupBox14);
			this.tabKalkulation.Controls.Add(this.groupBox1);
			this.tabKalkulation.Controls.Add(this.groupBox13);
			this.tabKalkulation.Controls.Add(this.groupBox12);
			this.tabKalkulation.Controls.Add(this.groupBox11);
			this.tabKalkulation.Controls.Add(this.groupBox10);
			this.tabKalkulation.Location = new System.Drawing.Point(4, 24);
			this.tabKalkulation.Name = "tabKalkulation";
			this.tabKalkulation.Size = new System.Drawing.Size(739, 349);
			this.tabKalkulation.TabIndex = 5;
			this.tabKalkulation.Text = "Kalkulation";
			// 
			// groupBox16
			// 
			this.groupBox16.Controls.Add(this.rbBGausKalkulation);
			this.groupBox16.Controls.Add(this.rbBGwieMaterial);
			this.groupBox16.Controls.Add(this.groupBox17);
			this.groupBox16.Location = new System.Drawing.Point(424, 136);
			this.groupBox16.Name = "groupBox16";
			this.groupBox16.Size = new System.Drawing.Size(310, 136);
			this.groupBox16.TabIndex = 66;
			this.groupBox16.TabStop = false;
			this.groupBox16.Text = "Kalkulationsstrategien Baugruppen";
			// 
			// rbBGausKalkulation
			// 
			this.rbBGausKalkulation.AutoSize = true;
			this.rbBGausKalkulation.Location = new System.Drawing.Point(144, 20);
			this.rbBGausKalkulation.Name = "rbBGausKalkulation";
			this.rbBGausKalkulation.Size = new System.Drawing.Size(149, 19);
			this.rbBGausKalkulation.TabIndex = 68;
			this.rbBGausKalkulation.Text = "Preise aus Kalkulation";
			this.rbBGausKalkulation.UseVisualStyleBackColor = true;
			this.rbBGausKalkulation.CheckedChanged += new System.EventHandler(this.rbBGausKalkulation_CheckedChanged);
			// 
			// rbBGwieMaterial
			// 
			this.rbBGwieMaterial.AutoSize = true;
			this.rbBGwieMaterial.Location = new System.Drawing.Point(16, 20);
			this.rbBGwieMaterial.Name = "rbBGwieMaterial";
			this.rbBGwieMaterial.Size = new System.Drawing.Size(90, 19);
			this.rbBGwieMaterial.TabIndex = 67;
			this.rbBGwieMaterial.Text = "wie Material";
			this.rbBGwieMaterial.UseVisualStyleBackColor = true;
			this.rbBGwieMaterial.CheckedChanged += new System.EventHandler(this.rbBGwieMaterial_CheckedChanged);
			// 
			// groupBox17
			// 
			this.groupBox17.Controls.Add(this.rbStandardBGausKalkulation);
			this.groupBox17.Controls.Add(this.rbStandardBGausStamm);
			this.groupBox17.Controls.Add(this.rbStandardBGmanuell);
			this.groupBox17.Location = new System.Drawing.Point(8, 44);
			this.groupBox17.Name = "groupBox17";
			this.groupBox17.Size = new System.Drawing.Size(294, 84);
			this.groupBox17.TabIndex = 69;
			this.groupBox17.TabStop = false;
			this.groupBox17.Text = "Standard";
			// 
			// rbStandardBGausKalkulation
			// 
			this.rbStandardBGausKalkulation.AutoSize = true;
			this.rbStandardBGausKalkulation.Location = new System.Drawing.Point(8, 56);
			this.rbStandardBGausKalkulation.Name = "rbStandardBGausKalkulation";
			this.rbStandardBGausKalkulation.Size = new System.Drawing.Size(149, 19);
			this.rbStandardBGausKalkulation.TabIndex = 7;
			this.rbStandardBGausKalkulation.Text = "Preise aus Kalkulation";
			this.rbStandardBGausKalkulation.UseVisualStyleBackColor = true;
			this.rbStandardBGausKalkulation.CheckedChanged += new System.EventHandler(this.rbStandardBGausKalkulation_CheckedChanged);
			// 
			// rbStandardBGausStamm
			// 
			this.rbStandardBGausStamm.AutoSize = true;
			this.rbStandardBGausStamm.Location = new System.Drawing.Point(8, 37);
			this.rbStandardBGausStamm.Name = "rbStandardBGausStamm";
			this.rbStandardBGausStamm.Size = new System.Drawing.Size(147, 19);
			this.rbStandardBGausStamm.TabIndex = 71;
			this.rbStandardBGausStamm.Text = "EKP aus Artikelstamm";
			this.rbStandardBGausStamm.UseVisualStyleBackColor = true;
			this.rbStandardBGausStamm.CheckedChanged += new System.EventHandler(this.rbStandardBGausStamm_CheckedChanged);
			// 
			// rbStandardBGmanuell
			// 
			this.rbStandardBGmanuell.AutoSize = true;
			this.rbStandardBGmanuell.Location = new System.Drawing.Point(8, 18);
			this.rbStandardBGmanuell.Name = "rbStandardBGmanuell";
			this.rbStandardBGmanuell.Size = new System.Drawing.Size(97, 19);
			this.rbStandardBGmanuell.TabIndex = 70;
			this.rbStandardBGmanuell.Text = "EKP manuell";
			this.rbStandardBGmanuell.UseVisualStyleBackColor = true;
			this.rbStandardBGmanuell.CheckedChanged += new System.EventHandler(this.rbStandardBGmanuell_CheckedChanged);
			// 
			// groupBox14
			// 
			this.groupBox14.Controls.Add(this.cobEinheit);
			this.groupBox14.Controls.Add(this.zephirLabel6);
			this.groupBox14.Location = new System.Drawing.Point(424, 272);
			this.groupBox14.Name = "groupBox14";
			this.groupBox14.Size = new System.Drawing.Size(310, 72);
			this.groupBox14.TabIndex = 10;
			this.groupBox14.TabStop = false;
			this.groupBox14.Text = "Anzeigeformat der Durchlaufzeiten";
			// 
			// cobEinheit
			// 
			this.cobEinheit.FormattingEnabled = true;
			this.cobEinheit.Location = new System.Drawing.Point(120, 24);
			this.cobEinheit.Name = "cobEinheit";
			this.cobEinheit.Size = new System.Drawing.Size(54, 23);
			this.cobEinheit.TabIndex = 101;
			// 
			// zephirLabel6
			// 
			this.zephirLabel6.AutoSize = true;
			this.zephirLabel6.Location = new System.Drawing.Point(9, 27);
			this.zephirLabel6.Name = "zephirLabel6";
			this.zephirLabel6.Size = new System.Drawing.Size(105, 15);
			this.zephirLabel6.TabIndex = 0;
			this.zephirLabel6.Text = "Größte Zeiteinheit";
			this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbAusBezProdmenge);
			this.groupBox1.Controls.Add(this.rbAusBezGutmenge);
			this.groupBox1.Location = new System.Drawing.Point(3, 272);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 72);
			this.groupBox1.TabIndex = 59;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Berechnung variabler Ausschuss";
			// 
			// rbAusBezProdmenge
			// 
			this.rbAusBezProdmenge.Location = new System.Drawing.Point(6, 45);
			this.rbAusBezProdmenge.Name = "rbAusBezProdmenge";
			this.rbAusBezProdmenge.Size = new System.Drawing.Size(258, 19);
			this.rbAusBezProdmenge.TabIndex = 61;
			this.rbAusBezProdmenge.Text = "abzügl. von Produktionsmenge";
			this.rbAusBezProdmenge.UseVisualStyleBackColor = true;
			// 
			// rbAusBezGutmenge
			// 
			this.rbAusBezGutmenge.Checked = true;
			this.rbAusBezGutmenge.Location = new System.Drawing.Point(6, 20);
			this.rbAusBezGutmenge.Name = "rbAusBezGutmenge";
			this.rbAusBezGutmenge.Size = new System.Drawing.Size(202, 19);
			this.rbAusBezGutmenge.TabIndex = 60;
			this.rbAusBezGutmenge.TabStop = true;
			this.rbAusBezGutmenge.Text = "zuzügl. zu Gutmenge";
			this.rbAusBezGutmenge.UseVisualStyleBackColor = true;
			// 
			// groupBox13
			// 
			this.groupBox13.Controls.Add(this.groupBox8);
			this.groupBox13.Controls.Add(this.cobKalkschema);
			this.groupBox13.Location = new System.Drawing.Point(424, 3);
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.Size = new System.Drawing.Size(310, 132);
			this.groupBox13.TabIndex = 62;
			this.groupBox13.TabStop = false;
			this.groupBox13.Text = "Kalkulationsstrategien Material";
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.rbStandardEKPStamm);
			this.groupBox8.Controls.Add(this.rbStandardEKPmanuell);
			this.groupBox8.Location = new System.Drawing.Point(8, 48);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(294, 76);
			this.groupBox8.TabIndex = 37;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Standard";
			// 
			// rbStandardEKPStamm
			// 
			this.rbStandardEKPStamm.AutoSize = true;
			this.rbStandardEKPStamm.Location = new System.Drawing.Point(8, 44);
			this.rbStandardEKPStamm.Name = "rbStandardEKPStamm";
			this.rbStandardEKPStamm.Size = new System.Drawing.Size(147, 19);
			this.rbStandardEKPStamm.TabIndex = 65;
			this.rbStandardEKPStamm.Text = "EKP aus Artikelstamm";
			this.rbStandardEKPStamm.UseVisualStyleBackColor = true;
			this.rbStandardEKPStamm.CheckedChanged += new System.EventHandler(this.rbStandardEKPStamm_CheckedChanged);
			// 
			// rbStandardEKPmanuell
			// 
			this.rbStandardEKPmanuell.AutoSize = true;
			this.rbStandardEKPmanuell.Location = new System.Drawing.Point(8, 20);
			this.rbStandardEKPmanuell.Name = "rbStandardEKPmanuell";
			this.rbStandardEKPmanuell.Size = new System.Drawing.Size(97, 19);
			this.rbStandardEKPmanuell.TabIndex = 64;
			this.rbStandardEKPmanuell.Text = "EKP manuell";
			this.rbStandardEKPmanuell.UseVisualStyleBackColor = true;
			this.rbStandardEKPmanuell.CheckedChanged += new System.EventHandler(this.rbStandardEKPmanuell_CheckedChanged);
			// 
			// cobKalkschema
			// 
			this.cobKalkschema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKalkschema.Location = new System.Drawing.Point(8, 20);
			this.cobKalkschema.Name = "cobKalkschema";
			this.cobKalkschema.Size = new System.Drawing.Size(294, 23);
			this.cobKalkschema.TabIndex = 63;
			this.cobKalkschema.SelectedIndexChanged += new System.EventHandler(this.OnKalkulationsSchemaChanged);
			// 
			// groupBox12
			// 
			this.groupBox12.Controls.Add(this.cbMaterialKosten);
			this.groupBox12.Controls.Add(this.cbFremdleistungsKosten);
			this.groupBox12.Controls.Add(this.cbLohnKosten);
			this.groupBox12.Controls.Add(this.cbMaschinenKosten);
			this.groupBox12.Location = new System.Drawing.Point(3, 3);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new System.Drawing.Size(206, 132);
			this.groupBox12.TabIndex = 34;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "Kalkulation berechnen für";
			// 
			// cbMaterialKosten
			// 
			this.cbMaterialKosten.Location = new System.Drawing.Point(8, 104);
			this.cbMaterialKosten.Name = "cbMaterialKosten";
			this.cbMaterialKosten.Size = new System.Drawing.Size(172, 19);
			this.cbMaterialKosten.TabIndex = 16;
			this.cbMaterialKosten.Text = "Materialkosten";
			this.cbMaterialKosten.UseVisualStyleBackColor = true;
			this.cbMaterialKosten.CheckedChanged += new System.EventHandler(this.OnMaterialKosten);
			// 
			// cbFremdleistungsKosten
			// 
			this.cbFremdleistungsKosten.Location = new System.Drawing.Point(8, 77);
			this.cbFremdleistungsKosten.Name = "cbFremdleistungsKosten";
			this.cbFremdleistungsKosten.Size = new System.Drawing.Size(184, 19);
			this.cbFremdleistungsKosten.TabIndex = 14;
			this.cbFremdleistungsKosten.Text = "Fremdleistungskosten";
			this.cbFremdleistungsKosten.UseVisualStyleBackColor = true;
			this.cbFremdleistungsKosten.CheckedChanged += new System.EventHandler(this.OnFremdleitungsKosten);
			// 
			// cbLohnKosten
			// 
			this.cbLohnKosten.Location = new System.Drawing.Point(8, 50);
			this.cbLohnKosten.Name = "cbLohnKosten";
			this.cbLohnKosten.Size = new System.Drawing.Size(156, 19);
			this.cbLohnKosten.TabIndex = 12;
			this.cbLohnKosten.Text = "Lohnkosten";
			this.cbLohnKosten.UseVisualStyleBackColor = true;
			this.cbLohnKosten.CheckedChanged += new System.EventHandler(this.OnLohnKosten);
			// 
			// cbMaschinenKosten
			// 
			this.cbMaschinenKosten.Location = new System.Drawing.Point(8, 26);
			this.cbMaschinenKosten.Name = "cbMaschinenKosten";
			this.cbMaschinenKosten.Size = new System.Drawing.Size(188, 19);
			this.cbMaschinenKosten.TabIndex = 10;
			this.cbMaschinenKosten.Text = "Maschinenkosten";
			this.cbMaschinenKosten.UseVisualStyleBackColor = true;
			this.cbMaschinenKosten.CheckedChanged += new System.EventHandler(this.OnMaschinenKosten);
			// 
			// groupBox11
			// 
			this.groupBox11.Controls.Add(this.cbDurchlaufzeit);
			this.groupBox11.Controls.Add(this.zephirLabel1);
			this.groupBox11.Controls.Add(this.ucStandardStaffel);
			this.groupBox11.Controls.Add(this.cbPDFToArtikelstamm);
			this.groupBox11.Location = new System.Drawing.Point(3, 136);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(416, 135);
			this.groupBox11.TabIndex = 55;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "Kalkulationseinstellungen";
			// 
			// cbDurchlaufzeit
			// 
			this.cbDurchlaufzeit.Location = new System.Drawing.Point(8, 88);
			this.cbDurchlaufzeit.Name = "cbDurchlaufzeit";
			this.cbDurchlaufzeit.Size = new System.Drawing.Size(224, 19);
			this.cbDurchlaufzeit.TabIndex = 58;
			this.cbDurchlaufzeit.Text = "Durchlaufzeit berechnen";
			this.cbDurchlaufzeit.UseVisualStyleBackColor = true;
			this.cbDurchlaufzeit.CheckedChanged += new System.EventHandler(this.OnDurchlaufzeit);
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(5, 30);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(169, 21);
			this.zephirLabel1.TabIndex = 2;
			this.zephirLabel1.Text = "Standard-Staffeldefinition";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucStandardStaffel
			// 
			this.ucStandardStaffel.KalkulationSchema = null;
			this.ucStandardStaffel.Location = new System.Drawing.Point(183, 30);
			this.ucStandardStaffel.Name = "ucStandardStaffel";
			this.ucStandardStaffel.Size = new System.Drawing.Size(213, 21);
			this.ucStandardStaffel.TabIndex = 56;
			this.ucStandardStaffel.AuswahlGeändert += new System.EventHandler(this.OnStaffelChanged);
			// 
			// cbPDFToArtikelstamm
			// 
			this.cbPDFToArtikelstamm.Location = new System.Drawing.Point(8, 64);
			this.cbPDFToArtikelstamm.Name = "cbPDFToArtikelstamm";
			this.cbPDFToArtikelstamm.Size = new System.Drawing.Size(392, 19);
			this.cbPDFToArtikelstamm.TabIndex = 57;
			this.cbPDFToArtikelstamm.Text = "Archivdokument automatisch zum Artikelstamm hinzufügen";
			this.cbPDFToArtikelstamm.UseVisualStyleBackColor = true;
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.label31);
			this.groupBox10.Controls.Add(this.label30);
			this.groupBox10.Controls.Add(this.label29);
			this.groupBox10.Controls.Add(this.label28);
			this.groupBox10.Controls.Add(this.tbZuschlagMaterial);
			this.groupBox10.Controls.Add(this.tbZuschlagFL);
			this.groupBox10.Controls.Add(this.tbZuschlagLohn);
			this.groupBox10.Controls.Add(this.tbZuschlagMaschine);
			this.groupBox10.Controls.Add(this.label27);
			this.groupBox10.Controls.Add(this.label26);
			this.groupBox10.Controls.Add(this.label25);
			this.groupBox10.Controls.Add(this.label2);
			this.groupBox10.Location = new System.Drawing.Point(215, 3);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(204, 132);
			this.groupBox10.TabIndex = 50;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "Zuschlagsfaktoren auf";
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(179, 102);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(16, 24);
			this.label31.TabIndex = 31;
			this.label31.Text = "%";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(179, 75);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(16, 24);
			this.label30.TabIndex = 30;
			this.label30.Text = "%";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(179, 46);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(16, 24);
			this.label29.TabIndex = 29;
			this.label29.Text = "%";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(179, 21);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(16, 24);
			this.label28.TabIndex = 28;
			this.label28.Text = "%";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZuschlagMaterial
			// 
			this.tbZuschlagMaterial.Location = new System.Drawing.Point(109, 102);
			this.tbZuschlagMaterial.MaxValue = new decimal(new int[] {100, 0, 0, 0});
			this.tbZuschlagMaterial.MinValue = new decimal(new int[] {0, 0, 0, 0});
			this.tbZuschlagMaterial.Name = "tbZuschlagMaterial";
			this.tbZuschlagMaterial.Size = new System.Drawing.Size(64, 21);
			this.tbZuschlagMaterial.TabIndex = 54;
			this.tbZuschlagMaterial.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbZuschlagFL
			// 
			this.tbZuschlagFL.Location = new System.Drawing.Point(109, 75);
			this.tbZuschlagFL.MaxValue = new decimal(new int[] {100, 0, 0, 0});
			this.tbZuschlagFL.MinValue = new decimal(new int[] {0, 0, 0, 0});
			this.tbZuschlagFL.Name = "tbZuschlagFL";
			this.tbZuschlagFL.Size = new System.Drawing.Size(64, 21);
			this.tbZuschlagFL.TabIndex = 53;
			this.tbZuschlagFL.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbZuschlagLohn
			// 
			this.tbZuschlagLohn.Location = new System.Drawing.Point(109, 48);
			this.tbZuschlagLohn.MaxValue = new decimal(new int[] {100, 0, 0, 0});
			this.tbZuschlagLohn.MinValue = new decimal(new int[] {0, 0, 0, 0});
			this.tbZuschlagLohn.Name = "tbZuschlagLohn";
			this.tbZuschlagLohn.Size = new System.Drawing.Size(64, 21);
			this.tbZuschlagLohn.TabIndex = 52;
			this.tbZuschlagLohn.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbZuschlagMaschine
			// 
			this.tbZuschlagMaschine.Location = new System.Drawing.Point(109, 23);
			this.tbZuschlagMaschine.MaxValue = new decimal(new int[] {100, 0, 0, 0});
			this.tbZuschlagMaschine.MinValue = new decimal(new int[] {0, 0, 0, 0});
			this.tbZuschlagMaschine.Name = "tbZuschlagMaschine";
			this.tbZuschlagMaschine.Size = new System.Drawing.Size(64, 21);
			this.tbZuschlagMaschine.TabIndex = 51;
			this.tbZuschlagMaschine.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(6, 96);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(60, 24);
			this.label27.TabIndex = 3;
			this.label27.Text = "Material";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(6, 72);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(97, 24);
			this.label26.TabIndex = 2;
			this.label26.Text = "Fremdleistung";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(6, 45);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(48, 24);
			this.label25.TabIndex = 1;
			this.label25.Text = "Lohn";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 24);
			this.label2.TabIndex = 0;
			this.label2.Text = "Maschine";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbFertigungsangebote
			// 
			this.tbFertigungsangebote.Controls.Add(this.groupBox5);
			this.tbFertigungsangebote.Location = new System.Drawing.Point(4, 24);
			this.tbFertigungsangebote.Name = "tbFertigungsangebote";
			this.tbFertigungsangebote.Size = new System.Drawing.Size(739, 349);
			this.tbFertigungsangebote.TabIndex = 3;
			this.tbFertigungsangebote.Text = "Produktion";
			this.tbFertigungsangebote.Visible = false;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.gbFL);
			this.groupBox5.Controls.Add(this.gpBedarf);
			this.groupBox5.Controls.Add(this.gpTechnologie);
			this.groupBox5.Controls.Add(this.gbFertigungsaufträge);
			this.groupBox5.Controls.Add(this.gbFertigungsangebote);
			this.groupBox5.Controls.Add(this.gbProduktionsliste);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox5.Location = new System.Drawing.Point(0, 0);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(739, 349);
			this.groupBox5.TabIndex = 19;
			this.groupBox5.TabStop = false;
			// 
			// gbFL
			// 
			this.gbFL.Controls.Add(this.buFLdruck);
			this.gbFL.Controls.Add(this.rbKatalogartikel);
			this.gbFL.Controls.Add(this.rbStammartikel);
			this.gbFL.Controls.Add(this.zephirLabel2);
			this.gbFL.Location = new System.Drawing.Point(352, 240);
			this.gbFL.Name = "gbFL";
			this.gbFL.Size = new System.Drawing.Size(379, 101);
			this.gbFL.TabIndex = 23;
			this.gbFL.TabStop = false;
			this.gbFL.Text = "Fremdleistung";
			// 
			// buFLdruck
			// 
			this.buFLdruck.Location = new System.Drawing.Point(228, 19);
			this.buFLdruck.Name = "buFLdruck";
			this.buFLdruck.Size = new System.Drawing.Size(136, 24);
			this.buFLdruck.TabIndex = 40;
			this.buFLdruck.Text = "Druckeinstellungen";
			this.buFLdruck.UseVisualStyleBackColor = true;
			this.buFLdruck.Click += new System.EventHandler(this.buFLdruck_Click);
			// 
			// rbKatalogartikel
			// 
			this.rbKatalogartikel.AutoSize = true;
			this.rbKatalogartikel.Location = new System.Drawing.Point(16, 72);
			this.rbKatalogartikel.Name = "rbKatalogartikel";
			this.rbKatalogartikel.Size = new System.Drawing.Size(100, 19);
			this.rbKatalogartikel.TabIndex = 39;
			this.rbKatalogartikel.TabStop = true;
			this.rbKatalogartikel.Text = "Katalogartikel";
			this.rbKatalogartikel.UseVisualStyleBackColor = true;
			// 
			// rbStammartikel
			// 
			this.rbStammartikel.AutoSize = true;
			this.rbStammartikel.Location = new System.Drawing.Point(16, 48);
			this.rbStammartikel.Name = "rbStammartikel";
			this.rbStammartikel.Size = new System.Drawing.Size(98, 19);
			this.rbStammartikel.TabIndex = 38;
			this.rbStammartikel.TabStop = true;
			this.rbStammartikel.Text = "Stammartikel";
			this.rbStammartikel.UseVisualStyleBackColor = true;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(16, 24);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(208, 15);
			this.zephirLabel2.TabIndex = 1;
			this.zephirLabel2.Text = "Artikeltyp in der FL-Bestellung";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gpBedarf
			// 
			this.gpBedarf.Controls.Add(this.rbBedarfsliste);
			this.gpBedarf.Controls.Add(this.rbProduktionsliste);
			this.gpBedarf.Location = new System.Drawing.Point(8, 240);
			this.gpBedarf.Name = "gpBedarf";
			this.gpBedarf.Size = new System.Drawing.Size(340, 101);
			this.gpBedarf.TabIndex = 6;
			this.gpBedarf.TabStop = false;
			this.gpBedarf.Text = "Bedarf an Produktionsartikeln";
			// 
			// rbBedarfsliste
			// 
			this.rbBedarfsliste.AutoSize = true;
			this.rbBedarfsliste.Location = new System.Drawing.Point(10, 54);
			this.rbBedarfsliste.Name = "rbBedarfsliste";
			this.rbBedarfsliste.Size = new System.Drawing.Size(192, 19);
			this.rbBedarfsliste.TabIndex = 22;
			this.rbBedarfsliste.Text = "standardmäßig in Bedarfsliste";
			this.rbBedarfsliste.UseVisualStyleBackColor = true;
			// 
			// rbProduktionsliste
			// 
			this.rbProduktionsliste.AutoSize = true;
			this.rbProduktionsliste.Checked = true;
			this.rbProduktionsliste.Location = new System.Drawing.Point(10, 29);
			this.rbProduktionsliste.Name = "rbProduktionsliste";
			this.rbProduktionsliste.Size = new System.Drawing.Size(215, 19);
			this.rbProduktionsliste.TabIndex = 21;
			this.rbProduktionsliste.TabStop = true;
			this.rbProduktionsliste.Text = "standardmäßig in Produktionsliste";
			this.rbProduktionsliste.UseVisualStyleBackColor = true;
			// 
			// gpTechnologie
			// 
			this.gpTechnologie.Controls.Add(this.cbBearbBaugrupp);
			this.gpTechnologie.Controls.Add(this.cobTechStartStatus);
			this.gpTechnologie.Controls.Add(this.label21);
			this.gpTechnologie.Location = new System.Drawing.Point(352, 164);
			this.gpTechnologie.Name = "gpTechnologie";
			this.gpTechnologie.Size = new System.Drawing.Size(379, 72);
			this.gpTechnologie.TabIndex = 22;
			this.gpTechnologie.TabStop = false;
			this.gpTechnologie.Text = "Technologie";
			// 
			// cbBearbBaugrupp
			// 
			this.cbBearbBaugrupp.Location = new System.Drawing.Point(40, 44);
			this.cbBearbBaugrupp.Name = "cbBearbBaugrupp";
			this.cbBearbBaugrupp.Size = new System.Drawing.Size(325, 19);
			this.cbBearbBaugrupp.TabIndex = 37;
			this.cbBearbBaugrupp.Text = "Bei Bearbeitung einer Baugruppentechnologie warnen";
			this.cbBearbBaugrupp.UseVisualStyleBackColor = true;
			this.cbBearbBaugrupp.CheckedChanged += new System.EventHandler(this.cbBearbBaugrupp_CheckedChanged);
			// 
			// cobTechStartStatus
			// 
			this.cobTechStartStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobTechStartStatus.Location = new System.Drawing.Point(155, 15);
			this.cobTechStartStatus.Name = "cobTechStartStatus";
			this.cobTechStartStatus.Size = new System.Drawing.Size(208, 23);
			this.cobTechStartStatus.TabIndex = 35;
			this.cobTechStartStatus.SelectedIndexChanged += new System.EventHandler(this.cobTechStartStatus_SelectedIndexChanged);
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(8, 16);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(137, 24);
			this.label21.TabIndex = 1;
			this.label21.Text = "Technologiestartstatus";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbFertigungsaufträge
			// 
			this.gbFertigungsaufträge.Controls.Add(this.label23);
			this.gbFertigungsaufträge.Controls.Add(this.label22);
			this.gbFertigungsaufträge.Controls.Add(this.ecAblaufWunschende);
			this.gbFertigungsaufträge.Location = new System.Drawing.Point(352, 86);
			this.gbFertigungsaufträge.Name = "gbFertigungsaufträge";
			this.gbFertigungsaufträge.Size = new System.Drawing.Size(379, 78);
			this.gbFertigungsaufträge.TabIndex = 21;
			this.gbFertigungsaufträge.TabStop = false;
			this.gbFertigungsaufträge.Text = "Fertigungsaufträge";
			// 
			// label23
			// 
			this.label23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label23.Image = ((System.Drawing.Image)(resources.GetObject("label23.Image")));
			this.label23.Location = new System.Drawing.Point(16, 48);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(16, 16);
			this.label23.TabIndex = 1;
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 16);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(200, 24);
			this.label22.TabIndex = 0;
			this.label22.Text = "Anzeige vor Ablauf der Lieferfrist";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ecAblaufWunschende
			// 
			this.ecAblaufWunschende.ComboboxProtected = false;
			this.ecAblaufWunschende.EinheitenListe = null;
			this.ecAblaufWunschende.Location = new System.Drawing.Point(48, 44);
			this.ecAblaufWunschende.Name = "ecAblaufWunschende";
			this.ecAblaufWunschende.Protected = false;
			this.ecAblaufWunschende.Size = new System.Drawing.Size(192, 24);
			this.ecAblaufWunschende.TabIndex = 31;
			this.ecAblaufWunschende.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ecAblaufWunschende.TextboxProtected = false;
			this.ecAblaufWunschende.TextboxProtectedSperre = false;
			this.ecAblaufWunschende.Validated += new System.EventHandler(this.ecAblaufAngebot_Validated);
			// 
			// gbFertigungsangebote
			// 
			this.gbFertigungsangebote.Controls.Add(this.ecAblaufAngebot);
			this.gbFertigungsangebote.Controls.Add(this.label20);
			this.gbFertigungsangebote.Controls.Add(this.label19);
			this.gbFertigungsangebote.Location = new System.Drawing.Point(352, 8);
			this.gbFertigungsangebote.Name = "gbFertigungsangebote";
			this.gbFertigungsangebote.Size = new System.Drawing.Size(379, 78);
			this.gbFertigungsangebote.TabIndex = 20;
			this.gbFertigungsangebote.TabStop = false;
			this.gbFertigungsangebote.Text = "Fertigungsangebote";
			// 
			// ecAblaufAngebot
			// 
			this.ecAblaufAngebot.ComboboxProtected = false;
			this.ecAblaufAngebot.EinheitenListe = null;
			this.ecAblaufAngebot.Location = new System.Drawing.Point(48, 44);
			this.ecAblaufAngebot.Name = "ecAblaufAngebot";
			this.ecAblaufAngebot.Protected = false;
			this.ecAblaufAngebot.Size = new System.Drawing.Size(192, 24);
			this.ecAblaufAngebot.TabIndex = 30;
			this.ecAblaufAngebot.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ecAblaufAngebot.TextboxProtected = false;
			this.ecAblaufAngebot.TextboxProtectedSperre = false;
			this.ecAblaufAngebot.Validated += new System.EventHandler(this.ecAblaufAngebot_Validated);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(8, 16);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(208, 24);
			this.label20.TabIndex = 1;
			this.label20.Text = "Anzeige vor Ablauf der Angebotsfrist";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label19
			// 
			this.label19.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label19.Image = ((System.Drawing.Image)(resources.GetObject("label19.Image")));
			this.label19.Location = new System.Drawing.Point(16, 48);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(16, 16);
			this.label19.TabIndex = 0;
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbProduktionsliste
			// 
			this.gbProduktionsliste.Controls.Add(this.cbBezug);
			this.gbProduktionsliste.Controls.Add(this.zephirLabel7);
			this.gbProduktionsliste.Controls.Add(this.cobBezug);
			this.gbProduktionsliste.Controls.Add(this.label1);
			this.gbProduktionsliste.Controls.Add(this.label24);
			this.gbProduktionsliste.Controls.Add(this.label9);
			this.gbProduktionsliste.Controls.Add(this.label10);
			this.gbProduktionsliste.Controls.Add(this.tbGreenHigh);
			this.gbProduktionsliste.Controls.Add(this.tbRedLow);
			this.gbProduktionsliste.Controls.Add(this.label8);
			this.gbProduktionsliste.Controls.Add(this.tbRedMedium);
			this.gbProduktionsliste.Controls.Add(this.label13);
			this.gbProduktionsliste.Controls.Add(this.tbGreenMedium);
			this.gbProduktionsliste.Controls.Add(this.label12);
			this.gbProduktionsliste.Controls.Add(this.label15);
			this.gbProduktionsliste.Controls.Add(this.label14);
			this.gbProduktionsliste.Controls.Add(this.label18);
			this.gbProduktionsliste.Controls.Add(this.label11);
			this.gbProduktionsliste.Controls.Add(this.label17);
			this.gbProduktionsliste.Controls.Add(this.label16);
			this.gbProduktionsliste.Controls.Add(this.label7);
			this.gbProduktionsliste.Controls.Add(this.label3);
			this.gbProduktionsliste.Controls.Add(this.ucProduktionslistenAnzeigeStart);
			this.gbProduktionsliste.Location = new System.Drawing.Point(8, 8);
			this.gbProduktionsliste.Name = "gbProduktionsliste";
			this.gbProduktionsliste.Size = new System.Drawing.Size(340, 228);
			this.gbProduktionsliste.TabIndex = 19;
			this.gbProduktionsliste.TabStop = false;
			this.gbProduktionsliste.Text = "Produktionsliste";
			// 
			// cbBezug
			// 
			this.cbBezug.AutoSize = true;
			this.cbBezug.Location = new System.Drawing.Point(180, 182);
			this.cbBezug.Name = "cbBezug";
			this.cbBezug.Size = new System.Drawing.Size(153, 19);
			this.cbBezug.TabIndex = 10;
			this.cbBezug.Text = "Vorauswahl verwenden";
			this.toolTip.SetToolTip(this.cbBezug, "wenn deaktiviert, werden die Nutzereinstellungen für Bezug verwendet");
			this.cbBezug.UseVisualStyleBackColor = true;
			this.cbBezug.CheckedChanged += new System.EventHandler(this.cbBezug_CheckedChanged);
			// 
			// zephirLabel7
			// 
			this.zephirLabel7.Location = new System.Drawing.Point(172, 120);
			this.zephirLabel7.Name = "zephirLabel7";
			this.zephirLabel7.Size = new System.Drawing.Size(144, 24);
			this.zephirLabel7.TabIndex = 27;
			this.zephirLabel7.Text = "Vorauswahl Bezug";
			this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBezug
			// 
			this.cobBezug.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBezug.Location = new System.Drawing.Point(180, 152);
			this.cobBezug.Name = "cobBezug";
			this.cobBezug.Size = new System.Drawing.Size(152, 23);
			this.cobBezug.TabIndex = 9;
			this.cobBezug.SelectedIndexChanged += new System.EventHandler(this.cobBezug_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(244, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(34, 15);
			this.label1.TabIndex = 25;
			this.label1.Text = "Tage";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(172, 26);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(144, 24);
			this.label24.TabIndex = 24;
			this.label24.Text = "Filter Anzeigedatum:";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label9.Image = ((System.Drawing.Image)(resources.GetObject("label9.Image")));
			this.label9.Location = new System.Drawing.Point(16, 180);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(16, 16);
			this.label9.TabIndex = 3;
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.label10.Location = new System.Drawing.Point(40, 180);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(13, 21);
			this.label10.TabIndex = 8;
			this.label10.Text = "<";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbGreenHigh
			// 
			this.tbGreenHigh.BackColor = System.Drawing.SystemColors.Window;
			this.tbGreenHigh.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGreenHigh.Location = new System.Drawing.Point(62, 84);
			this.tbGreenHigh.MaxLength = 2;
			this.tbGreenHigh.MaxValue = 99;
			this.tbGreenHigh.MinValue = 1;
			this.tbGreenHigh.Name = "tbGreenHigh";
			this.tbGreenHigh.Size = new System.Drawing.Size(40, 21);
			this.tbGreenHigh.TabIndex = 4;
			this.tbGreenHigh.Value = 1;
			this.tbGreenHigh.TextChanged += new System.EventHandler(this.tbRedMedium_TextChanged);
			// 
			// tbRedLow
			// 
			this.tbRedLow.BackColor = System.Drawing.Color.Beige;
			this.tbRedLow.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRedLow.Location = new System.Drawing.Point(62, 180);
			this.tbRedLow.MaxLength = 2;
			this.tbRedLow.MaxValue = 99;
			this.tbRedLow.MinValue = 1;
			this.tbRedLow.Name = "tbRedLow";
			this.tbRedLow.Protected = true;
			this.tbRedLow.ReadOnly = true;
			this.tbRedLow.Size = new System.Drawing.Size(40, 21);
			this.tbRedLow.TabIndex = 7;
			this.tbRedLow.TabStop = false;
			this.tbRedLow.Value = 1;
			// 
			// label8
			// 
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Image = ((System.Drawing.Image)(resources.GetObject("label8.Image")));
			this.label8.Location = new System.Drawing.Point(16, 148);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(16, 16);
			this.label8.TabIndex = 2;
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbRedMedium
			// 
			this.tbRedMedium.BackColor = System.Drawing.SystemColors.Window;
			this.tbRedMedium.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRedMedium.Location = new System.Drawing.Point(62, 148);
			this.tbRedMedium.MaxLength = 2;
			this.tbRedMedium.MaxValue = 99;
			this.tbRedMedium.MinValue = 1;
			this.tbRedMedium.Name = "tbRedMedium";
			this.tbRedMedium.Size = new System.Drawing.Size(40, 21);
			this.tbRedMedium.TabIndex = 6;
			this.tbRedMedium.Value = 1;
			this.tbRedMedium.TextChanged += new System.EventHandler(this.tbRedMedium_TextChanged);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(102, 84);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(57, 21);
			this.label13.TabIndex = 15;
			this.label13.Text = "% Chance";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbGreenMedium
			// 
			this.tbGreenMedium.BackColor = System.Drawing.SystemColors.Window;
			this.tbGreenMedium.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGreenMedium.Location = new System.Drawing.Point(62, 116);
			this.tbGreenMedium.MaxLength = 2;
			this.tbGreenMedium.MaxValue = 99;
			this.tbGreenMedium.MinValue = 1;
			this.tbGreenMedium.Name = "tbGreenMedium";
			this.tbGreenMedium.Size = new System.Drawing.Size(40, 21);
			this.tbGreenMedium.TabIndex = 5;
			this.tbGreenMedium.Value = 1;
			this.tbGreenMedium.TextChanged += new System.EventHandler(this.tbRedMedium_TextChanged);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 32);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(168, 32);
			this.label12.TabIndex = 14;
			this.label12.Text = "Anzeige bei Angebotswahrscheinlichkeit";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.label15.Location = new System.Drawing.Point(40, 148);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(13, 21);
			this.label15.TabIndex = 13;
			this.label15.Text = ">";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.label14.Location = new System.Drawing.Point(40, 116);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(13, 21);
			this.label14.TabIndex = 12;
			this.label14.Text = ">";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(102, 180);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(57, 21);
			this.label18.TabIndex = 18;
			this.label18.Text = "% Chance";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.label11.Location = new System.Drawing.Point(40, 84);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(13, 21);
			this.label11.TabIndex = 9;
			this.label11.Text = ">";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(102, 148);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(57, 21);
			this.label17.TabIndex = 17;
			this.label17.Text = "% Chance";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(102, 116);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(57, 21);
			this.label16.TabIndex = 16;
			this.label16.Text = "% Chance";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label7.Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
			this.label7.Location = new System.Drawing.Point(16, 116);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(16, 16);
			this.label7.TabIndex = 1;
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
			this.label3.Location = new System.Drawing.Point(16, 84);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(16, 16);
			this.label3.TabIndex = 0;
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucProduktionslistenAnzeigeStart
			// 
			this.ucProduktionslistenAnzeigeStart.Location = new System.Drawing.Point(180, 56);
			this.ucProduktionslistenAnzeigeStart.Maximum = new decimal(new int[] {500, 0, 0, 0});
			this.ucProduktionslistenAnzeigeStart.Name = "ucProduktionslistenAnzeigeStart";
			this.ucProduktionslistenAnzeigeStart.Size = new System.Drawing.Size(64, 21);
			this.ucProduktionslistenAnzeigeStart.TabIndex = 8;
			this.ucProduktionslistenAnzeigeStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.toolTip.SetToolTip(this.ucProduktionslistenAnzeigeStart, "Hier stellen Sie die Anzahl der Tage ein,\r\n die rückwirkend vom aktuellen Datum genutzt werden sollen\r\n um die Produktionsliste zu füllen.");
			this.ucProduktionslistenAnzeigeStart.Validated += new System.EventHandler(this.ucProduktionslistenAnzeigeStart_Validated);
			// 
			// tabDruckOptionen
			// 
			this.tabDruckOptionen.Controls.Add(this.ztcOptionen);
			this.tabDruckOptionen.Location = new System.Drawing.Point(4, 24);
			this.tabDruckOptionen.Name = "tabDruckOptionen";
			this.tabDruckOptionen.Size = new System.Drawing.Size(739, 349);
			this.tabDruckOptionen.TabIndex = 4;
			this.tabDruckOptionen.Text = "Druckoptionen";
			// 
			// ztcOptionen
			// 
			this.ztcOptionen.ControlGuid = new System.Guid("a89c54fb-2343-4052-b43d-b4960a316556");
			this.ztcOptionen.Controls.Add(this.tabTechnologie);
			this.ztcOptionen.Controls.Add(this.tabFertigungsauftrag);
			this.ztcOptionen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ztcOptionen.ImageList = this.imageList1;
			this.ztcOptionen.Location = new System.Drawing.Point(0, 0);
			this.ztcOptionen.Name = "ztcOptionen";
			this.ztcOptionen.SelectedIndex = 0;
			this.ztcOptionen.Size = new System.Drawing.Size(739, 349);
			this.ztcOptionen.TabIndex = 0;
			// 
			// tabTechnologie
			// 
			this.tabTechnologie.Controls.Add(this.techPrintCheckBox1);
			this.tabTechnologie.ImageIndex = 0;
			this.tabTechnologie.Location = new System.Drawing.Point(4, 24);
			this.tabTechnologie.Name = "tabTechnologie";
			this.tabTechnologie.Padding = new System.Windows.Forms.Padding(3);
			this.tabTechnologie.Size = new System.Drawing.Size(731, 321);
			this.tabTechnologie.TabIndex = 0;
			this.tabTechnologie.Text = "Technologie";
			// 
			// techPrintCheckBox1
			// 
			this.techPrintCheckBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.techPrintCheckBox1.Location = new System.Drawing.Point(3, 3);
			this.techPrintCheckBox1.Name = "techPrintCheckBox1";
			this.techPrintCheckBox1.Size = new System.Drawing.Size(725, 315);
			this.techPrintCheckBox1.TabIndex = 5;
			// 
			// tabFertigungsauftrag
			// 
			this.tabFertigungsauftrag.Controls.Add(this.groupBox18);
			this.tabFertigungsauftrag.Controls.Add(this.gbFAD);
			this.tabFertigungsauftrag.ImageIndex = 0;
			this.tabFertigungsauftrag.Location = new System.Drawing.Point(4, 23);
			this.tabFertigungsauftrag.Name = "tabFertigungsauftrag";
			this.tabFertigungsauftrag.Size = new System.Drawing.Size(731, 322);
			this.tabFertigungsauftrag.TabIndex = 1;
			this.tabFertigungsauftrag.Text = "Fertigungsauftrag";
			// 
			// groupBox18
			// 
			this.groupBox18.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox18.Controls.Add(this.ucFADruckOption1);
			this.groupBox18.Location = new System.Drawing.Point(0, 4);
			this.groupBox18.Name = "groupBox18";
			this.groupBox18.Size = new System.Drawing.Size(728, 140);
			this.groupBox18.TabIndex = 1;
			this.groupBox18.TabStop = false;
			this.groupBox18.Text = "Fertigungsauftrag";
			// 
			// ucFADruckOption1
			// 
			this.ucFADruckOption1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.ucFADruckOption1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ucFADruckOption1.Location = new System.Drawing.Point(8, 12);
			this.ucFADruckOption1.Name = "ucFADruckOption1";
			this.ucFADruckOption1.Size = new System.Drawing.Size(716, 124);
			this.ucFADruckOption1.TabIndex = 0;
			// 
			// gbFAD
			// 
			this.gbFAD.Controls.Add(this.rbFADfa);
			this.gbFAD.Controls.Add(this.rbFADpds);
			this.gbFAD.Controls.Add(this.rbFADlohn);
			this.gbFAD.Controls.Add(this.rbFADml);
			this.gbFAD.Controls.Add(this.rbFADletztes);
			this.gbFAD.Location = new System.Drawing.Point(0, 148);
			this.gbFAD.Name = "gbFAD";
			this.gbFAD.Size = new System.Drawing.Size(516, 153);
			this.gbFAD.TabIndex = 2;
			this.gbFAD.TabStop = false;
			this.gbFAD.Text = "Vorauswahl Schnelldruck";
			// 
			// rbFADfa
			// 
			this.rbFADfa.AutoSize = true;
			this.rbFADfa.Location = new System.Drawing.Point(8, 120);
			this.rbFADfa.Name = "rbFADfa";
			this.rbFADfa.Size = new System.Drawing.Size(303, 19);
			this.rbFADfa.TabIndex = 205;
			this.rbFADfa.Text = "Fertigungsauftrag (mit AG-Übersicht, BDE-Historie)";
			this.rbFADfa.UseVisualStyleBackColor = true;
			this.rbFADfa.CheckedChanged += new System.EventHandler(this.rbFAD_CheckedChanged);
			// 
			// rbFADpds
			// 
			this.rbFADpds.AutoSize = true;
			this.rbFADpds.Location = new System.Drawing.Point(8, 96);
			this.rbFADpds.Name = "rbFADpds";
			this.rbFADpds.Size = new System.Drawing.Size(179, 19);
			this.rbFADpds.TabIndex = 204;
			this.rbFADpds.Text = "Produktionsdurchlaufschein";
			this.rbFADpds.UseVisualStyleBackColor = true;
			this.rbFADpds.CheckedChanged += new System.EventHandler(this.rbFAD_CheckedChanged);
			// 
			// rbFADlohn
			// 
			this.rbFADlohn.AutoSize = true;
			this.rbFADlohn.Location = new System.Drawing.Point(8, 72);
			this.rbFADlohn.Name = "rbFADlohn";
			this.rbFADlohn.Size = new System.Drawing.Size(90, 19);
			this.rbFADlohn.TabIndex = 203;
			this.rbFADlohn.Text = "Lohnschein";
			this.rbFADlohn.UseVisualStyleBackColor = true;
			this.rbFADlohn.CheckedChanged += new System.EventHandler(this.rbFAD_CheckedChanged);
			// 
			// rbFADml
			// 
			this.rbFADml.AutoSize = true;
			this.rbFADml.Location = new System.Drawing.Point(8, 48);
			this.rbFADml.Name = "rbFADml";
			this.rbFADml.Size = new System.Drawing.Size(91, 19);
			this.rbFADml.TabIndex = 202;
			this.rbFADml.Text = "Materialliste";
			this.rbFADml.UseVisualStyleBackColor = true;
			this.rbFADml.CheckedChanged += new System.EventHandler(this.rbFAD_CheckedChanged);
			// 
			// rbFADletztes
			// 
			this.rbFADletztes.AutoSize = true;
			this.rbFADletztes.Checked = true;
			this.rbFADletztes.Location = new System.Drawing.Point(8, 24);
			this.rbFADletztes.Name = "rbFADletztes";
			this.rbFADletztes.Size = new System.Drawing.Size(205, 19);
			this.rbFADletztes.TabIndex = 201;
			this.rbFADletztes.TabStop = true;
			this.rbFADletztes.Text = "letztes Druckformular auswählen";
			this.rbFADletztes.UseVisualStyleBackColor = true;
			this.rbFADletztes.CheckedChanged += new System.EventHandler(this.rbFAD_CheckedChanged);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			// 
			// tabPlantafel
			// 
			this.tabPlantafel.Controls.Add(this.gbTerminierung);
			this.tabPlantafel.Controls.Add(this.groupBox6);
			this.tabPlantafel.Location = new System.Drawing.Point(4, 24);
			this.tabPlantafel.Name = "tabPlantafel";
			this.tabPlantafel.Size = new System.Drawing.Size(739, 349);
			this.tabPlantafel.TabIndex = 6;
			this.tabPlantafel.Text = "Leitstand / Terminierung";
			// 
			// gbTerminierung
			// 
			this.gbTerminierung.Controls.Add(this.groupBox9);
			this.gbTerminierung.Controls.Add(this.groupBox15);
			this.gbTerminierung.Location = new System.Drawing.Point(0, 204);
			this.gbTerminierung.Name = "gbTerminierung";
			this.gbTerminierung.Size = new System.Drawing.Size(739, 145);
			this.gbTerminierung.TabIndex = 26;
			this.gbTerminierung.TabStop = false;
			this.gbTerminierung.Text = "Kapazitätsplanung";
			// 
			// groupBox9
			// 
			this.groupBox9.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox9.Controls.Add(this.rbMatTermBestätigt);
			this.groupBox9.Controls.Add(this.rbMatTermBestellungen);
			this.groupBox9.Controls.Add(this.rbMatTermVLZ);
			this.groupBox9.Controls.Add(this.rbMatTermAus);
			this.groupBox9.Location = new System.Drawing.Point(352, 16);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(379, 121);
			this.groupBox9.TabIndex = 25;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "Berücksichtigung von nicht vorrätigem Material bei Terminierung";
			// 
			// rbMatTermBestätigt
			// 
			this.rbMatTermBestätigt.AutoSize = true;
			this.rbMatTermBestätigt.Location = new System.Drawing.Point(16, 96);
			this.rbMatTermBestätigt.Name = "rbMatTermBestätigt";
			this.rbMatTermBestätigt.Size = new System.Drawing.Size(290, 19);
			this.rbMatTermBestätigt.TabIndex = 72;
			this.rbMatTermBestätigt.Text = "bestätigte Bestellungen, LZ aus Kalkulation, VLZ";
			this.rbMatTermBestätigt.UseVisualStyleBackColor = true;
			this.rbMatTermBestätigt.CheckedChanged += new System.EventHandler(this.rbMatTermBestätigt_CheckedChanged);
			// 
			// rbMatTermBestellungen
			// 
			this.rbMatTermBestellungen.AutoSize = true;
			this.rbMatTermBestellungen.Location = new System.Drawing.Point(16, 72);
			this.rbMatTermBestellungen.Name = "rbMatTermBestellungen";
			this.rbMatTermBestellungen.Size = new System.Drawing.Size(270, 19);
			this.rbMatTermBestellungen.TabIndex = 71;
			this.rbMatTermBestellungen.Text = "offene Bestellungen, LZ aus Kalkulation, VLZ";
			this.rbMatTermBestellungen.UseVisualStyleBackColor = true;
			this.rbMatTermBestellungen.CheckedChanged += new System.EventHandler(this.rbMatTermBestellungen_CheckedChanged);
			// 
			// rbMatTermVLZ
			// 
			this.rbMatTermVLZ.AutoSize = true;
			this.rbMatTermVLZ.Location = new System.Drawing.Point(16, 48);
			this.rbMatTermVLZ.Name = "rbMatTermVLZ";
			this.rbMatTermVLZ.Size = new System.Drawing.Size(251, 19);
			this.rbMatTermVLZ.TabIndex = 70;
			this.rbMatTermVLZ.Text = "Lieferzeiten aus Kalkulation, Vorlaufzeiten";
			this.rbMatTermVLZ.UseVisualStyleBackColor = true;
			this.rbMatTermVLZ.CheckedChanged += new System.EventHandler(this.rbMatTermVLZ_CheckedChanged);
			// 
			// rbMatTermAus
			// 
			this.rbMatTermAus.AutoSize = true;
			this.rbMatTermAus.Checked = true;
			this.rbMatTermAus.Location = new System.Drawing.Point(16, 24);
			this.rbMatTermAus.Name = "rbMatTermAus";
			this.rbMatTermAus.Size = new System.Drawing.Size(46, 19);
			this.rbMatTermAus.TabIndex = 69;
			this.rbMatTermAus.TabStop = true;
			this.rbMatTermAus.Text = "aus";
			this.rbMatTermAus.UseVisualStyleBackColor = true;
			this.rbMatTermAus.CheckedChanged += new System.EventHandler(this.rbMatTermAus_CheckedChanged);
			// 
			// groupBox15
			// 
			this.groupBox15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox15.Controls.Add(this.cbUAmitHA);
			this.groupBox15.Controls.Add(this.rbTermManual);
			this.groupBox15.Controls.Add(this.rbTermAuto);
			this.groupBox15.Controls.Add(this.rbTermQuery);
			this.groupBox15.Location = new System.Drawing.Point(8, 16);
			this.groupBox15.Name = "groupBox15";
			this.groupBox15.Size = new System.Drawing.Size(340, 121);
			this.groupBox15.TabIndex = 24;
			this.groupBox15.TabStop = false;
			this.groupBox15.Text = "Terminierung";
			// 
			// cbUAmitHA
			// 
			this.cbUAmitHA.AutoSize = true;
			this.cbUAmitHA.Location = new System.Drawing.Point(16, 96);
			this.cbUAmitHA.Name = "cbUAmitHA";
			this.cbUAmitHA.Size = new System.Drawing.Size(261, 19);
			this.cbUAmitHA.TabIndex = 68;
			this.cbUAmitHA.Text = "Unteraufträge mit Hauptauftrag terminieren";
			this.cbUAmitHA.UseVisualStyleBackColor = true;
			this.cbUAmitHA.CheckedChanged += new System.EventHandler(this.cbUAmitHA_CheckedChanged);
			// 
			// rbTermManual
			// 
			this.rbTermManual.AutoSize = true;
			this.rbTermManual.Location = new System.Drawing.Point(16, 72);
			this.rbTermManual.Name = "rbTermManual";
			this.rbTermManual.Size = new System.Drawing.Size(109, 19);
			this.rbTermManual.TabIndex = 66;
			this.rbTermManual.Text = "immer manuell";
			this.rbTermManual.UseVisualStyleBackColor = true;
			this.rbTermManual.CheckedChanged += new System.EventHandler(this.rbTerm_CheckedChanged);
			// 
			// rbTermAuto
			// 
			this.rbTermAuto.AutoSize = true;
			this.rbTermAuto.Location = new System.Drawing.Point(16, 48);
			this.rbTermAuto.Name = "rbTermAuto";
			this.rbTermAuto.Size = new System.Drawing.Size(132, 19);
			this.rbTermAuto.TabIndex = 65;
			this.rbTermAuto.Text = "immer automatisch";
			this.rbTermAuto.UseVisualStyleBackColor = true;
			this.rbTermAuto.CheckedChanged += new System.EventHandler(this.rbTerm_CheckedChanged);
			// 
			// rbTermQuery
			// 
			this.rbTermQuery.AutoSize = true;
			this.rbTermQuery.Checked = true;
			this.rbTermQuery.Location = new System.Drawing.Point(16, 24);
			this.rbTermQuery.Name = "rbTermQuery";
			this.rbTermQuery.Size = new System.Drawing.Size(99, 19);
			this.rbTermQuery.TabIndex = 64;
			this.rbTermQuery.TabStop = true;
			this.rbTermQuery.Text = "immer fragen";
			this.rbTermQuery.UseVisualStyleBackColor = true;
			this.rbTermQuery.CheckedChanged += new System.EventHandler(this.rbTerm_CheckedChanged);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.buLef);
			this.groupBox6.Controls.Add(this.groupBox7);
			this.groupBox6.Controls.Add(this.gbPlantafel);
			this.groupBox6.Location = new System.Drawing.Point(0, 0);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(739, 200);
			this.groupBox6.TabIndex = 25;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Leitstand";
			// 
			// buLef
			// 
			this.buLef.Location = new System.Drawing.Point(24, 160);
			this.buLef.Name = "buLef";
			this.buLef.Size = new System.Drawing.Size(312, 24);
			this.buLef.TabIndex = 26;
			this.buLef.Text = "Einstellungen 'Leitstand manuell'";
			this.buLef.Click += new System.EventHandler(this.buLef_Click);
			// 
			// groupBox7
			// 
			this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox7.Controls.Add(this.rbPlanFAzus);
			this.groupBox7.Controls.Add(this.rbPlanAGeinzeln);
			this.groupBox7.Controls.Add(this.cbPlanAnsichtBenutzer);
			this.groupBox7.Controls.Add(this.cbSchichtmodelle);
			this.groupBox7.Location = new System.Drawing.Point(352, 16);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(379, 132);
			this.groupBox7.TabIndex = 25;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Ansichtsoptionen";
			// 
			// rbPlanFAzus
			// 
			this.rbPlanFAzus.AutoSize = true;
			this.rbPlanFAzus.Location = new System.Drawing.Point(16, 48);
			this.rbPlanFAzus.Name = "rbPlanFAzus";
			this.rbPlanFAzus.Size = new System.Drawing.Size(242, 19);
			this.rbPlanFAzus.TabIndex = 65;
			this.rbPlanFAzus.Text = "Fertigungsauftrag komplett verschieben";
			this.rbPlanFAzus.UseVisualStyleBackColor = true;
			this.rbPlanFAzus.CheckedChanged += new System.EventHandler(this.rbPlanFAzus_CheckedChanged);
			// 
			// rbPlanAGeinzeln
			// 
			this.rbPlanAGeinzeln.AutoSize = true;
			this.rbPlanAGeinzeln.Checked = true;
			this.rbPlanAGeinzeln.Location = new System.Drawing.Point(16, 24);
			this.rbPlanAGeinzeln.Name = "rbPlanAGeinzeln";
			this.rbPlanAGeinzeln.Size = new System.Drawing.Size(210, 19);
			this.rbPlanAGeinzeln.TabIndex = 64;
			this.rbPlanAGeinzeln.TabStop = true;
			this.rbPlanAGeinzeln.Text = "Arbeitsgänge einzeln verschieben";
			this.rbPlanAGeinzeln.UseVisualStyleBackColor = true;
			this.rbPlanAGeinzeln.CheckedChanged += new System.EventHandler(this.rbPlanAGeinzeln_CheckedChanged);
			// 
			// cbPlanAnsichtBenutzer
			// 
			this.cbPlanAnsichtBenutzer.AutoSize = true;
			this.cbPlanAnsichtBenutzer.Location = new System.Drawing.Point(16, 104);
			this.cbPlanAnsichtBenutzer.Name = "cbPlanAnsichtBenutzer";
			this.cbPlanAnsichtBenutzer.Size = new System.Drawing.Size(212, 19);
			this.cbPlanAnsichtBenutzer.TabIndex = 67;
			this.cbPlanAnsichtBenutzer.Text = "Benutzereinstellungen verwenden";
			this.cbPlanAnsichtBenutzer.UseVisualStyleBackColor = true;
			this.cbPlanAnsichtBenutzer.CheckedChanged += new System.EventHandler(this.cbPlanAnsichtBenutzer_CheckedChanged);
			// 
			// cbSchichtmodelle
			// 
			this.cbSchichtmodelle.AutoSize = true;
			this.cbSchichtmodelle.Location = new System.Drawing.Point(16, 72);
			this.cbSchichtmodelle.Name = "cbSchichtmodelle";
			this.cbSchichtmodelle.Size = new System.Drawing.Size(164, 19);
			this.cbSchichtmodelle.TabIndex = 66;
			this.cbSchichtmodelle.Text = "Schichtmodelle anzeigen";
			this.cbSchichtmodelle.UseVisualStyleBackColor = true;
			this.cbSchichtmodelle.CheckedChanged += new System.EventHandler(this.cbSchichtmodelle_CheckedChanged);
			// 
			// gbPlantafel
			// 
			this.gbPlantafel.Controls.Add(this.cbPlanFilterBenutzer);
			this.gbPlantafel.Controls.Add(this.cbFilterWz);
			this.gbPlantafel.Controls.Add(this.cbFilterMa);
			this.gbPlantafel.Controls.Add(this.cbFilterAK);
			this.gbPlantafel.Location = new System.Drawing.Point(8, 16);
			this.gbPlantafel.Name = "gbPlantafel";
			this.gbPlantafel.Size = new System.Drawing.Size(340, 132);
			this.gbPlantafel.TabIndex = 24;
			this.gbPlantafel.TabStop = false;
			this.gbPlantafel.Text = "standardmäßig angezeigte Ressourcentypen";
			// 
			// cbPlanFilterBenutzer
			// 
			this.cbPlanFilterBenutzer.AutoSize = true;
			this.cbPlanFilterBenutzer.Location = new System.Drawing.Point(16, 104);
			this.cbPlanFilterBenutzer.Name = "cbPlanFilterBenutzer";
			this.cbPlanFilterBenutzer.Size = new System.Drawing.Size(212, 19);
			this.cbPlanFilterBenutzer.TabIndex = 63;
			this.cbPlanFilterBenutzer.Text = "Benutzereinstellungen verwenden";
			this.cbPlanFilterBenutzer.UseVisualStyleBackColor = true;
			this.cbPlanFilterBenutzer.CheckedChanged += new System.EventHandler(this.cbPlanFilterBenutzer_CheckedChanged);
			// 
			// cbFilterWz
			// 
			this.cbFilterWz.AutoSize = true;
			this.cbFilterWz.Checked = true;
			this.cbFilterWz.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbFilterWz.Location = new System.Drawing.Point(16, 72);
			this.cbFilterWz.Name = "cbFilterWz";
			this.cbFilterWz.Size = new System.Drawing.Size(87, 19);
			this.cbFilterWz.TabIndex = 62;
			this.cbFilterWz.Text = "Werkzeuge";
			this.cbFilterWz.UseVisualStyleBackColor = true;
			this.cbFilterWz.CheckedChanged += new System.EventHandler(this.cbFilter_CheckedChanged);
			// 
			// cbFilterMa
			// 
			this.cbFilterMa.AutoSize = true;
			this.cbFilterMa.Checked = true;
			this.cbFilterMa.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbFilterMa.Location = new System.Drawing.Point(16, 48);
			this.cbFilterMa.Name = "cbFilterMa";
			this.cbFilterMa.Size = new System.Drawing.Size(86, 19);
			this.cbFilterMa.TabIndex = 61;
			this.cbFilterMa.Text = "Maschinen";
			this.cbFilterMa.UseVisualStyleBackColor = true;
			this.cbFilterMa.CheckedChanged += new System.EventHandler(this.cbFilter_CheckedChanged);
			// 
			// cbFilterAK
			// 
			this.cbFilterAK.AutoSize = true;
			this.cbFilterAK.Checked = true;
			this.cbFilterAK.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbFilterAK.Location = new System.Drawing.Point(16, 24);
			this.cbFilterAK.Name = "cbFilterAK";
			this.cbFilterAK.Size = new System.Drawing.Size(94, 19);
			this.cbFilterAK.TabIndex = 60;
			this.cbFilterAK.Text = "Arbeitskräfte";
			this.cbFilterAK.UseVisualStyleBackColor = true;
			this.cbFilterAK.CheckedChanged += new System.EventHandler(this.cbFilter_CheckedChanged);
			// 
			// tabLager
			// 
			this.tabLager.Controls.Add(this.groupBox3);
			this.tabLager.Location = new System.Drawing.Point(4, 24);
			this.tabLager.Name = "tabLager";
			this.tabLager.Size = new System.Drawing.Size(739, 349);
			this.tabLager.TabIndex = 2;
			this.tabLager.Text = "Lager / Artikel / BDE";
			this.tabLager.Visible = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cbKurztextÜbernehmen);
			this.groupBox3.Controls.Add(this.cbBeiMehrmengenWarnen);
			this.groupBox3.Controls.Add(this.gbDisposition);
			this.groupBox3.Controls.Add(this.cbAutoEinlagernBDE);
			this.groupBox3.Controls.Add(this.gbReservierungsStrategie);
			this.groupBox3.Controls.Add(this.cbAutoAuslagernBeiBde);
			this.groupBox3.Controls.Add(this.cbAutoEinlagern);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(739, 349);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			// 
			// cbKurztextÜbernehmen
			// 
			this.cbKurztextÜbernehmen.Location = new System.Drawing.Point(16, 104);
			this.cbKurztextÜbernehmen.Name = "cbKurztextÜbernehmen";
			this.cbKurztextÜbernehmen.Size = new System.Drawing.Size(688, 22);
			this.cbKurztextÜbernehmen.TabIndex = 5;
			this.cbKurztextÜbernehmen.Text = "beim Speichern des Stammartikels Kurztext automatisch in Technologie übernehmen";
			this.toolTip.SetToolTip(this.cbKurztextÜbernehmen, "Wenn gesetzt, wird der Texchnologiekurztext bei jedem Speichern des Stammartikels mit dessen Kurztext überschrieben");
			this.cbKurztextÜbernehmen.CheckedChanged += new System.EventHandler(this.cbKurztextÜbernehmen_CheckedChanged);
			// 
			// cbBeiMehrmengenWarnen
			// 
			this.cbBeiMehrmengenWarnen.Location = new System.Drawing.Point(16, 82);
			this.cbBeiMehrmengenWarnen.Name = "cbBeiMehrmengenWarnen";
			this.cbBeiMehrmengenWarnen.Size = new System.Drawing.Size(688, 22);
			this.cbBeiMehrmengenWarnen.TabIndex = 4;
			this.cbBeiMehrmengenWarnen.Text = "Mehrmengenmeldung bei Betriebsdatenerfassung bestätigen";
			this.toolTip.SetToolTip(this.cbBeiMehrmengenWarnen, "Wenn gesetzt, erscheint bei Mehrmengenmeldungen immer ein Dialog");
			this.cbBeiMehrmengenWarnen.CheckedChanged += new System.EventHandler(this.cbBeiMehrmengenWarnen_CheckedChanged);
			// 
			// gbDisposition
			// 
			this.gbDisposition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gbDisposition.Controls.Add(this.rbDispoManual);
			this.gbDisposition.Controls.Add(this.rbDispoAuto);
			this.gbDisposition.Controls.Add(this.rbDispoQuery);
			this.gbDisposition.Location = new System.Drawing.Point(6, 230);
			this.gbDisposition.Name = "gbDisposition";
			this.gbDisposition.Size = new System.Drawing.Size(727, 111);
			this.gbDisposition.TabIndex = 9;
			this.gbDisposition.TabStop = false;
			this.gbDisposition.Text = "Dispositionsstrategie";
			// 
			// rbDispoManual
			// 
			this.rbDispoManual.AutoSize = true;
			this.rbDispoManual.Location = new System.Drawing.Point(10, 77);
			this.rbDispoManual.Name = "rbDispoManual";
			this.rbDispoManual.Size = new System.Drawing.Size(109, 19);
			this.rbDispoManual.TabIndex = 33;
			this.rbDispoManual.Text = "immer manuell";
			this.rbDispoManual.UseVisualStyleBackColor = true;
			this.rbDispoManual.CheckedChanged += new System.EventHandler(this.rbDispo_CheckedChanged);
			// 
			// rbDispoAuto
			// 
			this.rbDispoAuto.AutoSize = true;
			this.rbDispoAuto.Location = new System.Drawing.Point(10, 53);
			this.rbDispoAuto.Name = "rbDispoAuto";
			this.rbDispoAuto.Size = new System.Drawing.Size(132, 19);
			this.rbDispoAuto.TabIndex = 23;
			this.rbDispoAuto.Text = "immer automatisch";
			this.rbDispoAuto.UseVisualStyleBackColor = true;
			this.rbDispoAuto.CheckedChanged += new System.EventHandler(this.rbDispo_CheckedChanged);
			// 
			// rbDispoQuery
			// 
			this.rbDispoQuery.AutoSize = true;
			this.rbDispoQuery.Checked = true;
			this.rbDispoQuery.Location = new System.Drawing.Point(10, 29);
			this.rbDispoQuery.Name = "rbDispoQuery";
			this.rbDispoQuery.Size = new System.Drawing.Size(99, 19);
			this.rbDispoQuery.TabIndex = 20;
			this.rbDispoQuery.TabStop = true;
			this.rbDispoQuery.Text = "immer fragen";
			this.rbDispoQuery.UseVisualStyleBackColor = true;
			this.rbDispoQuery.CheckedChanged += new System.EventHandler(this.rbDispo_CheckedChanged);
			// 
			// cbAutoEinlagernBDE
			// 
			this.cbAutoEinlagernBDE.Location = new System.Drawing.Point(16, 16);
			this.cbAutoEinlagernBDE.Name = "cbAutoEinlagernBDE";
			this.cbAutoEinlagernBDE.Size = new System.Drawing.Size(688, 22);
			this.cbAutoEinlagernBDE.TabIndex = 1;
			this.cbAutoEinlagernBDE.Text = "automatisches Einlagern der Produktionsartikel bei der Betriebsdatenerfassung des letzten Arbeitsganges";
			this.toolTip.SetToolTip(this.cbAutoEinlagernBDE, "Wenn gesetzt, werden die durch die BDE zurückgemeldeten Mengen sofort automatisch eingelagert.");
			this.cbAutoEinlagernBDE.CheckedChanged += new System.EventHandler(this.cbAutoEinlagern_CheckedChanged);
			// 
			// gbReservierungsStrategie
			// 
			this.gbReservierungsStrategie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gbReservierungsStrategie.Controls.Add(this.rbFIFO);
			this.gbReservierungsStrategie.Controls.Add(this.rbFIFODate);
			this.gbReservierungsStrategie.Location = new System.Drawing.Point(6, 140);
			this.gbReservierungsStrategie.Name = "gbReservierungsStrategie";
			this.gbReservierungsStrategie.Size = new System.Drawing.Size(727, 87);
			this.gbReservierungsStrategie.TabIndex = 3;
			this.gbReservierungsStrategie.TabStop = false;
			this.gbReservierungsStrategie.Text = "Reservierungsstragegie bei der Materialdisposition";
			// 
			// rbFIFO
			// 
			this.rbFIFO.AutoSize = true;
			this.rbFIFO.Location = new System.Drawing.Point(10, 53);
			this.rbFIFO.Name = "rbFIFO";
			this.rbFIFO.Size = new System.Drawing.Size(328, 19);
			this.rbFIFO.TabIndex = 18;
			this.rbFIFO.Text = "Materialreservierung nach Dispositionszeitpunkt (FIFO).";
			this.rbFIFO.UseVisualStyleBackColor = true;
			this.rbFIFO.CheckedChanged += new System.EventHandler(this.OnFifoChanged);
			// 
			// rbFIFODate
			// 
			this.rbFIFODate.AutoSize = true;
			this.rbFIFODate.Checked = true;
			this.rbFIFODate.Location = new System.Drawing.Point(10, 29);
			this.rbFIFODate.Name = "rbFIFODate";
			this.rbFIFODate.Size = new System.Drawing.Size(452, 19);
			this.rbFIFODate.TabIndex = 16;
			this.rbFIFODate.TabStop = true;
			this.rbFIFODate.Text = "Materialreservierung nach Wunschstartdatum des Fertigungsauftrages (FIFO).";
			this.rbFIFODate.UseVisualStyleBackColor = true;
			this.rbFIFODate.CheckedChanged += new System.EventHandler(this.OnFifoChanged);
			// 
			// cbAutoAuslagernBeiBde
			// 
			this.cbAutoAuslagernBeiBde.Location = new System.Drawing.Point(16, 60);
			this.cbAutoAuslagernBeiBde.Name = "cbAutoAuslagernBeiBde";
			this.cbAutoAuslagernBeiBde.Size = new System.Drawing.Size(688, 22);
			this.cbAutoAuslagernBeiBde.TabIndex = 3;
			this.cbAutoAuslagernBeiBde.Text = "automatische Materialentnahme bei der Betriebsdatenerfassung (BDE) eines Arbeitsganges";
			this.toolTip.SetToolTip(this.cbAutoAuslagernBeiBde, "Wenn gesetzt, wird bei einer BDE automatisch das benötigte Material entnommen.");
			this.cbAutoAuslagernBeiBde.CheckedChanged += new System.EventHandler(this.cbAutoEinlagern_CheckedChanged);
			// 
			// cbAutoEinlagern
			// 
			this.cbAutoEinlagern.Location = new System.Drawing.Point(16, 38);
			this.cbAutoEinlagern.Name = "cbAutoEinlagern";
			this.cbAutoEinlagern.Size = new System.Drawing.Size(688, 22);
			this.cbAutoEinlagern.TabIndex = 2;
			this.cbAutoEinlagern.Text = "automatisches Einlagern der Produktionsartikel bei Fertigstellung eines Fertigungsauftrags";
			this.toolTip.SetToolTip(this.cbAutoEinlagern, "Wenn gesetzt, werden alle Endprodukte beim Fertigstellen des Fertigungsauftrages automatisch eingelagert! ");
			this.cbAutoEinlagern.CheckedChanged += new System.EventHandler(this.cbAutoEinlagern_CheckedChanged);
			// 
			// PPSEinrichtungForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(747, 419);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PPSEinrichtungForm";
			this.Text = "Einrichtung Produktion";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tabKalkulation.ResumeLayout(false);
			this.groupBox16.ResumeLayout(false);
			this.groupBox16.PerformLayout();
			this.groupBox17.ResumeLayout(false);
			this.groupBox17.PerformLayout();
			this.groupBox14.ResumeLayout(false);
			this.groupBox14.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox13.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.groupBox12.ResumeLayout(false);
			this.groupBox11.ResumeLayout(false);
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			this.tbFertigungsangebote.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.gbFL.ResumeLayout(false);
			this.gbFL.PerformLayout();
			this.gpBedarf.ResumeLayout(false);
			this.gpBedarf.PerformLayout();
			this.gpTechnologie.ResumeLayout(false);
			this.gbFertigungsaufträge.ResumeLayout(false);
			this.gbFertigungsangebote.ResumeLayout(false);
			this.gbProduktionsliste.ResumeLayout(false);
			this.gbProduktionsliste.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ucProduktionslistenAnzeigeStart)).EndInit();
			this.tabDruckOptionen.ResumeLayout(false);
			this.ztcOptionen.ResumeLayout(false);
			this.tabTechnologie.ResumeLayout(false);
			this.tabFertigungsauftrag.ResumeLayout(false);
			this.groupBox18.ResumeLayout(false);
			this.gbFAD.ResumeLayout(false);
			this.gbFAD.PerformLayout();
			this.tabPlantafel.ResumeLayout(false);
			this.gbTerminierung.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			this.groupBox15.ResumeLayout(false);
			this.groupBox15.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.gbPlantafel.ResumeLayout(false);
			this.gbPlantafel.PerformLayout();
			this.tabLager.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.gbDisposition.ResumeLayout(false);
			this.gbDisposition.PerformLayout();
			this.gbReservierungsStrategie.ResumeLayout(false);
			this.gbReservierungsStrategie.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
