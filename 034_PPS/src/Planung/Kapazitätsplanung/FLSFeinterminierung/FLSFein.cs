/*
 * Backs a Windows Forms window built on ZephirBaseForm2 that keeps the working state of a planning
 * screen: the orders being handled, display and planning settings, message and assignment lists,
 * drag-and-drop state and the controls of its layout. Outside code reads that state mostly through
 * read-only properties; EinplanAuftrag, AktuelleZuordnung and LastToolTip can also be written.
 * Each of the three constructors passes a licence type and a string to the base form and calls
 * Init first. After that, the first loads through MaskenLaden only when asked to, the second
 * through LadenAuftragbezogen when an order is given, and the parameterless one switches to
 * read-only, full-screen mode before loading. The private tabAuswertungOderStatusAktiv switch
 * collapses the footer and both splitters, later restores them, and re-runs the resize handlers
 * each time it changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections; 
using WindowsControlLibrary.Base;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{ 
	public partial class FLSFein : ZephirBaseForm2
	{	
		private Datenklassen.FLShilfsklasse plantafel = null;
		/// <summary>
		/// Returned as is by the read-only Planungsmodus property, so outside code can read the
		/// planning mode but cannot replace it through that property.
		/// </summary>
		private Planungmodus planungsmodus;
		/// <summary>
		/// Has no initializer, so the AnzeigeObjekte property returns null until this field is
		/// assigned.
		/// </summary>
		private FLSAnzeigeObjekte anzeigeobjekte;
        /// <summary>
        /// Backing field of EinplanAuftrag, the one order property here that outside code may both
        /// read and replace.
        /// </summary>
        private PPS.Fertigungsaufträge.Fertigungsauftrag einplanAuftrag;
        /// <summary>
        /// aktAuftrag has no initializer and aktAuftragID starts at 0, so both hold their default
        /// values until assigned.
        /// </summary>
        private PPS.Fertigungsaufträge.Fertigungsauftrag aktAuftrag;
        private int aktAuftragID = 0;

		/// <summary>
		/// Starts as null, so any code that uses it has to handle the null case until it is
		/// assigned.
		/// </summary>
		private FSLeitstand LeitstandGlobal= null;
        private bool sucheAktualisieren = false;

        /// <summary>
        /// Of the three constructors, only the parameterless one sets this to true, and it does so
        /// before Init runs; Lesemodus exposes it read-only.
        /// </summary>
        private bool lesemodus = false;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucMengen;

        /// <summary>
        /// Starts false and is surfaced read-only through the internal Geladen property.
        /// </summary>
        private bool geladen = false;
        private bool übersichtGeladen = false;

		/// <summary>
		/// Starts at Tag_klein; the AnzeigeModus property does not read this field but looks its
		/// value up through zeitskalenlösungIndex, so the two can hold different modes.
		/// </summary>
		private Anzeigemodus.Art zeitanzeigemodus= Anzeigemodus.Art.Tag_klein; // private!!

		/// <summary>
		/// Position in the list returned by Anzeigemodus.Getanzeigemodus(); AnzeigeModus reads it,
		/// and the default 0 picks the first entry of that list.
		/// </summary>
		private int zeitskalenlösungIndex = 0;

		// FLS-Feinterminierung-Nutzereinstellungen (----START----)

		private LeitstandNutzereinstellungen userSettings = null;

        /// <summary>
        /// A non-generic ArrayList stores its entries as object, so each one needs a cast when it
        /// is read back.
        /// </summary>
        private System.Collections.ArrayList einrichtungFilter = new ArrayList();
        private bool presetFilterMa = true; //Boolean zur aktivierung des Filters durch die Nutzereinstellungen
        /// <summary>
        /// All three preset filter flags start as true.
        /// </summary>
        private bool presetFilterAk = true;
        private bool presetFilterWz = true;

        /// <summary>
        /// jahr and monat start at 0, which lies outside the month range 1 to 12.
        /// </summary>
        private int jahr = 0;
        private int monat = 0;
        /// <summary>
        /// voreinstVon and voreinstBis have no initializer, so they hold default(DateTime), which
        /// is DateTime.MinValue, until assigned.
        /// </summary>
        private DateTime voreinstVon;
        private DateTime voreinstBis;
        /// <summary>
        /// Starts at 0 and is returned unchanged by WerkbereichID.
        /// </summary>
        private int werkbereich = 0;

        /// <summary>
        /// A public field with no property wrapper, so any caller can read it or replace the whole
        /// DataSet, including setting it to null.
        /// </summary>
        public System.Data.DataSet zuordungensimuliert;

        /// <summary>
        /// Public and unwrapped like zuordungensimuliert; it has no initializer, so it is null
        /// until assigned.
        /// </summary>
        public PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.planungsvariante variante;



        /// <summary>
        /// SortedList keeps its entries ordered by the int key; Add with a key that is already
        /// present throws ArgumentException, while assignment through the indexer overwrites the
        /// old entry.
        /// </summary>
        private System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.FSLFehlerAG> meldungenListe = new System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.FSLFehlerAG>();
        /// <summary>
        /// Created empty rather than left null, so it can be enumerated or counted before anything
        /// is added without a null check.
        /// </summary>
        private System.Collections.Generic.IList<PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.feinzuordnung> list = new System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.feinzuordnung>();

		/// <summary>
		/// Internal, like DragDropMode, so other classes in the same assembly can read and set the
		/// drag state; the item starts as null and the mode as false.
		/// </summary>
		internal LeitstanddargDropItem dragDropItem =null;
        internal bool DragDropMode=false;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        private int dragCount = 0;

        /// <summary>
        /// Read and replaced through the internal AktuelleZuordnung property, which does no checks,
        /// so null can be stored.
        /// </summary>
        private PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.feinzuordnung aktZuordnung;

        /// <summary>
        /// panelFooterHeight and gbTopHeight hold the heights that tabAuswertungOderStatusAktiv
        /// records before collapsing the footer and writes back when the switch is cleared.
        /// </summary>
        private int panelFooterHeight;
        private int gbTopHeight;
        /// <summary>
        /// Has no initializer, so it is null until assigned.
        /// </summary>
        private System.Drawing.Font regularFont;

        private System.Windows.Forms.MenuItem miAuftragAusschließen;
        private System.Windows.Forms.MenuItem miOptimieren;

        /// <summary>
        /// Starts at the origin (0, 0).
        /// </summary>
        private System.Drawing.Point dragStartPoint = new System.Drawing.Point(0, 0);
        private string volleNummer = "";
        /// <summary>
        /// "n2" is the standard .NET number format with group separators and two decimals, so
        /// 1234.5 prints as "1,234.50" under an English culture; NKSmenge uses the same default.
        /// </summary>
        private string NKSpreis = "n2";
        private string NKSmenge = "n2";
        /// <summary>
        /// Starts as true.
        /// </summary>
        private bool fullscreen = true;
        /// <summary>
        /// All four CheckedChanged flags start as true.
        /// </summary>
        private bool cbVerspätet_CheckedChanged_Enabled = true;
        private bool cbVerspätet1_CheckedChanged_Enabled = true;
        private bool cbLieferdate_CheckedChanged_Enable = true;
        private bool cbLieferdate1_CheckedChanged_Enable = true;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The fields from here on are the form's controls; panelFoot, gbTop and both splitters are
        /// resized by tabAuswertungOderStatusAktiv, and tbToolTip holds the text behind
        /// LastToolTip.
        /// </summary>
        private System.Windows.Forms.Panel panelAll;
        /// <summary>
        /// Switched between height 14 with its bar drawn and height 1, disabled, without its bar by
        /// tabAuswertungOderStatusAktiv.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirSplitter splitterTop;
        private System.Windows.Forms.GroupBox gbTop;
        private System.Windows.Forms.Panel panelMain;
        private PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichnenPanel zeichnenPanel;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tabControlTop;
        private System.Windows.Forms.TabPage tabAnzeige;
        private System.Windows.Forms.TabPage tabVorrat;
        private System.Windows.Forms.TabPage tabSuche;
        private System.Windows.Forms.CheckBox cbTimer;
        private System.Windows.Forms.Panel panelVonBis;
        private System.Windows.Forms.RadioButton rbMonat;
        private System.Windows.Forms.RadioButton rbVon;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dtBis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dtVon;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cbMonat;
        private WindowsControlLibrary.BaseControls.ZephirLabel laJahr;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbJahr;
        private System.Windows.Forms.Button buGoto;
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtGoto;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbAbwesenheiten;
        private System.Windows.Forms.RadioButton rbSchichtModelle;
        private System.Windows.Forms.ImageList ilButton;
        private System.Windows.Forms.ToolStripSplitButton tsSpeichernAlle;
        private System.Windows.Forms.ToolStripMenuItem miEndgueltug;
        private System.Windows.Forms.ToolStripMenuItem miVarianteSpeichern;
        private System.Windows.Forms.ToolStripButton tsUndo;
        private System.Windows.Forms.ToolStripButton tsRedo;
        private System.Windows.Forms.ToolStripButton tsGrößerRes;
        private System.Windows.Forms.ToolStripButton tsKleinerRes;
        private System.Windows.Forms.ToolStripButton tsAuftragEinplanen;
        private System.Windows.Forms.ToolStripButton tsGrößerZeit;
        private System.Windows.Forms.ToolStripButton tsKleinerZeit;
        private System.Windows.Forms.ToolStripButton tsEinstellungen;
        private System.Windows.Forms.ToolStripButton tsLaden;
        private System.Windows.Forms.RadioButton rbZeiterfassung;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel4;
        private PPS.Organisationseinheiten.OrganisationseinheitPicker ucWerkbereich;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbStatus;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFertig;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnkunft;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKunde;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTech;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFA;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirButton buFinden;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label laTech;
        private System.Windows.Forms.Label laFA;
        private WindowsControlLibrary.SpecialControls.ZephirSuchButton buAuftragSuchen;
        private System.Windows.Forms.Timer timerAutoLoad;
        private LeitstanddragDropListView lvZuordungen;
        private System.Windows.Forms.ColumnHeader chZRAuftrag;
        private System.Windows.Forms.ColumnHeader chArbeitsgangNr;
        private System.Windows.Forms.ColumnHeader chArbeitsgang;
        private System.Windows.Forms.ColumnHeader chPos;
        private System.Windows.Forms.ColumnHeader chHinweis;
        private System.Windows.Forms.ColumnHeader chKunde;
        private System.Windows.Forms.ColumnHeader chBelegNr;
        private System.Windows.Forms.ColumnHeader chSoll;
        /// <summary>
        /// Collapsed and restored together with splitterTop by tabAuswertungOderStatusAktiv.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirSplitter SplitterBottom;
        /// <summary>
        /// Set to height 0 while tabAuswertungOderStatusAktiv is true and set back to the saved
        /// panelFooterHeight afterwards.
        /// </summary>
        private System.Windows.Forms.Panel panelFoot;
        private System.Windows.Forms.GroupBox gbMeldungen;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvMeldungen;
        private System.Windows.Forms.ColumnHeader chSymbol;
        private System.Windows.Forms.ColumnHeader chText;
        private System.Windows.Forms.ColumnHeader chArt;
        private System.Windows.Forms.ColumnHeader chBetroffen;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvArbeitsgänge;
        private System.Windows.Forms.ColumnHeader chPosition;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chAG;
        private System.Windows.Forms.ColumnHeader chSollMenge;
        private System.Windows.Forms.Panel panelMeldungenScroll;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox cbInfo;
        private System.Windows.Forms.CheckBox cbWarnung;
        private System.Windows.Forms.CheckBox cbKritisch;
        private System.Windows.Forms.Panel panelMKritisch;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Panel panelWarnug;
        protected System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripButton tsStundenansicht;
        private System.Windows.Forms.ToolStripButton tsTagesansicht;
        private System.Windows.Forms.ToolStripButton tsWochenansicht;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvRessourcen;
        private System.Windows.Forms.ColumnHeader chRessNr;
        private System.Windows.Forms.ColumnHeader chRessBez;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLieferdatumGefahr;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVerspätet;
        private WindowsControlLibrary.BaseControls.ZephirLabel laTermine;
        private System.Windows.Forms.CheckBox cbLieferdate1;
        private System.Windows.Forms.CheckBox cbLieferdate;
        private System.Windows.Forms.CheckBox cbVerspätet1;
        private System.Windows.Forms.CheckBox cbVerspätet;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel7;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
        private WindowsControlLibrary.BaseControls.ZephirLabel la;
        private System.Windows.Forms.CheckBox cbSchraffieren;
        private System.Windows.Forms.CheckBox cbAG;
        private System.Windows.Forms.ColumnHeader chNetto;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        /// <summary>
        /// Its Text is the only storage behind LastToolTip, so editing the box changes what the
        /// property returns.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbToolTip;
        private System.Windows.Forms.TabPage tabMengenübersicht;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbStueckliste;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbLagerstruktur;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbLageruebersicht;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbMengeliste;
        private WindowsControlLibrary.BaseControls.ZephirButton buLetzterToolTip;
        private System.Windows.Forms.TabPage tabAuswertung;
        private System.Windows.Forms.GroupBox gbAuswertung;
        private WindowsControlLibrary.BaseControls.ZephirLabel la_Bis;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVon;
        private WindowsControlLibrary.BaseControls.ZephirLabel laKunde;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBeleg;
        private WindowsControlLibrary.BaseControls.ZephirLabel laFauftrag;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMaschine;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAG;
        private WindowsControlLibrary.BaseControls.ZephirLabel laTechnologie;
        private WindowsControlLibrary.BaseControls.ZephirButton buAuswerten;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dt_Bis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dt_Von;
        private WaWi.Geschäftspartner.KundenPicker ucKunde;
        private WaWi.Belege.BaseGUI.BelegPicker ucBeleg;
        private PPS.Fertigungsaufträge.FertigungsauftragPicker ucFerigungsauftrag;
        private PPS.Ressourcen.RessourcenPicker ucMaschine;
        private PPS.Planung.Arbeitsgänge.ArbeitsgangPicker ucArbeitsgang;
        private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
        private System.Windows.Forms.Panel pnAuswertung;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panelMO;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvMO;
        private System.Windows.Forms.ColumnHeader chMO;
        private System.Windows.Forms.ColumnHeader chMOkostenPlan;
        private System.Windows.Forms.ColumnHeader chMOkostenIst;
        private System.Windows.Forms.ColumnHeader chMOkhSoll;
        private System.Windows.Forms.ColumnHeader chMOkhIst;
        private System.Windows.Forms.ColumnHeader chMOzeitSoll;
        private System.Windows.Forms.ColumnHeader chMOzeitIst;
        private System.Windows.Forms.ColumnHeader chMOkostenRate;
        private System.Windows.Forms.ColumnHeader chMOzeitRate;
        private System.Windows.Forms.ColumnHeader chMObeginn;
        private System.Windows.Forms.ColumnHeader chMOende;
        private System.Windows.Forms.ColumnHeader chMObeginnIst;
        private System.Windows.Forms.ColumnHeader chMOendeIst;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel23;
        private WindowsControlLibrary.BaseControls.ZephirSplitter spAusw3;
        private System.Windows.Forms.Panel panelAG;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel22;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAG;
        private System.Windows.Forms.ColumnHeader chAGpos;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader chAGzuordnung;
        private System.Windows.Forms.ColumnHeader chAGbearbTyp;
        private System.Windows.Forms.ColumnHeader chAGkostenPlan;
        private System.Windows.Forms.ColumnHeader chAGkostenIst;
        private System.Windows.Forms.ColumnHeader chAGkostenPlanAnt;
        private System.Windows.Forms.ColumnHeader chAGkostenIstAnt;
        private System.Windows.Forms.ColumnHeader chAGkhSoll;
        private System.Windows.Forms.ColumnHeader chAGkhIst;
        private System.Windows.Forms.ColumnHeader chAGzeitSoll;
        private System.Windows.Forms.ColumnHeader chAGzeitIst;
        private System.Windows.Forms.ColumnHeader chAGkostenRate;
        private System.Windows.Forms.ColumnHeader chAGzeitRate;
        private System.Windows.Forms.ColumnHeader chAGbeginn;
        private System.Windows.Forms.ColumnHeader chAGende;
        private System.Windows.Forms.ColumnHeader chAGbeginnIst;
        private System.Windows.Forms.ColumnHeader chAGendeIst;
        private System.Windows.Forms.ColumnHeader chAGabgeschlossen;
        private System.Windows.Forms.ColumnHeader chAGzeLäuft;
        private WindowsControlLibrary.BaseControls.ZephirSplitter spAusw2;
        private System.Windows.Forms.Panel panelBeleg;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel21;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBelege;
        private System.Windows.Forms.ColumnHeader cbBelege;
        private System.Windows.Forms.ColumnHeader chBelegePos;
        private System.Windows.Forms.ColumnHeader chBelegeKndNr;
        private System.Windows.Forms.ColumnHeader chBelegeKunde;
        private System.Windows.Forms.ColumnHeader chBelegeMenge;
        private System.Windows.Forms.ColumnHeader chBelegeEP;
        private System.Windows.Forms.ColumnHeader chBelegeGP;
        private System.Windows.Forms.ColumnHeader chBelegeLiefer;
        private WindowsControlLibrary.BaseControls.ZephirSplitter spAusw1;
        private System.Windows.Forms.Panel panelFA;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel11;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvFA;
        private System.Windows.Forms.ColumnHeader chFA;
        private System.Windows.Forms.ColumnHeader chFAartikel;
        private System.Windows.Forms.ColumnHeader chFAwert;
        private System.Windows.Forms.ColumnHeader chFAkostenPlan;
        private System.Windows.Forms.ColumnHeader chFAkostenIst;
        private System.Windows.Forms.ColumnHeader chFAkostenPlanAnt;
        private System.Windows.Forms.ColumnHeader chFAkostenIstAnt;
        private System.Windows.Forms.ColumnHeader chFAwertIst;
        private System.Windows.Forms.ColumnHeader chFAkhSoll;
        private System.Windows.Forms.ColumnHeader chFAkhIst;
        private System.Windows.Forms.ColumnHeader chFAzeitPlan;
        private System.Windows.Forms.ColumnHeader chFAzeitIst;
        private System.Windows.Forms.ColumnHeader chFAkostenRate;
        private System.Windows.Forms.ColumnHeader chFAzeitRate;
        private System.Windows.Forms.ColumnHeader chFAbeginn;
        private System.Windows.Forms.ColumnHeader chFAende;
        private System.Windows.Forms.ColumnHeader chFAbeginnIst;
        private System.Windows.Forms.ColumnHeader chFAendeIst;
        private System.Windows.Forms.ColumnHeader chFAzeLäuft;
        private System.Windows.Forms.ColumnHeader chFAzn;
        private System.Windows.Forms.TabPage tabStatus;
        private System.Windows.Forms.GroupBox gbStatus;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel41;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel42;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel40;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel39;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbPrognose;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbIststunden;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbPlanstunden;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSollstunden;
        private System.Windows.Forms.GroupBox gbFA;
        private WindowsControlLibrary.SpecialControls.PPSComponentTreeView tlvFA;
        private System.Windows.Forms.ColumnHeader chTnummer;
        private System.Windows.Forms.ColumnHeader chTbezeichnung;
        private System.Windows.Forms.ColumnHeader chTmenge;
        private System.Windows.Forms.ColumnHeader chTwert;
        private System.Windows.Forms.ColumnHeader chTwertant;
        private System.Windows.Forms.ColumnHeader chTplank;
        private System.Windows.Forms.ColumnHeader chTistk;
        private System.Windows.Forms.ColumnHeader chTprognk;
        private System.Windows.Forms.ColumnHeader chTplanz;
        private System.Windows.Forms.ColumnHeader chTistz;
        private System.Windows.Forms.ColumnHeader chTprognz;
        private System.Windows.Forms.ColumnHeader chTbeginnp;
        private System.Windows.Forms.ColumnHeader chTendep;
        private System.Windows.Forms.ColumnHeader chTbeginni;
        private System.Windows.Forms.ColumnHeader chTendei;
        private System.Windows.Forms.ColumnHeader chThinweis;
        private System.Windows.Forms.ColumnHeader chTzn;
        private System.Windows.Forms.GroupBox gbMaschinen;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel43;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel38;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSollStunden;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvMaschinen;
        private System.Windows.Forms.ColumnHeader chSTmaschNr;
        private System.Windows.Forms.ColumnHeader chSTmaschBez;
        private System.Windows.Forms.ColumnHeader chSTsollh;
        private System.Windows.Forms.ColumnHeader chSTplanh;
        private System.Windows.Forms.ColumnHeader chSTplanhbis;
        private System.Windows.Forms.ColumnHeader chSTplanaus;
        private System.Windows.Forms.ColumnHeader chSTisth;
        private System.Windows.Forms.ColumnHeader chSTistaus;
        private System.Windows.Forms.ColumnHeader chSTplanrest;
        private System.Windows.Forms.ColumnHeader chSTsollk;
        private System.Windows.Forms.ColumnHeader chSTsollks;
        private System.Windows.Forms.ColumnHeader chSTplanks;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucIstStundenNetto;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucPlanStundenNetto;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSollKosten;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel37;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucPlanStundenNettoAngebot;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel36;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel34;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel35;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel30;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel32;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dbKostenFL;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel28;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dbPrognose;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel29;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dbIststunden;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel31;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dbPlanstunden;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel33;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dbSollstunden;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel26;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel27;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dbGewinn;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel24;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel25;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dbAuftragswert;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel20;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel19;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dbSollkosten;
        private WindowsControlLibrary.BaseControls.ZephirButton buMonatZurück;
        private WindowsControlLibrary.BaseControls.ZephirButton buMonatVor;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel18;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobMonat2;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbJahr2;
        private System.Windows.Forms.ColumnHeader chMengenZurueck;
        private System.Windows.Forms.ColumnHeader chAusschuss;

        /// <summary>
        /// Read-only from outside; its value comes from the lesemodus field.
        /// </summary>
        public bool Lesemodus
        {
            get
            {
                return this.lesemodus;
            }

        }

        /// <summary>
        /// Plain get and set with no validation, so callers may store null or replace the order at
        /// any time.
        /// </summary>
        public PPS.Fertigungsaufträge.Fertigungsauftrag EinplanAuftrag
        {
            get
            {
                return this.einplanAuftrag;
            }
            set
            {
                this.einplanAuftrag = value;
            }
        }
        /// <summary>
        /// Read-only view of the editiermodus flag.
        /// </summary>
        public bool EditMode
        {
            get
            {
                return editiermodus;
            }
        }
        /// <summary>
        /// Internal and read-only, so only this class changes the geladen flag behind it.
        /// </summary>
        internal bool Geladen
        {
            get
            {
                return this.geladen;
            }
        }
        /// <summary>
        /// Internal get and set with no checks; it reads and writes aktZuordnung directly.
        /// </summary>
        internal Datenklassen.feinzuordnung AktuelleZuordnung
        {
            get
            {
                return this.aktZuordnung;
            }
            set
            {
                this.aktZuordnung = value;
            }
        }
        /// <summary>
        /// Liefert die FLS Nutzereinstellungen der FLS-Feinterminierung
        /// </summary>
        /// <returns>LeitstandNutzereinstellungen</returns>
		public LeitstandNutzereinstellungen NutzerEinstellungen
		{
			get
			{
				// Returns null while userSettings has not been assigned.
				return this.userSettings;
			}
		}


		/// <summary>
		/// Liefert den eingestellten Anzeigemodus
		/// </summary>
		/// <returns>Anzeigemodus.Art</returns>
		public Anzeigemodus.Art AnzeigeModus
		{
			get
			{
				// Looks up the entry of Anzeigemodus.Getanzeigemodus() at zeitskalenlösungIndex
				// and casts it, so the index must lie inside that list and the entry must convert
				// to Anzeigemodus.Art, or the getter throws.
				return (Anzeigemodus.Art)Anzeigemodus.Getanzeigemodus()[ this.zeitskalenlösungIndex ];
			}
		}

		/// <summary>
		/// Liefert der bei der FLS-Feinterminierung eingestellten Planungsmodus
		/// </summary>
		/// <returns>Planungsmodus.Art</returns>
		public Planungmodus Planungsmodus
		{
			get
			{
				return this.planungsmodus;
			}
		}
        /// <summary>
        /// Starts false, so the footer and both splitters begin in their normal, expanded state.
        /// </summary>
        private bool tabAuswertungOderStatusAktivBool = false;
        /// <summary>
        /// Private switch that collapses the footer area and both splitters when set to true and
        /// restores them when set to false; each real change finishes by re-running both resize
        /// handlers.
        /// </summary>
        private bool tabAuswertungOderStatusAktiv
        {
            get { return this.tabAuswertungOderStatusAktivBool; }
            set
            {
                // The guard keeps the saved heights correct. With a footer height of 120, the
                // first true stores 120 and sets the footer to 0; a second true without the guard
                // would store 0, and the later false would restore 0. It also makes an early false
                // a no-op, so heights that were never saved are never written back.
                if (value != this.tabAuswertungOderStatusAktivBool)
                {
                    this.tabAuswertungOderStatusAktivBool = value;
                    if (value)
                    {
                        // The heights have to be saved before the footer is set to 0, or the
                        // restore would bring back the collapsed value.
                        this.panelFooterHeight = this.panelFoot.Height;
                        this.gbTopHeight = this.gbTop.Height;
                        // gbTop's height is only recorded here, not changed, so the restore branch
                        // resets gbTop to the height it had when the switch was turned on.
                        this.panelFoot.Height = 0;

                        // Height 1 keeps each splitter in the layout while hiding it, and Enabled
                        // = false stops the user from dragging it while collapsed.
                        this.SplitterBottom.Height = 1;
                        this.splitterTop.Height = 1;
                        this.SplitterBottom.Enabled = false;
                        this.splitterTop.Enabled = false;
                        this.SplitterBottom.BalkenZeichnen = false;
                        this.splitterTop.BalkenZeichnen = false; 
                    }
                    else
                    {
                        // Writes back the heights saved in the true branch.
                        this.panelFoot.Height = this.panelFooterHeight;
                        this.gbTop.Height = this.gbTopHeight;

                        // Sets both splitters back to the fixed height of 14 used in the normal
                        // layout and lets the user drag them again.
                        this.SplitterBottom.Height = 14;
                        this.splitterTop.Height = 14;
                        this.SplitterBottom.Enabled = true;
                        this.splitterTop.Enabled = true;
                        this.SplitterBottom.BalkenZeichnen = true;
                        this.splitterTop.BalkenZeichnen = true;

                        // Refresh forces an immediate repaint, so the splitter bars switched back
                        // on above show at once.
                        this.SplitterBottom.Refresh();
                        this.splitterTop.Refresh();
                    }
                    // Both handlers are called directly with null sender and event arguments, so
                    // they must not dereference either argument or this call would throw.
                    FLSFein_Resize(null, null);
                    panelAll_Resize(null, null);
                }
            }
        }

        internal suchtyp Suchtyp
        {
            // Returns the same constant on every call, whatever the form's state.
            get{ return suchtyp.AUFTRÄGE_NICHT_ABGESCHLOSSEN; }
        }

        public FLSAnzeigeObjekte AnzeigeObjekte
		{
			get
			{
				// Returns null until anzeigeobjekte has been assigned.
				return this.anzeigeobjekte;
			}
		}

		#region " --------------- Windows Form Designer generierter Code "

		/// <summary>
		/// Has no backing field; getting and setting go straight to tbToolTip.Text.
		/// </summary>
		public string LastToolTip
		{
			get
			{
				return this.tbToolTip.Text;
			}
			set
			{
				this.tbToolTip.Text = value;
			}
		}

        public int WerkbereichID
        {
            get
            {
                // Returns 0 until werkbereich is assigned.
                return this.werkbereich;
            }
        }


		/// <summary>
		/// Passes the PLANUNG licence type and the string "53" to the base form; suchebeimstart
		/// decides whether the form loads at once.
		/// </summary>
		public FLSFein(bool suchebeimstart):base(
            new CallaTia.LizenzTyp[] { CallaTia.LizenzTyp.PLANUNG }, "53")
		{
			// Init runs before any loading, in every constructor.
			Init();

		   	// When false, the form is only initialised and MaskenLaden is not called from here.
		   	if(suchebeimstart)
            {
                MaskenLaden();
            }
		}

        /// <summary>
        /// Uses the same licence type and string as the bool constructor and loads for the given
        /// order instead of calling MaskenLaden.
        /// </summary>
        public FLSFein(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag):base(
            new CallaTia.LizenzTyp[] { CallaTia.LizenzTyp.PLANUNG }, "53")
        {
            Init();

            // A null order leaves the form initialised but with nothing loaded.
            if ( auftrag != null )
            {
                LadenAuftragbezogen( auftrag );
            }
        }


        /// <summary>
        /// The only constructor that passes PLANUNGVISUELL and "80" to the base form; it always
        /// opens read-only and full-screen and loads straight away.
        /// </summary>
        public FLSFein():base(
            new CallaTia.LizenzTyp[] { CallaTia.LizenzTyp.PLANUNGVISUELL }, "80")
		{
            // Set before Init, so lesemodus is already true while Init runs and during every later
            // step.
            this.lesemodus = true;
			Init();
            // PanelFullScreen runs before MaskenLaden, so the loading step happens with the
            // full-screen layout already in place.
            PanelFullScreen();

            MaskenLaden();

            // MinimizeBox is turned off last, after loading, so this form has no minimize button.
            this.MinimizeBox = false;
		}
		
		#endregion
	}
}
