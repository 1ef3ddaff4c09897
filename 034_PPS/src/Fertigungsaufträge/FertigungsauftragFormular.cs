/*
 * Form code for browsing, editing, printing and archiving production orders (Fertigungsauftrag).
 * It keeps the currently chosen order in aktAuftrag, which the access-rights property, the edit,
 * archive and history actions and the public getter all share. Each constructor sets the user
 * connection and the status filter, calls Initialisieren and then Init, and the third constructor
 * also switches the search panel into the Leitstand single-production mode. Context menus are
 * rebuilt on every request: the toolbar state is mirrored into itemMenu, the list view's own menu
 * is merged in and detached while itemMenu is shown, and a queued ContextMenuWiederherstellen call
 * puts it back afterwards. User settings for automatic search, search at start and the LEF mode
 * are read and written under keys bound to this form type.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.Druckoptionen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Planung.Technologien.Logging;
using PPS.Ressourcen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.TreeListView;
using static WindowsControlLibrary.Globalization.Sprachtools;
using ZephirEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge
{
    /// <since>Version 3.2</since>
    public partial class FertigungsauftragFormular : ZephirBaseForm3, IFertigungsauftragGetter
    {
        private CallaTia.Lizenz lizenz;

        /// <summary>
        /// Cache for the facility settings, filled on first use by aktEinrichtung and reused
        /// afterwards.
        /// </summary>
        private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einrichtung = null;

        private ToolStripMenuItem miGedrücktesItem;
        private ToolStripMenuItem miLetztesDruck;
        private ToolStripMenuItem miStandardDruck;

        /// <since>Version 3.2</since>
        Dictionary<string, string> htMenüKürzel;

        /// <since>Version 3.2</since>
        private SortedList<int, FertigungsauftragEditForm> formList;

        /// <summary>
        /// Vollständiger Auftrag zum bearbeiten.
        /// </summary>
        private Fertigungsauftrag aktAuftrag;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ListView lv;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ContextMenu oldMenu;

        /// <summary>
        /// zeigt einen der per Shortcut einen Druck startet an (F9)
        /// </summary>
        /// <since>Version 3.2</since>
        private bool isSchnellDruckF9;

        /// <summary>
        /// zeigt einen der per Shortcut einen Druck startet an (ALTGR+DRUCK)
        /// </summary>
        /// <since>Version 3.2</since>
        private bool isSchnellDruckAltCtrl;

        /// <since>Version 3.2</since>
        private int editFormCounter;

        /// <since>Version 3.2</since>
        private int[] suchStatus;

        /// <since>Version 3.2</since>
        private bool docControlGeladen;

        /// <since>Version 3.2</since>
        private bool lvNummernGeladen;

        /// <since>Version 3.2</since>
        private bool lvBGLagerGeladen;

        /// <since>Version 3.2</since>
        private bool lvHistoryGeladen;

        /// <summary>
        /// der Leitstandmodus kennt aktuell nur noch die manuelle suche
        /// </summary>
        /// <since>Version 4.0.0.353</since>
        private bool leitstandManuellModus;

        private const int CONSTRAINT = 15;

        /// <since>Version 3.2</since>
        private System.ComponentModel.IContainer components;

        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.TabPage tabStammdaten;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.TabPage tabBDE;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.TabPage tabDruck;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laAuftragsnummer;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAuftragsnummer;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laStatus;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laArt;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laTechnologie;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox gbStammdaten;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox gbMenge;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirSplitter splitFaktura;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox gbZeitenKosten;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laSollmenge;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laZusatzmenge;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvZeitenKosten;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvMengen;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chSollMenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chIstMenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNacharbeitMenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chAusschussMenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chMehrarbeitMenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chPositionMenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chPositionZeitenKosten;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chIstKosten;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chSollKosten;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chIstZeit;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chSollZeit;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummerMenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummerZeitenKosten;

        /// <since>Version 3.2</since>
        private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSollmenge;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucZusatzmenge;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.Benutzerverwaltung.UserPicker ucBearbeiter;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chStatusMenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chStatusZeitenKosten;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.TabPage tabLager;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox gbBG;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucBGSeriennr;

        /// <since>Version 3.2</since>
        private WaWi.Artikel.Lagerverwaltung.LagerPicker ucBGLager;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laBGLager;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laBGSeriennr;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBGLager;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chBGPosNr;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chBGPosBez;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chBGLagermenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chBGLagerNummer;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chBGLagerBezeichnung;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chBGSeriennr;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chBGChargennr;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chIstZeitMaschine;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chSollZeitMaschine;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbArt;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbStatus;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chRüstzeitIst;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chRüstzeitSoll;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ImageList imageListfortlvHistory;

        /// <since>Version 3.2</since>
        public FertigungsauftragSuchPanel ucSuchPanel;
        private BelegZuordnungControl ucBelegZuordnung;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox gbNummernFilter;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ComboBox cobNummernFilter;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbChargennummer;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSeriennummer;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laChargennummer;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laSeriennummer;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laNummernFilter;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox gbNummern;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvNummern;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummernPosition;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummernBezeichnung;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummernArt;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummernSeriennr;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummernChargennr;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummernMenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummernLager;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummernZeit;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.ColumnHeader chNummernArtikel;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox gbDruckstatus;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMaterial;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLohnschein;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDurchlauf;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMehrmenge;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox groupBox1;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker zdtLieferfrist;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker zdtAngebotsfrist;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtWunschFertig;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtWunschstart;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laFertiggestellt;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laEinsteuernBis;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laWunschFertig;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laWunschStart;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtEinsteuernBis;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtAngelegt;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laSpaetester;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laFruehster;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laEingesteuert;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laAngelegt;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtFertiggestellt;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtSpätester;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtFrühester;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtEingesteuert;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel lbAngebotsLieferFrist;

        /// <since>Version 3.2</since>
        private FertigungsauftragListView lvPositionen;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbZeichnungsnummer;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox groupBox2;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcUnten;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.TabPage tabPositionen;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.TabPage tabMenge;

        /// <since>Version 3.2</since>
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucMengen;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.TabPage tabDokumente;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox groupBox4;

        /// <since>Version 3.2</since>
        private DocControl docControl;

        /// <since>Version 3.2</since>
        private FertigungsauftragDruckoptionCheckBox fertigungsauftragDruckoptionCheckBox1;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.GroupBox gbGedruckt;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbVersion;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel label5c;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel label5b;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker zdtVersionVon;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirLabel laBez2;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBez2;

        /// <since>Version 3.2</since>
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcMehrsprachentexte;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.TabPage tabBemerkungen;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.TabPage tabKurztext;

        /// <since>Version 3.2</since>
        private System.Windows.Forms.TabPage tabLangtext;

        /// <since>Version 3.2</since>
        private MehrsprachenTextTab tabmsBemerkungen;

        /// <since>Version 3.2</since>
        private MehrsprachenTextTab tabmsKurztext;
        private TabPage tabPage6;
        private MehrsprachenTextTab tabmsLangtext;
        private TabPage tabPage2;
        private TabPage tabPage1;
        private TabPage tabPage7;
        private TabPage tabStruktur;
        private TabPage tabLagerÜ;
        private TabPage tabLagerStruktur;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucStruktur;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucLager;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucLagerStruktur;
        private ColumnHeader chNummernGebindenr;
        private ZephirSplitter spZeiterfassung;
        private FertigungsauftragZeiterfassungPanel ucZeiterfassung;
        private TabPage tabLEF;
        private ZephirListView lvLefZuordnungen;
        private ColumnHeader chLEFpos;
        private ColumnHeader chLEFarbeitsgang;
        private ColumnHeader chLEFagTyp;
        private ColumnHeader chLEFzuordnung;
        private ColumnHeader chLEFzuordnungTyp;
        private ColumnHeader chLEFstart;
        private ColumnHeader chLEFende;
        private ColumnHeader chLEFbrutto;
        private ColumnHeader chLEFnetto;
        private ColumnHeader chLEFak;
        private ColumnHeader chLEFbezeichnung;
        private ZephirCheckBox zcbFLPDLS;
        private ZephirCheckBox zcbFLLohnschein;

        private ToolStripButton tsFunktionen;
        private ToolStripButton tsFertigungsAngebotAbgelaufen;
        private ToolStripSplitButton tsNeuDropDown;
        private ToolStripMenuItem miNeuLagerauftrag;
        private ToolStripMenuItem miNeuAngebot;
        private ToolStripSplitButton tsDruckenDropDown;
        private ToolStripMenuItem miMaterialliste;
        private ToolStripMenuItem miMateriallisteKomplett;
        private ToolStripMenuItem miMateriallisteMitUnterbaugruppen;
        private ToolStripMenuItem miLohnschein;
        private ToolStripMenuItem miLohnscheinWB;
        private ToolStripMenuItem miProdDLSchein;
        private ToolStripMenuItem miProdDLScheinWB;
        private ToolStripMenuItem miBDEListe;
        private ToolStripMenuItem miFADrucken;
        private ToolStripMenuItem miEtikettenDruck;
        private ToolStripMenuItem miSammeldruck;
        private ToolStripMenuItem miMateriallisteSD;
        private ToolStripMenuItem miLohnscheinSD;
        private ToolStripMenuItem miProdDLScheinSD;
        private ToolStripMenuItem miBDEListeSD;
        private ToolStripMenuItem miQualitaetDok;
        private ToolStripMenuItem miFehlerSammelKarte;
        private ToolStripMenuItem miQualitaetMessung;
        private ToolStripMenuItem miPackanweisung;
        private ZephirCheckBox cbPackanweisung;
        private ZephirCheckBox cbMuster;
        private ZephirTextBox tbKürzel;
        private Label label6;
        private GroupBox gbFremdleistung;
        private GroupBox groupBox5;
        private GroupBox gbHistory;
        private TreeListView lvHistory;
        private ColumnHeader chTree;
        private ColumnHeader chPositionenHistory;
        private ColumnHeader chBezeichnungHistory;
        private ColumnHeader chSollmengeBDE;
        private ColumnHeader chIstmengeBDE;
        private ColumnHeader chDifferenzBDE;
        private ColumnHeader chStueckzahl;
        private ColumnHeader chEreignis;
        private ColumnHeader chVeranlasst;
        private ColumnHeader chHistoryMaschine;
        private ColumnHeader chEingetragenAm;
        private ColumnHeader chAusschussBDE;
        private ColumnHeader chMehrarbeitBDE;
        private ColumnHeader chNacharbeitBDE;
        private GroupBox gbHistoryFilter;
        private ZephirButton buBDEKorrektur;
        private RessourcenPicker ucFilterPersonal;
        private ComboBox cobFilterArbeitsgang;
        private RessourcenPicker ucHistoryMaschine;
        private ZephirLabel laHistoryMaschine;
        private ZephirLabel laFilterPersonal;
        private ZephirLabel laFilterArbeitsgang;
        private ZephirSplitter zephirSplitter2;
        private bool ActiveListView_GotFocus_Active = true;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private TabPage tabPage8;
        private TabPage tabPage9;
        private TabPage tabPage10;
        private ColumnHeader chAGCode;
        private ColumnHeader chAGSprachVarBez;

        /// <summary>
        /// Ein FertigungsauftragFormular öffnen, aber nicht in den Suchmodus übergehen.
        /// </summary>
        /// <since>4.3.3.366</since>
        public FertigungsauftragFormular() : base(CallaTia.LizenzTyp.PPS, "50")
        {
            // Initialisieren runs with no immediate search and no search term, and suchStatus
            // stays null; user is not assigned in this constructor, so dbConn is only taken over
            // if the base class already holds a user at this point.
            Initialisieren(false, null);

            if (user != null)
                dbConn = user.Datenbankverbindung;

            // Init follows Initialisieren in every constructor, so it can rely on whatever
            // Initialisieren has set up.
            Init();
        }

        /// <summary>
        /// Ein FertigungsauftragFormular starten! Das FertigungsauftragFormular mit Suche auf Kurztext
        /// </summary>
        /// <param name="Suche"><see langword="true"/> = sofortige Suche.</param>
        /// <param name="Begriff">Der Suchbegriff auf dem gesucht werden kann.</param>
        /// <param name="AuchStatus">Das Suchfilter auf den Status der Fertigungsaufträge.</param>
        /// <since>Version 2.8 -> 3.2 überarbeitet und Absturzfrei gemacht.</since>
        public FertigungsauftragFormular(bool Suche, string Begriff, int[] AuchStatus) : base(CallaTia.LizenzTyp.PPS, "50")
        {
            // User and connection are assigned before Initialisieren and Init run, so both are
            // already in place for them, unlike in the parameterless constructor.
            this.user = User.Current;

            if (user != null)
                dbConn = user.Datenbankverbindung;

            // The status filter is stored unchanged and may be null; it has to be set before
            // Initialisieren, which starts the search when Suche is true.
            this.suchStatus = AuchStatus;

            Initialisieren(Suche, Begriff);

            Init();
        }

        /// <summary>
        /// Ein FertigungsauftragFormular starten! Das FertigungsauftragFormular mit Suche auf Kurztext
        /// </summary>
        /// <param name="SuchStatus">Das Suchfilter auf den Status der Fertigungsaufträge.</param>
        /// <since>Version 2.8 -> 3.2 überarbeitet und Absturzfrei gemacht.</since>
        public FertigungsauftragFormular(int[] SuchStatus) : base(CallaTia.LizenzTyp.PPS, "50")
        {
            this.user = User.Current;

            if (user != null)
                dbConn = user.Datenbankverbindung;

            this.suchStatus = SuchStatus;

            // This constructor sets up the form for the Leitstand mode: it sets a fixed security
            // level and the anzeigen flag, anchors OK and Cancel to the bottom left and hides the
            // extend button before initialisation.
            SecurityLevel = 2;
            base.anzeigen = true;

            buAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buErweitern.Visible = false;

            // Immediate search with an empty term; the third argument selects the extra
            // Initialisieren overload.
            Initialisieren(true, "", true);

            Init();

            // These assignments come after Init, so the sizable border and the Leitstand search
            // mode hold no matter what initialisation set before them.
            this.FormBorderStyle = FormBorderStyle.Sizable;
            ucSuchPanel.SwitchToLeitstandEinzelfertigung();
            // Marks the form as running in manual Leitstand mode; this constructor is the only one
            // shown that sets the flag.
            leitstandManuellModus = true;
        }
        #region Methoden


        /// <summary>
        /// Die Property für die Zugriffsberechtigung
        /// </summary>
        /// <since>Version 3.2</since>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            // Returns the same object as GewählterAuftrag and is null while no order is chosen.
            get { return aktAuftrag; }
        }

        /// <since>Version 4.0.343.364</since>
        WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung aktEinrichtung
        {
            get
            {
                // Lazy load: the first access fetches the settings and stores them, and later
                // accesses return the stored instance. A null result from GetEinrichtung causes a
                // new fetch on the next access.
                if (null == einrichtung)
                    return einrichtung = ZephirEinrichtung.GetEinrichtung();
                return einrichtung;
            }
        }

        /// <since>Version 3.2</since>
        public Fertigungsauftrag GewählterAuftrag
        {
            get { return aktAuftrag; }
        }

        /// <since>Version 3.2</since>
        public override ZephirListView ActiveListView
        {
            get
            {
                // The sub-order list is returned only while it has focus; in every other case,
                // including when neither list has focus, the main order list is the active one.
                if (ucSuchPanel.UnteraufträgeListView.Focused)
                {
                    return ucSuchPanel.UnteraufträgeListView;
                }
                return ucSuchPanel.AufträgeListView;
            }
        }

        /// <summary>
        /// Builds a standard .NET numeric format string from the configured number of PPS quantity
        /// decimals, e.g. a setting of 3 gives "N3", which formats 1234.5678 as 1,234.568 in an
        /// English culture.
        /// </summary>
        string anzahlNachkomma { get { return "N" + aktEinrichtung.MengenAngabenNKS_PPS; } }
        #region protected

        /// <summary>
        /// Überprüft, ob es ältere Fertigungsangebote gibt als das aktuelle, die nicht storniert sind. Wenn es solche gibt
        /// wird der AbgelaufeneFertigungsangeboteÜbersicht-Dialog geöffnet.
        /// </summary>
        /// <since>Version 3.2</since>
        protected void AbgelaufeneAngeboteAnzeigen()
        {
            // The dialog is shown unconditionally, modal with this form as owner, and is disposed
            // when it closes.
            using (AbgelaufeneFertigungsangeboteÜbersicht dialog = new AbgelaufeneFertigungsangeboteÜbersicht())
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Zur Sicherheit wird aktAuftrag korrekt vorbereitet, bzw. neu geladen, falls er bereits geladen wurde, da sonst Probleme bei der
        /// Validierung entstehen (da dort aktAuftrag evtl auch geladene SQLWrapper-Objekte enthält
        /// </summary>
        /// <since>Version 4.1.3.368</since>
        private void AktAuftragZumBearbeitenNeuLaden()
        {
            // Only an order that was loaded into an edit form is replaced, by a fresh instance
            // read again by its ID, so that validation does not work on objects left over from
            // that form. The time recording panel is then re-initialised so it points to the new
            // instance and not the discarded one.
            if (aktAuftrag != null && aktAuftrag.InEditFormGeladen)
            {
                aktAuftrag = new Fertigungsauftrag(aktAuftrag.ID);
                ucZeiterfassung.Init(null, aktAuftrag);
            }
        }

        /// <summary>
        /// Wird im FertigungsauftragFormular für die Änderungshistorie aufgerufen.
        /// </summary>
        /// <since>Version 4.2.14.372</since>
        protected override void ÄnderungsHistorie()
        {
            // Does nothing without a chosen order; otherwise it shows the change history of the
            // order table for this order's ID, labelled with its full number.
            if (aktAuftrag != null)
            {
                using (PPSHistoryAnzeigeDialog dialog =
                    new PPSHistoryAnzeigeDialog(HistoryTables.Fertigungsauftrag, aktAuftrag.ID, aktAuftrag.VolleNummer))
                    dialog.ShowDialog(this);
            }
        }

        /// <since>Version 4.2.14.372/3.2</since>
        protected override void ÄnderungsÜbersicht()
        {
            // Needs no chosen order, because it opens the change overview for the whole production
            // order table.
            using (PPSÄnderungsübersichtFormular f = new PPSÄnderungsübersichtFormular(HistoryTables.Fertigungsauftrag))
                f.ShowDialog(this);
        }

        /// <summary>
        /// Der gewählte Auftrag wird archiviert.
        /// </summary>
        /// <since>Version 3.2</since>
        protected void Archivieren()
        {
            if (aktAuftrag == null)
            {
                return;
            }

            // Only orders with status Abgeschlossen may be archived; any other status shows a
            // notice and leaves the order unchanged.
            if(aktAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
            {
                MessageBox.Show(this, Translate("Nur abgeschlossene Aufträge können archiviert werden."),
                    S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            
            aktAuftrag.Archivieren();
            // The search is run again so the archived order no longer shows up with its old state
            // in the lists.
            ucSuchPanel.SucheBeginnen();
        }

        /// <summary>
        /// Archiviert alle Aufträge, die älter als das angegebene Datum sind.
        /// </summary>
        /// <since>Version 3.2</since>
        protected void AufträgeArchivieren()
        {
            // auch über die Taste nur, wo Archivieren (mit dem Recht der Maske) aktiv ist
            if (!tsFunktionen.Enabled) return;
            // The date dialog is prefilled with the date taken from dbConn.GetDateTime; orders are
            // archived only when the dialog ends with OK.
            using (var f = new DatumseingabeDialog(new ZephirDate(dbConn.GetDateTime())))
            {
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    Fertigungsauftrag.AufträgeArchivieren(f.Datum, dbConn);
                }
            }
            // The search is run again even when the dialog was cancelled.
            ucSuchPanel.SucheBeginnen();

        }

        /// <summary>
        /// Eine Funktion zum laden der Ausschussgrund daten.
        /// </summary>
        /// <param name="AusschussgrundID">Die ID zu dem Datensatz.</param>
        /// <returns>Ein String-Array mit Daten von Ausschussgrund.</returns>
        /// <since>Version 2.8 -> 3.2 überarbeitet und Absturzfrei gemacht.</since>
        protected string[] AuschussgrundDatenLaden(int AusschussgrundID)
        {
            // Placeholder values that are returned unchanged when no row is found or an
            // ApplicationException occurs: index 0 holds the scrap reason code, index 1 its text
            // in the user's language.
            string[] werte = new string[2];
            werte[0] = "AGcode";
            werte[1] = "AGSprachVarBez";

            try
            {
                // The first column is the code and the second the TexteID, which is used below to
                // look up the language text.
                IList ZeileFertigungsauftr = dbConn.getSingleRow("SELECT aCode,TexteID FROM ausschussgrund WHERE AusschussgrundID=" + AusschussgrundID,
                    new Parameter[] { });
                if (ZeileFertigungsauftr[0] != null)
                {
                    werte[0] = ZeileFertigungsauftr[0].ToString();

                    // The language comes from the current user's client (Mandant), not from the
                    // form.
                    int SprachID = User.Current.Mandant.SprachID;

                    IList ZeileSprachtext = dbConn.getSingleRow("SELECT aText FROM sprachtext WHERE TexteID=" + Convert.ToInt32(ZeileFertigungsauftr[1])
                        + " AND SprachID=" + SprachID, new Parameter[] { });
                    // The text is replaced only if a translation exists for this language;
                    // otherwise werte[1] keeps its placeholder while werte[0] already holds the
                    // real code, e.g. a found code without a translation gives { code,
                    // "AGSprachVarBez" }.
                    if (ZeileSprachtext != null && ZeileSprachtext[0] != null)
                        werte[1] = Converter.ConvertToTextIfNot(ZeileSprachtext[0].ToString());
                }
                return werte;
            }
            catch (ApplicationException ae)
            {
                // Only ApplicationException is caught; it is reported, and the array is returned
                // with whatever was filled in up to that point.
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ae);
                return werte;
            }
        }
        
        /// <summary>
        /// Druckt den Fertigungsauftrag, alle gewählten Unteraufträge und alle Unteraufträge der gewählten.
        /// </summary>
        /// <param name="Auftrag">Zu druckender Fertigungsauftrag.</param>
        /// <since>Version 4.2.4.370</since>
        private void BDEListeSammeldruck( Fertigungsauftrag Auftrag )
        {
            // Depth first recursion prints every sub-order before its parent, e.g. order A with
            // child B, which has child C, prints C, then B, then A.
            foreach ( Fertigungsauftrag unterAuftrag in Auftrag.UnterAufträge )
                BDEListeSammeldruck( unterAuftrag );
            // The same history filters apply to every order printed in the recursion: index 0 in
            // the work step box and an empty personnel or machine picker each pass 0, otherwise
            // the ID of the chosen position or resource is passed.
            FertigungsauftragDruck.BDEListenDrucken( Auftrag, null, true,
                cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, 
                ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID,
                ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
        }

        /// <summary>
        /// Der gewählte Auftrag wird zum Bearbeiten geöffnet.
        /// </summary>
        /// <since>Version 3.2</since>
        protected override void Bearbeiten()
        {
            // Nothing happens without a chosen order or when it is already in edit mode.
            if (aktAuftrag == null || aktAuftrag.Editiermodus)
            {
                return;
            }

            // The reload has to run before the IsNew check and before edit mode is requested, so
            // both work on the freshly loaded instance.
            AktAuftragZumBearbeitenNeuLaden();

            // An order that was never saved is not opened here.
            if (aktAuftrag.IsNew)
            {
                return;
            }
            
            try
            {
                // Masks are loaded only when edit mode is granted, but ShowEditForm is called
                // either way.
                if (aktAuftrag.QueryEditmode())
                {
                    MaskenLaden();
                }
                ShowEditForm();
            }
            catch (ApplicationException ae)
            {
                // Edit mode is left before the error is reported, so a failed opening does not
                // leave the order in edit mode.
                aktAuftrag.LeaveEditmode();
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ae);
            }
            catch
            {
                // Any other exception also leaves edit mode and shows a generic translated message
                // instead of the exception details.
                aktAuftrag.LeaveEditmode();
                MessageBox.Show(this,
                    Translate("#PPS001 Es ist ein Fehler während des Öffnens des Fertigungsauftrag aufgetreten!"));
            }
        }

        /// <summary>
        /// Überprüft Kontextmenüeinträge die im ContextMenu bekannt sind.
        /// </summary>
        /// <param name="LV">Das ListView, dass ein Kontextmenü hat.</param>
        /// <since>Version 2.8 -> 3.2 überarbeitet und Absturzfrei gemacht.</since>
        protected override void BeforeShowContextMenu(ZephirListView LV)
        {
            // With no selection only the New entry is adjusted, and itemMenu is emptied, so it
            // ends up holding just the entries merged in below.
            if (LV.SelectedIndices.Count == 0)
            {
                miNeu.Visible = tsNeu.Visible;
                miNeu.Enabled = tsNeu.Enabled;
                itemMenu.MenuItems.Clear();
            }
            else
            {
                // The context menu entries take over visibility and enabled state from the
                // matching toolbar buttons, so menu and toolbar offer the same actions.
                miLöschen.Visible = tsLöschen.Visible;
                miBearbeiten.Visible = tsBearbeiten.Visible;
                miKopieren.Visible = tsKopieren.Visible;
                miNeu.Visible = tsNeuDropDown.Visible;
                miDrucken.Visible = tsDruckenDropDown.Visible;

                miLöschen.Enabled = tsLöschen.Enabled;
                miBearbeiten.Enabled = tsBearbeiten.Enabled;
                miKopieren.Enabled = tsKopieren.Enabled;
                miNeu.Enabled = tsNeu.Enabled;
                miDrucken.Enabled = tsDrucken.Enabled;

                // The menu is rebuilt from scratch in a fixed order on each call, so entries from
                // earlier calls never pile up.
                itemMenu.MenuItems.Clear();
                itemMenu.MenuItems.Add(miNeu);
                itemMenu.MenuItems.Add(miBearbeiten);
                itemMenu.MenuItems.Add(miKopieren);
                itemMenu.MenuItems.Add(miLöschen);
                itemMenu.MenuItems.Add(miSeparator1);
                itemMenu.MenuItems.Add(miDrucken);

                // checkSeparator is true while no visible entry has followed the last separator,
                // so a separator at the very start or directly after another separator is hidden.
                // For example, if New, Edit, Copy and Delete are all hidden, miSeparator1 is
                // hidden too and Print comes first.
                bool checkSeparator = true;
                foreach (MenuItem item in itemMenu.MenuItems)
                {
                    if (item.Text == "-" && checkSeparator)
                    {
                        item.Visible = false;
                    }

                    if (item.Text == "-")
                    {
                        checkSeparator = true;
                    }
                    else if (item.Visible)
                    {
                        checkSeparator = false;
                    }
                }
            }

            //Das Kontextmenu um benutzerdefinierte Einträge erweitern.
            base.OnContextMenuAnpassen(LV);
            Console.WriteLine("lv.ContextMenu==null");
            // An earlier call may have detached the list view's menu without it having been
            // restored yet; in that case the menu remembered in oldMenu is used.
            if (LV.ContextMenu == null)
                LV.ContextMenu = this.oldMenu;
            // Merge Kontextmenüeinträge mit eigens erstelltem Itemcollections.
            itemMenu.MergeMenu(LV.ContextMenu);

            // The list view and its menu are remembered and the menu is detached while itemMenu is
            // on screen; ContextMenuWiederherstellen uses the remembered values to attach it
            // again.
            this.lv = LV;
            this.oldMenu = lv.ContextMenu;
            this.lv.ContextMenu = null;
            // The search panel flag suppresses showing the menu exactly once: when it is false,
            // nothing is shown and the flag is set back to true for the next request.
            if (this.ucSuchPanel.contextmenushow)
                itemMenu.Show(lv, lv.PointToClient(Cursor.Position));
            else
                this.ucSuchPanel.contextmenushow = true;

            // BeginInvoke queues the restore for after the current message has been handled, so
            // the menu is reattached only after this method and the menu display have returned.
            this.lv.BeginInvoke(new MethodInvoker(this.ContextMenuWiederherstellen));
        }
        /// <summary>
        /// Defaults until BenutzereinstellungenLaden reads the stored values; the two flags default
        /// to true and the LEF mode to 0, matching the defaults passed there.
        /// </summary>
        private bool automatischeSuche=false;
        private bool sucheBeimStart=false;
        private int lefModusRadioButton = 0;

        /// <summary>
        /// Lädt die Benutzereinstellungen für das Formular
        /// </summary>
        /// 
        /// <since>Version 4.3.3.374</since>
        protected override void BenutzereinstellungenLaden()
        {
            base.BenutzereinstellungenLaden();
            // Keys are stored per form type, so each form class keeps its own values; missing keys
            // give the defaults passed here.
            automatischeSuche = User.Current.GetBoolValue(GetType(), "FAFormularAutoSuche", true);
            sucheBeimStart = User.Current.GetBoolValue(GetType(), "FAFormularSucheBeimStart", true);
            lefModusRadioButton = User.Current.GetIntValue(GetType(), "FAFormularLefModus", 0);
        }

        /// <summary>
        /// Speichert die Benutzereinstellungen für das Formular
        /// </summary>
        /// 
        /// <since>Version 4.3.3.374</since>
        protected override void BenutzereinstellungenSpeichern()
        {
            base.BenutzereinstellungenSpeichern();
            // Without a search panel nothing form-specific is saved, only what the base class
            // saves.
            if(ucSuchPanel != null)
            {
                User.Current.SetBoolValue(GetType(), "FAFormularSucheBeimStart", ucSuchPanel.SucheBeimStart);
                User.Current.SetBoolValue(GetType(), "FAFormularAutoSuche", ucSuchPanel.AutomatischeSuche);

                // Automatic search and search at start are always saved, the LEF mode only when
                // the panel asks for its search filter to be saved.
                if(ucSuchPanel.SuchfilterSpeichern)
                User.Current.SetIntValue(GetType(), "FAFormularLefModus", ucSuchPanel.LefModusRadioButton);
            }
        }

        /// <since>Version 3.2</since>
        private void ContextMenuWiederherstellen()
        {
            // If the menu is still detached, it is attached again; if something has already set a
            // menu on the list view, an Enter keystroke is sent to the active window through
            // SendKeys instead.
            if (lv.ContextMenu == null)
            {
                lv.ContextMenu = oldMenu;
            }
            else
            {
                SendKeys.Send("{enter}");
            }
            Console.WriteLine("ContextMenuWiederherstellen()");
        }
        #endregion

        #endregion
        
    }
}
