#pragma warning disable 109

namespace Fenvito
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
   

    /// <summary>
    /// MainWindow.
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form
    {
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.miDatei = new System.Windows.Forms.MenuItem();
			this.miMandanten = new System.Windows.Forms.MenuItem();
			this.miMandantenwechsel = new System.Windows.Forms.MenuItem();
			this.menuItem90 = new System.Windows.Forms.MenuItem();
			this.miBenutzerverwaltung = new System.Windows.Forms.MenuItem();
			this.miGruppenverwaltung = new System.Windows.Forms.MenuItem();
			this.miProfile = new System.Windows.Forms.MenuItem();
			this.menuItem89 = new System.Windows.Forms.MenuItem();
			this.miAdministration = new System.Windows.Forms.MenuItem();
			this.miNummern = new System.Windows.Forms.MenuItem();
			this.miDokumente = new System.Windows.Forms.MenuItem();
			this.menuItem109 = new System.Windows.Forms.MenuItem();
			this.miSprachen = new System.Windows.Forms.MenuItem();
			this.menuItem56 = new System.Windows.Forms.MenuItem();
			this.miFormulare = new System.Windows.Forms.MenuItem();
			this.miFormulartor = new System.Windows.Forms.MenuItem();
			this.miSchnelldruck = new System.Windows.Forms.MenuItem();
			this.miNadeldrucker = new System.Windows.Forms.MenuItem();
			this.menuItem88 = new System.Windows.Forms.MenuItem();
			this.miZephirEinrichtung = new System.Windows.Forms.MenuItem();
			this.menuItem78 = new System.Windows.Forms.MenuItem();
			this.miSystemverwaltung = new System.Windows.Forms.MenuItem();
			this.miRohstoffpreise = new System.Windows.Forms.MenuItem();
			this.miWährungen = new System.Windows.Forms.MenuItem();
			this.miEinheiten = new System.Windows.Forms.MenuItem();
			this.menuItem93 = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.miKategorien = new System.Windows.Forms.MenuItem();
			this.miAnreden = new System.Windows.Forms.MenuItem();
			this.menuItem92 = new System.Windows.Forms.MenuItem();
			this.miOrt = new System.Windows.Forms.MenuItem();
			this.miLänder = new System.Windows.Forms.MenuItem();
			this.menuItem91 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.miBenutzerimport = new System.Windows.Forms.MenuItem();
			this.miImportKHKSage = new System.Windows.Forms.MenuItem();
			this.miCAD = new System.Windows.Forms.MenuItem();
			this.miXMLimp = new System.Windows.Forms.MenuItem();
			this.miXMLImport = new System.Windows.Forms.MenuItem();
			this.miStammartikelImportXML = new System.Windows.Forms.MenuItem();
			this.miTechnologieimport = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.miImport = new System.Windows.Forms.MenuItem();
			this.menuItem45 = new System.Windows.Forms.MenuItem();
			this.miImportVDA4905 = new System.Windows.Forms.MenuItem();
			this.miHistorieVDA4905 = new System.Windows.Forms.MenuItem();
			this.menuItem123 = new System.Windows.Forms.MenuItem();
			this.menuItem121 = new System.Windows.Forms.MenuItem();
			this.miStreamDB = new System.Windows.Forms.MenuItem();
			this.miTitel = new System.Windows.Forms.MenuItem();
			this.miAlbums = new System.Windows.Forms.MenuItem();
			this.miArtists = new System.Windows.Forms.MenuItem();
			this.miRoles = new System.Windows.Forms.MenuItem();
			this.miStreamDBSeparator = new System.Windows.Forms.MenuItem();
			this.miStreamDBAuswertung = new System.Windows.Forms.MenuItem();
			this.miImportHistorie = new System.Windows.Forms.MenuItem();
			this.miRotomat = new System.Windows.Forms.MenuItem();
			this.menuItem42 = new System.Windows.Forms.MenuItem();
			this.miDatanorm = new System.Windows.Forms.MenuItem();
			this.miDatev1 = new System.Windows.Forms.MenuItem();
			this.miEdifact = new System.Windows.Forms.MenuItem();
			this.miEdifactTA = new System.Windows.Forms.MenuItem();
			this.miEdifactVerzeichnis = new System.Windows.Forms.MenuItem();
			this.miEdifactSchnittstelle = new System.Windows.Forms.MenuItem();
			this.miFIBUExport = new System.Windows.Forms.MenuItem();
			this.miExportFIBUBuchungen = new System.Windows.Forms.MenuItem();
			this.miExportFiBuDaten = new System.Windows.Forms.MenuItem();
			this.miGDPdU = new System.Windows.Forms.MenuItem();
			this.miGDPdUBuchungen = new System.Windows.Forms.MenuItem();
			this.miXml = new System.Windows.Forms.MenuItem();
			this.menuItem94 = new System.Windows.Forms.MenuItem();
			this.miDienste = new System.Windows.Forms.MenuItem();
			this.miCustomizing = new System.Windows.Forms.MenuItem();
			this.miDynamischesMenüVerwalten = new System.Windows.Forms.MenuItem();
			this.menuItem82 = new System.Windows.Forms.MenuItem();
			this.miDynamischeSynapsenVerwalten = new System.Windows.Forms.MenuItem();
			this.miSynapsenVerwalten = new System.Windows.Forms.MenuItem();
			this.menuItem52 = new System.Windows.Forms.MenuItem();
			this.menuItem36 = new System.Windows.Forms.MenuItem();
			this.menuItem95 = new System.Windows.Forms.MenuItem();
			this.miLizenzManagement = new System.Windows.Forms.MenuItem();
			this.miLicenseLock = new System.Windows.Forms.MenuItem();
			this.miDuplikatsprüfung = new System.Windows.Forms.MenuItem();
			this.miTransactions = new System.Windows.Forms.MenuItem();
			this.menuItem111 = new System.Windows.Forms.MenuItem();
			this.miBelegSperrenFreigeben = new System.Windows.Forms.MenuItem();
			this.miBelegkonsistenzprüfung = new System.Windows.Forms.MenuItem();
			this.miLagerkonsistenzprüf = new System.Windows.Forms.MenuItem();
			this.miLagerReset = new System.Windows.Forms.MenuItem();
			this.miWaWiBelegeReset = new System.Windows.Forms.MenuItem();
			this.miMSprTextAnalyse = new System.Windows.Forms.MenuItem();
			this.miPDFExport_StüLi = new System.Windows.Forms.MenuItem();
			this.miAdminAnalyse = new System.Windows.Forms.MenuItem();
			this.miPerformance = new System.Windows.Forms.MenuItem();
			this.menuItem53 = new System.Windows.Forms.MenuItem();
			this.miDatevzurücksetzen = new System.Windows.Forms.MenuItem();
			this.miStammdaten = new System.Windows.Forms.MenuItem();
			this.miSachkontenbeschriftungen = new System.Windows.Forms.MenuItem();
			this.miBewegungsdaten = new System.Windows.Forms.MenuItem();
			this.miFakturaTransfer = new System.Windows.Forms.MenuItem();
			this.miRechungsnraktualisierung = new System.Windows.Forms.MenuItem();
			this.miSachkontoaktualisierung = new System.Windows.Forms.MenuItem();
			this.miSKRaktualisierung = new System.Windows.Forms.MenuItem();
			this.miDatevKorrektur = new System.Windows.Forms.MenuItem();
			this.menuItem118 = new System.Windows.Forms.MenuItem();
			this.miMehrfachkalk = new System.Windows.Forms.MenuItem();
			this.miKalkulationsumstellung = new System.Windows.Forms.MenuItem();
			this.miPPS_Migration = new System.Windows.Forms.MenuItem();
			this.miPPSKorrektur = new System.Windows.Forms.MenuItem();
			this.miRegExport = new System.Windows.Forms.MenuItem();
			this.miMaterialKorrektur = new System.Windows.Forms.MenuItem();
			this.miAlteFAlöschen = new System.Windows.Forms.MenuItem();
			this.miFLKorrektur = new System.Windows.Forms.MenuItem();
			this.miKreditlimit = new System.Windows.Forms.MenuItem();
			this.miKorrDokumentenpfade = new System.Windows.Forms.MenuItem();
			this.miNegLEOKorrektur = new System.Windows.Forms.MenuItem();
			this.miStdLagerKorrektur_SK = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.miGenerateSchema = new System.Windows.Forms.MenuItem();
			this.miTermineDeaktivieren = new System.Windows.Forms.MenuItem();
			this.miUhrzeit = new System.Windows.Forms.MenuItem();
			this.miSystemzeit = new System.Windows.Forms.MenuItem();
			this.miServerzeit = new System.Windows.Forms.MenuItem();
			this.miDevelopertoolsSeparator = new System.Windows.Forms.MenuItem();
			this.miBeenden = new System.Windows.Forms.MenuItem();
			this.miEinkauf = new System.Windows.Forms.MenuItem();
			this.miLieferanten = new System.Windows.Forms.MenuItem();
			this.miHersteller = new System.Windows.Forms.MenuItem();
			this.menuItem58 = new System.Windows.Forms.MenuItem();
			this.miEingangsBelege = new System.Windows.Forms.MenuItem();
			this.menuItem100 = new System.Windows.Forms.MenuItem();
			this.miBedarfsliste = new System.Windows.Forms.MenuItem();
			this.menuItem71 = new System.Windows.Forms.MenuItem();
			this.menuItem101 = new System.Windows.Forms.MenuItem();
			this.miVerträgeEK = new System.Windows.Forms.MenuItem();
			this.menuItem96 = new System.Windows.Forms.MenuItem();
			this.miRechnungseingangsbuch = new System.Windows.Forms.MenuItem();
			this.menuItem29 = new System.Windows.Forms.MenuItem();
			this.miEinkaufBerichte = new System.Windows.Forms.MenuItem();
			this.menuItem87 = new System.Windows.Forms.MenuItem();
			this.miLieferantenABCAnalyse = new System.Windows.Forms.MenuItem();
			this.menuItem112 = new System.Windows.Forms.MenuItem();
			this.miEinkauf_BerichteLieferanten = new System.Windows.Forms.MenuItem();
			this.miBestellobligoliste = new System.Windows.Forms.MenuItem();
			this.miEinkauf_BerichteEinkaufbelege = new System.Windows.Forms.MenuItem();
			this.miBestellübersicht = new System.Windows.Forms.MenuItem();
			this.menuItem59 = new System.Windows.Forms.MenuItem();
			this.miEinkaufEinrichtung = new System.Windows.Forms.MenuItem();
			this.miMarketing = new System.Windows.Forms.MenuItem();
			this.miAdressen = new System.Windows.Forms.MenuItem();
			this.miVerkaufsgebiete = new System.Windows.Forms.MenuItem();
			this.menuItem77 = new System.Windows.Forms.MenuItem();
			this.miTermine = new System.Windows.Forms.MenuItem();
			this.miKontakte = new System.Windows.Forms.MenuItem();
			this.miAktionen = new System.Windows.Forms.MenuItem();
			this.menuItem76 = new System.Windows.Forms.MenuItem();
			this.menuItem37 = new System.Windows.Forms.MenuItem();
			this.miKundenABCAnalyse = new System.Windows.Forms.MenuItem();
			this.menuItem114 = new System.Windows.Forms.MenuItem();
			this.miMarketing_BerichteKunden = new System.Windows.Forms.MenuItem();
			this.miVerkauf = new System.Windows.Forms.MenuItem();
			this.miVerkaufStammdaten = new System.Windows.Forms.MenuItem();
			this.menuItem66 = new System.Windows.Forms.MenuItem();
			this.miAuftrag = new System.Windows.Forms.MenuItem();
			this.menuItem60 = new System.Windows.Forms.MenuItem();
			this.miVertreter = new System.Windows.Forms.MenuItem();
			this.miProvisionsgruppen = new System.Windows.Forms.MenuItem();
			this.menuItem99 = new System.Windows.Forms.MenuItem();
			this.miVerträgeVK = new System.Windows.Forms.MenuItem();
			this.menuItem74 = new System.Windows.Forms.MenuItem();
			this.miRechnungsausgangsbuch = new System.Windows.Forms.MenuItem();
			this.miElekRechnung = new System.Windows.Forms.MenuItem();
			this.miBelegautomation = new System.Windows.Forms.MenuItem();
			this.miRechnungsautomation = new System.Windows.Forms.MenuItem();
			this.menuItem119 = new System.Windows.Forms.MenuItem();
			this.miKommissionierliste = new System.Windows.Forms.MenuItem();
			this.miLieferliste = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miKassensitzungen = new System.Windows.Forms.MenuItem();
			this.miKasse = new System.Windows.Forms.MenuItem();
			this.menuItem104 = new System.Windows.Forms.MenuItem();
			this.menuItem55 = new System.Windows.Forms.MenuItem();
			this.miKundenABCAnalyse2 = new System.Windows.Forms.MenuItem();
			this.menuItem113 = new System.Windows.Forms.MenuItem();
			this.miVerkauf_BerichteKunden = new System.Windows.Forms.MenuItem();
			this.miVerkauf_BerichteVerkaufsbelege = new System.Windows.Forms.MenuItem();
			this.menuItem39 = new System.Windows.Forms.MenuItem();
			this.miAuftragsliste = new System.Windows.Forms.MenuItem();
			this.miAuftragsübersicht = new System.Windows.Forms.MenuItem();
			this.miAuftragBericht = new System.Windows.Forms.MenuItem();
			this.menuItem81 = new System.Windows.Forms.MenuItem();
			this.miVerkaufEinrichtung = new System.Windows.Forms.MenuItem();
			this.miLager = new System.Windows.Forms.MenuItem();
			this.miArtikel = new System.Windows.Forms.MenuItem();
			this.miArtikelHistorie = new System.Windows.Forms.MenuItem();
			this.miMehrfachkalkulation = new System.Windows.Forms.MenuItem();
			this.miGebindemanagement = new System.Windows.Forms.MenuItem();
			this.menuItem32 = new System.Windows.Forms.MenuItem();
			this.miStücklisten = new System.Windows.Forms.MenuItem();
			this.miSLHistory = new System.Windows.Forms.MenuItem();
			this.menuItem33 = new System.Windows.Forms.MenuItem();
			this.miLieferantenkatalog = new System.Windows.Forms.MenuItem();
			this.miKundenkatalog = new System.Windows.Forms.MenuItem();
			this.miExportWebshop = new System.Windows.Forms.MenuItem();
			this.menuItem26 = new System.Windows.Forms.MenuItem();
			this.miArtikelOptionen = new System.Windows.Forms.MenuItem();
			this.miStaffeldefinitionen = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.miLagerdaten = new System.Windows.Forms.MenuItem();
			this.miLagerbewegung = new System.Windows.Forms.MenuItem();
			this.miLagermonitor = new System.Windows.Forms.MenuItem();
			this.miSerialSuche = new System.Windows.Forms.MenuItem();
			this.miInventur = new System.Windows.Forms.MenuItem();
			this.miHandheldWaWi = new System.Windows.Forms.MenuItem();
			this.miKardex = new System.Windows.Forms.MenuItem();
			this.miKardexEinrichtung = new System.Windows.Forms.MenuItem();
			this.miInitialabgleich = new System.Windows.Forms.MenuItem();
			this.miKardexAbgleich = new System.Windows.Forms.MenuItem();
			this.miKardexPPSKorrektur = new System.Windows.Forms.MenuItem();
			this.menuItem50 = new System.Windows.Forms.MenuItem();
			this.miLagerBerichte = new System.Windows.Forms.MenuItem();
			this.miUmsatzAnalyseArtikel = new System.Windows.Forms.MenuItem();
			this.miABCArtikel = new System.Windows.Forms.MenuItem();
			this.menuItem115 = new System.Windows.Forms.MenuItem();
			this.miLager_Berichtsgenerator = new System.Windows.Forms.MenuItem();
			this.miLager_LieferantenkatalogBerichte = new System.Windows.Forms.MenuItem();
			this.miVerkaufsstat = new System.Windows.Forms.MenuItem();
			this.menuItem43 = new System.Windows.Forms.MenuItem();
			this.miLagereinrichtung = new System.Windows.Forms.MenuItem();
			this.miBuchhaltung = new System.Windows.Forms.MenuItem();
			this.miKassenblatt = new System.Windows.Forms.MenuItem();
			this.miStandardbuchung = new System.Windows.Forms.MenuItem();
			this.miVortragsbuchung = new System.Windows.Forms.MenuItem();
			this.miOPBuchung = new System.Windows.Forms.MenuItem();
			this.miDaueraufträge = new System.Windows.Forms.MenuItem();
			this.miBelegverbuchung = new System.Windows.Forms.MenuItem();
			this.miEingangsbelegBuchung = new System.Windows.Forms.MenuItem();
			this.miAusgangsbelegBuchung = new System.Windows.Forms.MenuItem();
			this.menuItem61 = new System.Windows.Forms.MenuItem();
			this.miAnlagegut = new System.Windows.Forms.MenuItem();
			this.menuItem62 = new System.Windows.Forms.MenuItem();
			this.miMahnwesen = new System.Windows.Forms.MenuItem();
			this.miMahnKunden = new System.Windows.Forms.MenuItem();
			this.miMahnLieferanten = new System.Windows.Forms.MenuItem();
			this.miZahlungsverkehr = new System.Windows.Forms.MenuItem();
			this.miZVBearbeitung = new System.Windows.Forms.MenuItem();
			this.miZVVerbuchung = new System.Windows.Forms.MenuItem();
			this.menuItem63 = new System.Windows.Forms.MenuItem();
			this.miAuswertungen = new System.Windows.Forms.MenuItem();
			this.miKontenblätter = new System.Windows.Forms.MenuItem();
			this.miOffenePostenListen = new System.Windows.Forms.MenuItem();
			this.miSummenSaldenListen = new System.Windows.Forms.MenuItem();
			this.miBuchungsjournal = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miUmsatzsteuer = new System.Windows.Forms.MenuItem();
			this.miUStVA = new System.Windows.Forms.MenuItem();
			this.miUStErklärung = new System.Windows.Forms.MenuItem();
			this.miQSt = new System.Windows.Forms.MenuItem();
			this.miQStMeldung = new System.Windows.Forms.MenuItem();
			this.miQStMeldungGwSt = new System.Windows.Forms.MenuItem();
			this.miQStMeldungGwStJährlich = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.miBilanz = new System.Windows.Forms.MenuItem();
			this.miGuV = new System.Windows.Forms.MenuItem();
			this.miKapitalflussrechnung = new System.Windows.Forms.MenuItem();
			this.miFinanzlage = new System.Windows.Forms.MenuItem();
			this.miUnternehmensabschluss = new System.Windows.Forms.MenuItem();
			this.miBWA = new System.Windows.Forms.MenuItem();
			this.miZMeldung = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.miKostenstellenträger = new System.Windows.Forms.MenuItem();
			this.miKennzahlen = new System.Windows.Forms.MenuItem();
			this.menuItem30 = new System.Windows.Forms.MenuItem();
			this.miPeriodenabschluss = new System.Windows.Forms.MenuItem();
			this.miJahresabschluss = new System.Windows.Forms.MenuItem();
			this.menuItem70 = new System.Windows.Forms.MenuItem();
			this.miBuchhaltungBerichte = new System.Windows.Forms.MenuItem();
			this.menuItem117 = new System.Windows.Forms.MenuItem();
			this.miRechnungswesenDokumente = new System.Windows.Forms.MenuItem();
			this.menuItem83 = new System.Windows.Forms.MenuItem();
			this.miControllingEinstellungen = new System.Windows.Forms.MenuItem();
			this.miSitzungen = new System.Windows.Forms.MenuItem();
			this.miKassenbuch = new System.Windows.Forms.MenuItem();
			this.menuItem79 = new System.Windows.Forms.MenuItem();
			this.miSachkonten = new System.Windows.Forms.MenuItem();
			this.miSteuerschlüssel = new System.Windows.Forms.MenuItem();
			this.miQuellenSteuer = new System.Windows.Forms.MenuItem();
			this.miQuellenSteuerSchlüssel = new System.Windows.Forms.MenuItem();
			this.miQuellenSteuerEinrichtung = new System.Windows.Forms.MenuItem();
			this.miDatevschlüssel = new System.Windows.Forms.MenuItem();
			this.miZahlungsbedingungen = new System.Windows.Forms.MenuItem();
			this.menuItem73 = new System.Windows.Forms.MenuItem();
			this.miKostenstellen = new System.Windows.Forms.MenuItem();
			this.miKostenträger = new System.Windows.Forms.MenuItem();
			this.miKostenbereiche = new System.Windows.Forms.MenuItem();
			this.menuItem72 = new System.Windows.Forms.MenuItem();
			this.miBanken = new System.Windows.Forms.MenuItem();
			this.menuItem51 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.miBuchhaltungseinrichtung = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.miAnlagenbuchhaltung = new System.Windows.Forms.MenuItem();
			this.miAKategorien = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.miAuswertungEinrichtung = new System.Windows.Forms.MenuItem();
			this.menuItem80 = new System.Windows.Forms.MenuItem();
			this.miBilanzaufbau = new System.Windows.Forms.MenuItem();
			this.miBWAAufbau = new System.Windows.Forms.MenuItem();
			this.miAuswertungUmsatzsteuer = new System.Windows.Forms.MenuItem();
			this.miUStVAAufbau = new System.Windows.Forms.MenuItem();
			this.miUStEAufbau = new System.Windows.Forms.MenuItem();
			this.mitAuswertungQSt = new System.Windows.Forms.MenuItem();
			this.miQStAufbau = new System.Windows.Forms.MenuItem();
			this.miQStGwStAufbau = new System.Windows.Forms.MenuItem();
			this.miKontenkategorien = new System.Windows.Forms.MenuItem();
			this.miManagement = new System.Windows.Forms.MenuItem();
			this.miUnternehmensstruktur = new System.Windows.Forms.MenuItem();
			this.miProjekte2 = new System.Windows.Forms.MenuItem();
			this.miMandantenDokumente = new System.Windows.Forms.MenuItem();
			this.menuItem23 = new System.Windows.Forms.MenuItem();
			this.miAufgaben = new System.Windows.Forms.MenuItem();
			this.menuItem34 = new System.Windows.Forms.MenuItem();
			this.miÄnderungsübersicht = new System.Windows.Forms.MenuItem();
			this.menuItem31 = new System.Windows.Forms.MenuItem();
			this.miPersonal = new System.Windows.Forms.MenuItem();
			this.miMitarbeiter = new System.Windows.Forms.MenuItem();
			this.miLeiharbeiter = new System.Windows.Forms.MenuItem();
			this.miBewerber = new System.Windows.Forms.MenuItem();
			this.menuItem75 = new System.Windows.Forms.MenuItem();
			this.miArbeitsplätze = new System.Windows.Forms.MenuItem();
			this.miArbeitszeit = new System.Windows.Forms.MenuItem();
			this.menuItem22 = new System.Windows.Forms.MenuItem();
			this.menuItem40 = new System.Windows.Forms.MenuItem();
			this.menuItem41 = new System.Windows.Forms.MenuItem();
			this.menuItem44 = new System.Windows.Forms.MenuItem();
			this.menuItem108 = new System.Windows.Forms.MenuItem();
			this.miKontaktPers = new System.Windows.Forms.MenuItem();
			this.miAusstattung = new System.Windows.Forms.MenuItem();
			this.menuItem28 = new System.Windows.Forms.MenuItem();
			this.miPersonalBerichte = new System.Windows.Forms.MenuItem();
			this.menuItem57 = new System.Windows.Forms.MenuItem();
			this.miPersonalEinrichtung = new System.Windows.Forms.MenuItem();
			this.miProduktion = new System.Windows.Forms.MenuItem();
			this.menuItem46 = new System.Windows.Forms.MenuItem();
			this.menuItem47 = new System.Windows.Forms.MenuItem();
			this.menuItem48 = new System.Windows.Forms.MenuItem();
			this.menuItem49 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.miMaschinen = new System.Windows.Forms.MenuItem();
			this.miMaschPool = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.miWerkzeuge = new System.Windows.Forms.MenuItem();
			this.menuItem106 = new System.Windows.Forms.MenuItem();
			this.miPPSPersonal = new System.Windows.Forms.MenuItem();
			this.miLohnPool = new System.Windows.Forms.MenuItem();
			this.miArbeitskraftgruppe = new System.Windows.Forms.MenuItem();
			this.menuItem86 = new System.Windows.Forms.MenuItem();
			this.menuItem102 = new System.Windows.Forms.MenuItem();
			this.menuItem103 = new System.Windows.Forms.MenuItem();
			this.miRessourcenKarten = new System.Windows.Forms.MenuItem();
			this.miPlanung = new System.Windows.Forms.MenuItem();
			this.miArbeitsgänge = new System.Windows.Forms.MenuItem();
			this.miTechnologien = new System.Windows.Forms.MenuItem();
			this.menuItem107 = new System.Windows.Forms.MenuItem();
			this.menuItem25 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.miFertigung = new System.Windows.Forms.MenuItem();
			this.miFEAuftrag = new System.Windows.Forms.MenuItem();
			this.miMaterialentnahme = new System.Windows.Forms.MenuItem();
			this.miAuschussgruende = new System.Windows.Forms.MenuItem();
			this.miSchnellerfassung = new System.Windows.Forms.MenuItem();
			this.miEinlagerungsverwaltung = new System.Windows.Forms.MenuItem();
			this.miSollIstVergleich = new System.Windows.Forms.MenuItem();
			this.miBDEKorrektur = new System.Windows.Forms.MenuItem();
			this.miMaterialKorrektur2 = new System.Windows.Forms.MenuItem();
			this.miProdListen = new System.Windows.Forms.MenuItem();
			this.miTerminal = new System.Windows.Forms.MenuItem();
			this.miDET4000 = new System.Windows.Forms.MenuItem();
			this.miHandheldPPS = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.miGrobplanung = new System.Windows.Forms.MenuItem();
			this.miLeitstände = new System.Windows.Forms.MenuItem();
			this.miPlanungslisten = new System.Windows.Forms.MenuItem();
			this.miAgenda = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.miProduktion_Berichte = new System.Windows.Forms.MenuItem();
			this.miProduktion_Berichtemodul = new System.Windows.Forms.MenuItem();
			this.miProduktion_Spezialberichte = new System.Windows.Forms.MenuItem();
			this.menuItem110 = new System.Windows.Forms.MenuItem();
			this.miPPSEinrichtung = new System.Windows.Forms.MenuItem();
			this.miLogistik = new System.Windows.Forms.MenuItem();
			this.miTransportdienst = new System.Windows.Forms.MenuItem();
			this.miLieferbedingungen = new System.Windows.Forms.MenuItem();
			this.menuItem105 = new System.Windows.Forms.MenuItem();
			this.miFuhrpark = new System.Windows.Forms.MenuItem();
			this.miFahrtenbuch = new System.Windows.Forms.MenuItem();
			this.miReisen = new System.Windows.Forms.MenuItem();
			this.menuItem69 = new System.Windows.Forms.MenuItem();
			this.miPakteVerfolgung = new System.Windows.Forms.MenuItem();
			this.menuItem64 = new System.Windows.Forms.MenuItem();
			this.menuItem65 = new System.Windows.Forms.MenuItem();
			this.miWarenausgang = new System.Windows.Forms.MenuItem();
			this.menuItem35 = new System.Windows.Forms.MenuItem();
			this.miWarennummern = new System.Windows.Forms.MenuItem();
			this.miIntrastat = new System.Windows.Forms.MenuItem();
			this.menuItem54 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.miPakete = new System.Windows.Forms.MenuItem();
			this.miVerladung = new System.Windows.Forms.MenuItem();
			this.miPackpläne = new System.Windows.Forms.MenuItem();
			this.menuItem116 = new System.Windows.Forms.MenuItem();
			this.miKonsignationsmeldung = new System.Windows.Forms.MenuItem();
			this.miKonsignationsauskunft = new System.Windows.Forms.MenuItem();
			this.menuItem120 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.miLogistikEinrichtung = new System.Windows.Forms.MenuItem();
			this.miQMS = new System.Windows.Forms.MenuItem();
			this.miPrüfpläne = new System.Windows.Forms.MenuItem();
			this.miPrüfaufträge = new System.Windows.Forms.MenuItem();
			this.miPrüfmittel = new System.Windows.Forms.MenuItem();
			this.miPost = new System.Windows.Forms.MenuItem();
			this.miPostbücher = new System.Windows.Forms.MenuItem();
			this.miBriefdokumente = new System.Windows.Forms.MenuItem();
			this.menuItem27 = new System.Windows.Forms.MenuItem();
			this.miEmails = new System.Windows.Forms.MenuItem();
			this.menuItem85 = new System.Windows.Forms.MenuItem();
			this.miPosteinrichtung = new System.Windows.Forms.MenuItem();
			this.miPostbuchEinrichtung = new System.Windows.Forms.MenuItem();
			this.miBriefeEinrichtung = new System.Windows.Forms.MenuItem();
			this.miService = new System.Windows.Forms.MenuItem();
			this.miLizenzverwaltung = new System.Windows.Forms.MenuItem();
			this.miEigeneDateien = new System.Windows.Forms.MenuItem();
			this.miMyAdress = new System.Windows.Forms.MenuItem();
			this.menuItem68 = new System.Windows.Forms.MenuItem();
			this.miKalender = new System.Windows.Forms.MenuItem();
			this.miTaschenrechner = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.miClipBoard = new System.Windows.Forms.MenuItem();
			this.miFenster = new System.Windows.Forms.MenuItem();
			this.miKaskade = new System.Windows.Forms.MenuItem();
			this.miAnordnen = new System.Windows.Forms.MenuItem();
			this.miMinimieren = new System.Windows.Forms.MenuItem();
			this.menuItem98 = new System.Windows.Forms.MenuItem();
			this.miHorizontalTeilen = new System.Windows.Forms.MenuItem();
			this.miVertikalTeilen = new System.Windows.Forms.MenuItem();
			this.miIconsAnordnen = new System.Windows.Forms.MenuItem();
			this.miSchließen = new System.Windows.Forms.MenuItem();
			this.miHilfe = new System.Windows.Forms.MenuItem();
			this.miHandbuch = new System.Windows.Forms.MenuItem();
			this.menuItem21 = new System.Windows.Forms.MenuItem();
			this.miNewsIndex = new System.Windows.Forms.MenuItem();
			this.menuItem84 = new System.Windows.Forms.MenuItem();
			this.miLeitfadenInstallation = new System.Windows.Forms.MenuItem();
			this.menuItem38 = new System.Windows.Forms.MenuItem();
			this.miBugsUndAnregungen = new System.Windows.Forms.MenuItem();
			this.miFernwartung = new System.Windows.Forms.MenuItem();
			this.menuItem67 = new System.Windows.Forms.MenuItem();
			this.miLizenzen = new System.Windows.Forms.MenuItem();
			this.menuItem24 = new System.Windows.Forms.MenuItem();
			this.miInfoBenutzer = new System.Windows.Forms.MenuItem();
			this.miAbout = new System.Windows.Forms.MenuItem();
			this.menuItem97 = new System.Windows.Forms.MenuItem();
			this.mdiClientController1 = new Slusser.Components.MdiClientController();
			this.fensterliste = new FensterlistePanel();
			this.miLagerumbuchung = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDatei,
            this.miEinkauf,
            this.miMarketing,
            this.miVerkauf,
            this.miLager,
            this.miBuchhaltung,
            this.miManagement,
            this.miPersonal,
            this.miProduktion,
            this.miLogistik,
            this.miQMS,
            this.miPost,
            this.miService,
            this.miEigeneDateien,
            this.miFenster,
            this.miHilfe});
			// 
			// miDatei
			// 
			this.miDatei.Index = 0;
			this.miDatei.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miMandanten,
            this.miMandantenwechsel,
            this.menuItem90,
            this.miBenutzerverwaltung,
            this.miGruppenverwaltung,
            this.miProfile,
            this.menuItem89,
            this.miAdministration,
            this.menuItem78,
            this.miSystemverwaltung,
            this.menuItem91,
            this.menuItem11,
            this.menuItem42,
            this.menuItem94,
            this.miDienste,
            this.menuItem15,
            this.miGenerateSchema,
            this.miTermineDeaktivieren,
            this.miUhrzeit,
            this.miDevelopertoolsSeparator,
            this.miBeenden});
			this.miDatei.Text = "&Datei";
			// 
			// miMandanten
			// 
			this.miMandanten.Index = 0;
			this.miMandanten.Text = "&Mandanten";
			this.miMandanten.Click += new System.EventHandler(this.miMandanten_Click);
			// 
			// miMandantenwechsel
			// 
			this.miMandantenwechsel.Index = 1;
			this.miMandantenwechsel.Text = "Mandant &wechseln\tF4";
			this.miMandantenwechsel.Click += new System.EventHandler(this.miMandantenwechsel_Click);
			// 
			// menuItem90
			// 
			this.menuItem90.Index = 2;
			this.menuItem90.Text = "-";
			// 
			// miBenutzerverwaltung
			// 
			this.miBenutzerverwaltung.Index = 3;
			this.miBenutzerverwaltung.Text = "&Benutzer";
			this.miBenutzerverwaltung.Click += new System.EventHandler(this.miBenutzerverwaltung_Click);
			// 
			// miGruppenverwaltung
			// 
			this.miGruppenverwaltung.Index = 4;
			this.miGruppenverwaltung.Text = "&Gruppen";
			this.miGruppenverwaltung.Click += new System.EventHandler(this.miGruppenverwaltung_Click);
			// 
			// miProfile
			// 
			this.miProfile.Index = 5;
			this.miProfile.Text = "Profile verwalten";
			this.miProfile.Click += new System.EventHandler(this.miProfile_Click);
			// 
			// menuItem89
			// 
			this.menuItem89.Index = 6;
			this.menuItem89.Text = "-";
			// 
			// miAdministration
			// 
			this.miAdministration.Index = 7;
			this.miAdministration.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miNummern,
            this.miDokumente,
            this.menuItem109,
            this.miSprachen,
            this.menuItem56,
            this.miFormulare,
            this.miFormulartor,
            this.miSchnelldruck,
            this.miNadeldrucker,
            this.menuItem88,
            this.miZephirEinrichtung});
			this.miAdministration.Text = "&Administration";
			// 
			// miNummern
			// 
			this.miNummern.Index = 0;
			this.miNummern.Text = "&Nummernkreise";
			this.miNummern.Click += new System.EventHandler(this.miNummern_Click);
			// 
			// miDokumente
			// 
			this.miDokumente.Index = 1;
			this.miDokumente.Text = "&Dokumentenpfade";
			this.miDokumente.Click += new System.EventHandler(this.miDokumente_Click);
			// 
			// menuItem109
			// 
			this.menuItem109.Index = 2;
			this.menuItem109.Text = "-";
			// 
			// miSprachen
			// 
			this.miSprachen.Index = 3;
			this.miSprachen.Text = "Sprachen";
			this.miSprachen.Click += new System.EventHandler(this.miSprachen_Click);
			// 
			// menuItem56
			// 
			this.menuItem56.Index = 4;
			this.menuItem56.Text = "-";
			// 
			// miFormulare
			// 
			this.miFormulare.Index = 5;
			this.miFormulare.Text = "&Formulare";
			this.miFormulare.Click += new System.EventHandler(this.miFormulare_Click);
			// 
			// miFormulartor
			// 
			this.miFormulartor.Index = 6;
			this.miFormulartor.Text = "Formulart&or";
			this.miFormulartor.Visible = false;
			this.miFormulartor.Click += new System.EventHandler(this.miFormulartor_Click);
			// 
			// miSchnelldruck
			// 
			this.miSchnelldruck.Index = 7;
			this.miSchnelldruck.Text = "&Schnelldruck";
			this.miSchnelldruck.Click += new System.EventHandler(this.miSchnelldruck_Click);
			// 
			// miNadeldrucker
			// 
			this.miNadeldrucker.Index = 8;
			this.miNadeldrucker.Text = "Nadel&drucker";
			this.miNadeldrucker.Click += new System.EventHandler(this.miNadeldrucker_Click);
			// 
			// menuItem88
			// 
			this.menuItem88.Index = 9;
			this.menuItem88.Text = "-";
			// 
			// miZephirEinrichtung
			// 
			this.miZephirEinrichtung.Index = 10;
			this.miZephirEinrichtung.Text = "Zephir &Einrichtung";
			this.miZephirEinrichtung.Click += new System.EventHandler(this.miZephirEinrichtung_Click);
			// 
			// menuItem78
			// 
			this.menuItem78.Index = 8;
			this.menuItem78.Text = "-";
			// 
			// miSystemverwaltung
			// 
			this.miSystemverwaltung.Index = 9;
			this.miSystemverwaltung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miRohstoffpreise,
            this.miWährungen,
            this.miEinheiten,
            this.menuItem93,
            this.menuItem17,
            this.miKategorien,
            this.miAnreden,
            this.menuItem92,
            this.miOrt,
            this.miLänder});
			this.miSystemverwaltung.Text = "&Stammdaten";
			// 
			// miRohstoffpreise
			// 
			this.miRohstoffpreise.Index = 0;
			this.miRohstoffpreise.Text = "Rohstoffpreise";
			this.miRohstoffpreise.Click += new System.EventHandler(this.miRohstoffpreise_Click);
			// 
			// miWährungen
			// 
			this.miWährungen.Index = 1;
			this.miWährungen.Text = "Währungen";
			this.miWährungen.Click += new System.EventHandler(this.miWährungen_Click);
			// 
			// miEinheiten
			// 
			this.miEinheiten.Index = 2;
			this.miEinheiten.Text = "Einheiten";
			this.miEinheiten.Click += new System.EventHandler(this.miEinheiten_Click);
			// 
			// menuItem93
			// 
			this.menuItem93.Index = 3;
			this.menuItem93.Text = "-";
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 4;
			this.menuItem17.Text = "Textbausteine";
			this.menuItem17.Click += new System.EventHandler(this.miTextModule_Click);
			// 
			// miKategorien
			// 
			this.miKategorien.Index = 5;
			this.miKategorien.Text = "Kategorien";
			this.miKategorien.Click += new System.EventHandler(this.miKategorien_Click);
			// 
			// miAnreden
			// 
			this.miAnreden.Index = 6;
			this.miAnreden.Text = "Anreden";
			this.miAnreden.Click += new System.EventHandler(this.miAnreden_Click);
			// 
			// menuItem92
			// 
			this.menuItem92.Index = 7;
			this.menuItem92.Text = "-";
			// 
			// miOrt
			// 
			this.miOrt.Index = 8;
			this.miOrt.Text = "Orte";
			this.miOrt.Click += new System.EventHandler(this.miOrt_Click);
			// 
			// miLänder
			// 
			this.miLänder.Index = 9;
			this.miLänder.Text = "Länder";
			this.miLänder.Click += new System.EventHandler(this.miLänder_Click);
			// 
			// menuItem91
			// 
			this.menuItem91.Index = 10;
			this.menuItem91.Text = "-";
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 11;
			this.menuItem11.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miBenutzerimport,
            this.miImportKHKSage,
            this.miCAD,
            this.miXMLimp,
            this.miTechnologieimport,
            this.menuItem16,
            this.miImportVDA4905,
            this.miHistorieVDA4905,
            this.menuItem123,
            this.menuItem121,
            this.miStreamDB,
            this.miRotomat});
			this.menuItem11.Text = "&Import";
			// 
			// miBenutzerimport
			// 
			this.miBenutzerimport.Index = 0;
			this.miBenutzerimport.Text = "ASCII";
			this.miBenutzerimport.Click += new System.EventHandler(this.miBenutzerimport_Click);
			// 
			// miImportKHKSage
			// 
			this.miImportKHKSage.Index = 1;
			this.miImportKHKSage.Text = "KHK Sage";
			this.miImportKHKSage.Click += new System.EventHandler(this.miImportKHKSage_Click);
			// 
			// miCAD
			// 
			this.miCAD.Index = 2;
			this.miCAD.Text = "STEP";
			this.miCAD.Click += new System.EventHandler(this.miCAD_Click);
			// 
			// miXMLimp
			// 
			this.miXMLimp.Index = 3;
			this.miXMLimp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miXMLImport,
            this.miStammartikelImportXML});
			this.miXMLimp.Text = "XML";
			// 
			// miXMLImport
			// 
			this.miXMLImport.Index = 0;
			this.miXMLImport.Text = "XML-Import";
			this.miXMLImport.Click += new System.EventHandler(this.miXMLImport_Click);
			// 
			// miStammartikelImportXML
			// 
			this.miStammartikelImportXML.Index = 1;
			this.miStammartikelImportXML.Text = "Stammartikel-Import";
			this.miStammartikelImportXML.Click += new System.EventHandler(this.miStammartikelImportXML_Click);
			// 
			// miTechnologieimport
			// 
			this.miTechnologieimport.Index = 4;
			this.miTechnologieimport.Text = "Technologie-Import";
			this.miTechnologieimport.Click += new System.EventHandler(this.miTechnologieimport_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 5;
			this.menuItem16.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miImport,
            this.menuItem45});
			this.menuItem16.Text = "ZEPHIR Projekt";
			// 
			// miImport
			// 
			this.miImport.Enabled = false;
			this.miImport.Index = 0;
			this.miImport.Text = "ab 8.0.10";
			this.miImport.Click += new System.EventHandler(this.miImport_Click);
			// 
			// menuItem45
			// 
			this.menuItem45.Enabled = false;
			this.menuItem45.Index = 1;
			this.menuItem45.Text = "ab 9.0";
			// 
			// miImportVDA4905
			// 
			this.miImportVDA4905.Index = 6;
			this.miImportVDA4905.Text = "Lieferabrufe VDA4905";
			this.miImportVDA4905.Click += new System.EventHandler(this.miImportVDA4905_Click);
			// 
			// miHistorieVDA4905
			// 
			this.miHistorieVDA4905.Index = 7;
			this.miHistorieVDA4905.Text = "Lieferabrufe VDA4905 Historie";
			this.miHistorieVDA4905.Click += new System.EventHandler(this.miHistorieVDA4905_Click);
			// 
			// menuItem123
			// 
			this.menuItem123.Index = 8;
			this.menuItem123.Text = "-";
			// 
			// menuItem121
			// 
			this.menuItem121.Index = 9;
			this.menuItem121.Text = "Hilfsdienste für Artikel";
			this.menuItem121.Click += new System.EventHandler(this.menuItem121_Click);
			// 
			// miStreamDB
			// 
			this.miStreamDB.Index = 10;
			this.miStreamDB.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miTitel,
            this.miAlbums,
            this.miArtists,
            this.miRoles,
            this.miStreamDBSeparator,
            this.miStreamDBAuswertung,
            this.miImportHistorie});
			this.miStreamDB.Text = "StreamDB";
			// 
			// miTitel
			// 
			this.miTitel.Index = 0;
			this.miTitel.Text = "Titel";
			this.miTitel.Click += new System.EventHandler(this.miTitel_Click);
			// 
			// miAlbums
			// 
			this.miAlbums.Index = 1;
			this.miAlbums.Text = "Albums";
			this.miAlbums.Click += new System.EventHandler(this.miAlbums_Click);
			// 
			// miArtists
			// 
			this.miArtists.Index = 2;
			this.miArtists.Text = "Artists";
			this.miArtists.Click += new System.EventHandler(this.miArtists_Click);
			// 
			// miRoles
			// 
			this.miRoles.Index = 3;
			this.miRoles.Text = "Rollen";
			this.miRoles.Click += new System.EventHandler(this.miRoles_Click);
			// 
			// miStreamDBSeparator
			// 
			this.miStreamDBSeparator.Index = 4;
			this.miStreamDBSeparator.Text = "-";
			// 
			// miStreamDBAuswertung
			// 
			this.miStreamDBAuswertung.Index = 5;
			this.miStreamDBAuswertung.Text = "Auswertung";
			this.miStreamDBAuswertung.Click += new System.EventHandler(this.miStreamDBAuswertung_Click);
			// 
			// miImportHistorie
			// 
			this.miImportHistorie.Index = 6;
			this.miImportHistorie.Text = "Importhistorie";
			this.miImportHistorie.Click += new System.EventHandler(this.miImportHistorie_Click);
			// 
			// miRotomat
			// 
			this.miRotomat.Index = 11;
			this.miRotomat.Text = "Rotomat-Datenabgleich";
			this.miRotomat.Click += new System.EventHandler(this.miRotomat_Click);
			// 
			// menuItem42
			// 
			this.menuItem42.Index = 12;
			this.menuItem42.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDatanorm,
            this.miDatev1,
            this.miEdifact,
            this.miFIBUExport,
            this.miGDPdU,
            this.miGDPdUBuchungen,
            this.miXml});
			this.menuItem42.Text = "&Export";
			// 
			// miDatanorm
			// 
			this.miDatanorm.Enabled = false;
			this.miDatanorm.Index = 0;
			this.miDatanorm.Text = "Datanorm";
			this.miDatanorm.Visible = false;
			// 
			// miDatev1
			// 
			this.miDatev1.Index = 1;
			this.miDatev1.Text = "DATEV";
			this.miDatev1.Click += new System.EventHandler(this.miDatev_Click);
			// 
			// miEdifact
			// 
			this.miEdifact.Index = 2;
			this.miEdifact.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miEdifactTA,
            this.miEdifactVerzeichnis,
            this.miEdifactSchnittstelle});
			this.miEdifact.Text = "EDIFACT";
			this.miEdifact.Click += new System.EventHandler(this.miEdifact_Click);
			// 
			// miEdifactTA
			// 
			this.miEdifactTA.Index = 0;
			this.miEdifactTA.Text = "Transaktionen";
			this.miEdifactTA.Click += new System.EventHandler(this.miEdifactTA_Click);
			// 
			// miEdifactVerzeichnis
			// 
			this.miEdifactVerzeichnis.Index = 1;
			this.miEdifactVerzeichnis.Text = "Verzeichnis-Import";
			this.miEdifactVerzeichnis.Click += new System.EventHandler(this.miEdifactVerzeichnis_Click);
			// 
			// miEdifactSchnittstelle
			// 
			this.miEdifactSchnittstelle.Index = 2;
			this.miEdifactSchnittstelle.Text = "Schnittstelle";
			this.miEdifactSchnittstelle.Click += new System.EventHandler(this.miEdifactSchnittstelle_Click);
			// 
			// miFIBUExport
			// 
			this.miFIBUExport.Index = 3;
			this.miFIBUExport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miExportFIBUBuchungen,
            this.miExportFiBuDaten});
			this.miFIBUExport.Text = "FIBU Datenexport";
			// 
			// miExportFIBUBuchungen
			// 
			this.miExportFIBUBuchungen.Index = 0;
			this.miExportFIBUBuchungen.Text = "Export Buchungen";
			this.miExportFIBUBuchungen.Click += new System.EventHandler(this.miExportFIBUBuchungen_Click);
			// 
			// miExportFiBuDaten
			// 
			this.miExportFiBuDaten.Index = 1;
			this.miExportFiBuDaten.Text = "Export FIBU-Daten";
			this.miExportFiBuDaten.Click += new System.EventHandler(this.miExportFiBuDaten_Click);
			// 
			// miGDPdU
			// 
			this.miGDPdU.Index = 4;
			this.miGDPdU.Text = "GoBD Belege";
			this.miGDPdU.Click += new System.EventHandler(this.miGDPdU_Click);
			// 
			// miGDPdUBuchungen
			// 
			this.miGDPdUBuchungen.Index = 5;
			this.miGDPdUBuchungen.Text = "GoBD Buchungen";
			this.miGDPdUBuchungen.Click += new System.EventHandler(this.miGDPdUBuchungen_Click);
			// 
			// miXml
			// 
			this.miXml.Index = 6;
			this.miXml.Text = "XML";
			this.miXml.Click += new System.EventHandler(this.miXml_Click);
			// 
			// menuItem94
			// 
			this.menuItem94.Index = 13;
			this.menuItem94.Text = "-";
			// 
			// miDienste
			// 
			this.miDienste.Index = 14;
			this.miDienste.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miCustomizing,
            this.menuItem95,
            this.miLizenzManagement,
            this.miLicenseLock,
            this.miDuplikatsprüfung,
            this.miTransactions,
            this.menuItem111,
            this.miBelegSperrenFreigeben,
            this.miBelegkonsistenzprüfung,
            this.miLagerkonsistenzprüf,
            this.miLagerumbuchung,
            this.miLagerReset,
            this.miWaWiBelegeReset,
            this.miMSprTextAnalyse,
            this.miPDFExport_StüLi,
            this.miAdminAnalyse,
            this.miPerformance,
            this.menuItem53,
            this.miDatevzurücksetzen,
            this.miFakturaTransfer,
            this.miRechungsnraktualisierung,
            this.miSachkontoaktualisierung,
            this.miSKRaktualisierung,
            this.miDatevKorrektur,
            this.menuItem118,
            this.miMehrfachkalk,
            this.miKalkulationsumstellung,
            this.miPPS_Migration,
            this.miPPSKorrektur,
            this.miRegExport,
            this.miMaterialKorrektur,
            this.miAlteFAlöschen,
            this.miFLKorrektur,
            this.miKreditlimit,
            this.miKorrDokumentenpfade,
            this.miNegLEOKorrektur,
            this.miStdLagerKorrektur_SK});
			this.miDienste.Text = "&Dienste";
			// 
			// miCustomizing
			// 
			this.miCustomizing.Index = 0;
			this.miCustomizing.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDynamischesMenüVerwalten,
            this.menuItem82,
            this.miDynamischeSynapsenVerwalten,
            this.miSynapsenVerwalten,
            this.menuItem52,
            this.menuItem36});
			this.miCustomizing.Text = "Customizing";
			// 
			// miDynamischesMenüVerwalten
			// 
			this.miDynamischesMenüVerwalten.Index = 0;
			this.miDynamischesMenüVerwalten.Text = "Dynamisches Menü";
			this.miDynamischesMenüVerwalten.Click += new System.EventHandler(this.miDynamischesMenüVerwalten_Click);
			// 
			// menuItem82
			// 
			this.menuItem82.Index = 1;
			this.menuItem82.Text = "-";
			// 
			// miDynamischeSynapsenVerwalten
			// 
			this.miDynamischeSynapsenVerwalten.Index = 2;
			this.miDynamischeSynapsenVerwalten.Text = "Dynamische Steuerelemente";
			this.miDynamischeSynapsenVerwalten.Click += new System.EventHandler(this.miDynSynapsenVerwalten_Click);
			// 
			// miSynapsenVerwalten
			// 
			this.miSynapsenVerwalten.Index = 3;
			this.miSynapsenVerwalten.Text = "Synapsen";
			this.miSynapsenVerwalten.Click += new System.EventHandler(this.miSynapsenVerwalten_Click);
			// 
			// menuItem52
			// 
			this.menuItem52.Index = 4;
			this.menuItem52.Text = "-";
			// 
			// menuItem36
			// 
			this.menuItem36.Index = 5;
			this.menuItem36.Text = "OP-Mahnung-Korrektur";
			this.menuItem36.Click += new System.EventHandler(this.miOpMahnungKorrektur_Click);
			// 
			// menuItem95
			// 
			this.menuItem95.Index = 1;
			this.menuItem95.Text = "-";
			// 
			// miLizenzManagement
			// 
			this.miLizenzManagement.Index = 2;
			this.miLizenzManagement.Text = "Lizenzen";
			this.miLizenzManagement.Click += new System.EventHandler(this.miLizenzManagement_Click);
			// 
			// miLicenseLock
			// 
			this.miLicenseLock.Index = 3;
			this.miLicenseLock.Text = "Lizenzen lokal sperren";
			this.miLicenseLock.Visible = false;
			this.miLicenseLock.Click += new System.EventHandler(this.miLicenseLock_Click);
			// 
			// miDuplikatsprüfung
			// 
			this.miDuplikatsprüfung.Index = 4;
			this.miDuplikatsprüfung.Text = "Duplikatsprüfung";
			this.miDuplikatsprüfung.Click += new System.EventHandler(this.miDuplikatsprüfung_Click);
			// 
			// miTransactions
			// 
			this.miTransactions.Index = 5;
			this.miTransactions.Text = "Laufende Transaktionen";
			this.miTransactions.Click += new System.EventHandler(this.miTransactions_Click);
			// 
			// menuItem111
			// 
			this.menuItem111.Index = 6;
			this.menuItem111.Text = "-";
			// 
			// miBelegSperrenFreigeben
			// 
			this.miBelegSperrenFreigeben.Index = 7;
			this.miBelegSperrenFreigeben.Text = "Belegsperren freigeben";
			this.miBelegSperrenFreigeben.Click += new System.EventHandler(this.miBelegSperrenFreigeben_Click);
			// 
			// miBelegkonsistenzprüfung
			// 
			this.miBelegkonsistenzprüfung.Index = 8;
			this.miBelegkonsistenzprüfung.Text = "Beleganalyse";
			this.miBelegkonsistenzprüfung.Click += new System.EventHandler(this.miBelegkonsistenzprüfung_Click);
			// 
			// miLagerkonsistenzprüf
			// 
			this.miLagerkonsistenzprüf.Index = 9;
			this.miLagerkonsistenzprüf.Text = "Lageranalyse";
			this.miLagerkonsistenzprüf.Click += new System.EventHandler(this.miLagerkonsistenzprüf_Click);
			// 
			// miLagerReset
			// 
			this.miLagerReset.Enabled = false;
			this.miLagerReset.Index = 11;
			this.miLagerReset.Text = "Lagerbestände zurücksetzen";
			this.miLagerReset.Click += new System.EventHandler(this.miLagerReset_Click);
			// 
			// miWaWiBelegeReset
			// 
			this.miWaWiBelegeReset.Enabled = false;
			this.miWaWiBelegeReset.Index = 12;
			this.miWaWiBelegeReset.Text = "Alle  Ein-/Verkaufsbelege löschen";
			this.miWaWiBelegeReset.Click += new System.EventHandler(this.miWaWiBelegeReset_Click);
			// 
			// miMSprTextAnalyse
			// 
			this.miMSprTextAnalyse.Index = 13;
			this.miMSprTextAnalyse.Text = "Mehrsprachentextanalyse";
			this.miMSprTextAnalyse.Click += new System.EventHandler(this.miMSprTextAnalyse_Click);
			// 
			// miPDFExport_StüLi
			// 
			this.miPDFExport_StüLi.Index = 14;
			this.miPDFExport_StüLi.Text = "PDF-Export Stücklisten (VALNEFEN)";
			this.miPDFExport_StüLi.Click += new System.EventHandler(this.miPDFExport_StüLi_Click);
			// 
			// miAdminAnalyse
			// 
			this.miAdminAnalyse.Enabled = false;
			this.miAdminAnalyse.Index = 16;
			this.miAdminAnalyse.Text = "Analyse für Administratoren";
			this.miAdminAnalyse.Click += new System.EventHandler(this.miAdminAnalyse_Click);
			// 
			// miPerformance
			// 
			this.miPerformance.Index = 17;
			this.miPerformance.Text = "Performance-Anzeige";
			this.miPerformance.Click += new System.EventHandler(this.miPerformance_Click);
			// 
			// menuItem53
			// 
			this.menuItem53.Index = 18;
			this.menuItem53.Text = "-";
			// 
			// miDatevzurücksetzen
			// 
			this.miDatevzurücksetzen.Index = 19;
			this.miDatevzurücksetzen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miStammdaten,
            this.miSachkontenbeschriftungen,
            this.miBewegungsdaten});
			this.miDatevzurücksetzen.Text = "DATEV zurücksetzen";
			// 
			// miStammdaten
			// 
			this.miStammdaten.Index = 0;
			this.miStammdaten.Text = "Stammdaten Debitoren/Kreditoren";
			this.miStammdaten.Click += new System.EventHandler(this.miStammdaten_Click);
			// 
			// miSachkontenbeschriftungen
			// 
			this.miSachkontenbeschriftungen.Index = 1;
			this.miSachkontenbeschriftungen.Text = "Sachkontenbeschriftungen";
			this.miSachkontenbeschriftungen.Click += new System.EventHandler(this.miSachkontenbeschriftungen_Click);
			// 
			// miBewegungsdaten
			// 
			this.miBewegungsdaten.Index = 2;
			this.miBewegungsdaten.Text = "Bewegungsdaten";
			this.miBewegungsdaten.Click += new System.EventHandler(this.miBewegungsdaten_Click);
			// 
			// miFakturaTransfer
			// 
			this.miFakturaTransfer.Index = 18;
			this.miFakturaTransfer.Text = "Mehrwertsteuerumstellung";
			this.miFakturaTransfer.Click += new System.EventHandler(this.miFakturaTransfer_Click);
			// 
			// miRechungsnraktualisierung
			// 
			this.miRechungsnraktualisierung.Index = 19;
			this.miRechungsnraktualisierung.Text = "Belegnummernpool zurücksetzen";
			this.miRechungsnraktualisierung.Click += new System.EventHandler(this.miRechnungsnummernAktualisieren_Click);
			// 
			// miSachkontoaktualisierung
			// 
			this.miSachkontoaktualisierung.Index = 20;
			this.miSachkontoaktualisierung.Text = "Sach- und Personenkonten validieren";
			this.miSachkontoaktualisierung.Click += new System.EventHandler(this.miSachkontenAktualisieren_Click);
			// 
			// miSKRaktualisierung
			// 
			this.miSKRaktualisierung.Index = 21;
			this.miSKRaktualisierung.Text = "Sachkontenrahmen aktualisieren";
			this.miSKRaktualisierung.Click += new System.EventHandler(this.miSKRaktualsieren_Click);
			// 
			// miDatevKorrektur
			// 
			this.miDatevKorrektur.Index = 22;
			this.miDatevKorrektur.Text = "DATEV Korrektur";
			this.miDatevKorrektur.Click += new System.EventHandler(this.miDatevKorrektur_Click);
			// 
			// menuItem118
			// 
			this.menuItem118.Index = 23;
			this.menuItem118.Text = "-";
			// 
			// miMehrfachkalk
			// 
			this.miMehrfachkalk.Index = 24;
			this.miMehrfachkalk.Text = "Mehrfachkalkulation - Lieferantenartikel";
			this.miMehrfachkalk.Click += new System.EventHandler(this.miMehrfachkalk_Click);
			// 
			// miKalkulationsumstellung
			// 
			this.miKalkulationsumstellung.Index = 25;
			this.miKalkulationsumstellung.Text = "Kalkulationsumstellung";
			this.miKalkulationsumstellung.Visible = false;
			this.miKalkulationsumstellung.Click += new System.EventHandler(this.miKalkulationsumstellung_Click);
			// 
			// miPPS_Migration
			// 
			this.miPPS_Migration.Index = 26;
			this.miPPS_Migration.Text = "PPS-Migration";
			this.miPPS_Migration.Visible = false;
			this.miPPS_Migration.Click += new System.EventHandler(this.miPPS_Migration_Click);
			// 
			// miPPSKorrektur
			// 
			this.miPPSKorrektur.Index = 27;
			this.miPPSKorrektur.Text = "PPS-Korrektur";
			this.miPPSKorrektur.Visible = false;
			this.miPPSKorrektur.Click += new System.EventHandler(this.miPPSKorrektur_Click);
			// 
			// miRegExport
			// 
			this.miRegExport.Index = 28;
			this.miRegExport.Text = "Registry Exportieren";
			this.miRegExport.Visible = false;
			this.miRegExport.Click += new System.EventHandler(this.miRegExport_Click);
			// 
			// miMaterialKorrektur
			// 
			this.miMaterialKorrektur.Index = 29;
			this.miMaterialKorrektur.Text = "Materialentnahme-Korrektur";
			this.miMaterialKorrektur.Click += new System.EventHandler(this.miMaterialKorrektur_Click);
			// 
			// miAlteFAlöschen
			// 
			this.miAlteFAlöschen.Index = 30;
			this.miAlteFAlöschen.Text = "Alte Fertigungsaufträge löschen";
			this.miAlteFAlöschen.Click += new System.EventHandler(this.miAlteFAlöschen_Click);
			// 
			// miFLKorrektur
			// 
			this.miFLKorrektur.Index = 31;
			this.miFLKorrektur.Text = "Korrektur Fremdleistungspositionen";
			this.miFLKorrektur.Click += new System.EventHandler(this.miFLKorrektur_Click);
			// 
			// miKreditlimit
			// 
			this.miKreditlimit.Index = 32;
			this.miKreditlimit.Text = "Kreditlimit anpassen";
			this.miKreditlimit.Click += new System.EventHandler(this.miKreditlimit_Click);
			// 
			// miKorrDokumentenpfade
			// 
			this.miKorrDokumentenpfade.Index = 33;
			this.miKorrDokumentenpfade.Text = "Korrektur Dokumentenpfade";
			this.miKorrDokumentenpfade.Visible = false;
			this.miKorrDokumentenpfade.Click += new System.EventHandler(this.miKorrDokumentenpfade_Click);
			// 
			// miNegLEOKorrektur
			// 
			this.miNegLEOKorrektur.Index = 34;
			this.miNegLEOKorrektur.Text = "Korrektur neg. Lagerobjekte";
			this.miNegLEOKorrektur.Click += new System.EventHandler(this.miNegLEOKorrektur_Click);
			// 
			// miStdLagerKorrektur_SK
			// 
			this.miStdLagerKorrektur_SK.Index = 35;
			this.miStdLagerKorrektur_SK.Text = "Standardlager-Korrektur";
			this.miStdLagerKorrektur_SK.Click += new System.EventHandler(this.miStdLagerKorrektur_SK_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 15;
			this.menuItem15.Text = "-";
			// 
			// miGenerateSchema
			// 
			this.miGenerateSchema.Index = 16;
			this.miGenerateSchema.Text = "Schema erzeugen";
			// 
			// miTermineDeaktivieren
			// 
			this.miTermineDeaktivieren.Index = 17;
			this.miTermineDeaktivieren.Text = "Termine deaktivieren";
			this.miTermineDeaktivieren.Click += new System.EventHandler(this.miTermineDeaktivieren_Click);
			// 
			// miUhrzeit
			// 
			this.miUhrzeit.Index = 18;
			this.miUhrzeit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miSystemzeit,
            this.miServerzeit});
			this.miUhrzeit.Text = "Uhrzeit";
			// 
			// miSystemzeit
			// 
			this.miSystemzeit.Index = 0;
			this.miSystemzeit.Text = "lokale Systemzeit verwenden";
			this.miSystemzeit.Click += new System.EventHandler(this.miSystemzeit_Click);
			// 
			// miServerzeit
			// 
			this.miServerzeit.Index = 1;
			this.miServerzeit.Text = "Serverzeit neu abrufen";
			this.miServerzeit.Click += new System.EventHandler(this.miServerzeit_Click);
			// 
			// miDevelopertoolsSeparator
			// 
			this.miDevelopertoolsSeparator.Index = 19;
			this.miDevelopertoolsSeparator.Text = "-";
			// 
			// miBeenden
			// 
			this.miBeenden.Index = 20;
			this.miBeenden.Text = "B&eenden";
			this.miBeenden.Click += new System.EventHandler(this.miClose_Click);
			// 
			// miEinkauf
			// 
			this.miEinkauf.Index = 1;
			this.miEinkauf.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miLieferanten,
            this.miHersteller,
            this.menuItem58,
            this.miEingangsBelege,
            this.menuItem100,
            this.miBedarfsliste,
            this.menuItem71,
            this.menuItem101,
            this.miVerträgeEK,
            this.menuItem96,
            this.miRechnungseingangsbuch,
            this.menuItem29,
            this.miEinkaufBerichte,
            this.menuItem59,
            this.miEinkaufEinrichtung});
			this.miEinkauf.Text = "&Einkauf";
			// 
			// miLieferanten
			// 
			this.miLieferanten.Index = 0;
			this.miLieferanten.Text = "Lieferanten";
			this.miLieferanten.Click += new System.EventHandler(this.miLieferanten_Click);
			// 
			// miHersteller
			// 
			this.miHersteller.Index = 1;
			this.miHersteller.Text = "Hersteller";
			this.miHersteller.Click += new System.EventHandler(this.miHersteller_Click);
			// 
			// menuItem58
			// 
			this.menuItem58.Index = 2;
			this.menuItem58.Text = "-";
			// 
			// miEingangsBelege
			// 
			this.miEingangsBelege.Index = 3;
			this.miEingangsBelege.Text = "Einkaufsbelege";
			this.miEingangsBelege.Click += new System.EventHandler(this.miEingangsBelege_Click);
			// 
			// menuItem100
			// 
			this.menuItem100.Index = 4;
			this.menuItem100.Text = "-";
			// 
			// miBedarfsliste
			// 
			this.miBedarfsliste.Index = 5;
			this.miBedarfsliste.Text = "Bedarfsliste";
			this.miBedarfsliste.Click += new System.EventHandler(this.miBedarfsliste_Click);
			// 
			// menuItem71
			// 
			this.menuItem71.Index = 6;
			this.menuItem71.Text = "Disposition";
			this.menuItem71.Click += new System.EventHandler(this.miDisposition_Click);
			// 
			// menuItem101
			// 
			this.menuItem101.Index = 7;
			this.menuItem101.Text = "-";
			// 
			// miVerträgeEK
			// 
			this.miVerträgeEK.Index = 8;
			this.miVerträgeEK.Text = "Verträge";
			this.miVerträgeEK.Click += new System.EventHandler(this.miVerträgeEK_Click);
			// 
			// menuItem96
			// 
			this.menuItem96.Index = 9;
			this.menuItem96.Text = "-";
			// 
			// miRechnungseingangsbuch
			// 
			this.miRechnungseingangsbuch.Index = 10;
			this.miRechnungseingangsbuch.Text = "Rechnungseingangsbuch";
			this.miRechnungseingangsbuch.Click += new System.EventHandler(this.miRechnungseingangsbuch_Click);
			// 
			// menuItem29
			// 
			this.menuItem29.Index = 11;
			this.menuItem29.Text = "-";
			// 
			// miEinkaufBerichte
			// 
			this.miEinkaufBerichte.Index = 12;
			this.miEinkaufBerichte.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem87,
            this.miLieferantenABCAnalyse,
            this.menuItem112,
            this.miEinkauf_BerichteLieferanten,
            this.miBestellobligoliste,
            this.miEinkauf_BerichteEinkaufbelege,
            this.miBestellübersicht});
			this.miEinkaufBerichte.Text = "Berichte";
			// 
			// menuItem87
			// 
			this.menuItem87.Enabled = false;
			this.menuItem87.Index = 0;
			this.menuItem87.Text = "Bestellungslisten";
			this.menuItem87.Visible = false;
			// 
			// miLieferantenABCAnalyse
			// 
			this.miLieferantenABCAnalyse.Index = 1;
			this.miLieferantenABCAnalyse.Text = "Lieferanten ABC-Analyse";
			this.miLieferantenABCAnalyse.Click += new System.EventHandler(this.miLieferantenABCAnalyse_Click);
			// 
			// menuItem112
			// 
			this.menuItem112.Index = 2;
			this.menuItem112.Text = "-";
			// 
			// miEinkauf_BerichteLieferanten
			// 
			this.miEinkauf_BerichteLieferanten.Index = 3;
			this.miEinkauf_BerichteLieferanten.Text = "Lieferanten";
			this.miEinkauf_BerichteLieferanten.Click += new System.EventHandler(this.miEinkauf_BerichteLieferanten_Click);
			// 
			// miBestellobligoliste
			// 
			this.miBestellobligoliste.Index = 4;
			this.miBestellobligoliste.Text = "Bestellobligoliste";
			this.miBestellobligoliste.Click += new System.EventHandler(this.miBestellobligoliste_Click);
			// 
			// miEinkauf_BerichteEinkaufbelege
			// 
			this.miEinkauf_BerichteEinkaufbelege.Index = 5;
			this.miEinkauf_BerichteEinkaufbelege.Text = "Einkaufsbelege";
			this.miEinkauf_BerichteEinkaufbelege.Click += new System.EventHandler(this.miEinkauf_Berichtsgenerator_Click);
			// 
			// miBestellübersicht
			// 
			this.miBestellübersicht.Index = 6;
			this.miBestellübersicht.Text = "Bestellübersicht";
			this.miBestellübersicht.Click += new System.EventHandler(this.miBestellübersicht_Click);
			// 
			// menuItem59
			// 
			this.menuItem59.Index = 13;
			this.menuItem59.Text = "-";
			// 
			// miEinkaufEinrichtung
			// 
			this.miEinkaufEinrichtung.Index = 14;
			this.miEinkaufEinrichtung.Text = "Einrichtung";
			this.miEinkaufEinrichtung.Click += new System.EventHandler(this.miEinkaufEinrichtung_Click);
			// 
			// miMarketing
			// 
			this.miMarketing.Index = 2;
			this.miMarketing.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAdressen,
            this.miVerkaufsgebiete,
            this.menuItem77,
            this.miTermine,
            this.miKontakte,
            this.miAktionen,
            this.menuItem76,
            this.menuItem37});
			this.miMarketing.Text = "&Marketing";
			// 
			// miAdressen
			// 
			this.miAdressen.Index = 0;
			this.miAdressen.Text = "Adressen";
			this.miAdressen.Click += new System.EventHandler(this.miAdressen_Click);
			// 
			// miVerkaufsgebiete
			// 
			this.miVerkaufsgebiete.Index = 1;
			this.miVerkaufsgebiete.Text = "Verkaufsgebiete";
			this.miVerkaufsgebiete.Click += new System.EventHandler(this.miVerkaufsgebiete_Click);
			// 
			// menuItem77
			// 
			this.menuItem77.Index = 2;
			this.menuItem77.Text = "-";
			// 
			// miTermine
			// 
			this.miTermine.Index = 3;
			this.miTermine.Text = "Termine";
			this.miTermine.Click += new System.EventHandler(this.miTermine_Click);
			// 
			// miKontakte
			// 
			this.miKontakte.Index = 4;
			this.miKontakte.Text = "Kontakte";
			this.miKontakte.Click += new System.EventHandler(this.miKontakte_Click);
			// 
			// miAktionen
			// 
			this.miAktionen.Index = 5;
			this.miAktionen.Text = "Aktionen";
			this.miAktionen.Click += new System.EventHandler(this.miAktionen_Click);
			// 
			// menuItem76
			// 
			this.menuItem76.Index = 6;
			this.menuItem76.Text = "-";
			// 
			// menuItem37
			// 
			this.menuItem37.Index = 7;
			this.menuItem37.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miKundenABCAnalyse,
            this.menuItem114,
            this.miMarketing_BerichteKunden});
			this.menuItem37.Text = "Berichte";
			// 
			// miKundenABCAnalyse
			// 
			this.miKundenABCAnalyse.Index = 0;
			this.miKundenABCAnalyse.Text = "Kunden ABC-Analyse";
			this.miKundenABCAnalyse.Click += new System.EventHandler(this.miKundenABCAnalyse_Click);
			// 
			// menuItem114
			// 
			this.menuItem114.Index = 1;
			this.menuItem114.Text = "-";
			// 
			// miMarketing_BerichteKunden
			// 
			this.miMarketing_BerichteKunden.Index = 2;
			this.miMarketing_BerichteKunden.Text = "Kunden";
			this.miMarketing_BerichteKunden.Click += new System.EventHandler(this.miMarketing_Berichtsgenerator_Click);
			// 
			// miVerkauf
			// 
			this.miVerkauf.Index = 3;
			this.miVerkauf.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miVerkaufStammdaten,
            this.menuItem66,
            this.miAuftrag,
            this.menuItem60,
            this.miVertreter,
            this.miProvisionsgruppen,
            this.menuItem99,
            this.miVerträgeVK,
            this.menuItem74,
            this.miRechnungsausgangsbuch,
            this.miElekRechnung,
            this.miBelegautomation,
            this.menuItem3,
            this.miKassensitzungen,
            this.miKasse,
            this.menuItem104,
            this.menuItem55,
            this.menuItem81,
            this.miVerkaufEinrichtung});
			this.miVerkauf.Text = "&Verkauf";
			this.miVerkauf.Popup += new System.EventHandler(this.miVerkauf_Popup);
			// 
			// miVerkaufStammdaten
			// 
			this.miVerkaufStammdaten.Index = 0;
			this.miVerkaufStammdaten.Text = "Kunden";
			this.miVerkaufStammdaten.Click += new System.EventHandler(this.miKundenstamm_Click);
			// 
			// menuItem66
			// 
			this.menuItem66.Index = 1;
			this.menuItem66.Text = "-";
			// 
			// miAuftrag
			// 
			this.miAuftrag.Index = 2;
			this.miAuftrag.Text = "Verkaufsbelege";
			this.miAuftrag.Click += new System.EventHandler(this.miVerkaufsAufträge_Click);
			// 
			// menuItem60
			// 
			this.menuItem60.Index = 3;
			this.menuItem60.Text = "-";
			// 
			// miVertreter
			// 
			this.miVertreter.Index = 4;
			this.miVertreter.Text = "Vertreter";
			this.miVertreter.Click += new System.EventHandler(this.miVertreter_Click);
			// 
			// miProvisionsgruppen
			// 
			this.miProvisionsgruppen.Index = 5;
			this.miProvisionsgruppen.Text = "Provisionsgruppen";
			this.miProvisionsgruppen.Click += new System.EventHandler(this.miProvisionsgruppen_Click);
			// 
			// menuItem99
			// 
			this.menuItem99.Index = 6;
			this.menuItem99.Text = "-";
			// 
			// miVerträgeVK
			// 
			this.miVerträgeVK.Index = 7;
			this.miVerträgeVK.Text = "Verträge";
			this.miVerträgeVK.Click += new System.EventHandler(this.miVerträgeVK_Click);
			// 
			// menuItem74
			// 
			this.menuItem74.Index = 8;
			this.menuItem74.Text = "-";
			// 
			// miRechnungsausgangsbuch
			// 
			this.miRechnungsausgangsbuch.Index = 9;
			this.miRechnungsausgangsbuch.Text = "Rechnungsausgangsbuch";
			this.miRechnungsausgangsbuch.Click += new System.EventHandler(this.miRechnungsausgangsbuch_Click);
			// 
			// miElekRechnung
			// 
			this.miElekRechnung.Index = 10;
			this.miElekRechnung.Text = "Elektronische Rechnung";
			this.miElekRechnung.Click += new System.EventHandler(this.miElekRechnung_Click);
			// 
			// miBelegautomation
			// 
			this.miBelegautomation.Index = 11;
			this.miBelegautomation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miRechnungsautomation,
            this.menuItem119,
            this.miKommissionierliste,
            this.miLieferliste});
			this.miBelegautomation.Text = "Belegautomation";
			// 
			// miRechnungsautomation
			// 
			this.miRechnungsautomation.Index = 0;
			this.miRechnungsautomation.Text = "Rechnungsautomation";
			this.miRechnungsautomation.Click += new System.EventHandler(this.miRechnungsautomation_Click);
			// 
			// menuItem119
			// 
			this.menuItem119.Index = 1;
			this.menuItem119.Text = "-";
			// 
			// miKommissionierliste
			// 
			this.miKommissionierliste.Index = 2;
			this.miKommissionierliste.Text = "Kommissionierliste";
			this.miKommissionierliste.Click += new System.EventHandler(this.miKommissionierliste_Click);
			// 
			// miLieferliste
			// 
			this.miLieferliste.Index = 3;
			this.miLieferliste.Text = "Lieferliste";
			this.miLieferliste.Click += new System.EventHandler(this.miLieferliste_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 12;
			this.menuItem3.Text = "-";
			// 
			// miKassensitzungen
			// 
			this.miKassensitzungen.Index = 13;
			this.miKassensitzungen.Text = "Kassensitzungen";
			this.miKassensitzungen.Visible = false;
			this.miKassensitzungen.Click += new System.EventHandler(this.miKassensitzungen_Click);
			// 
			// miKasse
			// 
			this.miKasse.Index = 14;
			this.miKasse.Text = "Kasse";
			this.miKasse.Click += new System.EventHandler(this.miKasse_Click);
			// 
			// menuItem104
			// 
			this.menuItem104.Index = 15;
			this.menuItem104.Text = "-";
			// 
			// menuItem55
			// 
			this.menuItem55.Index = 16;
			this.menuItem55.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miKundenABCAnalyse2,
            this.menuItem113,
            this.miVerkauf_BerichteKunden,
            this.miVerkauf_BerichteVerkaufsbelege,
            this.menuItem39,
            this.miAuftragsliste,
            this.miAuftragsübersicht,
            this.miAuftragBericht});
			this.menuItem55.Text = "Berichte";
			// 
			// miKundenABCAnalyse2
			// 
			this.miKundenABCAnalyse2.Index = 0;
			this.miKundenABCAnalyse2.Text = "Kunden ABC-Analyse";
			this.miKundenABCAnalyse2.Click += new System.EventHandler(this.miKundenABCAnalyse2_Click);
			// 
			// menuItem113
			// 
			this.menuItem113.Index = 1;
			this.menuItem113.Text = "-";
			// 
			// miVerkauf_BerichteKunden
			// 
			this.miVerkauf_BerichteKunden.Index = 2;
			this.miVerkauf_BerichteKunden.Text = "Kunden";
			this.miVerkauf_BerichteKunden.Click += new System.EventHandler(this.miBerichtsgeneratorKunden_Click);
			// 
			// miVerkauf_BerichteVerkaufsbelege
			// 
			this.miVerkauf_BerichteVerkaufsbelege.Index = 3;
			this.miVerkauf_BerichteVerkaufsbelege.Text = "Verkaufsbelege";
			this.miVerkauf_BerichteVerkaufsbelege.Click += new System.EventHandler(this.miVerkauf_BerichteVerkaufsbelege_Click);
			// 
			// menuItem39
			// 
			this.menuItem39.Index = 4;
			this.menuItem39.Text = "-";
			// 
			// miAuftragsliste
			// 
			this.miAuftragsliste.Index = 5;
			this.miAuftragsliste.Text = "Auftragsliste";
			this.miAuftragsliste.Click += new System.EventHandler(this.miAuftragsliste_Click);
			// 
			// miAuftragsübersicht
			// 
			this.miAuftragsübersicht.Index = 6;
			this.miAuftragsübersicht.Text = "Auftragsübersicht";
			this.miAuftragsübersicht.Click += new System.EventHandler(this.miAuftragsübersicht_Click);
			// 
			// miAuftragBericht
			// 
			this.miAuftragBericht.Index = 7;
			this.miAuftragBericht.Text = "Offene Auftragspositionen";
			this.miAuftragBericht.Click += new System.EventHandler(this.miAuftragBericht_Click);
			// 
			// menuItem81
			// 
			this.menuItem81.Index = 17;
			this.menuItem81.Text = "-";
			// 
			// miVerkaufEinrichtung
			// 
			this.miVerkaufEinrichtung.Index = 18;
			this.miVerkaufEinrichtung.Text = "Einrichtung";
			this.miVerkaufEinrichtung.Click += new System.EventHandler(this.miVerkaufEinrichtung_Click);
			// 
			// miLager
			// 
			this.miLager.Index = 4;
			this.miLager.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miArtikel,
            this.miArtikelHistorie,
            this.miMehrfachkalkulation,
            this.miGebindemanagement,
            this.menuItem32,
            this.miStücklisten,
            this.miSLHistory,
            this.menuItem33,
            this.miLieferantenkatalog,
            this.miKundenkatalog,
            this.miExportWebshop,
            this.menuItem26,
            this.miArtikelOptionen,
            this.miStaffeldefinitionen,
            this.menuItem19,
            this.miLagerdaten,
            this.miLagerbewegung,
            this.miLagermonitor,
            this.miSerialSuche,
            this.miInventur,
            this.miHandheldWaWi,
            this.miKardex,
            this.menuItem50,
            this.miLagerBerichte,
            this.menuItem43,
            this.miLagereinrichtung});
			this.miLager.Text = "&Lager";
			// 
			// miArtikel
			// 
			this.miArtikel.Index = 0;
			this.miArtikel.Text = "Artikel";
			this.miArtikel.Click += new System.EventHandler(this.miArtikelstamm_Click);
			// 
			// miArtikelHistorie
			// 
			this.miArtikelHistorie.Index = 1;
			this.miArtikelHistorie.Text = "Artikelauskunft";
			this.miArtikelHistorie.Click += new System.EventHandler(this.miArtikelHistorie_Click);
			// 
			// miMehrfachkalkulation
			// 
			this.miMehrfachkalkulation.Index = 2;
			this.miMehrfachkalkulation.Text = "Mehrfachkalkulation";
			this.miMehrfachkalkulation.Click += new System.EventHandler(this.miMehrfachkalkulation_Click);
			// 
			// miGebindemanagement
			// 
			this.miGebindemanagement.Index = 3;
			this.miGebindemanagement.Text = "Gebindemanagement";
			this.miGebindemanagement.Click += new System.EventHandler(this.miGebindemanagement_Click);
			// 
			// menuItem32
			// 
			this.menuItem32.Index = 4;
			this.menuItem32.Text = "-";
			// 
			// miStücklisten
			// 
			this.miStücklisten.Index = 5;
			this.miStücklisten.Text = "Stücklisten";
			this.miStücklisten.Click += new System.EventHandler(this.miStücklisten_Click);
			// 
			// miSLHistory
			// 
			this.miSLHistory.Index = 6;
			this.miSLHistory.Text = "Stücklistenauskunft";
			this.miSLHistory.Click += new System.EventHandler(this.miSLHistory_Click);
			// 
			// menuItem33
			// 
			this.menuItem33.Index = 7;
			this.menuItem33.Text = "-";
			// 
			// miLieferantenkatalog
			// 
			this.miLieferantenkatalog.Index = 8;
			this.miLieferantenkatalog.Text = "Lieferantenkatalog";
			this.miLieferantenkatalog.Click += new System.EventHandler(this.miLieferantenkatalog_Click);
			// 
			// miKundenkatalog
			// 
			this.miKundenkatalog.Index = 9;
			this.miKundenkatalog.Text = "Kundenkatalog";
			this.miKundenkatalog.Click += new System.EventHandler(this.miKundenkatalog_Click);
			// 
			// miExportWebshop
			// 
			this.miExportWebshop.Index = 10;
			this.miExportWebshop.Text = "Export für Webshop";
			this.miExportWebshop.Click += new System.EventHandler(this.miExportWebshop_Click);
			// 
			// menuItem26
			// 
			this.menuItem26.Index = 11;
			this.menuItem26.Text = "-";
			// 
			// miArtikelOptionen
			// 
			this.miArtikelOptionen.Index = 12;
			this.miArtikelOptionen.Text = "Artikeloptionen";
			this.miArtikelOptionen.Click += new System.EventHandler(this.miArtikelOptionen_Click);
			// 
			// miStaffeldefinitionen
			// 
			this.miStaffeldefinitionen.Index = 13;
			this.miStaffeldefinitionen.Text = "Staffeldefinitionen";
			this.miStaffeldefinitionen.Click += new System.EventHandler(this.miStaffeldefinitionen_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 14;
			this.menuItem19.Text = "-";
			// 
			// miLagerdaten
			// 
			this.miLagerdaten.Index = 15;
			this.miLagerdaten.Text = "Lager";
			this.miLagerdaten.Click += new System.EventHandler(this.miLagerdaten_Click);
			// 
			// miLagerbewegung
			// 
			this.miLagerbewegung.Index = 16;
			this.miLagerbewegung.Text = "Lagerauskunft";
			this.miLagerbewegung.Click += new System.EventHandler(this.miLagerbewegung_Click);
			// 
			// miLagermonitor
			// 
			this.miLagermonitor.Index = 17;
			this.miLagermonitor.Text = "Lagerbestände";
			this.miLagermonitor.Click += new System.EventHandler(this.miLagermonitor_Click);
			// 
			// miSerialSuche
			// 
			this.miSerialSuche.Index = 18;
			this.miSerialSuche.Text = "Serien-/Chargennummern";
			this.miSerialSuche.Click += new System.EventHandler(this.miSerialSuche_Click);
			// 
			// miInventur
			// 
			this.miInventur.Index = 19;
			this.miInventur.Text = "Inventur";
			this.miInventur.Click += new System.EventHandler(this.miInventur_Click);
			// 
			// miHandheldWaWi
			// 
			this.miHandheldWaWi.Index = 20;
			this.miHandheldWaWi.Text = "Handheld";
			this.miHandheldWaWi.Click += new System.EventHandler(this.miHandheld_Click);
			// 
			// miKardex
			// 
			this.miKardex.Index = 21;
			this.miKardex.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miKardexEinrichtung,
            this.miInitialabgleich,
            this.miKardexAbgleich,
            this.miKardexPPSKorrektur});
			this.miKardex.Text = "Bestandsabgleich Kardex";
			// 
			// miKardexEinrichtung
			// 
			this.miKardexEinrichtung.Index = 0;
			this.miKardexEinrichtung.Text = "Einrichtung";
			this.miKardexEinrichtung.Click += new System.EventHandler(this.miKardexEinrichtung_Click);
			// 
			// miInitialabgleich
			// 
			this.miInitialabgleich.Index = 1;
			this.miInitialabgleich.Text = "Initialabgleich";
			this.miInitialabgleich.Click += new System.EventHandler(this.miInitialabgleich_Click);
			// 
			// miKardexAbgleich
			// 
			this.miKardexAbgleich.Index = 2;
			this.miKardexAbgleich.Text = "Abgleich aktivieren";
			this.miKardexAbgleich.Click += new System.EventHandler(this.miKardexAbgleich_Click);
			// 
			// miKardexPPSKorrektur
			// 
			this.miKardexPPSKorrektur.Index = 3;
			this.miKardexPPSKorrektur.Text = "PPS-Auftragskorrektur Kardex";
			this.miKardexPPSKorrektur.Click += new System.EventHandler(this.miKardexPPSKorrektur_Click);
			// 
			// menuItem50
			// 
			this.menuItem50.Index = 22;
			this.menuItem50.Text = "-";
			// 
			// miLagerBerichte
			// 
			this.miLagerBerichte.Index = 23;
			this.miLagerBerichte.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miUmsatzAnalyseArtikel,
            this.miABCArtikel,
            this.menuItem115,
            this.miLager_Berichtsgenerator,
            this.miLager_LieferantenkatalogBerichte,
            this.miVerkaufsstat});
			this.miLagerBerichte.Text = "Berichte";
			// 
			// miUmsatzAnalyseArtikel
			// 
			this.miUmsatzAnalyseArtikel.Index = 0;
			this.miUmsatzAnalyseArtikel.Text = "ABC-Analyse Artikel nach Verkauf";
			this.miUmsatzAnalyseArtikel.Click += new System.EventHandler(this.miUmsatzAnalyseArtikel_Click);
			// 
			// miABCArtikel
			// 
			this.miABCArtikel.Index = 1;
			this.miABCArtikel.Text = "ABC-Analyse Artikel nach Kosten";
			this.miABCArtikel.Click += new System.EventHandler(this.miABCArtikel_Click);
			// 
			// menuItem115
			// 
			this.menuItem115.Index = 2;
			this.menuItem115.Text = "-";
			// 
			// miLager_Berichtsgenerator
			// 
			this.miLager_Berichtsgenerator.Index = 3;
			this.miLager_Berichtsgenerator.Text = "Artikel";
			this.miLager_Berichtsgenerator.Click += new System.EventHandler(this.miLager_Berichtsgenerator_Click);
			// 
			// miLager_LieferantenkatalogBerichte
			// 
			this.miLager_LieferantenkatalogBerichte.Index = 4;
			this.miLager_LieferantenkatalogBerichte.Text = "Lieferantenkatalog";
			this.miLager_LieferantenkatalogBerichte.Click += new System.EventHandler(this.miLager_LieferantenkatalogBerichte_Click);
			// 
			// miVerkaufsstat
			// 
			this.miVerkaufsstat.Index = 5;
			this.miVerkaufsstat.Text = "Verkaufsstatistik";
			this.miVerkaufsstat.Click += new System.EventHandler(this.miVerkaufsstat_Click);
			// 
			// menuItem43
			// 
			this.menuItem43.Index = 24;
			this.menuItem43.Text = "-";
			// 
			// miLagereinrichtung
			// 
			this.miLagereinrichtung.Index = 25;
			this.miLagereinrichtung.Text = "Einrichtung";
			this.miLagereinrichtung.Click += new System.EventHandler(this.miLagerstammdaten_Click);
			// 
			// miBuchhaltung
			// 
			this.miBuchhaltung.Index = 5;
			this.miBuchhaltung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miKassenblatt,
            this.miStandardbuchung,
            this.miVortragsbuchung,
            this.miOPBuchung,
            this.miDaueraufträge,
            this.miBelegverbuchung,
            this.menuItem61,
            this.miAnlagegut,
            this.menuItem62,
            this.miMahnwesen,
            this.miZahlungsverkehr,
            this.menuItem63,
            this.miAuswertungen,
            this.menuItem30,
            this.menuItem70,
            this.miBuchhaltungBerichte,
            this.menuItem117,
            this.miRechnungswesenDokumente,
            this.menuItem83,
            this.miControllingEinstellungen});
			this.miBuchhaltung.Text = "Rechnungs&wesen";
			// 
			// miKassenblatt
			// 
			this.miKassenblatt.Index = 0;
			this.miKassenblatt.Text = "Kassenbuchung";
			this.miKassenblatt.Click += new System.EventHandler(this.miKassenblatt_Click);
			// 
			// miStandardbuchung
			// 
			this.miStandardbuchung.Index = 1;
			this.miStandardbuchung.Text = "Standardbuchung";
			this.miStandardbuchung.Click += new System.EventHandler(this.miStandardbuchung_Click);
			// 
			// miVortragsbuchung
			// 
			this.miVortragsbuchung.Index = 2;
			this.miVortragsbuchung.Text = "Vortragsbuchung";
			this.miVortragsbuchung.Click += new System.EventHandler(this.miVortragsbuchung_Click);
			// 
			// miOPBuchung
			// 
			this.miOPBuchung.Index = 3;
			this.miOPBuchung.Text = "OP-Buchung";
			this.miOPBuchung.Click += new System.EventHandler(this.miOPBuchung_Click);
			// 
			// miDaueraufträge
			// 
			this.miDaueraufträge.Enabled = false;
			this.miDaueraufträge.Index = 4;
			this.miDaueraufträge.Text = "Daueraufträge";
			this.miDaueraufträge.Visible = false;
			// 
			// miBelegverbuchung
			// 
			this.miBelegverbuchung.Index = 5;
			this.miBelegverbuchung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miEingangsbelegBuchung,
            this.miAusgangsbelegBuchung});
			this.miBelegverbuchung.Text = "Belegbuchung";
			// 
			// miEingangsbelegBuchung
			// 
			this.miEingangsbelegBuchung.Index = 0;
			this.miEingangsbelegBuchung.Text = "Eingangsbelege";
			this.miEingangsbelegBuchung.Click += new System.EventHandler(this.miEingangsbelegBuchung_Click);
			// 
			// miAusgangsbelegBuchung
			// 
			this.miAusgangsbelegBuchung.Index = 1;
			this.miAusgangsbelegBuchung.Text = "Ausgangsbelege";
			this.miAusgangsbelegBuchung.Click += new System.EventHandler(this.miAusgangsbelegBuchung_Click);
			// 
			// menuItem61
			// 
			this.menuItem61.Index = 6;
			this.menuItem61.Text = "-";
			// 
			// miAnlagegut
			// 
			this.miAnlagegut.Index = 7;
			this.miAnlagegut.Text = "Anlagenbuchhaltung";
			this.miAnlagegut.Click += new System.EventHandler(this.miAnlagenbuchhaltung_Click);
			// 
			// menuItem62
			// 
			this.menuItem62.Index = 8;
			this.menuItem62.Text = "-";
			// 
			// miMahnwesen
			// 
			this.miMahnwesen.Index = 9;
			this.miMahnwesen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miMahnKunden,
            this.miMahnLieferanten});
			this.miMahnwesen.Text = "Mahnwesen";
			// 
			// miMahnKunden
			// 
			this.miMahnKunden.Index = 0;
			this.miMahnKunden.Text = "Kunden";
			this.miMahnKunden.Click += new System.EventHandler(this.miMahnKunden_Click);
			// 
			// miMahnLieferanten
			// 
			this.miMahnLieferanten.Index = 1;
			this.miMahnLieferanten.Text = "Lieferanten";
			this.miMahnLieferanten.Click += new System.EventHandler(this.miMahnLieferanten_Click);
			// 
			// miZahlungsverkehr
			// 
			this.miZahlungsverkehr.Index = 10;
			this.miZahlungsverkehr.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miZVBearbeitung,
            this.miZVVerbuchung});
			this.miZahlungsverkehr.Text = "Zahlungsverkehr";
			// 
			// miZVBearbeitung
			// 
			this.miZVBearbeitung.Index = 0;
			this.miZVBearbeitung.Text = "Bearbeitung";
			this.miZVBearbeitung.Click += new System.EventHandler(this.miZVBearbeitung_Click);
			// 
			// miZVVerbuchung
			// 
			this.miZVVerbuchung.Index = 1;
			this.miZVVerbuchung.Text = "Buchung";
			this.miZVVerbuchung.Click += new System.EventHandler(this.miZVVerbuchung_Click);
			// 
			// menuItem63
			// 
			this.menuItem63.Index = 11;
			this.menuItem63.Text = "-";
			// 
			// miAuswertungen
			// 
			this.miAuswertungen.Index = 12;
			this.miAuswertungen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miKontenblätter,
            this.miOffenePostenListen,
            this.miSummenSaldenListen,
            this.miBuchungsjournal,
            this.menuItem1,
            this.miUmsatzsteuer,
            this.miQSt,
            this.menuItem2,
            this.miBilanz,
            this.miGuV,
            this.miKapitalflussrechnung,
            this.miFinanzlage,
            this.miUnternehmensabschluss,
            this.miBWA,
            this.miZMeldung,
            this.menuItem8,
            this.miKostenstellenträger,
            this.miKennzahlen});
			this.miAuswertungen.Text = "Auswertungen";
			// 
			// miKontenblätter
			// 
			this.miKontenblätter.Index = 0;
			this.miKontenblätter.Text = "Kontenblätter";
			this.miKontenblätter.Click += new System.EventHandler(this.miKontenblätter_Click);
			// 
			// miOffenePostenListen
			// 
			this.miOffenePostenListen.Index = 1;
			this.miOffenePostenListen.Text = "Offene Posten Listen";
			this.miOffenePostenListen.Click += new System.EventHandler(this.miOffenePostenListen_Click);
			// 
			// miSummenSaldenListen
			// 
			this.miSummenSaldenListen.Index = 2;
			this.miSummenSaldenListen.Text = "Summen- und Saldenlisten";
			this.miSummenSaldenListen.Click += new System.EventHandler(this.miSummenSaldenListen_Click);
			// 
			// miBuchungsjournal
			// 
			this.miBuchungsjournal.Index = 3;
			this.miBuchungsjournal.Text = "Buchungsjournal";
			this.miBuchungsjournal.Click += new System.EventHandler(this.miBuchungsjournal_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			this.menuItem1.Text = "-";
			// 
			// miUmsatzsteuer
			// 
			this.miUmsatzsteuer.Index = 5;
			this.miUmsatzsteuer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miUStVA,
            this.miUStErklärung});
			this.miUmsatzsteuer.Text = "Umsatzsteuer";
			// 
			// miUStVA
			// 
			this.miUStVA.Index = 0;
			this.miUStVA.Text = "Umsatzsteuer - Voranmeldung";
			this.miUStVA.Click += new System.EventHandler(this.miUStVA_Click);
			// 
			// miUStErklärung
			// 
			this.miUStErklärung.Index = 1;
			this.miUStErklärung.Text = "Umsatzsteuererklärung";
			this.miUStErklärung.Click += new System.EventHandler(this.miUStErklärung_Click);
			// 
			// miQSt
			// 
			this.miQSt.Index = 6;
			this.miQSt.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miQStMeldung,
            this.miQStMeldungGwSt,
            this.miQStMeldungGwStJährlich});
			this.miQSt.Text = "Quellensteuer";
			// 
			// miQStMeldung
			// 
			this.miQStMeldung.Index = 0;
			this.miQStMeldung.Text = "QStmeldung Gewinn und MwSt";
			this.miQStMeldung.Click += new System.EventHandler(this.miQStMeldung_Click);
			// 
			// miQStMeldungGwSt
			// 
			this.miQStMeldungGwSt.Index = 1;
			this.miQStMeldungGwSt.Text = "QStmeldung GwSt";
			this.miQStMeldungGwSt.Click += new System.EventHandler(this.miQStMeldungGwSt_Click);
			// 
			// miQStMeldungGwStJährlich
			// 
			this.miQStMeldungGwStJährlich.Index = 2;
			this.miQStMeldungGwStJährlich.Text = "QStmeldung GwSt Jährlich";
			this.miQStMeldungGwStJährlich.Click += new System.EventHandler(this.miQStMeldungGwStJährlich_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 7;
			this.menuItem2.Text = "-";
			// 
			// miBilanz
			// 
			this.miBilanz.Index = 8;
			this.miBilanz.Text = "Bilanz";
			this.miBilanz.Click += new System.EventHandler(this.miBilanz_Click);
			// 
			// miGuV
			// 
			this.miGuV.Index = 9;
			this.miGuV.Text = "Gewinn- und Verlustrechnung";
			this.miGuV.Click += new System.EventHandler(this.miGuV_Click);
			// 
			// miKapitalflussrechnung
			// 
			this.miKapitalflussrechnung.Index = 10;
			this.miKapitalflussrechnung.Text = "Kapitalflussrechnung";
			this.miKapitalflussrechnung.Click += new System.EventHandler(this.miKapitalflussrechnung_Click);
			// 
			// miFinanzlage
			// 
			this.miFinanzlage.Index = 11;
			this.miFinanzlage.Text = "Finanzlage";
			this.miFinanzlage.Click += new System.EventHandler(this.miFinanzlage_Click);
			// 
			// miUnternehmensabschluss
			// 
			this.miUnternehmensabschluss.Index = 12;
			this.miUnternehmensabschluss.Text = "Erläuterungen zum Unternehmensabschluss";
			this.miUnternehmensabschluss.Click += new System.EventHandler(this.miUnternehmensabschluss_Click);
			// 
			// miBWA
			// 
			this.miBWA.Index = 13;
			this.miBWA.Text = "Betriebswirtschaftliche Auswertung";
			this.miBWA.Click += new System.EventHandler(this.miBWA_Click);
			// 
			// miZMeldung
			// 
			this.miZMeldung.Index = 14;
			this.miZMeldung.Text = "Zusammenfassende Meldung";
			this.miZMeldung.Click += new System.EventHandler(this.miZMeldung_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 15;
			this.menuItem8.Text = "-";
			// 
			// miKostenstellenträger
			// 
			this.miKostenstellenträger.Index = 16;
			this.miKostenstellenträger.Text = "Kostenstellen und -träger";
			this.miKostenstellenträger.Click += new System.EventHandler(this.miKostenstellenträger_Click);
			// 
			// miKennzahlen
			// 
			this.miKennzahlen.Index = 17;
			this.miKennzahlen.Text = "Kennzahlen";
			this.miKennzahlen.Click += new System.EventHandler(this.miKennzahlen_Click);
			// 
			// menuItem30
			// 
			this.menuItem30.Index = 13;
			this.menuItem30.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miPeriodenabschluss,
            this.miJahresabschluss});
			this.menuItem30.Text = "Periodenabschluss";
			// 
			// miPeriodenabschluss
			// 
			this.miPeriodenabschluss.Index = 0;
			this.miPeriodenabschluss.Text = "Periodenabschluss";
			this.miPeriodenabschluss.Click += new System.EventHandler(this.miPeriodenabschluss_Click);
			// 
			// miJahresabschluss
			// 
			this.miJahresabschluss.Index = 1;
			this.miJahresabschluss.Text = "Jahresabschluss";
			this.miJahresabschluss.Click += new System.EventHandler(this.miJahresabschluss_Click);
			// 
			// menuItem70
			// 
			this.menuItem70.Index = 14;
			this.menuItem70.Text = "-";
			// 
			// miBuchhaltungBerichte
			// 
			this.miBuchhaltungBerichte.Index = 15;
			this.miBuchhaltungBerichte.Text = "Berichte";
			this.miBuchhaltungBerichte.Click += new System.EventHandler(this.miBuchhaltungBerichte_Click);
			// 
			// menuItem117
			// 
			this.menuItem117.Index = 16;
			this.menuItem117.Text = "-";
			// 
			// miRechnungswesenDokumente
			// 
			this.miRechnungswesenDokumente.Index = 17;
			this.miRechnungswesenDokumente.Text = "Dokumente";
			this.miRechnungswesenDokumente.Click += new System.EventHandler(this.miRechnungswesenDokumente_Click);
			// 
			// menuItem83
			// 
			this.menuItem83.Index = 18;
			this.menuItem83.Text = "-";
			// 
			// miControllingEinstellungen
			// 
			this.miControllingEinstellungen.Index = 19;
			this.miControllingEinstellungen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miSitzungen,
            this.miKassenbuch,
            this.menuItem79,
            this.miSachkonten,
            this.miSteuerschlüssel,
            this.miQuellenSteuer,
            this.miDatevschlüssel,
            this.miZahlungsbedingungen,
            this.menuItem73,
            this.miKostenstellen,
            this.miKostenträger,
            this.miKostenbereiche,
            this.menuItem72,
            this.miBanken,
            this.menuItem51,
            this.menuItem14,
            this.miBuchhaltungseinrichtung,
            this.menuItem18,
            this.miAnlagenbuchhaltung,
            this.miAKategorien,
            this.menuItem20,
            this.miAuswertungEinrichtung,
            this.menuItem80});
			this.miControllingEinstellungen.Text = "Einrichtung";
			// 
			// miSitzungen
			// 
			this.miSitzungen.Index = 0;
			this.miSitzungen.Text = "Sitzungen";
			this.miSitzungen.Click += new System.EventHandler(this.miSitzungen_Click);
			// 
			// miKassenbuch
			// 
			this.miKassenbuch.Index = 1;
			this.miKassenbuch.Text = "Kassenbücher";
			this.miKassenbuch.Click += new System.EventHandler(this.miKassenbuch_Click);
			// 
			// menuItem79
			// 
			this.menuItem79.Index = 2;
			this.menuItem79.Text = "-";
			// 
			// miSachkonten
			// 
			this.miSachkonten.Index = 3;
			this.miSachkonten.Text = "Sachkonten";
			this.miSachkonten.Click += new System.EventHandler(this.miSachkonten_Click);
			// 
			// miSteuerschlüssel
			// 
			this.miSteuerschlüssel.Index = 4;
			this.miSteuerschlüssel.Text = "Steuerschlüssel MwSt";
			this.miSteuerschlüssel.Click += new System.EventHandler(this.miSteuerschlüssel_Click);
			// 
			// miQuellenSteuer
			// 
			this.miQuellenSteuer.Index = 5;
			this.miQuellenSteuer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miQuellenSteuerSchlüssel,
            this.miQuellenSteuerEinrichtung});
			this.miQuellenSteuer.Text = "Quellensteuer";
			// 
			// miQuellenSteuerSchlüssel
			// 
			this.miQuellenSteuerSchlüssel.Index = 0;
			this.miQuellenSteuerSchlüssel.Text = "Quellensteuerschlüssel";
			this.miQuellenSteuerSchlüssel.Click += new System.EventHandler(this.miQuellenSteuerschlüssel_Click);
			// 
			// miQuellenSteuerEinrichtung
			// 
			this.miQuellenSteuerEinrichtung.Index = 1;
			this.miQuellenSteuerEinrichtung.Text = "Quellensteuereinrichtung";
			this.miQuellenSteuerEinrichtung.Click += new System.EventHandler(this.miQuellenSteuerEinrichtung_Click);
			// 
			// miDatevschlüssel
			// 
			this.miDatevschlüssel.Index = 6;
			this.miDatevschlüssel.Text = "Datevschlüssel";
			this.miDatevschlüssel.Click += new System.EventHandler(this.miDatevschlüssel_Click);
			// 
			// miZahlungsbedingungen
			// 
			this.miZahlungsbedingungen.Index = 7;
			this.miZahlungsbedingungen.Text = "Zahlungsbedingungen";
			this.miZahlungsbedingungen.Click += new System.EventHandler(this.miZahlungsbedingungen_Click);
			// 
			// menuItem73
			// 
			this.menuItem73.Index = 8;
			this.menuItem73.Text = "-";
			// 
			// miKostenstellen
			// 
			this.miKostenstellen.Index = 9;
			this.miKostenstellen.Text = "Kostenstellen";
			this.miKostenstellen.Click += new System.EventHandler(this.miKostenstellen_Click);
			// 
			// miKostenträger
			// 
			this.miKostenträger.Index = 10;
			this.miKostenträger.Text = "Kostenträger";
			this.miKostenträger.Click += new System.EventHandler(this.miKostenträger_Click);
			// 
			// miKostenbereiche
			// 
			this.miKostenbereiche.Index = 11;
			this.miKostenbereiche.Text = "Kostenbereiche";
			this.miKostenbereiche.Click += new System.EventHandler(this.miKostenbereiche_Click);
			// 
			// menuItem72
			// 
			this.menuItem72.Index = 12;
			this.menuItem72.Text = "-";
			// 
			// miBanken
			// 
			this.miBanken.Index = 13;
			this.miBanken.Text = "Banken";
			this.miBanken.Click += new System.EventHandler(this.miBanken_Click);
			// 
			// menuItem51
			// 
			this.menuItem51.Index = 14;
			this.menuItem51.Text = "Finanzämter";
			this.menuItem51.Click += new System.EventHandler(this.menuItem51_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 15;
			this.menuItem14.Text = "-";
			// 
			// miBuchhaltungseinrichtung
			// 
			this.miBuchhaltungseinrichtung.Index = 16;
			this.miBuchhaltungseinrichtung.Text = "Finanzbuchhaltung";
			this.miBuchhaltungseinrichtung.Click += new System.EventHandler(this.miBuchhaltungseinrichtung_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 17;
			this.menuItem18.Text = "-";
			// 
			// miAnlagenbuchhaltung
			// 
			this.miAnlagenbuchhaltung.Index = 18;
			this.miAnlagenbuchhaltung.Text = "Anlagenbuchhaltung";
			this.miAnlagenbuchhaltung.Click += new System.EventHandler(this.miAnlagenbuchhaltungEinrichtung_Click);
			// 
			// miAKategorien
			// 
			this.miAKategorien.Index = 19;
			this.miAKategorien.Text = "Anlagekategorien";
			this.miAKategorien.Click += new System.EventHandler(this.miAKategorien_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Index = 20;
			this.menuItem20.Text = "-";
			// 
			// miAuswertungEinrichtung
			// 
			this.miAuswertungEinrichtung.Index = 21;
			this.miAuswertungEinrichtung.Text = "Auswertung";
			this.miAuswertungEinrichtung.Click += new System.EventHandler(this.miAuswertungEinrichtung_Click);
			// 
			// menuItem80
			// 
			this.menuItem80.Index = 22;
			this.menuItem80.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miBilanzaufbau,
            this.miBWAAufbau,
            this.miAuswertungUmsatzsteuer,
            this.mitAuswertungQSt,
            this.miKontenkategorien});
			this.menuItem80.Text = "Auswertungsaufbau";
			// 
			// miBilanzaufbau
			// 
			this.miBilanzaufbau.Index = 0;
			this.miBilanzaufbau.Text = "Bilanz";
			this.miBilanzaufbau.Click += new System.EventHandler(this.miBilanzaufbau_Click);
			// 
			// miBWAAufbau
			// 
			this.miBWAAufbau.Index = 1;
			this.miBWAAufbau.Text = "BWA";
			this.miBWAAufbau.Click += new System.EventHandler(this.miBWAAufbau_Click);
			// 
			// miAuswertungUmsatzsteuer
			// 
			this.miAuswertungUmsatzsteuer.Index = 2;
			this.miAuswertungUmsatzsteuer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miUStVAAufbau,
            this.miUStEAufbau});
			this.miAuswertungUmsatzsteuer.Text = "Umsatzsteuer";
			// 
			// miUStVAAufbau
			// 
			this.miUStVAAufbau.Index = 0;
			this.miUStVAAufbau.Text = "Umsatzsteuervoranmeldung";
			this.miUStVAAufbau.Click += new System.EventHandler(this.miUStVAAufbau_Click);
			// 
			// miUStEAufbau
			// 
			this.miUStEAufbau.Index = 1;
			this.miUStEAufbau.Text = "Umsatzsteuererklärung";
			this.miUStEAufbau.Click += new System.EventHandler(this.miUStEAufbau_Click);
			// 
			// mitAuswertungQSt
			// 
			this.mitAuswertungQSt.Index = 3;
			this.mitAuswertungQSt.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miQStAufbau,
            this.miQStGwStAufbau});
			this.mitAuswertungQSt.Text = "Quellensteuer";
			// 
			// miQStAufbau
			// 
			this.miQStAufbau.Index = 0;
			this.miQStAufbau.Text = "QSt Gewinn und MwSt";
			this.miQStAufbau.Click += new System.EventHandler(this.miQStAufbau_Click);
			// 
			// miQStGwStAufbau
			// 
			this.miQStGwStAufbau.Index = 1;
			this.miQStGwStAufbau.Text = "QSt GwSt";
			this.miQStGwStAufbau.Click += new System.EventHandler(this.miQStGwStAufbau_Click);
			// 
			// miKontenkategorien
			// 
			this.miKontenkategorien.Index = 4;
			this.miKontenkategorien.Text = "Kontenkategorien";
			this.miKontenkategorien.Click += new System.EventHandler(this.miKontenkategorien_Click);
			// 
			// miManagement
			// 
			this.miManagement.Index = 6;
			this.miManagement.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miUnternehmensstruktur,
            this.miProjekte2,
            this.miMandantenDokumente,
            this.menuItem23,
            this.miAufgaben,
            this.menuItem34,
            this.miÄnderungsübersicht,
            this.menuItem31});
			this.miManagement.Text = "Management";
			// 
			// miUnternehmensstruktur
			// 
			this.miUnternehmensstruktur.Index = 0;
			this.miUnternehmensstruktur.Text = "Unternehmensstruktur";
			this.miUnternehmensstruktur.Click += new System.EventHandler(this.miUnternehmensstruktur_Click);
			// 
			// miProjekte2
			// 
			this.miProjekte2.Index = 1;
			this.miProjekte2.Text = "Projekte";
			this.miProjekte2.Click += new System.EventHandler(this.miProjekte_Click);
			// 
			// miMandantenDokumente
			// 
			this.miMandantenDokumente.Index = 2;
			this.miMandantenDokumente.Text = "Dokumente";
			this.miMandantenDokumente.Click += new System.EventHandler(this.miMandantenDokumente_Click);
			// 
			// menuItem23
			// 
			this.menuItem23.Index = 3;
			this.menuItem23.Text = "-";
			// 
			// miAufgaben
			// 
			this.miAufgaben.Index = 4;
			this.miAufgaben.Text = "Aufgaben";
			this.miAufgaben.Click += new System.EventHandler(this.miAufgaben_Click);
			// 
			// menuItem34
			// 
			this.menuItem34.Index = 5;
			this.menuItem34.Text = "-";
			// 
			// miÄnderungsübersicht
			// 
			this.miÄnderungsübersicht.Index = 6;
			this.miÄnderungsübersicht.Text = "Änderungsübersicht";
			this.miÄnderungsübersicht.Click += new System.EventHandler(this.miÄnderungsübersicht_Click);
			// 
			// menuItem31
			// 
			this.menuItem31.Enabled = false;
			this.menuItem31.Index = 7;
			this.menuItem31.Text = "Berichte";
			// 
			// miPersonal
			// 
			this.miPersonal.Index = 7;
			this.miPersonal.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miMitarbeiter,
            this.miLeiharbeiter,
            this.miBewerber,
            this.menuItem75,
            this.miArbeitsplätze,
            this.miArbeitszeit,
            this.menuItem22,
            this.menuItem108,
            this.miKontaktPers,
            this.miAusstattung,
            this.menuItem28,
            this.miPersonalBerichte,
            this.menuItem57,
            this.miPersonalEinrichtung});
			this.miPersonal.Text = "&Personal";
			// 
			// miMitarbeiter
			// 
			this.miMitarbeiter.Index = 0;
			this.miMitarbeiter.Text = "Mitarbeiter";
			this.miMitarbeiter.Click += new System.EventHandler(this.miMitarbeiter_Click);
			// 
			// miLeiharbeiter
			// 
			this.miLeiharbeiter.Index = 1;
			this.miLeiharbeiter.Text = "Fremdpersonal";
			this.miLeiharbeiter.Click += new System.EventHandler(this.miLeiharbeiter_Click);
			// 
			// miBewerber
			// 
			this.miBewerber.Index = 2;
			this.miBewerber.Text = "Bewerber";
			this.miBewerber.Click += new System.EventHandler(this.miBewerber_Click);
			// 
			// menuItem75
			// 
			this.menuItem75.Index = 3;
			this.menuItem75.Text = "-";
			// 
			// miArbeitsplätze
			// 
			this.miArbeitsplätze.Index = 4;
			this.miArbeitsplätze.Text = "Arbeitsplätze";
			this.miArbeitsplätze.Click += new System.EventHandler(this.miArbeitsplätze_Click);
			// 
			// miArbeitszeit
			// 
			this.miArbeitszeit.Index = 5;
			this.miArbeitszeit.Text = "Zeitwirtschaft";
			this.miArbeitszeit.Click += new System.EventHandler(this.miArbeitszeit_Click);
			// 
			// menuItem22
			// 
			this.menuItem22.Index = 6;
			this.menuItem22.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem40,
            this.menuItem41,
            this.menuItem44});
			this.menuItem22.Text = "Schichtplanung";
			// 
			// menuItem40
			// 
			this.menuItem40.Index = 0;
			this.menuItem40.Text = "Schichtmodell";
			this.menuItem40.Click += new System.EventHandler(this.mIBetriebskalendar_Click);
			// 
			// menuItem41
			// 
			this.menuItem41.Index = 1;
			this.menuItem41.Text = "Schichtpläne";
			this.menuItem41.Click += new System.EventHandler(this.mISchichtmodell_Click);
			// 
			// menuItem44
			// 
			this.menuItem44.Index = 2;
			this.menuItem44.Text = "Einsatzplanung";
			this.menuItem44.Click += new System.EventHandler(this.miEinsatzPlanung_Click);
			// 
			// menuItem108
			// 
			this.menuItem108.Index = 7;
			this.menuItem108.Text = "-";
			// 
			// miKontaktPers
			// 
			this.miKontaktPers.Index = 8;
			this.miKontaktPers.Text = "Kontakte";
			this.miKontaktPers.Click += new System.EventHandler(this.miKontaktPers_Click);
			// 
			// miAusstattung
			// 
			this.miAusstattung.Index = 9;
			this.miAusstattung.Text = "Ausstattung";
			this.miAusstattung.Click += new System.EventHandler(this.miAusstattung_Click);
			// 
			// menuItem28
			// 
			this.menuItem28.Index = 10;
			this.menuItem28.Text = "-";
			// 
			// miPersonalBerichte
			// 
			this.miPersonalBerichte.Enabled = false;
			this.miPersonalBerichte.Index = 11;
			this.miPersonalBerichte.Text = "Berichte";
			// 
			// menuItem57
			// 
			this.menuItem57.Index = 12;
			this.menuItem57.Text = "-";
			// 
			// miPersonalEinrichtung
			// 
			this.miPersonalEinrichtung.Index = 13;
			this.miPersonalEinrichtung.Text = "Einrichtung";
			this.miPersonalEinrichtung.Click += new System.EventHandler(this.miPersonalEinrichtung_Click);
			// 
			// miProduktion
			// 
			this.miProduktion.Index = 8;
			this.miProduktion.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem46,
            this.menuItem12,
            this.miPlanung,
            this.menuItem5,
            this.miFertigung,
            this.miProdListen,
            this.miTerminal,
            this.menuItem10,
            this.miGrobplanung,
            this.miLeitstände,
            this.miPlanungslisten,
            this.menuItem4,
            this.miProduktion_Berichte,
            this.menuItem110,
            this.miPPSEinrichtung});
			this.miProduktion.Text = "P&roduktion";
			// 
			// menuItem46
			// 
			this.menuItem46.Index = 0;
			this.menuItem46.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem47,
            this.menuItem48,
            this.menuItem49});
			this.menuItem46.Text = "Schichtplanung";
			// 
			// menuItem47
			// 
			this.menuItem47.Index = 0;
			this.menuItem47.Text = "Schichtmodell";
			this.menuItem47.Click += new System.EventHandler(this.mIBetriebskalendar_Click);
			// 
			// menuItem48
			// 
			this.menuItem48.Index = 1;
			this.menuItem48.Text = "Schichtpläne";
			this.menuItem48.Click += new System.EventHandler(this.mISchichtmodell_Click);
			// 
			// menuItem49
			// 
			this.menuItem49.Index = 2;
			this.menuItem49.Text = "Einsatzplanung";
			this.menuItem49.Click += new System.EventHandler(this.miEinsatzPlanung_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 1;
			this.menuItem12.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miMaschinen,
            this.miMaschPool,
            this.menuItem13,
            this.miWerkzeuge,
            this.menuItem106,
            this.miPPSPersonal,
            this.miLohnPool,
            this.miArbeitskraftgruppe,
            this.menuItem86,
            this.menuItem102,
            this.menuItem103,
            this.miRessourcenKarten});
			this.menuItem12.Text = "Ressourcen";
			// 
			// miMaschinen
			// 
			this.miMaschinen.Index = 0;
			this.miMaschinen.Text = "Maschinen";
			this.miMaschinen.Click += new System.EventHandler(this.miMaschinen_Click);
			// 
			// miMaschPool
			// 
			this.miMaschPool.Index = 1;
			this.miMaschPool.Text = "Maschinenpools";
			this.miMaschPool.Click += new System.EventHandler(this.miMaschPool_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 2;
			this.menuItem13.Text = "-";
			// 
			// miWerkzeuge
			// 
			this.miWerkzeuge.Index = 3;
			this.miWerkzeuge.Text = "Werkzeuge";
			this.miWerkzeuge.Click += new System.EventHandler(this.miWerkzeuge_Click);
			// 
			// menuItem106
			// 
			this.menuItem106.Index = 4;
			this.menuItem106.Text = "-";
			// 
			// miPPSPersonal
			// 
			this.miPPSPersonal.Index = 5;
			this.miPPSPersonal.Text = "Arbeitskräfte";
			this.miPPSPersonal.Click += new System.EventHandler(this.miPPSPersonal_Click);
			// 
			// miLohnPool
			// 
			this.miLohnPool.Index = 6;
			this.miLohnPool.Text = "Arbeitskraftpools";
			this.miLohnPool.Click += new System.EventHandler(this.miLohnPool_Click);
			// 
			// miArbeitskraftgruppe
			// 
			this.miArbeitskraftgruppe.Index = 7;
			this.miArbeitskraftgruppe.Text = "Arbeitskraftgruppen";
			this.miArbeitskraftgruppe.Click += new System.EventHandler(this.miArbeitskraftgruppe_Click);
			// 
			// menuItem86
			// 
			this.menuItem86.Index = 8;
			this.menuItem86.Text = "-";
			// 
			// menuItem102
			// 
			this.menuItem102.Index = 9;
			this.menuItem102.Text = "Werkbereiche";
			this.menuItem102.Click += new System.EventHandler(this.miWerksbereich_Click);
			// 
			// menuItem103
			// 
			this.menuItem103.Index = 10;
			this.menuItem103.Text = "-";
			// 
			// miRessourcenKarten
			// 
			this.miRessourcenKarten.Index = 11;
			this.miRessourcenKarten.Text = "Ressourcenkarten";
			this.miRessourcenKarten.Click += new System.EventHandler(this.miRessourcenKarten_Click);
			// 
			// miPlanung
			// 
			this.miPlanung.Index = 2;
			this.miPlanung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miArbeitsgänge,
            this.miTechnologien,
            this.menuItem107,
            this.menuItem25});
			this.miPlanung.Text = "Arbeitsvorbereitung";
			// 
			// miArbeitsgänge
			// 
			this.miArbeitsgänge.Index = 0;
			this.miArbeitsgänge.Text = "Arbeitsgänge";
			this.miArbeitsgänge.Click += new System.EventHandler(this.miArbeitsgänge_Click);
			// 
			// miTechnologien
			// 
			this.miTechnologien.Index = 1;
			this.miTechnologien.Text = "Technologien";
			this.miTechnologien.Click += new System.EventHandler(this.miTechnologien_Click);
			// 
			// menuItem107
			// 
			this.menuItem107.Index = 2;
			this.menuItem107.Text = "-";
			// 
			// menuItem25
			// 
			this.menuItem25.Index = 3;
			this.menuItem25.Text = "Verantwortungsbereiche";
			this.menuItem25.Click += new System.EventHandler(this.miVerantwortungsBereicheClick);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.Text = "-";
			// 
			// miFertigung
			// 
			this.miFertigung.Index = 4;
			this.miFertigung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miFEAuftrag,
            this.miMaterialentnahme,
            this.miAuschussgruende,
            this.miSchnellerfassung,
            this.miEinlagerungsverwaltung,
            this.miSollIstVergleich,
            this.miBDEKorrektur,
            this.miMaterialKorrektur2});
			this.miFertigung.Text = "Fertigung";
			// 
			// miFEAuftrag
			// 
			this.miFEAuftrag.Index = 0;
			this.miFEAuftrag.Text = "Fertigungsaufträge";
			this.miFEAuftrag.Click += new System.EventHandler(this.miFEAuftrag_Click);
			// 
			// miMaterialentnahme
			// 
			this.miMaterialentnahme.Index = 1;
			this.miMaterialentnahme.Text = "Materialscheine";
			this.miMaterialentnahme.Click += new System.EventHandler(this.miMaterialentnahme_Click);
			// 
			// miAuschussgruende
			// 
			this.miAuschussgruende.Index = 2;
			this.miAuschussgruende.Text = "Ausschussgründe";
			this.miAuschussgruende.Click += new System.EventHandler(this.miAuschussgruende_Click);
			// 
			// miSchnellerfassung
			// 
			this.miSchnellerfassung.Index = 3;
			this.miSchnellerfassung.Text = "Betriebsdatenerfassung";
			this.miSchnellerfassung.Click += new System.EventHandler(this.miSchnellerfassung_Click);
			// 
			// miEinlagerungsverwaltung
			// 
			this.miEinlagerungsverwaltung.Index = 4;
			this.miEinlagerungsverwaltung.Text = "Einlagerungsverwaltung";
			this.miEinlagerungsverwaltung.Click += new System.EventHandler(this.miEinlagerungsverwaltung_Click);
			// 
			// miSollIstVergleich
			// 
			this.miSollIstVergleich.Index = 5;
			this.miSollIstVergleich.Text = "Soll-Ist-Vergleich";
			this.miSollIstVergleich.Click += new System.EventHandler(this.miSollIstVergleich_Click);
			// 
			// miBDEKorrektur
			// 
			this.miBDEKorrektur.Index = 6;
			this.miBDEKorrektur.Text = "BDE-Korrektur";
			this.miBDEKorrektur.Click += new System.EventHandler(this.miBDEKorrektur_Click);
			// 
			// miMaterialKorrektur2
			// 
			this.miMaterialKorrektur2.Index = 7;
			this.miMaterialKorrektur2.Text = "Materialentnahme-Korrektur";
			this.miMaterialKorrektur2.Click += new System.EventHandler(this.miMaterialKorrektur_Click);
			// 
			// miProdListen
			// 
			this.miProdListen.Index = 5;
			this.miProdListen.Text = "Produktionsliste";
			this.miProdListen.Click += new System.EventHandler(this.miProdListen_Click);
			// 
			// miTerminal
			// 
			this.miTerminal.Index = 6;
			this.miTerminal.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDET4000,
            this.miHandheldPPS});
			this.miTerminal.Text = "Terminal";
			// 
			// miDET4000
			// 
			this.miDET4000.Index = 0;
			this.miDET4000.Text = "DET-4000";
			this.miDET4000.Click += new System.EventHandler(this.miDET4000_Click);
			// 
			// miHandheldPPS
			// 
			this.miHandheldPPS.Index = 1;
			this.miHandheldPPS.Text = "Handheld";
			this.miHandheldPPS.Click += new System.EventHandler(this.miHandheld_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 7;
			this.menuItem10.Text = "-";
			// 
			// miGrobplanung
			// 
			this.miGrobplanung.Index = 8;
			this.miGrobplanung.Text = "Grobplanung";
			this.miGrobplanung.Click += new System.EventHandler(this.miGrobplanung_Click);
			// 
			// miLeitstände
			// 
			this.miLeitstände.Index = 9;
			this.miLeitstände.Text = "Fertigungsleitstand";
			this.miLeitstände.Click += new System.EventHandler(this.miLeitstände_Click);
			// 
			// miPlanungslisten
			// 
			this.miPlanungslisten.Index = 10;
			this.miPlanungslisten.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAgenda});
			this.miPlanungslisten.Text = "Planungslisten";
			// 
			// miAgenda
			// 
			this.miAgenda.Index = 0;
			this.miAgenda.Text = "Agenda";
			this.miAgenda.Click += new System.EventHandler(this.miAgenda_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 11;
			this.menuItem4.Text = "-";
			// 
			// miProduktion_Berichte
			// 
			this.miProduktion_Berichte.Index = 12;
			this.miProduktion_Berichte.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miProduktion_Berichtemodul,
            this.miProduktion_Spezialberichte});
			this.miProduktion_Berichte.Text = "Berichte";
			// 
			// miProduktion_Berichtemodul
			// 
			this.miProduktion_Berichtemodul.Index = 0;
			this.miProduktion_Berichtemodul.Text = "Berichtmodul";
			this.miProduktion_Berichtemodul.Click += new System.EventHandler(this.miProduktion_Berichtemodul_Click);
			// 
			// miProduktion_Spezialberichte
			// 
			this.miProduktion_Spezialberichte.Index = 1;
			this.miProduktion_Spezialberichte.Text = "Spezialberichte";
			this.miProduktion_Spezialberichte.Click += new System.EventHandler(this.miProduktion_Spezialberichte_Click);
			// 
			// menuItem110
			// 
			this.menuItem110.Index = 13;
			this.menuItem110.Text = "-";
			// 
			// miPPSEinrichtung
			// 
			this.miPPSEinrichtung.Index = 14;
			this.miPPSEinrichtung.Text = "Einrichtung";
			this.miPPSEinrichtung.Click += new System.EventHandler(this.miPPSEinrichtung_Click);
			// 
			// miLogistik
			// 
			this.miLogistik.Index = 9;
			this.miLogistik.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miTransportdienst,
            this.miLieferbedingungen,
            this.menuItem105,
            this.miFuhrpark,
            this.miFahrtenbuch,
            this.miReisen,
            this.menuItem69,
            this.miPakteVerfolgung,
            this.menuItem64,
            this.menuItem65,
            this.miWarenausgang,
            this.menuItem35,
            this.miWarennummern,
            this.miIntrastat,
            this.menuItem54,
            this.menuItem7,
            this.miPakete,
            this.miVerladung,
            this.miPackpläne,
            this.menuItem116,
            this.miKonsignationsmeldung,
            this.miKonsignationsauskunft,
            this.menuItem120,
            this.menuItem6,
            this.miLogistikEinrichtung});
			this.miLogistik.Text = "L&ogistik";
			// 
			// miTransportdienst
			// 
			this.miTransportdienst.Index = 0;
			this.miTransportdienst.Text = "Transportdienste";
			this.miTransportdienst.Click += new System.EventHandler(this.miTransportdienst_Click);
			// 
			// miLieferbedingungen
			// 
			this.miLieferbedingungen.Index = 1;
			this.miLieferbedingungen.Text = "Lieferbedingungen";
			this.miLieferbedingungen.Click += new System.EventHandler(this.miLieferbedingungen_Click);
			// 
			// menuItem105
			// 
			this.menuItem105.Index = 2;
			this.menuItem105.Text = "-";
			// 
			// miFuhrpark
			// 
			this.miFuhrpark.Index = 3;
			this.miFuhrpark.Text = "Fuhrpark";
			this.miFuhrpark.Click += new System.EventHandler(this.miFuhrpark_Click);
			// 
			// miFahrtenbuch
			// 
			this.miFahrtenbuch.Index = 4;
			this.miFahrtenbuch.Text = "Fahrtenbuch";
			this.miFahrtenbuch.Click += new System.EventHandler(this.miFahrtenbuch_Click);
			// 
			// miReisen
			// 
			this.miReisen.Index = 5;
			this.miReisen.Text = "Reisen";
			this.miReisen.Click += new System.EventHandler(this.miReisen_Click);
			// 
			// menuItem69
			// 
			this.menuItem69.Index = 6;
			this.menuItem69.Text = "Routen";
			this.menuItem69.Click += new System.EventHandler(this.miRouten_Click);
			// 
			// miPakteVerfolgung
			// 
			this.miPakteVerfolgung.Enabled = false;
			this.miPakteVerfolgung.Index = 7;
			this.miPakteVerfolgung.Text = "Paketverfolgung";
			this.miPakteVerfolgung.Visible = false;
			// 
			// menuItem64
			// 
			this.menuItem64.Enabled = false;
			this.menuItem64.Index = 8;
			this.menuItem64.Text = "Versicherung";
			this.menuItem64.Visible = false;
			// 
			// menuItem65
			// 
			this.menuItem65.Enabled = false;
			this.menuItem65.Index = 9;
			this.menuItem65.Text = "Verpackung";
			this.menuItem65.Visible = false;
			// 
			// miWarenausgang
			// 
			this.miWarenausgang.Enabled = false;
			this.miWarenausgang.Index = 10;
			this.miWarenausgang.Text = "Warenausgang";
			this.miWarenausgang.Visible = false;
			// 
			// menuItem35
			// 
			this.menuItem35.Index = 11;
			this.menuItem35.Text = "-";
			// 
			// miWarennummern
			// 
			this.miWarennummern.Index = 12;
			this.miWarennummern.Text = "Warennummern";
			this.miWarennummern.Click += new System.EventHandler(this.miWarennummern_Click);
			// 
			// miIntrastat
			// 
			this.miIntrastat.Index = 13;
			this.miIntrastat.Text = "Intrastat";
			this.miIntrastat.Click += new System.EventHandler(this.miIntrastat_Click);
			// 
			// menuItem54
			// 
			this.menuItem54.Index = 14;
			this.menuItem54.Text = "Barcodes";
			this.menuItem54.Click += new System.EventHandler(this.menuItem54_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 15;
			this.menuItem7.Text = "-";
			// 
			// miPakete
			// 
			this.miPakete.Index = 16;
			this.miPakete.Text = "Versand";
			this.miPakete.Click += new System.EventHandler(this.miPakete_Click);
			// 
			// miVerladung
			// 
			this.miVerladung.Index = 17;
			this.miVerladung.Text = "Sendungen und Verladungen";
			this.miVerladung.Click += new System.EventHandler(this.miVerladung_Click);
			// 
			// miPackpläne
			// 
			this.miPackpläne.Index = 18;
			this.miPackpläne.Text = "Packpläne";
			this.miPackpläne.Click += new System.EventHandler(this.miPackpläne_Click);
			// 
			// menuItem116
			// 
			this.menuItem116.Index = 19;
			this.menuItem116.Text = "-";
			// 
			// miKonsignationsmeldung
			// 
			this.miKonsignationsmeldung.Index = 20;
			this.miKonsignationsmeldung.Text = "Konsignationsmeldung";
			this.miKonsignationsmeldung.Click += new System.EventHandler(this.miKonsignationsmeldung_Click);
			// 
			// miKonsignationsauskunft
			// 
			this.miKonsignationsauskunft.Index = 21;
			this.miKonsignationsauskunft.Text = "Konsignationsauskunft";
			this.miKonsignationsauskunft.Click += new System.EventHandler(this.miKonsignationsauskunft_Click);
			// 
			// menuItem120
			// 
			this.menuItem120.Index = 22;
			this.menuItem120.Text = "-";
			// 
			// menuItem6
			// 
			this.menuItem6.Enabled = false;
			this.menuItem6.Index = 23;
			this.menuItem6.Text = "Berichte";
			// 
			// miLogistikEinrichtung
			// 
			this.miLogistikEinrichtung.Index = 24;
			this.miLogistikEinrichtung.Text = "Einrichtung";
			this.miLogistikEinrichtung.Click += new System.EventHandler(this.miLogistikEinrichtung_Click);
			// 
			// miQMS
			// 
			this.miQMS.Index = 10;
			this.miQMS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miPrüfpläne,
            this.miPrüfaufträge,
            this.miPrüfmittel});
			this.miQMS.Text = "&QMS";
			// 
			// miPrüfpläne
			// 
			this.miPrüfpläne.Index = 0;
			this.miPrüfpläne.Text = "Prüfpläne";
			this.miPrüfpläne.Click += new System.EventHandler(this.miPrüfpläne_Click);
			// 
			// miPrüfaufträge
			// 
			this.miPrüfaufträge.Index = 1;
			this.miPrüfaufträge.Text = "Prüfaufträge";
			this.miPrüfaufträge.Click += new System.EventHandler(this.miPrüfaufträge_Click);
			// 
			// miPrüfmittel
			// 
			this.miPrüfmittel.Index = 2;
			this.miPrüfmittel.Text = "Prüfmittel";
			this.miPrüfmittel.Click += new System.EventHandler(this.miPrüfmittel_Click);
			// 
			// miPost
			// 
			this.miPost.Index = 11;
			this.miPost.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miPostbücher,
            this.miBriefdokumente,
            this.menuItem27,
            this.miEmails,
            this.menuItem85,
            this.miPosteinrichtung});
			this.miPost.Text = "Pos&t";
			// 
			// miPostbücher
			// 
			this.miPostbücher.Index = 0;
			this.miPostbücher.Text = "Postbücher";
			this.miPostbücher.Click += new System.EventHandler(this.miPostbücher_Click);
			// 
			// miBriefdokumente
			// 
			this.miBriefdokumente.Index = 1;
			this.miBriefdokumente.Text = "Briefdokumente";
			this.miBriefdokumente.Click += new System.EventHandler(this.miBriefdokumente_Click);
			// 
			// menuItem27
			// 
			this.menuItem27.Index = 2;
			this.menuItem27.Text = "-";
			// 
			// miEmails
			// 
			this.miEmails.Index = 3;
			this.miEmails.Text = "E-Mail senden..";
			this.miEmails.Click += new System.EventHandler(this.miEmails_Click);
			// 
			// menuItem85
			// 
			this.menuItem85.Index = 4;
			this.menuItem85.Text = "-";
			// 
			// miPosteinrichtung
			// 
			this.miPosteinrichtung.Index = 5;
			this.miPosteinrichtung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miPostbuchEinrichtung,
            this.miBriefeEinrichtung});
			this.miPosteinrichtung.Text = "Einrichtung";
			// 
			// miPostbuchEinrichtung
			// 
			this.miPostbuchEinrichtung.Index = 0;
			this.miPostbuchEinrichtung.Text = "Postbuch";
			this.miPostbuchEinrichtung.Click += new System.EventHandler(this.miPostbuchEinrichtung_Click);
			// 
			// miBriefeEinrichtung
			// 
			this.miBriefeEinrichtung.Index = 1;
			this.miBriefeEinrichtung.Text = "Vorlagen";
			this.miBriefeEinrichtung.Click += new System.EventHandler(this.miBriefeEinrichtung_Click);
			// 
			// miService
			// 
			this.miService.Index = 12;
			this.miService.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miLizenzverwaltung});
			this.miService.Text = "&Service";
			this.miService.Visible = false;
			// 
			// miLizenzverwaltung
			// 
			this.miLizenzverwaltung.Index = 0;
			this.miLizenzverwaltung.Text = "Lizenzverwaltung";
			this.miLizenzverwaltung.Visible = false;
			this.miLizenzverwaltung.Click += new System.EventHandler(this.miLizenzverwaltung_Click);
			// 
			// miEigeneDateien
			// 
			this.miEigeneDateien.Index = 13;
			this.miEigeneDateien.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miMyAdress,
            this.menuItem68,
            this.miKalender,
            this.miTaschenrechner,
            this.menuItem9,
            this.miClipBoard});
			this.miEigeneDateien.Text = "My &Avenue";
			// 
			// miMyAdress
			// 
			this.miMyAdress.Index = 0;
			this.miMyAdress.Text = "MyAdress";
			this.miMyAdress.Click += new System.EventHandler(this.miMyAdress_Click);
			// 
			// menuItem68
			// 
			this.menuItem68.Index = 1;
			this.menuItem68.Text = "-";
			// 
			// miKalender
			// 
			this.miKalender.Index = 2;
			this.miKalender.Text = "Kalender";
			this.miKalender.Click += new System.EventHandler(this.miKalender_Click);
			// 
			// miTaschenrechner
			// 
			this.miTaschenrechner.Index = 3;
			this.miTaschenrechner.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			this.miTaschenrechner.Text = "Taschenrechner";
			this.miTaschenrechner.Click += new System.EventHandler(this.miTaschenrechner_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Enabled = false;
			this.menuItem9.Index = 4;
			this.menuItem9.Text = "Favoriten";
			this.menuItem9.Visible = false;
			// 
			// miClipBoard
			// 
			this.miClipBoard.Index = 5;
			this.miClipBoard.Text = "Notizbuch";
			this.miClipBoard.Click += new System.EventHandler(this.miClipBoard_Click);
			// 
			// miFenster
			// 
			this.miFenster.Index = 14;
			this.miFenster.MdiList = true;
			this.miFenster.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miKaskade,
            this.miAnordnen,
            this.miMinimieren,
            this.menuItem98,
            this.miHorizontalTeilen,
            this.miVertikalTeilen,
            this.miIconsAnordnen,
            this.miSchließen});
			this.miFenster.Text = "&Fenster";
			// 
			// miKaskade
			// 
			this.miKaskade.Index = 0;
			this.miKaskade.Text = "Kaskadieren";
			this.miKaskade.Click += new System.EventHandler(this.miKaskade_Click);
			// 
			// miAnordnen
			// 
			this.miAnordnen.Index = 1;
			this.miAnordnen.Text = "Anordnen";
			this.miAnordnen.Click += new System.EventHandler(this.miAnordnen_Click);
			// 
			// miMinimieren
			// 
			this.miMinimieren.Index = 2;
			this.miMinimieren.Text = "Minimieren";
			this.miMinimieren.Click += new System.EventHandler(this.miMinimieren_Click);
			// 
			// menuItem98
			// 
			this.menuItem98.Index = 3;
			this.menuItem98.Text = "-";
			// 
			// miHorizontalTeilen
			// 
			this.miHorizontalTeilen.Index = 4;
			this.miHorizontalTeilen.Text = "Horizontal teilen";
			this.miHorizontalTeilen.Click += new System.EventHandler(this.miHorizontalTeilen_Click);
			// 
			// miVertikalTeilen
			// 
			this.miVertikalTeilen.Index = 5;
			this.miVertikalTeilen.Text = "Vertikal teilen";
			this.miVertikalTeilen.Click += new System.EventHandler(this.miVertikalTeilen_Click);
			// 
			// miIconsAnordnen
			// 
			this.miIconsAnordnen.Index = 6;
			this.miIconsAnordnen.Text = "Icons anordnen";
			this.miIconsAnordnen.Click += new System.EventHandler(this.miIconsAnordnen_Click);
			// 
			// miSchließen
			// 
			this.miSchließen.Index = 7;
			this.miSchließen.Text = "Alle schließen";
			this.miSchließen.Click += new System.EventHandler(this.miSchließen_Click);
			// 
			// miHilfe
			// 
			this.miHilfe.Index = 15;
			this.miHilfe.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miHandbuch,
            this.menuItem21,
            this.miNewsIndex,
            this.menuItem84,
            this.miLeitfadenInstallation,
            this.menuItem38,
            this.miBugsUndAnregungen,
            this.miFernwartung,
            this.menuItem67,
            this.miLizenzen,
            this.menuItem24,
            this.miInfoBenutzer,
            this.miAbout});
			this.miHilfe.Text = "&Hilfe";
			// 
			// miHandbuch
			// 
			this.miHandbuch.Index = 0;
			this.miHandbuch.Text = "Handbuch ZEPHIR Avenue";
			this.miHandbuch.Click += new System.EventHandler(this.miHandbuch_Click);
			// 
			// menuItem21
			// 
			this.menuItem21.Index = 1;
			this.menuItem21.Text = "-";
			// 
			// miNewsIndex
			// 
			this.miNewsIndex.Index = 2;
			this.miNewsIndex.Text = "News";
			this.miNewsIndex.Click += new System.EventHandler(this.miNewsIndex_Click);
			// 
			// menuItem84
			// 
			this.menuItem84.Index = 3;
			this.menuItem84.Text = "-";
			// 
			// miLeitfadenInstallation
			// 
			this.miLeitfadenInstallation.Index = 4;
			this.miLeitfadenInstallation.Text = "Leitfaden Installation";
			this.miLeitfadenInstallation.Click += new System.EventHandler(this.miLeitfadenInstallation_Click);
			// 
			// menuItem38
			// 
			this.menuItem38.Index = 5;
			this.menuItem38.Text = "-";
			// 
			// miBugsUndAnregungen
			// 
			this.miBugsUndAnregungen.Index = 6;
			this.miBugsUndAnregungen.Text = "Report senden";
			this.miBugsUndAnregungen.Click += new System.EventHandler(this.miBugsUndAnregungen_Click);
			// 
			// miFernwartung
			// 
			this.miFernwartung.Index = 7;
			this.miFernwartung.Text = "Fernwartung starten";
			this.miFernwartung.Click += new System.EventHandler(this.miFernwartung_Click);
			// 
			// menuItem67
			// 
			this.menuItem67.Index = 8;
			this.menuItem67.Text = "-";
			this.menuItem67.Visible = false;
			// 
			// miLizenzen
			// 
			this.miLizenzen.Index = 9;
			this.miLizenzen.Text = "Lizenzdatei";
			this.miLizenzen.Visible = false;
			this.miLizenzen.Click += new System.EventHandler(this.miLizenzen_Click);
			// 
			// menuItem24
			// 
			this.menuItem24.Index = 10;
			this.menuItem24.Text = "-";
			// 
			// miInfoBenutzer
			// 
			this.miInfoBenutzer.Index = 11;
			this.miInfoBenutzer.Text = "Info Benutzer / Lizenzen";
			this.miInfoBenutzer.Click += new System.EventHandler(this.miInfoBenutzer_Click);
			// 
			// miAbout
			// 
			this.miAbout.Index = 12;
			this.miAbout.Text = "Info Programm";
			this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
			// 
			// menuItem97
			// 
			this.menuItem97.Index = -1;
			this.menuItem97.Text = "";
			// 
			// mdiClientController1
			// 
			this.mdiClientController1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
			this.mdiClientController1.Image = global::Mainproject.Properties.Resources.Zephir_Hintergrund;
			this.mdiClientController1.ParentForm = this;
			// 
			// fensterliste
			// 
			this.fensterliste.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fensterliste.Location = new System.Drawing.Point(0, 543);
			this.fensterliste.Name = "fensterliste";
			this.fensterliste.Size = new System.Drawing.Size(1016, 18);
			this.fensterliste.TabIndex = 3;
			// 
			// miLagerumbuchung
			// 
			this.miLagerumbuchung.Index = 10;
			this.miLagerumbuchung.Text = "Lagerumbuchung mit Belegkorrektur";
			this.miLagerumbuchung.Click += new System.EventHandler(this.miLagerumbuchung_Click);
			// 
			// MainWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1016, 561);
			this.Controls.Add(this.fensterliste);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Icon = global::Mainproject.Properties.Resources.Logo_32_32;
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "MainWindow";
			this.Load += new System.EventHandler(this.MainWindow_Load);
			this.MdiChildActivate += new System.EventHandler(this.MainWindow_MdiChildActivate);
			this.Shown += new System.EventHandler(this.MainWindow_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainWindow_KeyDown);
			this.ResumeLayout(false);

		}
    }
}
