using System.Windows.Forms;

namespace Fenvito
{
    public partial class MainWindow
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            mainMenu = new System.Windows.Forms.MainMenu(components);
            miDatei = new System.Windows.Forms.MenuItem();
            miMandantenwechsel = new System.Windows.Forms.MenuItem();
            menuItem38 = new System.Windows.Forms.MenuItem();
            miMandanten = new System.Windows.Forms.MenuItem();
            menuItem90 = new System.Windows.Forms.MenuItem();
            miBenutzerverwaltung = new System.Windows.Forms.MenuItem();
            miGruppenverwaltung = new System.Windows.Forms.MenuItem();
            menuItem89 = new System.Windows.Forms.MenuItem();
            miAdministration = new System.Windows.Forms.MenuItem();
            miNummern = new System.Windows.Forms.MenuItem();
            miDokumente = new System.Windows.Forms.MenuItem();
            menuItem109 = new System.Windows.Forms.MenuItem();
            miSprachen = new System.Windows.Forms.MenuItem();
            menuItem56 = new System.Windows.Forms.MenuItem();
            miFormulare = new System.Windows.Forms.MenuItem();
            miFormulartor = new System.Windows.Forms.MenuItem();
            miSchnelldruck = new System.Windows.Forms.MenuItem();
            miNadeldrucker = new System.Windows.Forms.MenuItem();
            menuItem88 = new System.Windows.Forms.MenuItem();
            miZephirEinrichtung = new System.Windows.Forms.MenuItem();
            menuItem78 = new System.Windows.Forms.MenuItem();
            miSystemverwaltung = new System.Windows.Forms.MenuItem();
            miRohstoffpreise = new System.Windows.Forms.MenuItem();
            miWährungen = new System.Windows.Forms.MenuItem();
            miEinheiten = new System.Windows.Forms.MenuItem();
            menuItem93 = new System.Windows.Forms.MenuItem();
            menuItem17 = new System.Windows.Forms.MenuItem();
            miKategorien = new System.Windows.Forms.MenuItem();
            miAnreden = new System.Windows.Forms.MenuItem();
            menuItem92 = new System.Windows.Forms.MenuItem();
            miOrt = new System.Windows.Forms.MenuItem();
            miLänder = new System.Windows.Forms.MenuItem();
            menuItem91 = new System.Windows.Forms.MenuItem();
            menuItem11 = new System.Windows.Forms.MenuItem();
            miBenutzerimport = new System.Windows.Forms.MenuItem();
            miCAD = new System.Windows.Forms.MenuItem();
            miXMLimp = new System.Windows.Forms.MenuItem();
            miXMLImport = new System.Windows.Forms.MenuItem();
            miStammartikelImportXML = new System.Windows.Forms.MenuItem();
            miTechnologieimport = new System.Windows.Forms.MenuItem();
            menuItem16 = new System.Windows.Forms.MenuItem();
            miImport = new System.Windows.Forms.MenuItem();
            menuItem45 = new System.Windows.Forms.MenuItem();
            miImportVDA4905 = new System.Windows.Forms.MenuItem();
            miHistorieVDA4905 = new System.Windows.Forms.MenuItem();
            menuItem42 = new System.Windows.Forms.MenuItem();
            miDatanorm = new System.Windows.Forms.MenuItem();
            miDatev1 = new System.Windows.Forms.MenuItem();
            miEdifact = new System.Windows.Forms.MenuItem();
            miEdifactTA = new System.Windows.Forms.MenuItem();
            miEdifactVerzeichnis = new System.Windows.Forms.MenuItem();
            miEdifactSchnittstelle = new System.Windows.Forms.MenuItem();
            miEurodata = new System.Windows.Forms.MenuItem();
            miFIBUExport = new System.Windows.Forms.MenuItem();
            miExportFIBUBuchungen = new System.Windows.Forms.MenuItem();
            miExportFiBuDaten = new System.Windows.Forms.MenuItem();
            miGDPdU = new System.Windows.Forms.MenuItem();
            miGDPdUBuchungen = new System.Windows.Forms.MenuItem();
            miXml = new System.Windows.Forms.MenuItem();
            menuItem94 = new System.Windows.Forms.MenuItem();
            miDienste = new System.Windows.Forms.MenuItem();
            miCustomizing = new System.Windows.Forms.MenuItem();
            miDynamischesMenüVerwalten = new System.Windows.Forms.MenuItem();
            menuItem82 = new System.Windows.Forms.MenuItem();
            miDynamischeSynapsenVerwalten = new System.Windows.Forms.MenuItem();
            miSynapsenVerwalten = new System.Windows.Forms.MenuItem();
            menuItem95 = new System.Windows.Forms.MenuItem();
            miLizenzManagement = new System.Windows.Forms.MenuItem();
            miLicenseLock = new System.Windows.Forms.MenuItem();
            miÄnderungsübersicht = new System.Windows.Forms.MenuItem();
            miDuplikatsprüfung = new System.Windows.Forms.MenuItem();
            menuItem111 = new System.Windows.Forms.MenuItem();
            miBelegkonsistenzprüfung = new System.Windows.Forms.MenuItem();
            miLagerkonsistenzprüf = new System.Windows.Forms.MenuItem();
            miLagerReset = new System.Windows.Forms.MenuItem();
            miWaWiBelegeReset = new System.Windows.Forms.MenuItem();
            miMSprTextAnalyse = new System.Windows.Forms.MenuItem();
            miPDFExport_StüLi = new System.Windows.Forms.MenuItem();
            menuItem53 = new System.Windows.Forms.MenuItem();
            miFakturaTransfer = new System.Windows.Forms.MenuItem();
            miMehrfachkalk = new System.Windows.Forms.MenuItem();
            miKalkulationsumstellung = new System.Windows.Forms.MenuItem();
            menuItem118 = new System.Windows.Forms.MenuItem();
            miPPS_Migration = new System.Windows.Forms.MenuItem();
            miPPSKorrektur = new System.Windows.Forms.MenuItem();
            miRegExport = new System.Windows.Forms.MenuItem();
            miMaterialKorrektur = new System.Windows.Forms.MenuItem();
            miBaugruppenreferenzkorrektur = new System.Windows.Forms.MenuItem();
            miAlteFAlöschen = new System.Windows.Forms.MenuItem();
            miFLKorrektur = new System.Windows.Forms.MenuItem();
            miKreditlimit = new System.Windows.Forms.MenuItem();
            menuItem122 = new System.Windows.Forms.MenuItem();
            miDatevzurücksetzen = new System.Windows.Forms.MenuItem();
            miStammdaten = new System.Windows.Forms.MenuItem();
            miSachkontenbeschriftungen = new System.Windows.Forms.MenuItem();
            miBewegungsdaten = new System.Windows.Forms.MenuItem();
            miRechungsnraktualisierung = new System.Windows.Forms.MenuItem();
            menuItem15 = new System.Windows.Forms.MenuItem();
            miGenerateSchema = new System.Windows.Forms.MenuItem();
            miTermineDeaktivieren = new System.Windows.Forms.MenuItem();
            miUhrzeit = new System.Windows.Forms.MenuItem();
            miSystemzeit = new System.Windows.Forms.MenuItem();
            miServerzeit = new System.Windows.Forms.MenuItem();
            miDevelopertoolsSeparator = new System.Windows.Forms.MenuItem();
            miBeenden = new System.Windows.Forms.MenuItem();
            miEinkauf = new System.Windows.Forms.MenuItem();
            miLieferanten = new System.Windows.Forms.MenuItem();
            miHersteller = new System.Windows.Forms.MenuItem();
            menuItem58 = new System.Windows.Forms.MenuItem();
            miEingangsBelege = new System.Windows.Forms.MenuItem();
            menuItem100 = new System.Windows.Forms.MenuItem();
            miBedarfsliste = new System.Windows.Forms.MenuItem();
            menuItem71 = new System.Windows.Forms.MenuItem();
            menuItem101 = new System.Windows.Forms.MenuItem();
            miVerträgeEK = new System.Windows.Forms.MenuItem();
            menuItem96 = new System.Windows.Forms.MenuItem();
            miRechnungseingangsbuch = new System.Windows.Forms.MenuItem();
            menuItem29 = new System.Windows.Forms.MenuItem();
            miEinkaufBerichte = new System.Windows.Forms.MenuItem();
            menuItem87 = new System.Windows.Forms.MenuItem();
            miLieferantenABCAnalyse = new System.Windows.Forms.MenuItem();
            menuItem112 = new System.Windows.Forms.MenuItem();
            miEinkauf_BerichteLieferanten = new System.Windows.Forms.MenuItem();
            miBestellobligoliste = new System.Windows.Forms.MenuItem();
            miEinkauf_BerichteEinkaufbelege = new System.Windows.Forms.MenuItem();
            menuItem59 = new System.Windows.Forms.MenuItem();
            miEinkaufEinrichtung = new System.Windows.Forms.MenuItem();
            menuItem39 = new System.Windows.Forms.MenuItem();
            miAdressen = new System.Windows.Forms.MenuItem();
            miVerkaufsgebiete = new System.Windows.Forms.MenuItem();
            menuItem77 = new System.Windows.Forms.MenuItem();
            miTermine = new System.Windows.Forms.MenuItem();
            miKontakte = new System.Windows.Forms.MenuItem();
            miAktionen = new System.Windows.Forms.MenuItem();
            menuItem76 = new System.Windows.Forms.MenuItem();
            menuItem37 = new System.Windows.Forms.MenuItem();
            miKundenABCAnalyse = new System.Windows.Forms.MenuItem();
            menuItem114 = new System.Windows.Forms.MenuItem();
            miMarketing_BerichteKunden = new System.Windows.Forms.MenuItem();
            miVerkauf = new System.Windows.Forms.MenuItem();
            miVerkaufStammdaten = new System.Windows.Forms.MenuItem();
            menuItem66 = new System.Windows.Forms.MenuItem();
            miAuftrag = new System.Windows.Forms.MenuItem();
            menuItem60 = new System.Windows.Forms.MenuItem();
            miVertreter = new System.Windows.Forms.MenuItem();
            miProvisionsgruppen = new System.Windows.Forms.MenuItem();
            menuItem99 = new System.Windows.Forms.MenuItem();
            miVerträgeVK = new System.Windows.Forms.MenuItem();
            menuItem74 = new System.Windows.Forms.MenuItem();
            miRechnungsausgangsbuch = new System.Windows.Forms.MenuItem();
            miAuftragslisten = new System.Windows.Forms.MenuItem();
            menuItem3 = new System.Windows.Forms.MenuItem();
            miKassensitzungen = new System.Windows.Forms.MenuItem();
            miKasse = new System.Windows.Forms.MenuItem();
            menuItem104 = new System.Windows.Forms.MenuItem();
            menuItem55 = new System.Windows.Forms.MenuItem();
            miKundenABCAnalyse2 = new System.Windows.Forms.MenuItem();
            menuItem113 = new System.Windows.Forms.MenuItem();
            miVerkauf_BerichteKunden = new System.Windows.Forms.MenuItem();
            miVerkauf_BerichteVerkaufsbelege = new System.Windows.Forms.MenuItem();
            menuItem81 = new System.Windows.Forms.MenuItem();
            miVerkaufEinrichtung = new System.Windows.Forms.MenuItem();
            miLager = new System.Windows.Forms.MenuItem();
            miArtikel = new System.Windows.Forms.MenuItem();
            miArtikelHistorie = new System.Windows.Forms.MenuItem();
            miMehrfachkalkulation = new System.Windows.Forms.MenuItem();
            menuItem32 = new System.Windows.Forms.MenuItem();
            miStücklisten = new System.Windows.Forms.MenuItem();
            miSLHistory = new System.Windows.Forms.MenuItem();
            menuItem33 = new System.Windows.Forms.MenuItem();
            miLieferantenkatalog = new System.Windows.Forms.MenuItem();
            miKundenkatalog = new System.Windows.Forms.MenuItem();
            menuItem26 = new System.Windows.Forms.MenuItem();
            miArtikelOptionen = new System.Windows.Forms.MenuItem();
            miStaffeldefinitionen = new System.Windows.Forms.MenuItem();
            menuItem19 = new System.Windows.Forms.MenuItem();
            miLagerdaten = new System.Windows.Forms.MenuItem();
            miLagerbewegung = new System.Windows.Forms.MenuItem();
            miLagermonitor = new System.Windows.Forms.MenuItem();
            miSerialSuche = new System.Windows.Forms.MenuItem();
            miInventur = new System.Windows.Forms.MenuItem();
            menuItem50 = new System.Windows.Forms.MenuItem();
            miLagerBerichte = new System.Windows.Forms.MenuItem();
            miUmsatzAnalyseArtikel = new System.Windows.Forms.MenuItem();
            miABCArtikel = new System.Windows.Forms.MenuItem();
            menuItem115 = new System.Windows.Forms.MenuItem();
            miLager_Berichtsgenerator = new System.Windows.Forms.MenuItem();
            miLager_LieferantenkatalogBerichte = new System.Windows.Forms.MenuItem();
            menuItem43 = new System.Windows.Forms.MenuItem();
            miLagereinrichtung = new System.Windows.Forms.MenuItem();
            miBuchhaltung = new System.Windows.Forms.MenuItem();
            miKassenblatt = new System.Windows.Forms.MenuItem();
            miStandardbuchung = new System.Windows.Forms.MenuItem();
            miVortragsbuchung = new System.Windows.Forms.MenuItem();
            miOPBuchung = new System.Windows.Forms.MenuItem();
            miDaueraufträge = new System.Windows.Forms.MenuItem();
            miBelegverbuchung = new System.Windows.Forms.MenuItem();
            miEingangsbelegBuchung = new System.Windows.Forms.MenuItem();
            miAusgangsbelegBuchung = new System.Windows.Forms.MenuItem();
            menuItem61 = new System.Windows.Forms.MenuItem();
            miAnlagegut = new System.Windows.Forms.MenuItem();
            menuItem62 = new System.Windows.Forms.MenuItem();
            miMahnwesen = new System.Windows.Forms.MenuItem();
            miMahnKunden = new System.Windows.Forms.MenuItem();
            miMahnLieferanten = new System.Windows.Forms.MenuItem();
            miZahlungsverkehr = new System.Windows.Forms.MenuItem();
            miZVBearbeitung = new System.Windows.Forms.MenuItem();
            miZVVerbuchung = new System.Windows.Forms.MenuItem();
            menuItem63 = new System.Windows.Forms.MenuItem();
            miAuswertungen = new System.Windows.Forms.MenuItem();
            miBuchungsjournal = new System.Windows.Forms.MenuItem();
            miKontenblätter = new System.Windows.Forms.MenuItem();
            miOffenePostenListen = new System.Windows.Forms.MenuItem();
            miSummenSaldenListen = new System.Windows.Forms.MenuItem();
            menuItem1 = new System.Windows.Forms.MenuItem();
            miUStVA = new System.Windows.Forms.MenuItem();
            miUStErklärung = new System.Windows.Forms.MenuItem();
            miZMeldung = new System.Windows.Forms.MenuItem();
            menuItem2 = new System.Windows.Forms.MenuItem();
            miBWA = new System.Windows.Forms.MenuItem();
            miBilanz = new System.Windows.Forms.MenuItem();
            miGuV = new System.Windows.Forms.MenuItem();
            miKostenstellenträger = new System.Windows.Forms.MenuItem();
            menuItem8 = new System.Windows.Forms.MenuItem();
            miKennzahlen = new System.Windows.Forms.MenuItem();
            menuItem36 = new System.Windows.Forms.MenuItem();
            menuItem30 = new System.Windows.Forms.MenuItem();
            miPeriodenabschluss = new System.Windows.Forms.MenuItem();
            miJahresabschluss = new System.Windows.Forms.MenuItem();
            menuItem70 = new System.Windows.Forms.MenuItem();
            miBuchhaltungBerichte = new System.Windows.Forms.MenuItem();
            menuItem117 = new System.Windows.Forms.MenuItem();
            miRechnungswesenDokumente = new System.Windows.Forms.MenuItem();
            menuItem83 = new System.Windows.Forms.MenuItem();
            miControllingEinstellungen = new System.Windows.Forms.MenuItem();
            miSitzungen = new System.Windows.Forms.MenuItem();
            miKassenbuch = new System.Windows.Forms.MenuItem();
            menuItem79 = new System.Windows.Forms.MenuItem();
            miSachkonten = new System.Windows.Forms.MenuItem();
            miSteuerschlüssel = new System.Windows.Forms.MenuItem();
            miDatevschlüssel = new System.Windows.Forms.MenuItem();
            miZahlungsbedingungen = new System.Windows.Forms.MenuItem();
            menuItem73 = new System.Windows.Forms.MenuItem();
            miKostenstellen = new System.Windows.Forms.MenuItem();
            miKostenträger = new System.Windows.Forms.MenuItem();
            miKostenbereiche = new System.Windows.Forms.MenuItem();
            menuItem72 = new System.Windows.Forms.MenuItem();
            miBanken = new System.Windows.Forms.MenuItem();
            menuItem14 = new System.Windows.Forms.MenuItem();
            miBuchhaltungseinrichtung = new System.Windows.Forms.MenuItem();
            menuItem18 = new System.Windows.Forms.MenuItem();
            miAnlagenbuchhaltung = new System.Windows.Forms.MenuItem();
            miAKategorien = new System.Windows.Forms.MenuItem();
            menuItem20 = new System.Windows.Forms.MenuItem();
            miAuswertungEinrichtung = new System.Windows.Forms.MenuItem();
            menuItem80 = new System.Windows.Forms.MenuItem();
            miBilanzaufbau = new System.Windows.Forms.MenuItem();
            miBWAAufbau = new System.Windows.Forms.MenuItem();
            miUStEAufbau = new System.Windows.Forms.MenuItem();
            miKontenkategorien = new System.Windows.Forms.MenuItem();
            menuItem51 = new System.Windows.Forms.MenuItem();
            miUnternehmensstruktur = new System.Windows.Forms.MenuItem();
            miProjekte2 = new System.Windows.Forms.MenuItem();
            miMandantenDokumente = new System.Windows.Forms.MenuItem();
            menuItem23 = new System.Windows.Forms.MenuItem();
            miAufgaben = new System.Windows.Forms.MenuItem();
            menuItem34 = new System.Windows.Forms.MenuItem();
            menuItem31 = new System.Windows.Forms.MenuItem();
            miPersonal = new System.Windows.Forms.MenuItem();
            miMitarbeiter = new System.Windows.Forms.MenuItem();
            miLeiharbeiter = new System.Windows.Forms.MenuItem();
            miBewerber = new System.Windows.Forms.MenuItem();
            menuItem75 = new System.Windows.Forms.MenuItem();
            miArbeitsplätze = new System.Windows.Forms.MenuItem();
            miArbeitszeit = new System.Windows.Forms.MenuItem();
            menuItem22 = new System.Windows.Forms.MenuItem();
            menuItem40 = new System.Windows.Forms.MenuItem();
            menuItem41 = new System.Windows.Forms.MenuItem();
            menuItem44 = new System.Windows.Forms.MenuItem();
            menuItem108 = new System.Windows.Forms.MenuItem();
            miAusstattung = new System.Windows.Forms.MenuItem();
            menuItem28 = new System.Windows.Forms.MenuItem();
            miPersonalBerichte = new System.Windows.Forms.MenuItem();
            menuItem57 = new System.Windows.Forms.MenuItem();
            miPersonalEinrichtung = new System.Windows.Forms.MenuItem();
            miProduktion = new System.Windows.Forms.MenuItem();
            menuItem12 = new System.Windows.Forms.MenuItem();
            mIMaschinen = new System.Windows.Forms.MenuItem();
            miMaschPool = new System.Windows.Forms.MenuItem();
            menuItem13 = new System.Windows.Forms.MenuItem();
            miWerkzeuge = new System.Windows.Forms.MenuItem();
            menuItem106 = new System.Windows.Forms.MenuItem();
            miPPSPersonal = new System.Windows.Forms.MenuItem();
            miLohnPool = new System.Windows.Forms.MenuItem();
            miArbeitskraftgruppe = new System.Windows.Forms.MenuItem();
            menuItem86 = new System.Windows.Forms.MenuItem();
            menuItem102 = new System.Windows.Forms.MenuItem();
            menuItem103 = new System.Windows.Forms.MenuItem();
            miRessourcenKarten = new System.Windows.Forms.MenuItem();
            miPlanung = new System.Windows.Forms.MenuItem();
            miArbeitsgänge = new System.Windows.Forms.MenuItem();
            miTechnologien = new System.Windows.Forms.MenuItem();
            menuItem107 = new System.Windows.Forms.MenuItem();
            menuItem25 = new System.Windows.Forms.MenuItem();
            menuItem5 = new System.Windows.Forms.MenuItem();
            miFertigung = new System.Windows.Forms.MenuItem();
            miFEAuftrag = new System.Windows.Forms.MenuItem();
            miMaterialentnahme = new System.Windows.Forms.MenuItem();
            miSchnellerfassung = new System.Windows.Forms.MenuItem();
            miEinlagerungsverwaltung = new System.Windows.Forms.MenuItem();
            miSollIstVergleich = new System.Windows.Forms.MenuItem();
            miBDEKorrektur = new System.Windows.Forms.MenuItem();
            miMaterialKorrektur2 = new System.Windows.Forms.MenuItem();
            miProdListen = new System.Windows.Forms.MenuItem();
            menuItem10 = new System.Windows.Forms.MenuItem();
            menuItem46 = new System.Windows.Forms.MenuItem();
            menuItem47 = new System.Windows.Forms.MenuItem();
            menuItem48 = new System.Windows.Forms.MenuItem();
            menuItem49 = new System.Windows.Forms.MenuItem();
            miGrobplanung = new System.Windows.Forms.MenuItem();
            miPlantafel = new System.Windows.Forms.MenuItem();
            miLEF = new System.Windows.Forms.MenuItem();
            miSeparatorPPS3 = new System.Windows.Forms.MenuItem();
            miTerminalAktivieren = new System.Windows.Forms.MenuItem();
            menuItem4 = new System.Windows.Forms.MenuItem();
            miProduktion_Berichte = new System.Windows.Forms.MenuItem();
            miProduktion_Berichtemodul = new System.Windows.Forms.MenuItem();
            miProduktion_Spezialberichte = new System.Windows.Forms.MenuItem();
            menuItem110 = new System.Windows.Forms.MenuItem();
            miPPSEinrichtung = new System.Windows.Forms.MenuItem();
            miLogistik = new System.Windows.Forms.MenuItem();
            miTransportdienst = new System.Windows.Forms.MenuItem();
            miLieferbedingungen = new System.Windows.Forms.MenuItem();
            menuItem105 = new System.Windows.Forms.MenuItem();
            miFuhrpark = new System.Windows.Forms.MenuItem();
            miFahrtenbuch = new System.Windows.Forms.MenuItem();
            miReisen = new System.Windows.Forms.MenuItem();
            miPakteVerfolgung = new System.Windows.Forms.MenuItem();
            menuItem64 = new System.Windows.Forms.MenuItem();
            menuItem65 = new System.Windows.Forms.MenuItem();
            menuItem69 = new System.Windows.Forms.MenuItem();
            miWarenausgang = new System.Windows.Forms.MenuItem();
            menuItem35 = new System.Windows.Forms.MenuItem();
            miWarennummern = new System.Windows.Forms.MenuItem();
            miIntrastat = new System.Windows.Forms.MenuItem();
            menuItem7 = new System.Windows.Forms.MenuItem();
            miPakete = new System.Windows.Forms.MenuItem();
            miVerladung = new System.Windows.Forms.MenuItem();
            miPackpläne = new System.Windows.Forms.MenuItem();
            menuItem116 = new System.Windows.Forms.MenuItem();
            menuItem6 = new System.Windows.Forms.MenuItem();
            miLogistikEinrichtung = new System.Windows.Forms.MenuItem();
            miQMS = new System.Windows.Forms.MenuItem();
            miPrüfpläne = new System.Windows.Forms.MenuItem();
            miPrüfaufträge = new System.Windows.Forms.MenuItem();
            miPrüfmittel = new System.Windows.Forms.MenuItem();
            miPost = new System.Windows.Forms.MenuItem();
            miPostbücher = new System.Windows.Forms.MenuItem();
            miBriefdokumente = new System.Windows.Forms.MenuItem();
            menuItem27 = new System.Windows.Forms.MenuItem();
            miEmails = new System.Windows.Forms.MenuItem();
            menuItem85 = new System.Windows.Forms.MenuItem();
            miPosteinrichtung = new System.Windows.Forms.MenuItem();
            miPostbuchEinrichtung = new System.Windows.Forms.MenuItem();
            miBriefeEinrichtung = new System.Windows.Forms.MenuItem();
            miService = new System.Windows.Forms.MenuItem();
            miLizenzverwaltung = new System.Windows.Forms.MenuItem();
            miEigeneDateien = new System.Windows.Forms.MenuItem();
            miMyAdress = new System.Windows.Forms.MenuItem();
            menuItem68 = new System.Windows.Forms.MenuItem();
            miKalender = new System.Windows.Forms.MenuItem();
            miTaschenrechner = new System.Windows.Forms.MenuItem();
            menuItem9 = new System.Windows.Forms.MenuItem();
            miClipBoard = new System.Windows.Forms.MenuItem();
            miFenster = new System.Windows.Forms.MenuItem();
            miKaskade = new System.Windows.Forms.MenuItem();
            miAnordnen = new System.Windows.Forms.MenuItem();
            miMinimieren = new System.Windows.Forms.MenuItem();
            menuItem98 = new System.Windows.Forms.MenuItem();
            miHorizontalTeilen = new System.Windows.Forms.MenuItem();
            miVertikalTeilen = new System.Windows.Forms.MenuItem();
            miIconsAnordnen = new System.Windows.Forms.MenuItem();
            miSchließen = new System.Windows.Forms.MenuItem();
            miHilfe = new System.Windows.Forms.MenuItem();
            miHilfeWaWi = new System.Windows.Forms.MenuItem();
            miHilfeFibu = new System.Windows.Forms.MenuItem();
            miHilfePPS = new System.Windows.Forms.MenuItem();
            miHilfeAdministration = new System.Windows.Forms.MenuItem();
            menuItem54 = new System.Windows.Forms.MenuItem();
            miHilfeTastenkürzel = new System.Windows.Forms.MenuItem();
            menuItem21 = new System.Windows.Forms.MenuItem();
            miNewsIndex = new System.Windows.Forms.MenuItem();
            menuItem84 = new System.Windows.Forms.MenuItem();
            miBugsUndAnregungen = new System.Windows.Forms.MenuItem();
            miFernwartung = new System.Windows.Forms.MenuItem();
            menuItem67 = new System.Windows.Forms.MenuItem();
            miLizenzen = new System.Windows.Forms.MenuItem();
            menuItem24 = new System.Windows.Forms.MenuItem();
            miInfoBenutzer = new System.Windows.Forms.MenuItem();
            miAbout = new System.Windows.Forms.MenuItem();
            menuItem97 = new System.Windows.Forms.MenuItem();
            this.mdiClientController1 = new Slusser.Components.MdiClientController();
            this.fensterliste = new Fenvito.FensterlistePanel();

            this.SuspendLayout();
            
            // 
            // mainMenu
            // 
            mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miDatei,
									miEinkauf,
									menuItem39,
									miVerkauf,
									miLager,
									miBuchhaltung,
									menuItem51,
									miPersonal,
									miProduktion,
									miLogistik,
									miQMS,
									miPost,
									miService,
									miEigeneDateien,
									miFenster,
									miHilfe});
            // 
            // miDatei
            // 
            miDatei.Index = 0;
            miDatei.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miMandantenwechsel,
									menuItem38,
									miMandanten,
									menuItem90,
									miBenutzerverwaltung,
									miGruppenverwaltung,
									menuItem89,
									miAdministration,
									menuItem78,
									miSystemverwaltung,
									menuItem91,
									menuItem11,
									menuItem42,
								  menuItem94,
									miDienste,
									menuItem15,
									miGenerateSchema,
                  miTermineDeaktivieren,
									miUhrzeit,
									miDevelopertoolsSeparator,
									miBeenden});
            miDatei.Text = "&Datei";
            // 
            // miMandantenwechsel
            // 
            miMandantenwechsel.Index = 0;
            miMandantenwechsel.Text = "Mandanten&wechsel   F4";
            miMandantenwechsel.Click += new System.EventHandler(miMandantenwechsel_Click);

            //
            // menuItem38
            //
            menuItem38.Index = 1;
            menuItem38.Text = "-";
            // 
            // miMandanten
            // 
            miMandanten.Index = 2;
            miMandanten.Text = "&Mandanten";
            miMandanten.Click += new System.EventHandler(miMandanten_Click);
            // 
            // menuItem90
            // 
            menuItem90.Index = 3;
            menuItem90.Text = "-";
            // 
            // miBenutzerverwaltung
            // 
            miBenutzerverwaltung.Index = 4;
            miBenutzerverwaltung.Text = "&Benutzer";
            miBenutzerverwaltung.Click += new System.EventHandler(miBenutzerverwaltung_Click);
            // 
            // miGruppenverwaltung
            // 
            miGruppenverwaltung.Index = 5;
            miGruppenverwaltung.Text = "&Gruppen";
            miGruppenverwaltung.Click += new System.EventHandler(miGruppenverwaltung_Click);
            // 
            // menuItem89
            // 
            menuItem89.Index = 6;
            menuItem89.Text = "-";
            // 
            // miAdministration
            // 
            miAdministration.Index = 7;
            miAdministration.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miNummern,
									miDokumente,
									menuItem109,
									miSprachen,
									menuItem56,
									miFormulare,
									miFormulartor,
									miSchnelldruck,
									miNadeldrucker,
									menuItem88,
									miZephirEinrichtung});
            miAdministration.Text = "&Administration";
            // 
            // miNummern
            // 
            miNummern.Index = 0;
            miNummern.Text = "&Nummernkreise";
            miNummern.Click += new System.EventHandler(miNummern_Click);
            // 
            // miDokumente
            // 
            miDokumente.Index = 1;
            miDokumente.Text = "&Dokumentenpfade";
            miDokumente.Click += new System.EventHandler(miDokumente_Click);
            // 
            // menuItem109
            // 
            menuItem109.Index = 2;
            menuItem109.Text = "-";
            // 
            // miSprachen
            // 
            miSprachen.Index = 3;
            miSprachen.Text = "Sprachen";
            miSprachen.Click += new System.EventHandler(miSprachen_Click);
            // 
            // menuItem56
            // 
            menuItem56.Index = 4;
            menuItem56.Text = "-";
            // 
            // miFormulare
            // 
            miFormulare.Index = 5;
            miFormulare.Text = "&Formulare";
            miFormulare.Click += new System.EventHandler(miFormulare_Click);
            // 
            // miFormulartor
            // 
            miFormulartor.Index = 6;
            miFormulartor.Text = "Formulart&or";
            miFormulartor.Visible = false;
            miFormulartor.Click += new System.EventHandler(miFormulartor_Click);
            // 
            // miSchnelldruck
            // 
            miSchnelldruck.Index = 7;
            miSchnelldruck.Text = "&Schnelldruck";
            miSchnelldruck.Click += new System.EventHandler(miSchnelldruck_Click);
            // 
            // miNadeldrucker
            // 
            miNadeldrucker.Index = 8;
            miNadeldrucker.Text = "Nadel&drucker";
            miNadeldrucker.Click += new System.EventHandler(miNadeldrucker_Click);
            // 
            // menuItem88
            // 
            menuItem88.Index = 9;
            menuItem88.Text = "-";
            // 
            // miZephirEinrichtung
            // 
            miZephirEinrichtung.Index = 10;
            miZephirEinrichtung.Text = "Zephir &Einrichtung";
            miZephirEinrichtung.Click += new System.EventHandler(miZephirEinrichtung_Click);
            // 
            // menuItem78
            // 
            menuItem78.Index = 8;
            menuItem78.Text = "-";
            // 
            // miSystemverwaltung
            // 
            miSystemverwaltung.Index = 9;
            miSystemverwaltung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miRohstoffpreise,
									miWährungen,
									miEinheiten,
									menuItem93,
									menuItem17,
									miKategorien,
									miAnreden,
									menuItem92,
									miOrt,
									miLänder});
            miSystemverwaltung.Text = "&Stammdaten";
            // 
            // miRohstoffpreise
            // 
            miRohstoffpreise.Index = 0;
            miRohstoffpreise.Text = "Rohstoffpreise";
            miRohstoffpreise.Click += new System.EventHandler(miRohstoffpreise_Click);
            // 
            // miWährungen
            // 
            miWährungen.Index = 1;
            miWährungen.Text = "Währungen";
            miWährungen.Click += new System.EventHandler(miWährungen_Click);
            // 
            // miEinheiten
            // 
            miEinheiten.Index = 2;
            miEinheiten.Text = "Einheiten";
            miEinheiten.Click += new System.EventHandler(miEinheiten_Click);
            // 
            // menuItem93
            // 
            menuItem93.Index = 3;
            menuItem93.Text = "-";
            // 
            // menuItem17
            // 
            menuItem17.Index = 4;
            menuItem17.Text = "Textbausteine";
            menuItem17.Click += new System.EventHandler(miTextModule_Click);
            // 
            // miKategorien
            // 
            miKategorien.Index = 5;
            miKategorien.Text = "Kategorien";
            miKategorien.Click += new System.EventHandler(miKategorien_Click);
            // 
            // miAnreden
            // 
            miAnreden.Index = 6;
            miAnreden.Text = "Anreden";
            miAnreden.Click += new System.EventHandler(miAnreden_Click);
            // 
            // menuItem92
            // 
            menuItem92.Index = 7;
            menuItem92.Text = "-";
            // 
            // miOrt
            // 
            miOrt.Index = 8;
            miOrt.Text = "Orte";
            miOrt.Click += new System.EventHandler(miOrt_Click);
            // 
            // miLänder
            // 
            miLänder.Index = 9;
            miLänder.Text = "Länder";
            miLänder.Click += new System.EventHandler(miLänder_Click);
            // 
            // menuItem91
            // 
            menuItem91.Index = 10;
            menuItem91.Text = "-";
            // 
            // menuItem11
            // 
            menuItem11.Index = 11;
            menuItem11.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									   miBenutzerimport,
									   miCAD,
									   miXMLimp,
									   miTechnologieimport,
									   menuItem16,
									   miImportVDA4905,
									   miHistorieVDA4905});
            menuItem11.Text = "&Import";
            // 
            // miBenutzerimport
            // 
            miBenutzerimport.Index = 0;
            miBenutzerimport.Text = "ASCII";
            miBenutzerimport.Click += new System.EventHandler(miBenutzerimport_Click);
            // 
            // miCAD
            // 
            miCAD.Index = 1;
            miCAD.Text = "STEP";
            miCAD.Click += new System.EventHandler(miCAD_Click);
            // 
            // miXMLimp
            // 
            miXMLimp.Index = 2;
            miXMLimp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									   miXMLImport,
									   miStammartikelImportXML});
            miXMLimp.Text = "XML";
            // 
            // miXMLImport
            // 
            miXMLImport.Index = 0;
            miXMLImport.Text = "XML-Import";
            miXMLImport.Click += new System.EventHandler(miXMLImport_Click);
            // 
            // miStammartikelImportXML
            // 
            miStammartikelImportXML.Index = 1;
            miStammartikelImportXML.Text = "Stammartikelimport";
            miStammartikelImportXML.Click += new System.EventHandler(miStammartikelImportXML_Click);
            // 
            // miTechnologieimport
            // 
            miTechnologieimport.Index = 3;
            miTechnologieimport.Text = "Technologieimport";
            miTechnologieimport.Click += new System.EventHandler(miTechnologieimport_Click);
            // 
            // menuItem16
            // 
            menuItem16.Index = 4;
            menuItem16.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									   miImport,
									   menuItem45});
            menuItem16.Text = "ZEPHIR Projekt";
            // 
            // miImport
            // 
            miImport.Index = 0;
            miImport.Text = "ab 8.0.10";
            miImport.Click += new System.EventHandler(miImport_Click);
            // 
            // menuItem45
            // 
            menuItem45.Enabled = false;
            menuItem45.Index = 1;
            menuItem45.Text = "ab 9.0";
            // 
            // miImportVDA4905
            // 
            miImportVDA4905.Index = 5;
            miImportVDA4905.Text = "Lieferabrufe VDA4905";
            miImportVDA4905.Click += new System.EventHandler(miImportVDA4905_Click);
            // 
            // miHistorieVDA4905
            // 
            miHistorieVDA4905.Index = 6;
            miHistorieVDA4905.Text = "Lieferabrufe VDA4905 Historie";
            miHistorieVDA4905.Click += new System.EventHandler(miHistorieVDA4905_Click);
            // 
            // menuItem42
            // 
            menuItem42.Index = 12;
            menuItem42.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									   miDatanorm,
									   miDatev1,
									   miEdifact,
									   miEurodata,
									   miFIBUExport,
									   miGDPdU,
									   miGDPdUBuchungen,
									   miXml});
            menuItem42.Text = "&Export";
            // 
            // miDatanorm
            // 
            miDatanorm.Enabled = false;
            miDatanorm.Index = 0;
            miDatanorm.Text = "Datanorm";
            miDatanorm.Visible = false;
            // 
            // miDatev1
            // 
            miDatev1.Index = 1;
            miDatev1.Text = "DATEV";
            miDatev1.Click += new System.EventHandler(miDatev_Click);
            // 
            // miEdifact
            // 
            miEdifact.Index = 2;
            miEdifact.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									  miEdifactTA,
									  miEdifactVerzeichnis,
									  miEdifactSchnittstelle});
            miEdifact.Text = "EDIFACT";
            miEdifact.Click += new System.EventHandler(miEdifact_Click);
            // 
            // miEdifactTA
            // 
            miEdifactTA.Index = 0;
            miEdifactTA.Text = "Transaktionen";
            miEdifactTA.Click += new System.EventHandler(miEdifactTA_Click);
            // 
            // miEdifactVerzeichnis
            // 
            miEdifactVerzeichnis.Index = 1;
            miEdifactVerzeichnis.Text = "Verzeichnis-Import";
            miEdifactVerzeichnis.Click += new System.EventHandler(miEdifactVerzeichnis_Click);
            // 
            // miEdifactSchnittstelle
            // 
            miEdifactSchnittstelle.Index = 2;
            miEdifactSchnittstelle.Text = "Schnittstelle";
            miEdifactSchnittstelle.Click += new System.EventHandler(miEdifactSchnittstelle_Click);
            // 
            // miEurodata
            // 
            miEurodata.Enabled = false;
            miEurodata.Index = 3;
            miEurodata.Text = "eurodata - Schnittstelle";
            miEurodata.Visible = false;
            // 
            // miFIBUExport
            // 
            miFIBUExport.Index = 4;
            miFIBUExport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									  miExportFIBUBuchungen,
									  miExportFiBuDaten});
            miFIBUExport.Text = "FIBU Datenexport";
            // 
            // miExportFIBUBuchungen
            // 
            miExportFIBUBuchungen.Index = 0;
            miExportFIBUBuchungen.Text = "Export Buchungen";
            miExportFIBUBuchungen.Click += new System.EventHandler(miExportFIBUBuchungen_Click);
            // 
            // miExportFiBuDaten
            // 
            miExportFiBuDaten.Index = 1;
            miExportFiBuDaten.Text = "Export FIBU-Daten";
            miExportFiBuDaten.Click += new System.EventHandler(miExportFiBuDaten_Click);
            // 
            // miGDPdU
            // 
            miGDPdU.Index = 5;
            miGDPdU.Text = "GDPdU Belege";
            miGDPdU.Click += new System.EventHandler(miGDPdU_Click);
            // 
            // miGDPdUBuchungen
            // 
            miGDPdUBuchungen.Index = 6;
            miGDPdUBuchungen.Text = "GDPdU Buchungen";
            miGDPdUBuchungen.Click += new System.EventHandler(miGDPdUBuchungen_Click);
            // 
            // miXml
            // 
            miXml.Index = 7;
            miXml.Text = "XML";
            miXml.Click += new System.EventHandler(miXml_Click);
            // 
            // menuItem94
            // 
            menuItem94.Index = 13;
            menuItem94.Text = "-";
            // 
            // miDienste
            // 
            miDienste.Index = 14;
            miDienste.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miCustomizing,
									menuItem95,
									miLizenzManagement,
									miLicenseLock,
									miÄnderungsübersicht,
									miDuplikatsprüfung,
									menuItem111,
									miBelegkonsistenzprüfung,
									miLagerkonsistenzprüf,
                  miLagerReset,
                  miWaWiBelegeReset,
                  miMSprTextAnalyse,
									miPDFExport_StüLi,
									menuItem53,
									miFakturaTransfer,
									miMehrfachkalk,
                  miKalkulationsumstellung,
                  menuItem118,
                  miPPS_Migration,
                  miPPSKorrektur,
                  miRegExport,
									miMaterialKorrektur,
                  miBaugruppenreferenzkorrektur,
									miAlteFAlöschen,
									miFLKorrektur,
                  miKreditlimit,
									menuItem122,
									miDatevzurücksetzen,
                  miRechungsnraktualisierung});
            miDienste.Text = "&Dienste";
            // 
            // miCustomizing
            // 
            miCustomizing.Index = 0;
            miCustomizing.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									  miDynamischesMenüVerwalten,
									  menuItem82,
									  miDynamischeSynapsenVerwalten,
									  miSynapsenVerwalten});
            miCustomizing.Text = "Customizing";
            // 
            // miDynamischesMenüVerwalten
            // 
            miDynamischesMenüVerwalten.Index = 0;
            miDynamischesMenüVerwalten.Text = "Dynamisches Menü";
            miDynamischesMenüVerwalten.Click += new System.EventHandler(miDynamischesMenüVerwalten_Click);
            // 
            // menuItem82
            // 
            menuItem82.Index = 1;
            menuItem82.Text = "-";
            // 
            // miDynamischeSynapsenVerwalten
            // 
            miDynamischeSynapsenVerwalten.Index = 2;
            miDynamischeSynapsenVerwalten.Text = "Dynamische Steuerelemente";
            miDynamischeSynapsenVerwalten.Click += new System.EventHandler(miDynSynapsenVerwalten_Click);
            // 
            // miSynapsenVerwalten
            // 
            miSynapsenVerwalten.Index = 3;
            miSynapsenVerwalten.Text = "Synapsen";
            miSynapsenVerwalten.Click += new System.EventHandler(miSynapsenVerwalten_Click);
            // 
            // menuItem95
            // 
            menuItem95.Index = 1;
            menuItem95.Text = "-";
            // 
            // miLizenzManagement
            // 
            miLizenzManagement.Index = 2;
            miLizenzManagement.Text = "Lizenzen";
            miLizenzManagement.Click += new System.EventHandler(miLizenzManagement_Click);
            // 
            // miLicenseLock
            // 
            miLicenseLock.Index = 3;
            miLicenseLock.Text = "Lizenzen lokal sperren";
            miLicenseLock.Visible = false;
            miLicenseLock.Click += new System.EventHandler(miLicenseLock_Click);
            // 
            // miÄnderungsübersicht
            // 
            miÄnderungsübersicht.Enabled = false;
            miÄnderungsübersicht.Index = 4;
            miÄnderungsübersicht.Text = "Änderungsübersicht";
            miÄnderungsübersicht.Click += new System.EventHandler(miÄnderungsübersicht_Click);
            // 
            // miDuplikatsprüfung
            // 
            miDuplikatsprüfung.Index = 5;
            miDuplikatsprüfung.Text = "Duplikatsprüfung";
            miDuplikatsprüfung.Click += new System.EventHandler(miDuplikatsprüfung_Click);
            // 
            // menuItem111
            // 
            menuItem111.Index = 6;
            menuItem111.Text = "-";
            // 
            // miBelegkonsistenzprüfung
            // 
            miBelegkonsistenzprüfung.Index = 7;
            miBelegkonsistenzprüfung.Text = "Beleganalyse";
            miBelegkonsistenzprüfung.Click += new System.EventHandler(miBelegkonsistenzprüfung_Click);
            // 
            // miLagerkonsistenzprüf
            // 
            miLagerkonsistenzprüf.Index = 8;
            miLagerkonsistenzprüf.Text = "Lageranalyse";
            miLagerkonsistenzprüf.Click += new System.EventHandler(miLagerkonsistenzprüf_Click);
            // 
            // miLagerReset
            // 
            miLagerReset.Enabled = false;
            miLagerReset.Index = 9;
            miLagerReset.Text = "Lagerbestände zurücksetzen";
            miLagerReset.Click += new System.EventHandler(miLagerReset_Click);
            // 
            // miWaWiBelegeReset
            // 
            miWaWiBelegeReset.Enabled = false;
            miWaWiBelegeReset.Index = 10;
            miWaWiBelegeReset.Text = "Alle  Ein-/Verkaufsbelege löschen";
            miWaWiBelegeReset.Click += new System.EventHandler(miWaWiBelegeReset_Click);
            // 
            // miMSprTextAnalyse
            // 
            miMSprTextAnalyse.Index = 11;
            miMSprTextAnalyse.Text = "Mehrsprachentextanalyse";
            miMSprTextAnalyse.Click += new System.EventHandler(miMSprTextAnalyse_Click);
            // 
            // miPDFExport_StüLi
            // 
            miPDFExport_StüLi.Index = 12;
            miPDFExport_StüLi.Text = "PDF-Export Stücklisten (NORVATEC)";
            miPDFExport_StüLi.Click += new System.EventHandler(miPDFExport_StüLi_Click);
            // 
            // menuItem53
            // 
            menuItem53.Index = 13;
            menuItem53.Text = "-";
            // 
            // miFakturaTransfer
            // 
            miFakturaTransfer.Index = 14;
            miFakturaTransfer.Text = "Mehrwertsteuerumstellung";
            miFakturaTransfer.Click += new System.EventHandler(miFakturaTransfer_Click);
            // 
            // miMehrfachkalk
            // 
            miMehrfachkalk.Index = 15;
            miMehrfachkalk.Text = "Kalkulationskorrektur Katalogartikel";
            miMehrfachkalk.Click += new System.EventHandler(miMehrfachkalk_Click);
            // 
            // miKalkulationsumstellung
            // 
            miKalkulationsumstellung.Index = 16;
            miKalkulationsumstellung.Text = "Kalkulationsumstellung";
            miKalkulationsumstellung.Visible = false;
            miKalkulationsumstellung.Click += new System.EventHandler(miKalkulationsumstellung_Click);
            // 
            // menuItem118
            // 
            menuItem118.Index = 17;
            menuItem118.Text = "-";
            // 
            // miPPS_Migration
            // 
            miPPS_Migration.Index = 18;
            miPPS_Migration.Text = "PPS-Migration";
            miPPS_Migration.Visible = false;
            miPPS_Migration.Click += new System.EventHandler(miPPS_Migration_Click);
            // 
            // miPPSKorrektur
            // 
            miPPSKorrektur.Index = 19;
            miPPSKorrektur.Text = "PPS-Korrektur";
            miPPSKorrektur.Visible = false;
            miPPSKorrektur.Click += new System.EventHandler(miPPSKorrektur_Click);
            // 
            // miRegExport
            // 
            miRegExport.Index = 20;
            miRegExport.Text = "Registry Exportieren";
            miRegExport.Visible = false;
            miRegExport.Click += new System.EventHandler(miRegExport_Click);
            // 
            // miMaterialKorrektur
            // 
            miMaterialKorrektur.Index = 21;
            miMaterialKorrektur.Text = "Materialentnahme-Korrektur";
            miMaterialKorrektur.Click += new System.EventHandler(miMaterialKorrektur_Click);
            // 
            // miBaugruppenreferenzkorrektur
            // 
            miBaugruppenreferenzkorrektur.Index = 22;
            miBaugruppenreferenzkorrektur.Text = "Baugruppenreferenzkorrektur";
            miBaugruppenreferenzkorrektur.Click += new System.EventHandler(miBaugruppenreferenzkorrektur_Click);
            // 
            // miAlteFAlöschen
            // 
            miAlteFAlöschen.Index = 23;
            miAlteFAlöschen.Text = "Alte Fertigungsaufträge löschen";
            miAlteFAlöschen.Click += new System.EventHandler(miAlteFAlöschen_Click);
            // 
            // miFLKorrektur
            // 
            miFLKorrektur.Index = 24;
            miFLKorrektur.Text = "Korrektur Fremdleistungspositionen";
            miFLKorrektur.Click += new System.EventHandler(miFLKorrektur_Click);
            // 
            // miKreditlimit
            // 
            miKreditlimit.Index = 25;
            miKreditlimit.Text = "Kreditlimit anpassen";
            miKreditlimit.Click += new System.EventHandler(miKreditlimit_Click);
            // 
            // menuItem122
            // 
            menuItem122.Index = 26;
            menuItem122.Text = "-";
            // 
            // miDatevzurücksetzen
            // 
            miDatevzurücksetzen.Index = 27;
            miDatevzurücksetzen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									  miStammdaten,
									  miSachkontenbeschriftungen,
                                      miBewegungsdaten});
            miDatevzurücksetzen.Text = "DATEV zurücksetzen";
            // 
            // miStammdaten
            // 
            miStammdaten.Index = 0;
            miStammdaten.Text = "Stammdaten Debitoren/Kreditoren";
            miStammdaten.Click += new System.EventHandler(miStammdaten_Click);
            // 
            // miSachkontenbeschriftungen
            // 
            miSachkontenbeschriftungen.Index = 1;
            miSachkontenbeschriftungen.Text = "Sachkontenbeschriftungen";
            miSachkontenbeschriftungen.Click += new System.EventHandler(miSachkontenbeschriftungen_Click);
            // 
            // miBewegungsdaten
            // 
            miBewegungsdaten.Index = 2;
            miBewegungsdaten.Text = "Bewegungsdaten";
            miBewegungsdaten.Click += new System.EventHandler(miBewegungsdaten_Click);
            // 
            // miRechungsnraktualisierung
            // 
            miRechungsnraktualisierung.Index = 28;
            miRechungsnraktualisierung.Text = "Rechnungsnummern aktualisieren";
            miRechungsnraktualisierung.Click += new System.EventHandler(miRechnungsnummernAktualisieren_Click);
            // 
            // menuItem15
            // 
            menuItem15.Index = 15;
            menuItem15.Text = "-";
            // 
            // miGenerateSchema
            // 
            miGenerateSchema.Index = 16;
            miGenerateSchema.Text = "Schema erzeugen";
            // 
            // miTermineDeaktivieren
            // 
            miTermineDeaktivieren.Index = 17;
            miTermineDeaktivieren.Text = "Termine deaktivieren";
            miTermineDeaktivieren.Click += new System.EventHandler(miTermineDeaktivieren_Click);
            // 
            // miUhrzeit
            // 
            miUhrzeit.Index = 18;
            miUhrzeit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miSystemzeit,
									miServerzeit});
            miUhrzeit.Text = "Uhrzeit";
            // 
            // miSystemzeit
            // 
            miSystemzeit.Index = 0;
            miSystemzeit.Text = "lokale Systemzeit verwenden";
            miSystemzeit.Click += new System.EventHandler(miSystemzeit_Click);
            // 
            // miServerzeit
            // 
            miServerzeit.Index = 1;
            miServerzeit.Text = "Serverzeit neu abrufen";
            miServerzeit.Click += new System.EventHandler(miServerzeit_Click);
            // 
            // miDevelopertoolsSeparator
            // 
            miDevelopertoolsSeparator.Index = 19;
            miDevelopertoolsSeparator.Text = "-";
            // 
            // miBeenden
            // 
            miBeenden.Index = 20;
            miBeenden.Text = "B&eenden";
            miBeenden.Click += new System.EventHandler(miClose_Click);
            // 
            // miEinkauf
            // 
            miEinkauf.Index = 1;
            miEinkauf.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miLieferanten,
									miHersteller,
									menuItem58,
									miEingangsBelege,
									menuItem100,
									miBedarfsliste,
									menuItem71,
									menuItem101,
									miVerträgeEK,
									menuItem96,
									miRechnungseingangsbuch,
									menuItem29,
								  miEinkaufBerichte,
									menuItem59,
								  miEinkaufEinrichtung});
            miEinkauf.Text = "&Einkauf";
            // 
            // miLieferanten
            // 
            miLieferanten.Index = 0;
            miLieferanten.Text = "Lieferanten";
            miLieferanten.Click += new System.EventHandler(miLieferanten_Click);
            // 
            // miHersteller
            // 
            miHersteller.Index = 1;
            miHersteller.Text = "Hersteller";
            miHersteller.Click += new System.EventHandler(miHersteller_Click);
            // 
            // menuItem58
            // 
            menuItem58.Index = 2;
            menuItem58.Text = "-";
            // 
            // miEingangsBelege
            // 
            miEingangsBelege.Index = 3;
            miEingangsBelege.Text = "Einkaufsbelege";
            miEingangsBelege.Click += new System.EventHandler(miEingangsBelege_Click);
            // 
            // menuItem100
            // 
            menuItem100.Index = 4;
            menuItem100.Text = "-";
            // 
            // miBedarfsliste
            // 
            miBedarfsliste.Index = 5;
            miBedarfsliste.Text = "Bedarfsliste";
            miBedarfsliste.Click += new System.EventHandler(miBedarfsliste_Click);
            // 
            // menuItem71
            // 
            menuItem71.Index = 6;
            menuItem71.Text = "Disposition";
            menuItem71.Click += new System.EventHandler(miDisposition_Click);
            // 
            // menuItem101
            // 
            menuItem101.Index = 7;
            menuItem101.Text = "-";
            // 
            // miVerträgeEK
            // 
            miVerträgeEK.Index = 8;
            miVerträgeEK.Text = "Verträge";
            miVerträgeEK.Click += new System.EventHandler(miVerträgeEK_Click);
            // 
            // menuItem96
            // 
            menuItem96.Index = 9;
            menuItem96.Text = "-";
            // 
            // miRechnungseingangsbuch
            // 
            miRechnungseingangsbuch.Index = 10;
            miRechnungseingangsbuch.Text = "Rechnungseingangsbuch";
            miRechnungseingangsbuch.Click += new System.EventHandler(miRechnungseingangsbuch_Click);
            // 
            // menuItem29
            // 
            menuItem29.Index = 11;
            menuItem29.Text = "-";
            // 
            // miEinkaufBerichte
            // 
            miEinkaufBerichte.Index = 12;
            miEinkaufBerichte.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									menuItem87,
									miLieferantenABCAnalyse,
									menuItem112,
									miEinkauf_BerichteLieferanten,
                  miBestellobligoliste,
									miEinkauf_BerichteEinkaufbelege});
            miEinkaufBerichte.Text = "Berichte";
            // 
            // menuItem87
            // 
            menuItem87.Enabled = false;
            menuItem87.Index = 0;
            menuItem87.Text = "Bestellungslisten";
            menuItem87.Visible = false;
            // 
            // miLieferantenABCAnalyse
            // 
            miLieferantenABCAnalyse.Index = 1;
            miLieferantenABCAnalyse.Text = "Lieferanten ABC-Analyse";
            miLieferantenABCAnalyse.Click += new System.EventHandler(miLieferantenABCAnalyse_Click);
            // 
            // menuItem112
            // 
            menuItem112.Index = 2;
            menuItem112.Text = "-";
            // 
            // miEinkauf_BerichteLieferanten
            // 
            miEinkauf_BerichteLieferanten.Index = 3;
            miEinkauf_BerichteLieferanten.Text = "Lieferanten";
            miEinkauf_BerichteLieferanten.Click += new System.EventHandler(miEinkauf_BerichteLieferanten_Click);
            // 
            // miBestellobligoliste
            // 
            miBestellobligoliste.Index = 4;
            miBestellobligoliste.Text = "Bestellobligoliste";
            miBestellobligoliste.Click += new System.EventHandler(miBestellobligoliste_Click);
            // 
            // miEinkauf_BerichteEinkaufbelege
            // 
            miEinkauf_BerichteEinkaufbelege.Index = 5;
            miEinkauf_BerichteEinkaufbelege.Text = "Einkaufsbelege";
            miEinkauf_BerichteEinkaufbelege.Click += new System.EventHandler(miEinkauf_Berichtsgenerator_Click);
            // 
            // menuItem59
            // 
            menuItem59.Index = 13;
            menuItem59.Text = "-";
            // 
            // miEinkaufEinrichtung
            // 
            miEinkaufEinrichtung.Index = 14;
            miEinkaufEinrichtung.Text = "Einrichtung";
            miEinkaufEinrichtung.Click += new System.EventHandler(miEinkaufEinrichtung_Click);

            // 
            // menuItem39
            // 
            menuItem39.Index = 2;
            menuItem39.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miAdressen,
                  miVerkaufsgebiete,
                  menuItem77,
                  miTermine,
                  miKontakte,
									miAktionen,
									menuItem76,
                  menuItem37});
            menuItem39.Text = "&Marketing";
            // 
            // miAdressen
            // 
            miAdressen.Index = 0;
            miAdressen.Text = "Adressen";
            miAdressen.Click += new System.EventHandler(miAdressen_Click);
            // 
            // miVerkaufsgebiete
            // 
            miVerkaufsgebiete.Index = 1;
            miVerkaufsgebiete.Text = "Verkaufsgebiete";
            miVerkaufsgebiete.Click += new System.EventHandler(miVerkaufsgebiete_Click);
            // 
            // menuItem77
            // 
            menuItem77.Index = 2;
            menuItem77.Text = "-";
            // 
            // miTermine
            // 
            miTermine.Index = 3;
            miTermine.Text = "Termine";
            miTermine.Click += new System.EventHandler(miTermine_Click);
            // 
            // miKontakte
            // 
            miKontakte.Index = 4;
            miKontakte.Text = "Kontakte";
            miKontakte.Click += new System.EventHandler(miKontakte_Click);
            // 
            // miAktionen
            // 
            miAktionen.Index = 5;
            miAktionen.Text = "Aktionen";
            miAktionen.Click += new System.EventHandler(miAktionen_Click);
            // 
            // menuItem76
            // 
            menuItem76.Index = 6;
            menuItem76.Text = "-";
            //
            // menuItem37
            // 
            menuItem37.Index = 7;
            menuItem37.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miKundenABCAnalyse,
									menuItem114,
									miMarketing_BerichteKunden});
            menuItem37.Text = "Berichte";
            // 
            // miKundenABCAnalyse
            // 
            miKundenABCAnalyse.Index = 0;
            miKundenABCAnalyse.Text = "Kunden ABC-Analyse";
            miKundenABCAnalyse.Click += new System.EventHandler(miKundenABCAnalyse_Click);
            // 
            // menuItem114
            // 
            menuItem114.Index = 1;
            menuItem114.Text = "-";
            // 
            // miMarketing_BerichteKunden
            // 
            miMarketing_BerichteKunden.Index = 2;
            miMarketing_BerichteKunden.Text = "Kunden";
            miMarketing_BerichteKunden.Click += new System.EventHandler(miMarketing_Berichtsgenerator_Click);
            // 
            // miVerkauf
            // 
            miVerkauf.Index = 3;
            miVerkauf.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miVerkaufStammdaten,
									menuItem66,
									miAuftrag,
									menuItem60,
									miVertreter,
									miProvisionsgruppen,
									menuItem99,
									miVerträgeVK,
									menuItem74,
									miRechnungsausgangsbuch,
									miAuftragslisten,
									menuItem3,
									miKassensitzungen,
									miKasse,
									menuItem104,
									menuItem55,
									menuItem81,
									miVerkaufEinrichtung});
            miVerkauf.Text = "&Verkauf";
            miVerkauf.Popup += new System.EventHandler(miVerkauf_Popup);
            // 
            // miVerkaufStammdaten
            // 
            miVerkaufStammdaten.Index = 0;
            miVerkaufStammdaten.Text = "Kunden";
            miVerkaufStammdaten.Click += new System.EventHandler(miKundenstamm_Click);
            // 
            // menuItem66
            // 
            menuItem66.Index = 1;
            menuItem66.Text = "-";
            // 
            // miAuftrag
            // 
            miAuftrag.Index = 2;
            miAuftrag.Text = "Verkaufsbelege";
            miAuftrag.Click += new System.EventHandler(miVerkaufsAufträge_Click);
            // 
            // menuItem60
            // 
            menuItem60.Index = 3;
            menuItem60.Text = "-";
            // 
            // miVertreter
            // 
            miVertreter.Index = 4;
            miVertreter.Text = "Vertreter";
            miVertreter.Click += new System.EventHandler(miVertreter_Click);
            // 
            // miProvisionsgruppen
            // 
            miProvisionsgruppen.Index = 5;
            miProvisionsgruppen.Text = "Provisionsgruppen";
            miProvisionsgruppen.Click += new System.EventHandler(miProvisionsgruppen_Click);
            // 
            // menuItem99
            // 
            menuItem99.Index = 6;
            menuItem99.Text = "-";
            // 
            // miVerträgeVK
            // 
            miVerträgeVK.Index = 7;
            miVerträgeVK.Text = "Verträge";
            miVerträgeVK.Click += new System.EventHandler(miVerträgeVK_Click);
            // 
            // menuItem74
            // 
            menuItem74.Index = 8;
            menuItem74.Text = "-";
            // 
            // miRechnungsausgangsbuch
            // 
            miRechnungsausgangsbuch.Index = 9;
            miRechnungsausgangsbuch.Text = "Rechnungsausgangsbuch";
            miRechnungsausgangsbuch.Click += new System.EventHandler(miRechnungsausgangsbuch_Click);
            // 
            // miAuftragslisten
            // 
            miAuftragslisten.Index = 10;
            miAuftragslisten.Text = "Auftragsliste";
            miAuftragslisten.Click += new System.EventHandler(miAuftragslisten_Click);
            // 
            // menuItem3
            // 
            menuItem3.Index = 11;
            menuItem3.Text = "-";
            // 
            // miKassensitzungen
            // 
            miKassensitzungen.Index = 12;
            miKassensitzungen.Text = "Kassensitzungen";
            miKassensitzungen.Visible = false;
            miKassensitzungen.Click += new System.EventHandler(miKassensitzungen_Click);
            // 
            // miKasse
            // 
            miKasse.Index = 13;
            miKasse.Text = "Kasse";
            miKasse.Click += new System.EventHandler(miKasse_Click);
            // 
            // menuItem104
            // 
            menuItem104.Index = 14;
            menuItem104.Text = "-";
            // 
            // menuItem55
            // 
            menuItem55.Index = 15;
            menuItem55.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miKundenABCAnalyse2,
									menuItem113,
									miVerkauf_BerichteKunden,
									miVerkauf_BerichteVerkaufsbelege});
            menuItem55.Text = "Berichte";
            // 
            // miKundenABCAnalyse2
            // 
            miKundenABCAnalyse2.Index = 0;
            miKundenABCAnalyse2.Text = "Kunden ABC-Analyse";
            miKundenABCAnalyse2.Click += new System.EventHandler(miKundenABCAnalyse2_Click);
            // 
            // menuItem113
            // 
            menuItem113.Index = 1;
            menuItem113.Text = "-";
            // 
            // miVerkauf_BerichteKunden
            // 
            miVerkauf_BerichteKunden.Index = 2;
            miVerkauf_BerichteKunden.Text = "Kunden";
            miVerkauf_BerichteKunden.Click += new System.EventHandler(miBerichtsgeneratorKunden_Click);
            // 
            // miVerkauf_BerichteVerkaufsbelege
            // 
            miVerkauf_BerichteVerkaufsbelege.Index = 3;
            miVerkauf_BerichteVerkaufsbelege.Text = "Verkaufsbelege";
            miVerkauf_BerichteVerkaufsbelege.Click += new System.EventHandler(miVerkauf_BerichteVerkaufsbelege_Click);
            // 
            // menuItem81
            // 
            menuItem81.Index = 16;
            menuItem81.Text = "-";
            // 
            // miVerkaufEinrichtung
            // 
            miVerkaufEinrichtung.Index = 17;
            miVerkaufEinrichtung.Text = "Einrichtung";
            miVerkaufEinrichtung.Click += new System.EventHandler(miVerkaufEinrichtung_Click);
            // 
            // miLager
            // 
            miLager.Index = 4;
            miLager.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miArtikel,
									miArtikelHistorie,
									miMehrfachkalkulation,
									menuItem32,
									miStücklisten,
									miSLHistory,
									menuItem33,
									miLieferantenkatalog,
									miKundenkatalog,
									menuItem26,
									miArtikelOptionen,
									miStaffeldefinitionen,
									menuItem19,
									miLagerdaten,
									miLagerbewegung,
									miLagermonitor,
									miSerialSuche,
									miInventur,
									menuItem50,
									miLagerBerichte,
									menuItem43,
									miLagereinrichtung});
            miLager.Text = "&Lager";
            // 
            // miArtikel
            // 
            miArtikel.Index = 0;
            miArtikel.Text = "Artikel";
            miArtikel.Click += new System.EventHandler(miArtikelstamm_Click);
            // 
            // miArtikelHistorie
            // 
            miArtikelHistorie.Index = 1;
            miArtikelHistorie.Text = "Artikelauskunft";
            miArtikelHistorie.Click += new System.EventHandler(miArtikelHistorie_Click);
            // 
            // miMehrfachkalkulation
            // 
            miMehrfachkalkulation.Index = 2;
            miMehrfachkalkulation.Text = "Mehrfachkalkulation";
            miMehrfachkalkulation.Click += new System.EventHandler(miMehrfachkalkulation_Click);
            // 
            // menuItem32
            // 
            menuItem32.Index = 3;
            menuItem32.Text = "-";
            // 
            // miStücklisten
            // 
            miStücklisten.Index = 4;
            miStücklisten.Text = "Stücklisten";
            miStücklisten.Click += new System.EventHandler(miStücklisten_Click);
            // 
            // miSLHistory
            // 
            miSLHistory.Index = 5;
            miSLHistory.Text = "Stücklistenauskunft";
            miSLHistory.Click += new System.EventHandler(miSLHistory_Click);
            // 
            // menuItem33
            // 
            menuItem33.Index = 6;
            menuItem33.Text = "-";
            // 
            // miLieferantenkatalog
            // 
            miLieferantenkatalog.Index = 7;
            miLieferantenkatalog.Text = "Lieferantenkatalog";
            miLieferantenkatalog.Click += new System.EventHandler(miLieferantenkatalog_Click);
            // 
            // miKundenkatalog
            // 
            miKundenkatalog.Index = 8;
            miKundenkatalog.Text = "Kundenkatalog";
            miKundenkatalog.Click += new System.EventHandler(miKundenkatalog_Click);
            // 
            // menuItem26
            // 
            menuItem26.Index = 9;
            menuItem26.Text = "-";
            // 
            // miArtikelOptionen
            // 
            miArtikelOptionen.Index = 10;
            miArtikelOptionen.Text = "Artikeloptionen";
            miArtikelOptionen.Click += new System.EventHandler(miArtikelOptionen_Click);
            // 
            // miStaffeldefinitionen
            // 
            miStaffeldefinitionen.Index = 11;
            miStaffeldefinitionen.Text = "Staffeldefinitionen";
            miStaffeldefinitionen.Click += new System.EventHandler(miStaffeldefinitionen_Click);
            // 
            // menuItem19
            // 
            menuItem19.Index = 12;
            menuItem19.Text = "-";
            // 
            // miLagerdaten
            // 
            miLagerdaten.Index = 13;
            miLagerdaten.Text = "Lager";
            miLagerdaten.Click += new System.EventHandler(miLagerdaten_Click);
            // 
            // miLagerbewegung
            // 
            miLagerbewegung.Index = 14;
            miLagerbewegung.Text = "Lagerauskunft";
            miLagerbewegung.Click += new System.EventHandler(miLagerbewegung_Click);
            // 
            // miLagermonitor
            // 
            miLagermonitor.Index = 15;
            miLagermonitor.Text = "Lagerbestände";
            miLagermonitor.Click += new System.EventHandler(miLagermonitor_Click);
            // 
            // miSerialSuche
            // 
            miSerialSuche.Index = 16;
            miSerialSuche.Text = "Serien-/Chargennummern";
            miSerialSuche.Click += new System.EventHandler(miSerialSuche_Click);
            // 
            // miInventur
            // 
            miInventur.Index = 17;
            miInventur.Text = "Inventur";
            miInventur.Click += new System.EventHandler(miInventur_Click);
            // 
            // menuItem50
            // 
            menuItem50.Index = 18;
            menuItem50.Text = "-";
            // 
            // miLagerBerichte
            // 
            miLagerBerichte.Index = 19;
            miLagerBerichte.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miUmsatzAnalyseArtikel,
									miABCArtikel,
									menuItem115,
									miLager_Berichtsgenerator,
                  miLager_LieferantenkatalogBerichte});
            miLagerBerichte.Text = "Berichte";
            // 
            // miUmsatzAnalyseArtikel
            // 
            miUmsatzAnalyseArtikel.Index = 0;
            miUmsatzAnalyseArtikel.Text = "ABC-Analyse Artikel nach Verkauf";
            miUmsatzAnalyseArtikel.Click += new System.EventHandler(miUmsatzAnalyseArtikel_Click);
            // 
            // miABCArtikel
            // 
            miABCArtikel.Index = 1;
            miABCArtikel.Text = "ABC-Analyse Artikel nach Kosten";
            miABCArtikel.Click += new System.EventHandler(miABCArtikel_Click);
            // 
            // menuItem115
            // 
            menuItem115.Index = 2;
            menuItem115.Text = "-";
            // 
            // miLager_Berichtsgenerator
            // 
            miLager_Berichtsgenerator.Index = 3;
            miLager_Berichtsgenerator.Text = "Artikel";
            miLager_Berichtsgenerator.Click += new System.EventHandler(miLager_Berichtsgenerator_Click);
            // 
            // miLager_LieferantenkatalogBerichte
            // 
            miLager_LieferantenkatalogBerichte.Index = 4;
            miLager_LieferantenkatalogBerichte.Text = "Lieferantenkatalog";
            miLager_LieferantenkatalogBerichte.Click += new System.EventHandler(miLager_LieferantenkatalogBerichte_Click);
            // 
            // menuItem43
            // 
            menuItem43.Index = 20;
            menuItem43.Text = "-";
            // 
            // miLagereinrichtung
            // 
            miLagereinrichtung.Index = 21;
            miLagereinrichtung.Text = "Einrichtung";
            miLagereinrichtung.Click += new System.EventHandler(miLagerstammdaten_Click);
            // 
            // miBuchhaltung
            // 
            miBuchhaltung.Index = 5;
            miBuchhaltung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miKassenblatt,
									miStandardbuchung,
									miVortragsbuchung,
									miOPBuchung,
									miDaueraufträge,
									miBelegverbuchung,
									menuItem61,
									miAnlagegut,
									menuItem62,
									miMahnwesen,
									miZahlungsverkehr,
									menuItem63,
									miAuswertungen,
									menuItem30,
									menuItem70,
									miBuchhaltungBerichte,
									menuItem117,
									miRechnungswesenDokumente,
									menuItem83,
									miControllingEinstellungen});
            miBuchhaltung.Text = "Rechnungs&wesen";
            // 
            // miKassenblatt
            // 
            miKassenblatt.Index = 0;
            miKassenblatt.Text = "Kassenbuchung";
            miKassenblatt.Click += new System.EventHandler(miKassenblatt_Click);
            // 
            // miStandardbuchung
            // 
            miStandardbuchung.Index = 1;
            miStandardbuchung.Text = "Standardbuchung";
            miStandardbuchung.Click += new System.EventHandler(miStandardbuchung_Click);
            // 
            // miVortragsbuchung
            // 
            miVortragsbuchung.Index = 2;
            miVortragsbuchung.Text = "Vortragsbuchung";
            miVortragsbuchung.Click += new System.EventHandler(miVortragsbuchung_Click);
            // 
            // miOPBuchung
            // 
            miOPBuchung.Index = 3;
            miOPBuchung.Text = "OP-Buchung";
            miOPBuchung.Click += new System.EventHandler(miOPBuchung_Click);
            // 
            // miDaueraufträge
            // 
            miDaueraufträge.Enabled = false;
            miDaueraufträge.Index = 4;
            miDaueraufträge.Text = "Daueraufträge";
            miDaueraufträge.Visible = false;
            // 
            // miBelegverbuchung
            // 
            miBelegverbuchung.Index = 5;
            miBelegverbuchung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miEingangsbelegBuchung,
									miAusgangsbelegBuchung});
            miBelegverbuchung.Text = "Belegbuchung";
            // 
            // miEingangsbelegBuchung
            // 
            miEingangsbelegBuchung.Index = 0;
            miEingangsbelegBuchung.Text = "Eingangsbelege";
            miEingangsbelegBuchung.Click += new System.EventHandler(miEingangsbelegBuchung_Click);
            // 
            // miAusgangsbelegBuchung
            // 
            miAusgangsbelegBuchung.Index = 1;
            miAusgangsbelegBuchung.Text = "Ausgangsbelege";
            miAusgangsbelegBuchung.Click += new System.EventHandler(miAusgangsbelegBuchung_Click);
            // 
            // menuItem61
            // 
            menuItem61.Index = 6;
            menuItem61.Text = "-";
            // 
            // miAnlagegut
            // 
            miAnlagegut.Index = 7;
            miAnlagegut.Text = "Anlagenbuchhaltung";
            miAnlagegut.Click += new System.EventHandler(miAnlagenbuchhaltung_Click);
            // 
            // menuItem62
            // 
            menuItem62.Index = 8;
            menuItem62.Text = "-";
            // 
            // miMahnwesen
            // 
            miMahnwesen.Index = 9;
            miMahnwesen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miMahnKunden,
									miMahnLieferanten});
            miMahnwesen.Text = "Mahnwesen";
            // 
            // miMahnKunden
            // 
            miMahnKunden.Index = 0;
            miMahnKunden.Text = "Kunden";
            miMahnKunden.Click += new System.EventHandler(miMahnKunden_Click);
            // 
            // miMahnLieferanten
            // 
            miMahnLieferanten.Index = 1;
            miMahnLieferanten.Text = "Lieferanten";
            miMahnLieferanten.Click += new System.EventHandler(miMahnLieferanten_Click);
            // 
            // miZahlungsverkehr
            // 
            miZahlungsverkehr.Index = 10;
            miZahlungsverkehr.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miZVBearbeitung,
									miZVVerbuchung});
            miZahlungsverkehr.Text = "Zahlungsverkehr";
            // 
            // miZVBearbeitung
            // 
            miZVBearbeitung.Index = 0;
            miZVBearbeitung.Text = "Bearbeitung";
            miZVBearbeitung.Click += new System.EventHandler(miZVBearbeitung_Click);
            // 
            // miZVVerbuchung
            // 
            miZVVerbuchung.Index = 1;
            miZVVerbuchung.Text = "Buchung";
            miZVVerbuchung.Click += new System.EventHandler(miZVVerbuchung_Click);
            // 
            // menuItem63
            // 
            menuItem63.Index = 11;
            menuItem63.Text = "-";
            // 
            // miAuswertungen
            // 
            miAuswertungen.Index = 12;
            miAuswertungen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miBuchungsjournal,
									miKontenblätter,
									miOffenePostenListen,
									miSummenSaldenListen,
									menuItem1,
									miUStVA,
									miUStErklärung,
									miZMeldung,
									menuItem2,
									miBWA,
									miBilanz,
									miGuV,
									miKostenstellenträger,
									menuItem8,
									miKennzahlen,
									menuItem36});
            miAuswertungen.Text = "Auswertungen";
            // 
            // miBuchungsjournal
            // 
            miBuchungsjournal.Index = 0;
            miBuchungsjournal.Text = "Buchungsjournal";
            miBuchungsjournal.Click += new System.EventHandler(miBuchungsjournal_Click);
            // 
            // miKontenblätter
            // 
            miKontenblätter.Index = 1;
            miKontenblätter.Text = "Kontenblätter";
            miKontenblätter.Click += new System.EventHandler(miKontenblätter_Click);
            // 
            // miOffenePostenListen
            // 
            miOffenePostenListen.Index = 2;
            miOffenePostenListen.Text = "Offene Posten Listen";
            miOffenePostenListen.Click += new System.EventHandler(miOffenePostenListen_Click);
            // 
            // miSummenSaldenListen
            // 
            miSummenSaldenListen.Index = 3;
            miSummenSaldenListen.Text = "Summen- und Saldenlisten";
            miSummenSaldenListen.Click += new System.EventHandler(miSummenSaldenListen_Click);
            // 
            // menuItem1
            // 
            menuItem1.Index = 4;
            menuItem1.Text = "-";
            // 
            // miUStVA
            // 
            miUStVA.Index = 5;
            miUStVA.Text = "Umsatzsteuer - Voranmeldung ";
            miUStVA.Click += new System.EventHandler(miUStVA_Click);
            // 
            // miUStErklärung
            // 
            miUStErklärung.Index = 6;
            miUStErklärung.Text = "Umsatzsteuererklärung";
            miUStErklärung.Click += new System.EventHandler(miUStErklärung_Click);
            // 
            // miZMeldung
            // 
            miZMeldung.Index = 7;
            miZMeldung.Text = "Zusammenfassende Meldung";
            miZMeldung.Click += new System.EventHandler(miZMeldung_Click);
            // 
            // menuItem2
            // 
            menuItem2.Index = 8;
            menuItem2.Text = "-";
            // 
            // miBWA
            // 
            miBWA.Index = 9;
            miBWA.Text = "Betriebswirtschaftliche Auswertung";
            miBWA.Click += new System.EventHandler(miBWA_Click);
            // 
            // miBilanz
            // 
            miBilanz.Index = 10;
            miBilanz.Text = "Bilanz";
            miBilanz.Click += new System.EventHandler(miBilanz_Click);
            // 
            // miGuV
            // 
            miGuV.Index = 11;
            miGuV.Text = "Gewinn- und Verlustrechnung";
            miGuV.Click += new System.EventHandler(miGuV_Click);
            // 
            // miKostenstellenträger
            // 
            miKostenstellenträger.Index = 12;
            miKostenstellenträger.Text = "Kostenstellen und -träger";
            miKostenstellenträger.Click += new System.EventHandler(miKostenstellenträger_Click);
            // 
            // menuItem8
            // 
            menuItem8.Index = 13;
            menuItem8.Text = "-";
            // 
            // miKennzahlen
            // 
            miKennzahlen.Index = 14;
            miKennzahlen.Text = "Kennzahlen";
            miKennzahlen.Click += new System.EventHandler(miKennzahlen_Click);
            // 
            // menuItem36
            // 
            menuItem36.Index = 15;
            menuItem36.Text = "-";
            // 
            // menuItem30
            // 
            menuItem30.Index = 13;
            menuItem30.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miPeriodenabschluss,
									miJahresabschluss});
            menuItem30.Text = "Periodenabschluss";
            // 
            // miPeriodenabschluss
            // 
            miPeriodenabschluss.Index = 0;
            miPeriodenabschluss.Text = "Periodenabschluss";
            miPeriodenabschluss.Click += new System.EventHandler(miPeriodenabschluss_Click);
            // 
            // miJahresabschluss
            // 
            miJahresabschluss.Index = 1;
            miJahresabschluss.Text = "Jahresabschluss";
            miJahresabschluss.Click += new System.EventHandler(miJahresabschluss_Click);
            // 
            // menuItem70
            // 
            menuItem70.Index = 14;
            menuItem70.Text = "-";
            // 
            // miBuchhaltungBerichte
            // 
            miBuchhaltungBerichte.Index = 15;
            miBuchhaltungBerichte.Text = "Berichte";
            miBuchhaltungBerichte.Click += new System.EventHandler(miBuchhaltungBerichte_Click);
            // 
            // menuItem117
            // 
            menuItem117.Index = 16;
            menuItem117.Text = "-";
            // 
            // miRechnungswesenDokumente
            // 
            miRechnungswesenDokumente.Index = 17;
            miRechnungswesenDokumente.Text = "Dokumente";
            miRechnungswesenDokumente.Click += new System.EventHandler(miRechnungswesenDokumente_Click);
            // 
            // menuItem83
            // 
            menuItem83.Index = 18;
            menuItem83.Text = "-";
            // 
            // miControllingEinstellungen
            // 
            miControllingEinstellungen.Index = 19;
            miControllingEinstellungen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miSitzungen,
									miKassenbuch,
									menuItem79,
									miSachkonten,
									miSteuerschlüssel,
									miDatevschlüssel,
									miZahlungsbedingungen,
									menuItem73,
									miKostenstellen,
									miKostenträger,
									miKostenbereiche,
									menuItem72,
									miBanken,
									menuItem14,
									miBuchhaltungseinrichtung,
									menuItem18,
									miAnlagenbuchhaltung,
									miAKategorien,
									menuItem20,
									miAuswertungEinrichtung,
									menuItem80});
            miControllingEinstellungen.Text = "Einrichtung";
            // 
            // miSitzungen
            // 
            miSitzungen.Index = 0;
            miSitzungen.Text = "Sitzungen";
            miSitzungen.Click += new System.EventHandler(miSitzungen_Click);
            // 
            // miKassenbuch
            // 
            miKassenbuch.Index = 1;
            miKassenbuch.Text = "Kassenbücher";
            miKassenbuch.Click += new System.EventHandler(miKassenbuch_Click);
            // 
            // menuItem79
            // 
            menuItem79.Index = 2;
            menuItem79.Text = "-";
            // 
            // miSachkonten
            // 
            miSachkonten.Index = 3;
            miSachkonten.Text = "Sachkonten";
            miSachkonten.Click += new System.EventHandler(miSachkonten_Click);
            // 
            // miSteuerschlüssel
            // 
            miSteuerschlüssel.Index = 4;
            miSteuerschlüssel.Text = "Steuerschlüssel";
            miSteuerschlüssel.Click += new System.EventHandler(miSteuerschlüssel_Click);
            // 
            // miDatevschlüssel
            // 
            miDatevschlüssel.Index = 5;
            miDatevschlüssel.Text = "Datevschlüssel";
            miDatevschlüssel.Click += new System.EventHandler(miDatevschlüssel_Click);
            // 
            // miZahlungsbedingungen
            // 
            miZahlungsbedingungen.Index = 6;
            miZahlungsbedingungen.Text = "Zahlungsbedingungen";
            miZahlungsbedingungen.Click += new System.EventHandler(miZahlungsbedingungen_Click);
            // 
            // menuItem73
            // 
            menuItem73.Index = 7;
            menuItem73.Text = "-";
            // 
            // miKostenstellen
            // 
            miKostenstellen.Index = 8;
            miKostenstellen.Text = "Kostenstellen";
            miKostenstellen.Click += new System.EventHandler(miKostenstellen_Click);
            // 
            // miKostenträger
            // 
            miKostenträger.Index = 9;
            miKostenträger.Text = "Kostenträger";
            miKostenträger.Click += new System.EventHandler(miKostenträger_Click);
            // 
            // miKostenbereiche
            // 
            miKostenbereiche.Index = 10;
            miKostenbereiche.Text = "Kostenbereiche";
            miKostenbereiche.Click += new System.EventHandler(miKostenbereiche_Click);
            // 
            // menuItem72
            // 
            menuItem72.Index = 11;
            menuItem72.Text = "-";
            // 
            // miBanken
            // 
            miBanken.Index = 12;
            miBanken.Text = "Banken";
            miBanken.Click += new System.EventHandler(miBanken_Click);
            // 
            // menuItem14
            // 
            menuItem14.Index = 13;
            menuItem14.Text = "-";
            // 
            // miBuchhaltungseinrichtung
            // 
            miBuchhaltungseinrichtung.Index = 14;
            miBuchhaltungseinrichtung.Text = "Finanzbuchhaltung";
            miBuchhaltungseinrichtung.Click += new System.EventHandler(miBuchhaltungseinrichtung_Click);
            // 
            // menuItem18
            // 
            menuItem18.Index = 15;
            menuItem18.Text = "-";
            // 
            // miAnlagenbuchhaltung
            // 
            miAnlagenbuchhaltung.Index = 16;
            miAnlagenbuchhaltung.Text = "Anlagenbuchhaltung";
            miAnlagenbuchhaltung.Click += new System.EventHandler(miAnlagenbuchhaltungEinrichtung_Click);
            // 
            // miAKategorien
            // 
            miAKategorien.Index = 17;
            miAKategorien.Text = "Anlagekategorien";
            miAKategorien.Click += new System.EventHandler(miAKategorien_Click);
            // 
            // menuItem20
            // 
            menuItem20.Index = 18;
            menuItem20.Text = "-";
            // 
            // miAuswertungEinrichtung
            // 
            miAuswertungEinrichtung.Index = 19;
            miAuswertungEinrichtung.Text = "Auswertung";
            miAuswertungEinrichtung.Click += new System.EventHandler(miAuswertungEinrichtung_Click);
            // 
            // menuItem80
            // 
            menuItem80.Index = 20;
            menuItem80.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miBilanzaufbau,
									miBWAAufbau,
									miUStEAufbau,
									miKontenkategorien});
            menuItem80.Text = "Auswertungsaufbau";
            // 
            // miBilanzaufbau
            // 
            miBilanzaufbau.Index = 0;
            miBilanzaufbau.Text = "Bilanz";
            miBilanzaufbau.Click += new System.EventHandler(miBilanzaufbau_Click);
            // 
            // miBWAAufbau
            // 
            miBWAAufbau.Index = 1;
            miBWAAufbau.Text = "BWA";
            miBWAAufbau.Click += new System.EventHandler(miBWAAufbau_Click);
            // 
            // miUStEAufbau
            // 
            miUStEAufbau.Index = 2;
            miUStEAufbau.Text = "Umsatzsteuererklärung";
            miUStEAufbau.Click += new System.EventHandler(miUStEAufbau_Click);
            // 
            // miKontenkategorien
            // 
            miKontenkategorien.Index = 3;
            miKontenkategorien.Text = "Kontenkategorien";
            miKontenkategorien.Click += new System.EventHandler(miKontenkategorien_Click);
            // 
            // menuItem51
            // 
            menuItem51.Index = 6;
            menuItem51.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miUnternehmensstruktur,
									miProjekte2,
									miMandantenDokumente,
									menuItem23,
									miAufgaben,
									menuItem34,
									menuItem31});
            menuItem51.Text = "Mana&gement";
            // 
            // miUnternehmensstruktur
            // 
            miUnternehmensstruktur.Index = 0;
            miUnternehmensstruktur.Text = "Unternehmensstruktur";
            miUnternehmensstruktur.Click += new System.EventHandler(miUnternehmensstruktur_Click);
            // 
            // miProjekte2
            // 
            miProjekte2.Index = 1;
            miProjekte2.Text = "Projekte";
            miProjekte2.Click += new System.EventHandler(miProjekte_Click);
            // 
            // miMandantenDokumente
            // 
            miMandantenDokumente.Index = 2;
            miMandantenDokumente.Text = "Dokumente";
            miMandantenDokumente.Click += new System.EventHandler(miMandantenDokumente_Click);
            // 
            // menuItem23
            // 
            menuItem23.Index = 3;
            menuItem23.Text = "-";
            // 
            // miAufgaben
            // 
            miAufgaben.Index = 4;
            miAufgaben.Text = "Aufgaben";
            miAufgaben.Click += new System.EventHandler(miAufgaben_Click);
            // 
            // menuItem34
            // 
            menuItem34.Index = 5;
            menuItem34.Text = "-";
            // 
            // menuItem31
            // 
            menuItem31.Enabled = false;
            menuItem31.Index = 6;
            menuItem31.Text = "Berichte";
            // 
            // miPersonal
            // 
            miPersonal.Index = 7;
            miPersonal.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miMitarbeiter,
									miLeiharbeiter,
									miBewerber,
								  menuItem75,
								  miArbeitsplätze,
								  miArbeitszeit,
									menuItem22,
								  menuItem108,
								  miAusstattung,
								  menuItem28,
								  miPersonalBerichte,
								  menuItem57,
								  miPersonalEinrichtung});
            miPersonal.Text = "&Personal";
            // 
            // miMitarbeiter
            // 
            miMitarbeiter.Index = 0;
            miMitarbeiter.Text = "Mitarbeiter";
            miMitarbeiter.Click += new System.EventHandler(miMitarbeiter_Click);
            // 
            // miLeiharbeiter
            // 
            miLeiharbeiter.Index = 1;
            miLeiharbeiter.Text = "Fremdpersonal";
            miLeiharbeiter.Click += new System.EventHandler(miLeiharbeiter_Click);
            // 
            // miBewerber
            // 
            miBewerber.Index = 2;
            miBewerber.Text = "Bewerber";
            miBewerber.Click += new System.EventHandler(miBewerber_Click);
            // 
            // menuItem75
            // 
            menuItem75.Index = 3;
            menuItem75.Text = "-";
            // 
            // miArbeitsplätze
            // 
            miArbeitsplätze.Index = 4;
            miArbeitsplätze.Text = "Arbeitsplätze";
            miArbeitsplätze.Click += new System.EventHandler(miArbeitsplätze_Click);
            // 
            // miArbeitszeit
            // 
            miArbeitszeit.Index = 5;
            miArbeitszeit.Text = "Zeitwirtschaft";
            miArbeitszeit.Click += new System.EventHandler(miArbeitszeit_Click);
            // 
            // menuItem22
            // 
            menuItem22.Index = 6;
            menuItem22.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									menuItem40,
									menuItem41,
									menuItem44});
            menuItem22.Text = "Schichtplanung";
            // 
            // menuItem40
            // 
            menuItem40.Index = 0;
            menuItem40.Text = "Betriebskalender";
            menuItem40.Click += new System.EventHandler(mIBetriebskalendar_Click);
            // 
            // menuItem41
            // 
            menuItem41.Index = 1;
            menuItem41.Text = "Schichtmodelle";
            menuItem41.Click += new System.EventHandler(mISchichtmodell_Click);
            // 
            // menuItem44
            // 
            menuItem44.Index = 2;
            menuItem44.Text = "Übersicht";
            menuItem44.Click += new System.EventHandler(miEinsatzPlanung_Click);
            // 
            // menuItem108
            // 
            menuItem108.Index = 7;
            menuItem108.Text = "-";
            // 
            // miAusstattung
            // 
            miAusstattung.Index = 8;
            miAusstattung.Text = "Ausstattung";
            miAusstattung.Click += new System.EventHandler(miAusstattung_Click);
            // 
            // menuItem28
            // 
            menuItem28.Index = 9;
            menuItem28.Text = "-";
            // 
            // miPersonalBerichte
            // 
            miPersonalBerichte.Enabled = false;
            miPersonalBerichte.Index = 10;
            miPersonalBerichte.Text = "Berichte";
            // 
            // menuItem57
            // 
            menuItem57.Index = 11;
            menuItem57.Text = "-";
            // 
            // miPersonalEinrichtung
            // 
            miPersonalEinrichtung.Index = 12;
            miPersonalEinrichtung.Text = "Einrichtung";
            miPersonalEinrichtung.Click += new System.EventHandler(miPersonalEinrichtung_Click);
            // 
            // miProduktion
            // 
            miProduktion.Index = 8;
            miProduktion.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									menuItem12,
									miPlanung,
									menuItem5,
									miFertigung,
									miProdListen,
									menuItem10,
									menuItem46,
									miGrobplanung,
									miPlantafel,
									miLEF,
									miSeparatorPPS3,
									miTerminalAktivieren,
                  menuItem4,
									miProduktion_Berichte,
                  menuItem110,
									miPPSEinrichtung});
            miProduktion.Text = "P&roduktion";
            // 
            // menuItem12
            // 
            menuItem12.Index = 0;
            menuItem12.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									   mIMaschinen,
									   miMaschPool,
									   menuItem13,
									   miWerkzeuge,
									   menuItem106,
									   miPPSPersonal,
									   miLohnPool,
									   miArbeitskraftgruppe,
									   menuItem86,
									   menuItem102,
									   menuItem103,
									   miRessourcenKarten});
            menuItem12.Text = "Ressourcen";
            // 
            // mIMaschinen
            // 
            mIMaschinen.Index = 0;
            mIMaschinen.Text = "Maschinen";
            mIMaschinen.Click += new System.EventHandler(mIMaschinen_Click);
            // 
            // miMaschPool
            // 
            miMaschPool.Index = 1;
            miMaschPool.Text = "Maschinenpools";
            miMaschPool.Click += new System.EventHandler(miMaschPool_Click);
            // 
            // menuItem13
            // 
            menuItem13.Index = 2;
            menuItem13.Text = "-";
            // 
            // miWerkzeuge
            // 
            miWerkzeuge.Index = 3;
            miWerkzeuge.Text = "Werkzeuge";
            miWerkzeuge.Click += new System.EventHandler(miWerkzeuge_Click);
            // 
            // menuItem106
            // 
            menuItem106.Index = 4;
            menuItem106.Text = "-";
            // 
            // miPPSPersonal
            // 
            miPPSPersonal.Index = 5;
            miPPSPersonal.Text = "Arbeitskräfte";
            miPPSPersonal.Click += new System.EventHandler(miPPSPersonal_Click);
            // 
            // miLohnPool
            // 
            miLohnPool.Index = 6;
            miLohnPool.Text = "Arbeitskraftpools";
            miLohnPool.Click += new System.EventHandler(miLohnPool_Click);
            // 
            // miArbeitskraftgruppe
            // 
            miArbeitskraftgruppe.Index = 7;
            miArbeitskraftgruppe.Text = "Arbeitskraftgruppen";
            miArbeitskraftgruppe.Click += new System.EventHandler(miArbeitskraftgruppe_Click);
            // 
            // menuItem86
            // 
            menuItem86.Index = 8;
            menuItem86.Text = "-";
            // 
            // menuItem102
            // 
            menuItem102.Index = 9;
            menuItem102.Text = "Werkbereiche";
            menuItem102.Click += new System.EventHandler(miWerksbereich_Click);
            // 
            // menuItem103
            // 
            menuItem103.Index = 10;
            menuItem103.Text = "-";
            // 
            // miRessourcenKarten
            // 
            miRessourcenKarten.Index = 11;
            miRessourcenKarten.Text = "Ressourcenkarten";
            miRessourcenKarten.Click += new System.EventHandler(miRessourcenKarten_Click);
            // 
            // miPlanung
            // 
            miPlanung.Index = 1;
            miPlanung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miArbeitsgänge,
									miTechnologien,
									menuItem107,
									menuItem25});
            miPlanung.Text = "Arbeitsvorbereitung";
            // 
            // miArbeitsgänge
            // 
            miArbeitsgänge.Index = 0;
            miArbeitsgänge.Text = "Arbeitsgänge";
            miArbeitsgänge.Click += new System.EventHandler(miArbeitsgänge_Click);
            // 
            // miTechnologien
            // 
            miTechnologien.Index = 1;
            miTechnologien.Text = "Technologien";
            miTechnologien.Click += new System.EventHandler(miTechnologien_Click);
            // 
            // menuItem107
            // 
            menuItem107.Index = 2;
            menuItem107.Text = "-";
            // 
            // menuItem25
            // 
            menuItem25.Index = 3;
            menuItem25.Text = "Verantwortungsbereiche";
            menuItem25.Click += new System.EventHandler(miVerantwortungsBereicheClick);
            // 
            // menuItem5
            // 
            menuItem5.Index = 2;
            menuItem5.Text = "-";
            // 
            // miFertigung
            // 
            miFertigung.Index = 3;
            miFertigung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miFEAuftrag,
									miMaterialentnahme,
									miSchnellerfassung,
									miEinlagerungsverwaltung,
									miSollIstVergleich,
									miBDEKorrektur,
									miMaterialKorrektur2});
            miFertigung.Text = "Fertigung";
            // 
            // miFEAuftrag
            // 
            miFEAuftrag.Index = 0;
            miFEAuftrag.Text = "Fertigungsaufträge";
            miFEAuftrag.Click += new System.EventHandler(miFEAuftrag_Click);
            // 
            // miMaterialentnahme
            // 
            miMaterialentnahme.Index = 1;
            miMaterialentnahme.Text = "Materialscheine";
            miMaterialentnahme.Click += new System.EventHandler(miMaterialentnahme_Click);
            // 
            // miSchnellerfassung
            // 
            miSchnellerfassung.Index = 2;
            miSchnellerfassung.Text = "Betriebsdatenerfassung";
            miSchnellerfassung.Click += new System.EventHandler(miSchnellerfassung_Click);
            // 
            // miEinlagerungsverwaltung
            // 
            miEinlagerungsverwaltung.Index = 3;
            miEinlagerungsverwaltung.Text = "Einlagerungsverwaltung";
            miEinlagerungsverwaltung.Click += new System.EventHandler(miEinlagerungsverwaltung_Click);
            // 
            // miSollIstVergleich
            // 
            miSollIstVergleich.Index = 4;
            miSollIstVergleich.Text = "Soll-Ist-Vergleich";
            miSollIstVergleich.Click += new System.EventHandler(miSollIstVergleich_Click);
            // 
            // miBDEKorrektur
            // 
            miBDEKorrektur.Index = 5;
            miBDEKorrektur.Text = "BDE-Korrektur";
            miBDEKorrektur.Click += new System.EventHandler(miBDEKorrektur_Click);
            // 
            // miMaterialKorrektur2
            // 
            miMaterialKorrektur2.Index = 6;
            miMaterialKorrektur2.Text = "Materialentnahme-Korrektur";
            miMaterialKorrektur2.Click += new System.EventHandler(miMaterialKorrektur_Click);
            // 
            // miProdListen
            // 
            miProdListen.Index = 4;
            miProdListen.Text = "Produktionsliste";
            miProdListen.Click += new System.EventHandler(miProdListen_Click);
            // 
            // menuItem10
            // 
            menuItem10.Index = 5;
            menuItem10.Text = "-";
            // 
            // menuItem46
            // 
            menuItem46.Index = 6;
            menuItem46.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									menuItem47,
									menuItem48,
									menuItem49});
            menuItem46.Text = "Schichtplanung";
            // 
            // menuItem47
            // 
            menuItem47.Index = 0;
            menuItem47.Text = "Betriebskalender";
            menuItem47.Click += new System.EventHandler(mIBetriebskalendar_Click);
            // 
            // menuItem48
            // 
            menuItem48.Index = 1;
            menuItem48.Text = "Schichtmodelle";
            menuItem48.Click += new System.EventHandler(mISchichtmodell_Click);
            // 
            // menuItem49
            // 
            menuItem49.Index = 2;
            menuItem49.Text = "Übersicht";
            menuItem49.Click += new System.EventHandler(miEinsatzPlanung_Click);
            // 
            // miGrobplanung
            // 
            miGrobplanung.Index = 7;
            miGrobplanung.Text = "Grobplanung";
            miGrobplanung.Click += new System.EventHandler(miGrobplanung_Click);
            // 
            // miPlantafel
            // 
            miPlantafel.Index = 8;
            miPlantafel.Text = "Leitstand automatisch";
            miPlantafel.Click += new System.EventHandler(miPlantafel_Click);
            // 
            // miLEF
            // 
            miLEF.Index = 9;
            miLEF.Text = "Leitstand manuell";
            miLEF.Click += new System.EventHandler(miLEF_Click);
            // 
            // miSeparatorPPS3
            // 
            miSeparatorPPS3.Index = 10;
            miSeparatorPPS3.Text = "-";
            // 
            // miTerminalAktivieren
            // 
            miTerminalAktivieren.Index = 11;
            miTerminalAktivieren.Text = "Terminal";
            miTerminalAktivieren.Click += new System.EventHandler(miTerminalAktivieren_Click);
            // 
            // menuItem4
            // 
            menuItem4.Index = 12;
            menuItem4.Text = "-";
            // 
            // miProduktion_Berichte
            // 
            miProduktion_Berichte.Index = 13;
            miProduktion_Berichte.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									 miProduktion_Berichtemodul,
									 miProduktion_Spezialberichte});
            miProduktion_Berichte.Text = "Berichte";
            // 
            // miProduktion_Berichtemodul
            // 
            miProduktion_Berichtemodul.Index = 0;
            miProduktion_Berichtemodul.Text = "Berichtmodul";
            miProduktion_Berichtemodul.Click += new System.EventHandler(miProduktion_Berichtemodul_Click);
            // 
            // miProduktion_Spezialberichte
            // 
            miProduktion_Spezialberichte.Index = 1;
            miProduktion_Spezialberichte.Text = "Spezialberichte";
            miProduktion_Spezialberichte.Click += new System.EventHandler(miProduktion_Spezialberichte_Click);
            // 
            // menuItem110
            // 
            menuItem110.Index = 14;
            menuItem110.Text = "-";
            // 
            // miPPSEinrichtung
            // 
            miPPSEinrichtung.Index = 15;
            miPPSEinrichtung.Text = "Einrichtung";
            miPPSEinrichtung.Click += new System.EventHandler(miPPSEinrichtung_Click);
            // 
            // miLogistik
            // 
            miLogistik.Index = 9;
            miLogistik.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miTransportdienst,
									miLieferbedingungen,
									menuItem105,
									miFuhrpark,
									miFahrtenbuch,
									miReisen,
									miPakteVerfolgung,
									menuItem64,
									menuItem65,
									menuItem69,
									miWarenausgang,
									menuItem35,
									miWarennummern,
									miIntrastat,
									menuItem7,
									miPakete,
									miVerladung,
									miPackpläne,
									menuItem116,
									menuItem6,
									miLogistikEinrichtung});
            miLogistik.Text = "L&ogistik";
            // 
            // miTransportdienst
            // 
            miTransportdienst.Index = 0;
            miTransportdienst.Text = "Transportdienste";
            miTransportdienst.Click += new System.EventHandler(miTransportdienst_Click);
            // 
            // miLieferbedingungen
            // 
            miLieferbedingungen.Index = 1;
            miLieferbedingungen.Text = "Lieferbedingungen";
            miLieferbedingungen.Click += new System.EventHandler(miLieferbedingungen_Click);
            // 
            // menuItem105
            // 
            menuItem105.Index = 2;
            menuItem105.Text = "-";
            // 
            // miFuhrpark
            // 
            miFuhrpark.Index = 3;
            miFuhrpark.Text = "Fuhrpark";
            miFuhrpark.Click += new System.EventHandler(miFuhrpark_Click);
            // 
            // miFahrtenbuch
            // 
            miFahrtenbuch.Index = 4;
            miFahrtenbuch.Text = "Fahrtenbuch";
            miFahrtenbuch.Click += new System.EventHandler(miFahrtenbuch_Click);
            // 
            // miReisen
            // 
            miReisen.Index = 5;
            miReisen.Text = "Reisen";
            miReisen.Click += new System.EventHandler(miReisen_Click);
            // 
            // miPakteVerfolgung
            // 
            miPakteVerfolgung.Enabled = false;
            miPakteVerfolgung.Index = 6;
            miPakteVerfolgung.Text = "Paketverfolgung";
            miPakteVerfolgung.Visible = false;
            // 
            // menuItem64
            // 
            menuItem64.Enabled = false;
            menuItem64.Index = 7;
            menuItem64.Text = "Versicherung";
            menuItem64.Visible = false;
            // 
            // menuItem65
            // 
            menuItem65.Enabled = false;
            menuItem65.Index = 8;
            menuItem65.Text = "Verpackung";
            menuItem65.Visible = false;
            // 
            // menuItem69
            // 
            menuItem69.Enabled = false;
            menuItem69.Index = 9;
            menuItem69.Text = "Touren";
            menuItem69.Visible = false;
            // 
            // miWarenausgang
            // 
            miWarenausgang.Enabled = false;
            miWarenausgang.Index = 10;
            miWarenausgang.Text = "Warenausgang";
            miWarenausgang.Visible = false;
            // 
            // menuItem35
            // 
            menuItem35.Index = 11;
            menuItem35.Text = "-";
            // 
            // miWarennummern
            // 
            miWarennummern.Index = 12;
            miWarennummern.Text = "Warennummern";
            miWarennummern.Click += new System.EventHandler(miWarennummern_Click);
            // 
            // miIntrastat
            // 
            miIntrastat.Index = 13;
            miIntrastat.Text = "Intrastat";
            miIntrastat.Click += new System.EventHandler(miIntrastat_Click);
            // 
            // menuItem7
            // 
            menuItem7.Index = 14;
            menuItem7.Text = "-";
            // 
            // miPakete
            // 
            miPakete.Index = 15;
            miPakete.Text = "Versand";
            miPakete.Click += new System.EventHandler(miPakete_Click);
            // 
            // miVerladung
            // 
            miVerladung.Index = 16;
            miVerladung.Text = "Sendungen und Verladungen";
            miVerladung.Click += new System.EventHandler(miVerladung_Click);
            // 
            // miPackpläne
            // 
            miPackpläne.Index = 17;
            miPackpläne.Text = "Packpläne";
            miPackpläne.Click += new System.EventHandler(miPackpläne_Click);
            // 
            // menuItem116
            // 
            menuItem116.Index = 18;
            menuItem116.Text = "-";
            // 
            // menuItem6
            // 
            menuItem6.Enabled = false;
            menuItem6.Index = 19;
            menuItem6.Text = "Berichte";
            // 
            // miLogistikEinrichtung
            // 
            miLogistikEinrichtung.Index = 20;
            miLogistikEinrichtung.Text = "Einrichtung";
            miLogistikEinrichtung.Click += new System.EventHandler(miLogistikEinrichtung_Click);
            // 
            // miQMS
            // 
            miQMS.Index = 10;
            miQMS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									  miPrüfpläne,
									  miPrüfaufträge,
									  miPrüfmittel});
            miQMS.Text = "&QMS";
            // 
            // miPrüfpläne
            // 
            miPrüfpläne.Index = 0;
            miPrüfpläne.Text = "Prüfpläne";
            miPrüfpläne.Click += new System.EventHandler(miPrüfpläne_Click);
            // 
            // miPrüfaufträge
            // 
            miPrüfaufträge.Index = 1;
            miPrüfaufträge.Text = "Prüfaufträge";
            miPrüfaufträge.Click += new System.EventHandler(miPrüfaufträge_Click);
            // 
            // miPrüfmittel
            // 
            miPrüfmittel.Index = 2;
            miPrüfmittel.Text = "Prüfmittel";
            miPrüfmittel.Click += new System.EventHandler(miPrüfmittel_Click);
            // 
            // miPost
            // 
            miPost.Index = 11;
            miPost.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miPostbücher,
									miBriefdokumente,
									menuItem27,
									miEmails,
									menuItem85,
									miPosteinrichtung});
            miPost.Text = "Pos&t";
            // 
            // miPostbücher
            // 
            miPostbücher.Index = 0;
            miPostbücher.Text = "Postbücher";
            miPostbücher.Click += new System.EventHandler(miPostbücher_Click);
            // 
            // miBriefdokumente
            // 
            miBriefdokumente.Index = 1;
            miBriefdokumente.Text = "Briefdokumente";
            miBriefdokumente.Click += new System.EventHandler(miBriefdokumente_Click);
            // 
            // menuItem27
            // 
            menuItem27.Index = 2;
            menuItem27.Text = "-";
            // 
            // miEmails
            // 
            miEmails.Index = 3;
            miEmails.Text = "E-Mail senden..";
            miEmails.Click += new System.EventHandler(miEmails_Click);
            // 
            // menuItem85
            // 
            menuItem85.Index = 4;
            menuItem85.Text = "-";
            // 
            // miPosteinrichtung
            // 
            miPosteinrichtung.Index = 5;
            miPosteinrichtung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									  miPostbuchEinrichtung,
									  miBriefeEinrichtung});
            miPosteinrichtung.Text = "Einrichtung";
            // 
            // miPostbuchEinrichtung
            // 
            miPostbuchEinrichtung.Index = 0;
            miPostbuchEinrichtung.Text = "Postbuch";
            miPostbuchEinrichtung.Click += new System.EventHandler(miPostbuchEinrichtung_Click);
            // 
            // miBriefeEinrichtung
            // 
            miBriefeEinrichtung.Index = 1;
            miBriefeEinrichtung.Text = "Vorlagen";
            miBriefeEinrichtung.Click += new System.EventHandler(miBriefeEinrichtung_Click);
            // 
            // miService
            // 
            miService.Index = 12;
            miService.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									  miLizenzverwaltung});
            miService.Text = "&Service";
            miService.Visible = false;
            // 
            // miLizenzverwaltung
            // 
            miLizenzverwaltung.Index = 0;
            miLizenzverwaltung.Text = "Lizenzverwaltung";
            miLizenzverwaltung.Visible = false;
            miLizenzverwaltung.Click += new System.EventHandler(miLizenzverwaltung_Click);
            // 
            // miEigeneDateien
            // 
            miEigeneDateien.Index = 13;
            miEigeneDateien.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miMyAdress,
									menuItem68,
									miKalender,
									miTaschenrechner,
									menuItem9,
									miClipBoard});
            miEigeneDateien.Text = "My &Avenue";
            // 
            // miMyAdress
            // 
            miMyAdress.Index = 0;
            miMyAdress.Text = "MyAdress";
            miMyAdress.Click += new System.EventHandler(miMyAdress_Click);
            // 
            // menuItem68
            // 
            menuItem68.Index = 1;
            menuItem68.Text = "-";
            // 
            // miKalender
            // 
            miKalender.Index = 2;
            miKalender.Text = "Kalender";
            miKalender.Click += new System.EventHandler(miKalender_Click);
            // 
            // miTaschenrechner
            // 
            miTaschenrechner.Index = 3;
            miTaschenrechner.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            miTaschenrechner.Text = "Taschenrechner";
            miTaschenrechner.Click += new System.EventHandler(miTaschenrechner_Click);
            // 
            // menuItem9
            // 
            menuItem9.Enabled = false;
            menuItem9.Index = 4;
            menuItem9.Text = "Favouriten";
            menuItem9.Visible = false;
            // 
            // miClipBoard
            // 
            miClipBoard.Index = 5;
            miClipBoard.Text = "Notizbuch";
            miClipBoard.Click += new System.EventHandler(miClipBoard_Click);
            // 
            // miFenster
            // 
            miFenster.Index = 14;
            miFenster.MdiList = true;
            miFenster.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									 miKaskade,
									 miAnordnen,
									 miMinimieren,
									 menuItem98,
									 miHorizontalTeilen,
									 miVertikalTeilen,
									 miIconsAnordnen,
									 miSchließen});
            miFenster.Text = "&Fenster";
            // 
            // miKaskade
            // 
            miKaskade.Index = 0;
            miKaskade.Text = "Kaskadieren";
            miKaskade.Click += new System.EventHandler(miKaskade_Click);
            // 
            // miAnordnen
            // 
            miAnordnen.Index = 1;
            miAnordnen.Text = "Anordnen";
            miAnordnen.Click += new System.EventHandler(miAnordnen_Click);
            // 
            // miMinimieren
            // 
            miMinimieren.Index = 2;
            miMinimieren.Text = "Minimieren";
            miMinimieren.Click += new System.EventHandler(miMinimieren_Click);

            //
            // menuItem98
            //
            menuItem98.Index = 3;
            menuItem98.Text = "-";

            // 
            // miHorizontalTeilen
            // 
            miHorizontalTeilen.Index = 4;
            miHorizontalTeilen.Text = "Horizontal teilen";
            miHorizontalTeilen.Click += new System.EventHandler(miHorizontalTeilen_Click);
            // 
            // miVertikalTeilen
            // 
            miVertikalTeilen.Index = 5;
            miVertikalTeilen.Text = "Vertikal teilen";
            miVertikalTeilen.Click += new System.EventHandler(miVertikalTeilen_Click);
            // 
            // miIconsAnordnen
            // 
            miIconsAnordnen.Index = 6;
            miIconsAnordnen.Text = "Icons anordnen";
            miIconsAnordnen.Click += new System.EventHandler(miIconsAnordnen_Click);
            // 
            // miSchließen
            // 
            miSchließen.Index = 7;
            miSchließen.Text = "Alle schließen";
            miSchließen.Click += new System.EventHandler(miSchließen_Click);
            // 
            // miHilfe
            // 
            miHilfe.Index = 15;
            miHilfe.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									miHilfeWaWi,
									miHilfeFibu,
									miHilfePPS,
									miHilfeAdministration,
									menuItem54,
									miHilfeTastenkürzel,
									menuItem21,
									miNewsIndex,
									menuItem84,
									miBugsUndAnregungen,
									miFernwartung,
									menuItem67,
									miLizenzen,
									menuItem24,
									miInfoBenutzer,
									miAbout});
            miHilfe.Text = "&Hilfe";
            // 
            // miHilfeWaWi
            // 
            miHilfeWaWi.Index = 0;
            miHilfeWaWi.Text = "Hilfe Warenwirtschaft";
            miHilfeWaWi.Click += new System.EventHandler(miHilfeWaWi_Click);
            // 
            // miHilfeFibu
            // 
            miHilfeFibu.Index = 1;
            miHilfeFibu.Text = "Hilfe Rechnungswesen";
            miHilfeFibu.Click += new System.EventHandler(miHilfeFibu_Click);
            // 
            // miHilfePPS
            // 
            miHilfePPS.Index = 2;
            miHilfePPS.Text = "Hilfe Produktion";
            miHilfePPS.Click += new System.EventHandler(miHilfePPS_Click);
            // 
            // miHilfeAdministration
            // 
            miHilfeAdministration.Index = 3;
            miHilfeAdministration.Text = "Hilfe Administration";
            miHilfeAdministration.Click += new System.EventHandler(miHilfeAdministration_Click);
            // 
            // menuItem54
            // 
            menuItem54.Index = 4;
            menuItem54.Text = "-";
            // 
            // miHilfeTastenkürzel
            // 
            miHilfeTastenkürzel.Index = 5;
            miHilfeTastenkürzel.Text = "Hilfe Funktionen";
            miHilfeTastenkürzel.Click += new System.EventHandler(miHilfeTastenkürzel_Click);
            // 
            // menuItem21
            // 
            menuItem21.Index = 6;
            menuItem21.Text = "-";
            // 
            // miNewsIndex
            // 
            miNewsIndex.Index = 7;
            miNewsIndex.Text = "News";
            miNewsIndex.Click += new System.EventHandler(miNewsIndex_Click);
            // 
            // menuItem84
            // 
            menuItem84.Index = 8;
            menuItem84.Text = "-";
            // 
            // miBugsUndAnregungen
            // 
            miBugsUndAnregungen.Index = 9;
            miBugsUndAnregungen.Text = "Report senden";
            miBugsUndAnregungen.Click += new System.EventHandler(miBugsUndAnregungen_Click);
            // 
            // miFernwartung
            // 
            miFernwartung.Index = 10;
            miFernwartung.Text = "Fernwartung starten";
            miFernwartung.Click += new System.EventHandler(miFernwartung_Click);
            // 
            // menuItem67
            // 
            menuItem67.Index = 11;
            menuItem67.Text = "-";
            menuItem67.Visible = false;
            // 
            // miLizenzen
            // 
            miLizenzen.Index = 12;
            miLizenzen.Text = "Lizenzdatei";
            miLizenzen.Visible = false;
            miLizenzen.Click += new System.EventHandler(miLizenzen_Click);
            // 
            // menuItem24
            // 
            menuItem24.Index = 13;
            menuItem24.Text = "-";
            // 
            // miInfoBenutzer
            // 
            miInfoBenutzer.Index = 14;
            miInfoBenutzer.Text = "Info Benutzer / Lizenzen";
            miInfoBenutzer.Click += new System.EventHandler(miInfoBenutzer_Click);
            // 
            // miAbout
            // 
            miAbout.Index = 15;
            miAbout.Text = "Info Programm";
            miAbout.Click += new System.EventHandler(miAbout_Click);
            // 
            // menuItem97
            // 
            menuItem97.Index = -1;
            menuItem97.Text = "";
            // 
            // mdiClientController1
            // 
            mdiClientController1.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (140)), ((System.Byte) (140)), ((System.Byte) (140)));
            mdiClientController1.Image = ((System.Drawing.Image) (resources.GetObject("mdiClientController1.Image")));
            mdiClientController1.ParentForm = this;
            // 
            // fensterliste
            // 
            this.fensterliste.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fensterliste.Location = new System.Drawing.Point(0, 544);
            this.fensterliste.Name = "fensterliste";
            this.fensterliste.Size = new System.Drawing.Size(1016, 18);
            this.fensterliste.TabIndex = 3;
            
            // 
            // MainWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1016, 562);
            this.Controls.Add(this.fensterliste);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte) (0)));
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "MainWindow";
            this.Load+=new System.EventHandler(MainWindow_Load);
            this.MdiChildActivate += new System.EventHandler(MainWindow_MdiChildActivate);
            this.KeyDown+=new System.Windows.Forms.KeyEventHandler(MainWindow_KeyDown);
            this.ResumeLayout(false);

        }
    }
}
