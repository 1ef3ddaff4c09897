/*
 * Holds the state of the application's main Windows Forms window. That state is the signed-in
 * user, licensing and accounting objects, a few flags and counters, and a large menu tree of
 * MenuItem fields under one MainMenu. The class is a Form and also implements five
 * WindowsControlLibrary interfaces, so callers can reach the window through those contracts
 * instead of the concrete type. Because it is partial, the compiler merges these members with
 * every other MainWindow declaration into one type, and all of those declarations can see these
 * private fields. A static native declaration exposes the Win32 call that brings a window to the
 * foreground.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;

namespace Fenvito
{
    public partial class MainWindow : Form, WindowsControlLibrary.Interfaces.ISerienSuche, WindowsControlLibrary.Interfaces.IDetailLagerkonsistenz, WindowsControlLibrary.Interfaces.IInventurStarter, WindowsControlLibrary.Mandanten.IMandantenwechsel, WindowsControlLibrary.Interfaces.IMainWindow
    {
        /// <summary>
        /// This field is public, so any code holding a reference to the window can read or replace
        /// it directly, with no notification to the form. It is null until assigned.
        /// </summary>
        public User user;
        /// <summary>
        /// The type is written as Datev.Datev because inside namespace Fenvito, with no matching
        /// using directive, a bare Datev would resolve to the namespace and not the class. The
        /// field starts null.
        /// </summary>
        private Datev.Datev datev;
        /// <summary>
        /// The two Lizenz references are separate fields, so each can be assigned on its own. Both
        /// are null until set, so reading either one before assignment gives null.
        /// </summary>
        private Lizenz base_liz;
        private Lizenz main_liz;
        /// <summary>
        /// The type name is fully qualified because this file has no using directive for
        /// FiBuModul.FiBuEinrichtung. Like the other reference fields, it starts null.
        /// </summary>
        private FiBuModul.FiBuEinrichtung.FiBuParameter fibuParam;
        private PIMModul.Erinnerung.DialogManager dm;
        /// <summary>
        /// The access modifier is protected, not private, so a class derived from MainWindow can
        /// read and set this flag as well. Like the other bool fields here, it starts false.
        /// </summary>
        protected bool bExit;
        private bool einheitenMixer;
        /// <summary>
        /// This is an int and not a bool, so it can hold more than two states or a count. It starts
        /// at 0 until some code assigns it.
        /// </summary>
        private int mandantenwechsel;
        private bool passwortEingegeben;
        /// <summary>
        /// Both of these int counters start at 0. Incrementing either one past int.MaxValue wraps
        /// silently to a negative value in the default unchecked context.
        /// </summary>
        private int alive_cnt;
        private int ilockCounter;
        /// <summary>
        /// As a private const, this file name is fixed at compile time and inlined wherever the
        /// class uses it. It is a bare name with no directory part, so finding the file depends on
        /// how the consuming call resolves relative names.
        /// </summary>
        private const string zephirExe = "ZEPHIR_Main.exe";
        /// <summary>
        /// The type is System.ComponentModel.IContainer. The field stays null until a container is
        /// assigned to it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Every MenuItem field from here to the end of the list is System.Windows.Forms.MenuItem.
        /// Each one starts null until it is constructed and attached to a parent item or to the
        /// main menu. Any fields that have not been created yet throw NullReferenceException when
        /// touched.
        /// </summary>
        private MenuItem menuItem15;
        private MenuItem miMandanten;
        private MenuItem miAdministration;
        private MenuItem miSystemverwaltung;
        private MenuItem miBeenden;
        private MenuItem miVerkaufStammdaten;
        private MenuItem miAuftrag;
        private MenuItem miArtikel;
        private MenuItem miLagerdaten;
        private MenuItem miInventur;
        private MenuItem miBanken;
        private MenuItem miControllingEinstellungen;
        private MenuItem miPersonal;
        private MenuItem miLieferanten;
        private MenuItem menuItem17;
        private MenuItem menuItem30;
        private MenuItem miMandantenwechsel;
        private MenuItem miArtikelOptionen;
        private MenuItem miBenutzerverwaltung;
        private MenuItem miMitarbeiter;
        private MenuItem menuItem64;
        private MenuItem menuItem65;
        private MenuItem menuItem69;
        /// <summary>
        /// A System.Windows.Forms.MainMenu appears on a form only once it is assigned to the form's
        /// Menu property. The MenuItem fields in this class are shown only as far as they are added
        /// beneath it.
        /// </summary>
        private MainMenu mainMenu;
        private MenuItem miLänder;
        private MenuItem miWährungen;
        private MenuItem miTransportdienst;
        private MenuItem miLieferbedingungen;
        private MenuItem miPakteVerfolgung;
        private MenuItem miWarenausgang;
        private MenuItem miStücklisten;
        private MenuItem miProvisionsgruppen;
        private MenuItem miHersteller;
        private MenuItem miSachkonten;
        private MenuItem miKostenstellen;
        private MenuItem miKostenträger;
        private MenuItem miBuchhaltungseinrichtung;
        private MenuItem menuItem61;
        private MenuItem menuItem62;
        private MenuItem menuItem63;
        private MenuItem menuItem70;
        private MenuItem menuItem72;
        private MenuItem miStandardbuchung;
        private MenuItem miAnreden;
        private MenuItem miSchließen;
        private MenuItem miKaskade;
        private MenuItem miMinimieren;
        private MenuItem miHorizontalTeilen;
        private MenuItem miVertikalTeilen;
        private MenuItem miEingangsBelege;
        private MenuItem miAusstattung;
        private MenuItem miBelegverbuchung;
        private MenuItem miMahnwesen;
        private MenuItem miBedarfsliste;
        private MenuItem miFormulare;
        private MenuItem miOPBuchung;
        private MenuItem miMahnKunden;
        private MenuItem miMahnLieferanten;
        private MenuItem miAbout;
        private MenuItem miPersonalEinrichtung;
        private MenuItem miVertreter;
        private MenuItem miSitzungen;
        private MenuItem miZahlungsverkehr;
        private MenuItem miLieferantenkatalog;
        private MenuItem miKundenkatalog;
        /// <summary>
        /// Fields named menuItem followed by a number carry no meaning in their names. To find out
        /// what one of them is for, go by where it is created and which parent it is added to.
        /// </summary>
        private MenuItem menuItem11;
        private MenuItem menuItem16;
        private MenuItem miVerkaufsgebiete;
        private MenuItem miLagereinrichtung;
        private MenuItem miMaschinen;
        private MenuItem miWerkzeuge;
        private MenuItem miPPSPersonal;
        private MenuItem miPlanung;
        private MenuItem miTechnologien;
        private MenuItem miArbeitsgänge;
        private MenuItem miVortragsbuchung;
        private MenuItem miVerkaufEinrichtung;
        private MenuItem miEinkaufEinrichtung;
        private MenuItem miGruppenverwaltung;
        private MenuItem miNummern;
        private MenuItem miLagermonitor;
        private MenuItem miSerialSuche;
        private MenuItem menuItem12;
        private MenuItem menuItem26;
        private MenuItem menuItem28;
        private MenuItem menuItem32;
        private MenuItem menuItem33;
        private MenuItem menuItem29;
        private MenuItem miJahresabschluss;
        private MenuItem miAuswertungen;
        private MenuItem miBuchungsjournal;
        private MenuItem miSummenSaldenListen;
        private MenuItem miPeriodenabschluss;
        private MenuItem miUStVA;
        private MenuItem miQStMeldung;
        private MenuItem miQStMeldungGwSt;
        private MenuItem miKontenblätter;
        private MenuItem miDatei;
        private MenuItem miVerkauf;
        private MenuItem miEinkauf;
        private MenuItem miLager;
        private MenuItem miBuchhaltung;
        private MenuItem miProduktion;
        private MenuItem miLogistik;
        private MenuItem miPost;
        private MenuItem miService;
        private MenuItem miEigeneDateien;
        private MenuItem miFenster;
        private MenuItem miHilfe;
        /// <summary>
        /// The numbered menuItem fields are not declared in numeric order, and some numbers are
        /// absent. The number therefore says nothing about position in the menu.
        /// </summary>
        private MenuItem menuItem1;
        private MenuItem miOffenePostenListen;
        private MenuItem miKostenstellenträger;
        private MenuItem menuItem2;
        private MenuItem miBWA;
        private MenuItem miEinkaufBerichte;
        private MenuItem miLagerBerichte;
        private MenuItem miBuchhaltungBerichte;
        private MenuItem miPersonalBerichte;
        private MenuItem menuItem3;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private MenuItem miGuV;
        private MenuItem miZVBearbeitung;
        private MenuItem miZVVerbuchung;
        private MenuItem miBilanz;
        private MenuItem menuItem8;
        private MenuItem miKennzahlen;
        private MenuItem menuItem9;
        private MenuItem miStaffeldefinitionen;
        private MenuItem miUStErklärung;
        private MenuItem miArtikelHistorie;
        private MenuItem miLeiharbeiter;
        private MenuItem miMarketing;
        private MenuItem miKontakte;
        private MenuItem miAdressen;
        private MenuItem miImport;
        private MenuItem menuItem45;
        private MenuItem miDokumente;
        private MenuItem miTermine;
        private MenuItem miArbeitszeit;
        private MenuItem miKalender;
        private MenuItem miTaschenrechner;
        private MenuItem miFertigung;
        private MenuItem miFEAuftrag;
        private MenuItem miInfoBenutzer;
        private MenuItem miAnordnen;
        private MenuItem miIconsAnordnen;
        private MenuItem miAuswertungEinrichtung;
        private MenuItem miWarennummern;
        private MenuItem miMandantenDokumente;
        private MenuItem menuItem22;
        private MenuItem menuItem40;
        private MenuItem menuItem41;
        private MenuItem menuItem44;
        private MenuItem menuItem46;
        private MenuItem menuItem47;
        private MenuItem menuItem48;
        private MenuItem menuItem49;
        private MenuItem miBelegkonsistenzprüfung;
        private MenuItem miDienste;
        private MenuItem menuItem19;
        private MenuItem menuItem50;
        private MenuItem miFormulartor;
        private MenuItem miManagement;
        private MenuItem miUnternehmensstruktur;
        private MenuItem miSLHistory;
        private MenuItem menuItem58;
        private MenuItem menuItem59;
        private MenuItem menuItem66;
        private MenuItem menuItem75;
        private MenuItem miEingangsbelegBuchung;
        private MenuItem miAusgangsbelegBuchung;
        private MenuItem menuItem76;
        private MenuItem menuItem77;
        private MenuItem menuItem78;
        /// <summary>
        /// This field's type comes from the Slusser.Components namespace and is referenced by its
        /// full name. Like the other component fields, it is null until constructed.
        /// </summary>
        private Slusser.Components.MdiClientController mdiClientController1;
        private MenuItem miBenutzerimport;
        private MenuItem menuItem80;
        private MenuItem miBilanzaufbau;
        private MenuItem menuItem60;
        private MenuItem miProjekte2;
        private MenuItem miPostbücher;
        private MenuItem miBriefdokumente;
        private MenuItem menuItem31;
        private MenuItem miPosteinrichtung;
        private MenuItem miPostbuchEinrichtung;
        private MenuItem miBriefeEinrichtung;
        private MenuItem miLizenzverwaltung;
        private MenuItem miLagerbewegung;
        private MenuItem miGrobplanung;
        private MenuItem miSchnellerfassung;
        private MenuItem miEinlagerungsverwaltung;
        private MenuItem miHandbuch;
        private MenuItem miRechnungseingangsbuch;
        private MenuItem miRechnungsausgangsbuch;
        private MenuItem miLagerkonsistenzprüf;
        private MenuItem miBelegSperrenFreigeben;
        private MenuItem miUStEAufbau;
        private MenuItem miUStVAAufbau;
        private MenuItem miQStAufbau;
        private MenuItem miQStGwStAufbau;
        private MenuItem miAuftragsliste;
        private MenuItem miLieferliste;
        private MenuItem miMaterialentnahme;
        private MenuItem menuItem37;
        private MenuItem menuItem55;
        private MenuItem menuItem81;
        private MenuItem menuItem43;
        private MenuItem menuItem83;
        private MenuItem miLizenzen;
        private MenuItem miMaschPool;
        private MenuItem miLohnPool;
        private MenuItem menuItem23;
        private MenuItem menuItem57;
        private MenuItem menuItem85;
        private MenuItem menuItem87;
        private MenuItem miAktionen;
        private MenuItem menuItem42;
        private MenuItem miDatev1;
        private MenuItem miGDPdU;
        private MenuItem miSollIstVergleich;
        private MenuItem miBugsUndAnregungen;
        private MenuItem miProdListen;
        private MenuItem miNewsIndex;
        private MenuItem miDatanorm;
        private MenuItem menuItem56;
        private MenuItem miArbeitskraftgruppe;
        private MenuItem miLeitstände;
        private MenuItem miABCArtikel;
        private MenuItem miTerminal;
        private MenuItem miPPSEinrichtung;
        private MenuItem miOrt;
        private MenuItem menuItem71;
        private MenuItem menuItem4;
        private MenuItem miLicenseLock;
        private MenuItem miBWAAufbau;
        private MenuItem miZephirEinrichtung;
        private MenuItem menuItem88;
        private MenuItem menuItem89;
        private MenuItem miDaueraufträge;
        private MenuItem miBewerber;
        private MenuItem miAnlagegut;
        private MenuItem miAKategorien;
        private MenuItem miNadeldrucker;
        private MenuItem miKundenABCAnalyse;
        private MenuItem miLieferantenABCAnalyse;
        private MenuItem miFernwartung;
        private MenuItem miRessourcenKarten;
        private MenuItem menuItem25;
        private MenuItem miEinheiten;
        private MenuItem miKontenkategorien;
        private MenuItem miUmsatzAnalyseArtikel;
        private MenuItem menuItem14;
        private MenuItem miKostenbereiche;
        private MenuItem menuItem73;
        private MenuItem miAnlagenbuchhaltung;
        private MenuItem miKassenblatt;
        private MenuItem menuItem20;
        private MenuItem miKassenbuch;
        private MenuItem menuItem79;
        private MenuItem miSchnelldruck;
        private MenuItem miCustomizing;
        private MenuItem miRohstoffpreise;
        private MenuItem menuItem92;
        private MenuItem menuItem93;
        private MenuItem menuItem91;
        private MenuItem menuItem94;
        private MenuItem miXml;
        private MenuItem miMSprTextAnalyse;
        private MenuItem miEmails;
        private MenuItem menuItem74;
        private MenuItem miKundenABCAnalyse2;
        private MenuItem menuItem96;
        private MenuItem menuItem97;
        private MenuItem menuItem98;
        private MenuItem miVerträgeVK;
        private MenuItem menuItem99;
        private MenuItem miVerträgeEK;
        private MenuItem menuItem101;
        private MenuItem miArbeitsplätze;
        private MenuItem menuItem100;
        private MenuItem miMehrfachkalk;
        private MenuItem miMehrfachkalkulation;
        private MenuItem miGenerateSchema;
        private MenuItem miDevelopertoolsSeparator;
        private MenuItem miEdifact;
        private MenuItem menuItem102;
        private MenuItem menuItem13;
        private MenuItem menuItem103;
        private MenuItem menuItem10;
        private MenuItem menuItem21;
        private MenuItem menuItem24;
        private MenuItem menuItem67;
        private MenuItem menuItem84;
        private MenuItem menuItem95;
        private MenuItem menuItem90;
        private MenuItem miFahrtenbuch;
        private MenuItem miFuhrpark;
        private MenuItem menuItem105;
        private MenuItem menuItem35;
        private MenuItem miXMLImport;
        private MenuItem miKasse;
        private MenuItem menuItem104;
        private MenuItem miKassensitzungen;
        private MenuItem menuItem34;
        private MenuItem miClipBoard;
        private MenuItem miSynapsenVerwalten;
        private MenuItem miDynamischeSynapsenVerwalten;
        private MenuItem menuItem27;
        private MenuItem miLizenzManagement;
        private MenuItem miFakturaTransfer;
        private MenuItem menuItem53;
        private MenuItem miDynamischesMenüVerwalten;
        private MenuItem miZMeldung;
        private MenuItem miAufgaben;
        private MenuItem menuItem68;
        private MenuItem miMyAdress;
        private MenuItem miTechnologieimport;
        private MenuItem miDuplikatsprüfung;
        private MenuItem menuItem82;
        /// <summary>
        /// This field is internal rather than private, so any code in the same assembly can reach
        /// it through a MainWindow reference. It is the only field in this class with that access
        /// level.
        /// </summary>
        internal FensterlistePanel fensterliste;
        private MenuItem miEdifactTA;
        private MenuItem miEdifactVerzeichnis;
        private MenuItem miEdifactSchnittstelle;
        private MenuItem miReisen;
        private MenuItem miTermineDeaktivieren;
        private MenuItem menuItem86;
        private MenuItem menuItem106;
        private MenuItem menuItem107;
        private MenuItem miSprachen;
        private MenuItem menuItem109;
        private MenuItem menuItem108;
        private MenuItem menuItem18;
        private MenuItem menuItem110;
        private MenuItem miProduktion_Berichte;
        private MenuItem miLager_Berichtsgenerator;
        private MenuItem menuItem111;
        private MenuItem miÄnderungsübersicht;
        private MenuItem miEinkauf_BerichteEinkaufbelege;
        private MenuItem miMarketing_BerichteKunden;
        private MenuItem miVerkauf_BerichteKunden;
        private MenuItem miVerkauf_BerichteVerkaufsbelege;
        private MenuItem miEinkauf_BerichteLieferanten;
        private MenuItem menuItem112;
        private MenuItem menuItem113;
        private MenuItem menuItem114;
        private MenuItem menuItem115;
        private MenuItem miPakete;
        private MenuItem miVerladung;
        private MenuItem menuItem116;
        private MenuItem miPPSKorrektur;
        private MenuItem menuItem118;
        private MenuItem miPPS_Migration;
        private MenuItem miRegExport;
        private MenuItem miKalkulationsumstellung;
        private MenuItem miMaterialKorrektur;
        private MenuItem miProduktion_Berichtemodul;
        private MenuItem miProduktion_Spezialberichte;
        private MenuItem miLogistikEinrichtung;
        private MenuItem miBDEKorrektur;
        private MenuItem miAlteFAlöschen;
        private MenuItem miMaterialKorrektur2;
        private MenuItem miLager_LieferantenkatalogBerichte;
        private MenuItem miGDPdUBuchungen;
        private MenuItem miFLKorrektur;
        private MenuItem miQMS;
        private MenuItem miPrüfpläne;
        private MenuItem miPrüfaufträge;
        private MenuItem miPrüfmittel;
        private MenuItem miKategorien;
        private MenuItem miLagerReset;
        private MenuItem miWaWiBelegeReset;
        private MenuItem miBestellobligoliste;
        private MenuItem miKreditlimit;
        private MenuItem miUhrzeit;
        private MenuItem miSystemzeit;
        private MenuItem miServerzeit;
        private MenuItem miCAD;
        private MenuItem miPackpläne;
        private MenuItem miPDFExport_StüLi;
        private MenuItem miImportVDA4905;
        private MenuItem miHistorieVDA4905;
        private MenuItem miXMLimp;
        private MenuItem miStammartikelImportXML;
        private MenuItem miFIBUExport;
        private MenuItem miExportFIBUBuchungen;
        private MenuItem miExportFiBuDaten;
        private MenuItem menuItem117;
        private MenuItem miRechnungswesenDokumente;
        private MenuItem miDatevzurücksetzen;
        private MenuItem miStammdaten;
        private MenuItem miSachkontenbeschriftungen;
        private MenuItem miBewegungsdaten;
        private MenuItem miSteuerschlüssel;
        private MenuItem miDatevschlüssel;
        private MenuItem miZahlungsbedingungen;
        private MenuItem miRechungsnraktualisierung;
        private MenuItem miSachkontoaktualisierung;
        private MenuItem miBelegautomation;
        private MenuItem miRechnungsautomation;
        private MenuItem menuItem119;
        private MenuItem miKommissionierliste;
        private MenuItem miKontaktPers;
        private MenuItem miSKRaktualisierung;
        private MenuItem miKonsignationsmeldung;
        private MenuItem miKonsignationsauskunft;
        private MenuItem menuItem120;
        private MenuItem miDatevKorrektur;
        private MenuItem miAdminAnalyse;
        private MenuItem miExportWebshop;
        private MenuItem miVerkaufsstat;
        private MenuItem menuItem36;
        private MenuItem menuItem52;
        private MenuItem miPlanungslisten;
        private MenuItem miAgenda;
        private MenuItem miImportKHKSage;
        private MenuItem menuItem121;
        private MenuItem menuItem123;
        private MenuItem miKorrDokumentenpfade;
        private MenuItem miNegLEOKorrektur;
        private MenuItem miAuftragsübersicht;
        private MenuItem miBestellübersicht;
        private MenuItem miStreamDB;
        private MenuItem miTitel;
        private MenuItem miArtists;
        private MenuItem miRoles;
        private MenuItem miStreamDBSeparator;
        private MenuItem miStreamDBAuswertung;
        private MenuItem miImportHistorie;
        private MenuItem miHandheldWaWi;
        private MenuItem miDET4000;
        private MenuItem miHandheldPPS;
        private MenuItem miAlbums;
        private MenuItem miRotomat;
        private MenuItem miStdLagerKorrektur_SK;
        private MenuItem miQuellenSteuer;
        private MenuItem miQuellenSteuerSchlüssel;
        private MenuItem miQuellenSteuerEinrichtung;
        private MenuItem miTransactions;
        private MenuItem miUmsatzsteuer;
        private MenuItem miQSt;
        private MenuItem miAuswertungUmsatzsteuer;
        /// <summary>
        /// This name starts with mit and not with mi like its neighbours. Any code that refers to
        /// it must use the exact spelling shown here.
        /// </summary>
        private MenuItem mitAuswertungQSt;
        private MenuItem miQStMeldungGwStJährlich;
        private MenuItem miAuftragBericht;
        private MenuItem menuItem39;
        private MenuItem menuItem51;
        private MenuItem miProfile;
        private MenuItem miIntrastat;
        private MenuItem menuItem54;
        private MenuItem miFinanzlage;
        private MenuItem miKapitalflussrechnung;
        private MenuItem miUnternehmensabschluss;
        private MenuItem miAuschussgruende;
        private MenuItem miLeitfadenInstallation;
        private MenuItem menuItem38;
        private MenuItem miPerformance;
        private MenuItem miElekRechnung;
        private MenuItem miKardex;
        private MenuItem miKardexEinrichtung;
        private MenuItem miKardexAbgleich;
        private MenuItem miInitialabgleich;
        private MenuItem miGebindemanagement;
        private MenuItem miKardexPPSKorrektur;
        private MenuItem miLagerumbuchung;

        /// <summary>
        /// This is a P/Invoke declaration for the user32 function SetForegroundWindow. It takes a
        /// native window handle, such as the value of Control.Handle, and returns true when Windows
        /// brought that window to the foreground. Windows may refuse the request, for example when
        /// the calling process is not allowed to take focus; in that case the call returns false
        /// instead of throwing. SetLastError is left at its default of false, so
        /// Marshal.GetLastWin32Error gives no dependable reason for such a failure.
        /// </summary>
        [DllImport("USER32.DLL", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
