namespace CallaTia
{
	/// <summary>
	/// Soft-Lizenz-Verfuegbarkeit
	/// </summary>
	public enum SoftLizenzStatus
	{
		/// <summary>
		/// Nicht relevante Lizenz, keine Bedeutung vorhanden
		/// </summary>
		Frei = -1,

		/// <summary>
		/// Es liegt momentan keine Erlaubnis zur Nutzung vor;
		/// es wurde z.B. die Testphase ueberschritten oder die Nutzung muss explizit beantragt werden
		/// </summary>
		Ungültig = 0,

		/// <summary>
		/// Offizielle Nutzungserlaubnis liegt vor...
		/// <para>Diese Lizenz muss in der Registrierungsdatei existieren</para>
		/// <para>... und wahrend der Nutzung laufend verlaengert werden</para>
		/// </summary>
		Gültig = 1,

		/// <summary>
		/// Es liegt keine Nutzungserlaubnis vor;
		/// es kann jedoch eine Ausnahme durch eine explizite Nachfrage geklaert werden,
		/// wenn die betreffende Person gerade eine Aufgabe zu erledigen hat.
		/// </summary>
		TempGültig = 2,

		/// <summary>
		/// Kein Feature-Schlüssel vorhanden, Status nicht bestimmbar
		/// </summary>
		Unbekannt = -2,

		/// <summary>
		/// Die Prüfung des Features (-2) war erfolgreich
		/// </summary>
		Aktiv = 3,

		/// <summary>
		/// Die Prüfung des Features mit Warnung (-3) war erfolgreich
		/// </summary>
		AktivWarnung = 4
	}

	/// <summary>
	/// Leerlauf- und Zeitwerte
	/// </summary>
	public enum IdleTime
	{
		Clean = 0,
		Logout = 1,
		Ping = 5,
		Login = 8,
		Alive = 330,
		Timeout = 600
	}

	/// <summary>
	/// Lizenz-Zustaende
	/// </summary>
	public enum LizenzStatus
	{
		/// <summary>
		/// Lizenz OK oder (ungesetzte) Testversion OK
		/// </summary>
		OK = 0,

		/// <summary>
		/// Lizenz-Initialimserungsfehler (z.B. Dateizugriffsfehler)
		/// </summary>
		InitError = 1,

		/// <summary>
		/// Uhrzeitdifferenz-Fehler. Mglw. verdaechtige Manipulationsversuche!
		/// </summary>
		TimespanError = 2,

		/// <summary>
		/// HardLock-Fehler!
		/// </summary>
		HP_Error = 3,

		/// <summary>
		/// FenvitoManager-Fehler
		/// </summary>
		ZM_Error = 4,

		/// <summary>
		/// Inhalt ungueltig
		/// </summary>
		ReadError = 5,

		/// <summary>
		/// Version-Missverhaeltnis-Fehler (interner Fehler)
		/// </summary>
		VersionError = 6,

		/// <summary>
		/// Lizenz nicht vorhanden (oder z.B. Test-Version abgelaufen)
		/// </summary>
		LicenseError = 7,

		/// <summary>
		/// Demo beendet. Nur gesperrte Programmfunktion (i.d.R. weiterarbeiten mit Abstrichen moeglich)
		/// </summary>
		DemoEndError = 8,

		/// <summary>
		/// Mandant-Ausfall. Benutzerhinweis: Hinweise geben (Finde dich damit ab) oder Programm abschließen!
		/// </summary>
		MandantOffline = 9,

		/// <summary>
		/// Lizenz ist abgelaufen // zeitlich ist begrenzt
		/// </summary>
		ExpiredError = 10,

		/// <summary>
		/// Unbekannter Fehler
		/// </summary>
		UnknownError = 11
	}

	/// <summary>
	/// Lizenztypen (Produkte), innerhalb des SIDs.
	/// </summary>
	public enum LizenzTyp
	{
		/// <summary>
		/// Intialer Wert
		/// </summary>
		Init = -1,

		/// <summary>
		/// Keine Lizenz angegeben (wie Init)
		/// </summary>
		Undefiniert = Init,

		/// <summary>
		/// Test-, Demo-Lizenz
		/// </summary>
		Null = 0,

		/// <summary>
		/// WaWi (Standardlizenz)
		/// </summary>
		WaWi = 65537,

		/// <summary>
		/// Provisionsgruppen und Vertreter (Verkauf): das Produkt WaWi
		/// </summary>
		ProvisionsgruppenVerwalten = WaWi,

		/// <summary>
		/// Masken der Standardlizenz (Sprachen): das Produkt WaWi
		/// </summary>
		Standard = WaWi,

		/// <summary>
		/// WaWi-Personal
		/// </summary>
		WaWi_Personal = 65797,

		/// <summary>
		/// WaWi-Marketing
		/// </summary>
		WaWi_Marketing = 327689,

		/// <summary>
		/// Berichte der Aktionen (BerichtePicker): das Produkt WaWi-Marketing wie die Aktionen-Maske
		/// </summary>
		Aktionen = WaWi_Marketing,

		/// <summary>
		/// WaWi-EDIFACT
		/// </summary>
		WaWi_EDIFACT = 66317,

		/// <summary>
		/// WaWi-EDIFACT-Intrastat
		/// </summary>
		WaWi_Intrastat = 67409,

		/// <summary>
		/// RW-Standard
		/// </summary>
		RW = 131093,

		/// <summary>
		/// RW-Standard-AlgBh
		/// </summary>
		RW_AlgBh = 131353,

		/// <summary>
		/// PPS-Produktion
		/// </summary>
		PPS = 196649,

		/// <summary>
		/// PPS-Produktion KPZ-Planung
		/// </summary>
		PPS_KpzPlanung = 196909,

		/// <summary>
		/// Terminal
		/// </summary>
		Terminal = 262205,

		/// <summary>
		/// Sprach-Preview
		/// </summary>
		Sprachen = 589929,

		/// <summary>
		/// Fremdfertigung
		/// </summary>
		PPS_Fremdfertigung = 32505955,

		/// <summary>
		/// Werkzeuge
		/// </summary>
		WaWi_Werkzeuge = 15794276,
		/// <summary>Werkzeugverwaltung (Werkzeugartikel der Artikelsuche): das Produkt Werkzeuge</summary>
		Werkzeugverwaltung = WaWi_Werkzeuge,

		/// <summary>
		/// Umrechnungsverwaltung / Verkauf mit Aufmaßeinheiten &amp; Farbtönen
		/// </summary>
		PPS_Variantenmanagement = 15859813,

		/// <summary>
		/// Webshop
		/// </summary>
		Webshop = 15925350,

		/// <summary>
		/// Belegautomation
		/// </summary>
		WaWi_Belegautomation = 15990887,

		/// <summary>
		/// Auftragsbearbeitung
		/// </summary>
		GAEB_Belegmanagement = 16056424,

		/// <summary>
		/// CAD/CAM-CNC
		/// </summary>
		CAD_CAM = 16121962,

		/// <summary>
		/// Logistik
		/// </summary>
		WaWi_Logistik = 16187465,

		/// <summary>
		/// Management
		/// </summary>
		WaWi_Management = 16252945,

		/// <summary>
		/// QMS
		/// </summary>
		WaWi_QMS = 16318529,

		/// <summary>
		/// Masken des QM-Moduls (Prüfaufträge, Prüfpläne), wie sie ihre Lizenz nennen: das Produkt WaWi_QMS
		/// </summary>
		QMModul = WaWi_QMS,
		QmModulPrüfplan = WaWi_QMS,
		QM_Module = WaWi_QMS,

		/// <summary>
		/// VDA4948-Anbindung
		/// </summary>
		WaWi_VDA = 16384107,

		/// <summary>
		/// Beistellungen
		/// </summary>
		Beistellungen = 16449644,

		/// <summary>
		/// Gebindeverwaltung
		/// </summary>
		Gebindeverwaltung = 16515181,

		/// <summary>
		/// IDOC-Tobit
		/// </summary>
		Tobit_Schnittstelle = 16580718,

		/// <summary>
		/// Customizing
		/// </summary>
		Customizing = 16646255,

		/// <summary>
		/// Lizenzverwaltung
		/// </summary>
		Lizenzverwaltung = 16711792,

		/// <summary>
		/// Quellensteuer (Kolumbien)
		/// </summary>
		Quellensteuer = 32571505,
		/// <summary>
		/// Lite-Version (eingeschränkte WaWi, eine Variante je Artikel): eigener Wert, den kein Schlüssel hat
		/// </summary>
		LiteVersion = 32636019,

		/// <summary>
		/// Angebotsbewertung (Auftragswahrscheinlichkeit der Belegmaske): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Angebotsbewertung = 32701533,

		/// <summary>
		/// Elektronische Rechnung (XML, Karte der WaWi-Einrichtung): eigener Wert, den kein Schlüssel hat
		/// </summary>
		XMLRechnung = 33292405,

		/// <summary>
		/// Erweiterte Provisionsabrechnung (Wahl der Abrechnungsquelle in der WaWi-Einrichtung): eigener Wert, den kein Schlüssel hat
		/// </summary>
		WawiAbrechnungErweitert = 33357941,

		/// <summary>
		/// Masken ohne eigenes Produkt (Formular-Rolle): die Demo-/Testlizenz
		/// </summary>
		Free = Null,

		/// <summary>
		/// Masken, die die Test-/Demolizenz nennen (XML-Export): wie Null
		/// </summary>
		Test = Null,

		/// <summary>
		/// Masken des Rechnungswesens (FiBu-Einrichtung, Auswertungsaufbau, DATEV, UStVA): das Produkt RW
		/// </summary>
		FiBu = RW,
		Buchhaltung = RW,
		FIBU_BASIS = RW,
		UStFormular = RW,
		OptionalModule9 = RW,
		ZephirFiBuDatevschluessels = RW,
		Datev = RW,
		FinanzenUndControlling = RW,

		/// <summary>
		/// Masken der Buchhaltung, Auswertungen, Abschlüsse und Anlagenbuchhaltung: das Produkt RW
		/// </summary>
		ReWe = RW,
		Kassenbuch = RW,
		Auswertungsmodul = RW,
		AuswertungModul = RW,
		Auswertung_Finanzbuchhaltung = RW,
		Analyse = RW,
		BWA = RW,
		Kennzahlen = RW,
		ModulFiBuBilanz = RW,
		Perioden = RW,
		Freerewe_Periodenabschluss = RW,
		UMSATZSTEUERERKL = RW,
		AnlagenBuchhaltung = RW,

		/// <summary>
		/// Anlagengüter der Anlagenbuchhaltung in der Maschinenstundensatzrechnung (PPS): das Produkt RW
		/// </summary>
		AbuAnlage = RW,

		/// <summary>
		/// Masken der Produktion (Technologien, Verantwortungsbereiche, Fertigungsbedarf): das Produkt PPS
		/// </summary>
		Planung = PPS,
		Technologie = PPS,
		Technologien = PPS,
		PLANUNG_TECHNOLOGIEN = PPS,
		/// <summary>
		/// Materialentnahme-Korrektur der Fertigungsaufträge: das Produkt PPS
		/// </summary>
		LizenzNummer35 = PPS,
		/// <summary>
		/// Master-Modul der Kalkulationsmaske (Mastermodul | Technologien): das Produkt PPS
		/// </summary>
		Mastermodul = PPS,
		Fertigung = PPS,
		/// <summary>
		/// Einlagerungsverwaltung der Fertigungsaufträge, wie ihre Maske die Lizenz nennt: das Produkt PPS
		/// </summary>
		PPSFormular_EAnl = PPS,

		/// <summary>
		/// Masken des Personalmoduls (Personalstamm): das Produkt WaWi-Personal
		/// </summary>
		PERSONAL_BASIS = WaWi_Personal,
		PersonalVollversion = WaWi_Personal,

		/// <summary>
		/// Produkt vor dem Unterstrich von PERSONAL_BASIS (die Lizenzliste sucht den Master so): WaWi, wie bei WaWi_Personal
		/// </summary>
		PERSONAL = WaWi,

		/// <summary>
		/// Personalmaske ohne angegebenes Produkt: die Demo-/Testlizenz
		/// </summary>
		Default = Null,

		/// <summary>
		/// Arbeitsplätze (Maske und Benutzerliste): das Produkt WaWi
		/// </summary>
		Arbeitsplatz = WaWi,

		/// <summary>
		/// Einsatzplanung ohne Sperre der gesperrten Ressourcen: eigener Wert, den kein Schlüssel hat
		/// </summary>
		EINSATZPLANUNGENABLE = 32701555,

		/// <summary>
		/// Lizenztyp der Leiharbeiter-Maske, wie dort geschrieben (eigener Wert, kein Produkt, ohne Master- und Erweiterungsbits)
		/// </summary>
		L17003824 = 240,

		/// <summary>
		/// Faxen aus der Formularansicht (eigener Wert, kein Produkt, ohne Master- und Erweiterungsbits)
		/// </summary>
		FormularmodulFax = 241,

		/// <summary>
		/// Masken der Standardlizenz, wie die Nadeldrucker-Steuercodes sie nennen: das Produkt WaWi
		/// </summary>
		Small = WaWi,

		/// <summary>
		/// Geschäftspartnermaske ohne angegebenes Produkt: die Demo-/Testlizenz
		/// </summary>
		Keine = Null,

		/// <summary>
		/// Geschäftspartnermaske mit den FiBu-Grundfunktionen (Kunden, Lieferanten): das Produkt RW
		/// </summary>
		FiBuBasis = RW,

		/// <summary>
		/// Logistik-Felder der Geschäftspartnermaske (Lieferbedingungen, Transportdienste): das Produkt WaWi_Logistik
		/// </summary>
		Logistik = WaWi_Logistik,

		/// <summary>
		/// Details der Lagerkonsistenzprüfung (Reparaturen): eigener Wert, den kein Schlüssel hat
		/// </summary>
		ExpressMitFibu = 33423477,

		/// <summary>
		/// VDA-Felder der Ansprechpartner und Lieferabrufe der Geschäftspartnermaske: das Produkt WaWi_VDA
		/// </summary>
		VDA = WaWi_VDA,
		VDALieferabruf = WaWi_VDA,
		VDA_Lieferabrufe = WaWi_VDA,

		/// <summary>
		/// Planungsseite (Marketing) der Geschäftspartnermaske: das Produkt WaWi_Marketing
		/// </summary>
		CRM = WaWi_Marketing,

		/// <summary>
		/// Berichtsgenerator Kunden/Lieferanten/Belege/Produktion (Hauptfenster): das Produkt WaWi_Marketing
		/// </summary>
		KundenRelation = WaWi_Marketing,

		/// <summary>
		/// Rechnungswesen-Dokumente (Hauptfenster): das Produkt RW
		/// </summary>
		Rechnungswesen = RW,

		/// <summary>
		/// Stammartikel-Import (Management/Intercompany, Hauptfenster): das Produkt WaWi_Management
		/// </summary>
		Ultimate = WaWi_Management,

		/// <summary>
		/// Spezialberichte der Produktion (Hauptfenster): eigener Wert, den kein Schlüssel hat
		/// </summary>
		FeaturePlus = 0x2130075,

		/// <summary>
		/// Kontaktverlauf im Geschäftspartnerdruck des Marketings: das Produkt WaWi_Management
		/// </summary>
		PIM = WaWi_Management,

		/// <summary>
		/// Zahlungsbedingungen mehrerer Kunden auf einmal setzen (Adressenmaske): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Geschäftspartnerabschluss_32K5 = 32768115,

		/// <summary>
		/// Masken der Standardlizenz, wie die Schnelldruck-Einrichtung sie nennt: das Produkt WaWi
		/// </summary>
		Advanced = WaWi,

		/// <summary>
		/// Einkaufsbelege (Bearbeitungsmaske), wie sie dort genannt werden: das Produkt WaWi
		/// </summary>
		EinkaufsBelegeERP = WaWi,

		/// <summary>
		/// Verkaufsbelege der Projektversion, wie die Einkaufsbelegmaske sie nennt: eigener Wert, den kein Schlüssel hat
		/// </summary>
		VerkaufsBelegeProjekt = 32767091,

		/// <summary>
		/// Daten für den QR-Code der elektronischen Rechnung im Belegdruck, wie er sie nennt: eigener Wert, den kein Schlüssel hat
		/// </summary>
		Zf_Rechnung22 = 32833653,

		/// <summary>
		/// Konsignation (Konsignationslager im Positionsdialog der Lieferantenartikel): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Konsignation = 32899189,

		/// <summary>
		/// Export der elektronischen Rechnung in der Belegsuche, wie sie ihn nennt: eigener Wert, den kein Schlüssel hat
		/// </summary>
		FEP_16_RECHNUNGS_EXPORT = 32964729,
		/// <summary>
		/// Einkaufsbelege (Übersicht), wie sie dort genannt werden: das Produkt WaWi, wie EinkaufsBelegeERP
		/// </summary>
		Einkauf_Bestellungen = WaWi,
		/// <summary>
		/// Zweite Lizenz der Einkaufsbelegübersicht (SEPA), wie sie dort genannt wird: eigener Wert, den kein Schlüssel hat
		/// </summary>
		Einkauf_Bestellungen_SEPA = 33030261,
		/// <summary>
		/// XML-Export der Einkaufsbelegübersicht, wie sie ihn nennt: eigener Wert, den kein Schlüssel hat
		/// </summary>
		Einkauf_Bericht_XML_Export = 33095797,
		/// <summary>
		/// Verkaufsbelege (Übersicht, Rolle "11" wie ihr Bearbeitungsformular, das WaWi nennt): das Produkt WaWi
		/// </summary>
		_3eqsc8fbrrav6zsa7q_p6d6g = WaWi,
		/// <summary>
		/// Zweite Lizenz der Verkaufsbelegübersicht: eigener Wert, den kein Schlüssel hat
		/// </summary>
		_3eqsc8fbrraueo4r27tcw51_0 = 33161333,
		/// <summary>
		/// GAEB-Rechnungen im Neu-Menü der Verkaufsbelegübersicht: das Produkt GAEB_Belegmanagement
		/// </summary>
		_3eqsc8fbrrbkwwxy19xttq6a = GAEB_Belegmanagement,
		/// <summary>
		/// VDA4905-Lieferabrufe im Funktionen-Menü der Verkaufsbelegübersicht: das Produkt WaWi_VDA, wie VDALieferabruf
		/// </summary>
		_3eqsc8fbrrbkwwxy19xttq6q = WaWi_VDA,
		/// <summary>
		/// XML-Import der Verkaufsbelegübersicht: eigener Wert, den kein Schlüssel hat
		/// </summary>
		_3eqsc8fbrrbkwwxywlq_4 = 33226869,
		/// <summary>
		/// Export der elektronischen Rechnungen in der Verkaufsbelegübersicht: wie FEP_16_RECHNUNGS_EXPORT (eigener Wert, den kein Schlüssel hat)
		/// </summary>
		_3eqsc8fbrrbkwwxy8ahoe = FEP_16_RECHNUNGS_EXPORT,
		/// <summary>
		/// ABC-Analyse der Kunden und Lieferanten (Einkauf/Marketing > Berichte): eigener Wert, den kein Schlüssel hat
		/// </summary>
		ABCAnalyse = 0x2040075,
		/// <summary>
		/// Duplikatsprüfung (Datei > Dienste): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Duplikatpruefung = 0x2110075,
		/// <summary>
		/// Schnittstelleneditor (Datei > Export > EDIFACT > Schnittstelle, allgemeine Schnittstelle): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Datenschnittstellendefinition = 0x2120075,

		/// <summary>
		/// Designer-Konstruktor des Berichtsgenerators (wirft, sobald ein Benutzer angemeldet ist): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Grundmodul = 0x20B0075,
		/// <summary>
		/// Belegbuchung (Rechnungswesen > Belegbuchung): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Belegbuchung = 0x2070075,
		/// <summary>
		/// Sitzungen mit Fremd-Finanzbuchhaltung (SitzungFormular): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Navision = 0x2080075,
		/// <summary>
		/// Feinterminierung der Produktion (FLSFein): eigener Wert, den kein Schlüssel hat
		/// </summary>
		PLANUNG = 0x2050075,
		/// <summary>
		/// Plantafel der Feinterminierung (FLSFein): eigener Wert, den kein Schlüssel hat
		/// </summary>
		PLANUNGVISUELL = 0x2060075,
		/// <summary>
		/// Zusatzfeld (Addon) der Fertigungsauftragsmaske: eigener Wert, den kein Schlüssel hat
		/// </summary>
		RENTEVIA_POS = 0x21B0075,
		/// <summary>
		/// 2D-Barcodes (Kürzelfeld der Fertigungsauftragsmaske): eigener Wert, den kein Schlüssel hat (unteres Byte 0x75
		/// wie bei den anderen eigenen Werten)
		/// </summary>
		Barcodes2DTypen = 0x22D0075,
		/// <summary>
		/// Grobplanung der Produktion: eigener Wert, den kein Schlüssel hat
		/// </summary>
		ProduktionKapaGrobplanung = 0x22E0075,

		/// <summary>
		/// Masken der Produktion (Ausschussgründe, Fremdleistungskorrektur der Technologien, Arbeitsgänge): das Produkt PPS
		/// </summary>
		Professional = PPS,
		PPSArbeitsgang = PPS,
		WindowsFormPlus = PPS,
		/// <summary>
		/// ABC-Analyse der Artikel nach Verkauf, wie sie ihre Lizenz nennt: das Produkt PPS, wie Professional
		/// </summary>
		ZephirProfessional = PPS,

		/// <summary>
		/// Ressourcenmasken des PPS, wie sie ihre Lizenz nennen (Arbeitskräfte, Pools, Werkzeuge) und die
		/// Prüfmittel: das Produkt PPS
		/// </summary>
		Ressourcenplanung = PPS,
		procPool = PPS,
		PPSMaschine = PPS,
		Pro = PPS,

		/// <summary>
		/// Feinplanung/Leitstand (Sperrzeiten und Status der Arbeitskräfte): das Produkt PPS_KpzPlanung
		/// </summary>
		Feinplanung = PPS_KpzPlanung,

		/// <summary>
		/// Fremdbearbeitung der Arbeitsgänge: das Produkt PPS_Fremdfertigung
		/// </summary>
		Fremdbearbeitung = PPS_Fremdfertigung,
		/// <summary>
		/// Fremdleistungen der PPS-Einrichtung (Druckoptionen), wie sie ihre Lizenz nennt: das Produkt PPS_Fremdfertigung
		/// </summary>
		ÖffneFremdleistungen = PPS_Fremdfertigung,

		/// <summary>
		/// Fremdleistungsreiter der Arbeitsgangmaske (Projektwirtschaft im PPS): eigener Wert, den kein Schlüssel hat
		/// </summary>
		PPSProjektwirtschaft = 33489013,

		/// <summary>
		/// Artikelreiter der Werkzeugmaske: das Produkt WaWi_Werkzeuge
		/// </summary>
		PPSWerkzeuge = WaWi_Werkzeuge,

		/// <summary>
		/// Anlagenbuchhaltung in der Ressourcenstundensatzrechnung (PPS), wie AbuAnlage: das Produkt RW
		/// </summary>
		PRITEVIK = RW,

		/// <summary>
		/// Anlagengut der Maschine (PPS), wie AbuAnlage: das Produkt RW
		/// </summary>
		PPS_BasisModul_Anlagengüter = RW,

		/// <summary>
		/// Varianten mit Zusatz (aAddon) im Produktionsbedarf: eigener Wert, den kein Schlüssel hat
		/// </summary>
		MFGallneedAddOn = 32899187,

		/// <summary>
		/// Arbeitszeiterfassung (Anwesenheitsstatus der Arbeitskräfte im PPS): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Arbeitszeiterfassung = 32832627,

		/// <summary>
		/// Ausschreibungsimport der Belegmaske: das Produkt GAEB_Belegmanagement
		/// </summary>
		GAEB = GAEB_Belegmanagement,

		/// <summary>
		/// Kalkulationsschemata (Maske der Mengenstaffeln der Kalkulation), wie sie dort genannt werden: eigener Wert, den kein Schlüssel hat
		/// </summary>
		TlgKalkSchema = 32965747,

		/// <summary>
		/// Fuhrpark (Logistik): eigener Wert, den kein Schlüssel hat
		/// </summary>
		DatProSmart = 0x2000075,

		/// <summary>
		/// Intrastat-Warennummern (Logistik): eigener Wert, den kein Schlüssel hat
		/// </summary>
		StatistikModul2 = 0x2010075,

		/// <summary>
		/// Logistik-Einrichtung: eigener Wert, den kein Schlüssel hat
		/// </summary>
		HandelOrganisation = 0x2020075,
		LogistikEinrichtungFormular = HandelOrganisation,

		/// <summary>
		/// Artikeloptionen (globale Optionen der Artikel): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Artikel = 0x2030075,

		/// <summary>
		/// Verträge (Einkauf, Verkauf): eigener Wert, den kein Schlüssel hat
		/// </summary>
		FastChange = 0x20D0075,

		/// <summary>
		/// Postbuch-Einrichtung: eigener Wert, den kein Schlüssel hat (kein Produkt nennt die Einrichtung)
		/// </summary>
		Unbekannt = 0x2250075,

		/// <summary>
		/// Anlegen von Postbüchern und Bereichsfilter der Postbuch-Einrichtung: eigener Wert, den kein Schlüssel hat
		/// </summary>
		PZE = 0x20E0075,

		/// <summary>
		/// Abgeschaltete Maske (Sonderdruck ohne Lizenzangabe): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Deaktiviert = 0x20F0075,

		/// <summary>
		/// Lagerauskunft (Lagerbewegungen): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Bewegungen = 0x2100075,

		/// <summary>
		/// Gebindemanagement (Lager): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Kalkulation = 0x2160075,
		/// <summary>
		/// Produktion in der Artikel-/Stücklistenauskunft (Reiter Produktion, Fremdleistungen): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Stellteufelchen = 0x21E0075,

		/// <summary>
		/// Kostenstellen-Kontenblätter (Auswertungen): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Kostenrechnung = 0x2220075,

		/// <summary>
		/// Buchung des Zahlungsverkehrs (Rechnungswesen): eigener Wert, den kein Schlüssel hat
		/// </summary>
		ZahlungsverkehrVerbuchung = 0x2260075,

		/// <summary>
		/// Bearbeitung des Zahlungsverkehrs (Rechnungswesen): wie ZahlungsverkehrVerbuchung (dieselbe Maske 25 des Zahlungsverkehrs)
		/// </summary>
		Zahlungsverkehr = ZahlungsverkehrVerbuchung,

		/// <summary>
		/// EDIFACT-Transaktionen (Datei > Export > EDIFACT > Transaktionen), Auswertungsansicht: eigener Wert, den kein Schlüssel hat
		/// </summary>
		Statistik = 0x2270075,
		/// <summary>
		/// EDIFACT-Transaktionen zu einem Beleg: eigener Wert, den kein Schlüssel hat
		/// </summary>
		Beleg = 0x2280075,
		/// <summary>
		/// Zuordnung der Belege zu EDIFACT-Transaktionen: eigener Wert, den kein Schlüssel hat
		/// </summary>
		EDI = 0x2290075,
		/// <summary>
		/// EDIFACT-Zuordnungseditor (Nachrichtenmanager): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Edifactdevelopeditor = 0x22A0075,
		/// <summary>
		/// EDIFACT-Profildialog: eigener Wert, den kein Schlüssel hat
		/// </summary>
		EDIFACTDialog = 0x22B0075,
		/// <summary>
		/// EDIFACT-Profildialog für einen Profiltyp: eigener Wert, den kein Schlüssel hat
		/// </summary>
		EDIFACTProfilAllgemein = 0x22C0075,
		/// <summary>
		/// Auftragsliste (Verkauf > Berichte, WaWiVerbuchen.AuftragslistenFormular): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Einzelplatz = 0x2350075,

		/// <summary>
		/// ASCII-Import (Datei > Import > ASCII, Importdialog und sein Protokoll): eigener Wert, den kein Schlüssel hat
		/// </summary>
		ImportTask = 0x2320075,
		ASCOMPROB = ImportTask,
		/// <summary>
		/// Projektimport (Datei > Import > ZEPHIR Projekt): wie ImportTask (derselbe Importbereich; kein eigener Wert bekannt)
		/// </summary>
		ZephirProject = ImportTask,
		/// <summary>
		/// Masken der Standardlizenz (Verkaufsstatistik): das Produkt WaWi
		/// </summary>
		StandardLizenz = WaWi,

		/// <summary>
		/// Masken der Grundlizenz (Barcodes): das Produkt WaWi
		/// </summary>
		Basis = WaWi,
		/// <summary>
		/// Bits der abhängigen Lizenz (0 beim Master)
		/// </summary>
		LizMask = 0xFF00,

		/// <summary>
		/// Erweiterte Lizenz (ohne Dongle-Ping)
		/// </summary>
		ExtendedLicense = 0x1000000,

		/// <summary>
		/// Hilfsdienste für Artikel (Kopierdienst): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Serie = 0x7F000075,
		/// <summary>
		/// Bedarfsliste (Einkauf): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Einkauf = 0x7F010075,
		/// <summary>
		/// PPS-Daten der Bestellvorschläge: eigener Wert, den kein Schlüssel hat
		/// </summary>
		PPS_Data = 0x7F020075,
		/// <summary>
		/// Das Programm (Einrichtung des Mandanten, Lizenzverwaltung): die Hauptlizenz, die das Hauptfenster öffnet, WaWi
		/// </summary>
		Zephir = WaWi,
		/// <summary>
		/// Masken, die die Testversion nennen (Kommissionierliste): wie Test
		/// </summary>
		Testversion = Null,
		/// <summary>
		/// PPS-Basis und PPS-Maschinendaten (Agenda des Terminals): das Produkt PPS, wie PPSMaschine
		/// </summary>
		PPSBasis = PPS,
		PPSMaschinendaten = PPS,
		/// <summary>
		/// Handheld (Inventur-/Lagerscanner des Terminals): eigener Wert, den kein Schlüssel hat
		/// </summary>
		Handheld = 0x2300075,
		/// <summary>
		/// Produktionsliste (Produktion > Produktionsliste, PPS.Fertigungsaufträge.ProduktionbedarfListen.ProduktionsListenForm): eigener Wert, den kein Schlüssel hat
		/// </summary>
		ProduktionslisteLizenz = 0x23A0075,
		/// <summary>
		/// Leitstand Einzelfertigung (Produktion > Leitstand Einzelfertigung, Navigation und Durchlaufplanung): eigene Werte, die kein Schlüssel hat
		/// </summary>
		PPSNavigationLeitstand = 0x23B0075,
		ProduktionsDurchlaufPlanung = 0x23C0075,
		BLFAS_ANP = 0x23D0075,
		/// <summary>
		/// PPS (die zweite Lizenz, die der Leitstand Einzelfertigung neben BLFAS_ANP prüft): das Produkt PPS, wie PPSBasis
		/// </summary>
		PPS2000R6_ANO = PPS,
		/// <summary>
		/// Varianten (Addon-Artikel) in Produktionsliste und Technologien: der Wert, den die Produktionsliste im Kommentar nennt und die Technologiemaske als Zahl prüft (17003831); kein Schlüssel hat ihn
		/// </summary>
		GarvarexHandel = 17003831
	}
}

namespace CalteTra
{
	/// <summary>
	/// Delegate fuer die Uebersetzung
	/// </summary>
	/// <param name="key">Schluesselwert fuer die Resource-Datei</param>
	/// <returns>die uebersetzte Zeichenfolge</returns>
	public delegate string TranslateDelegate(string key);

	/// <summary>
	/// Delegate fuer die Uebersetzung
	/// </summary>
	/// <param name="key">Schluesselwert fuer die Resource-Datei</param>
	///  <param name="variablen">variable Liste</param>
	/// <returns>die uebersetzte Zeichenfolge</returns>
	public delegate string TranslateParamDelegate(string key, params object[] variablen);

	/// <summary>
	/// Delegate fuer die Uebersetzung
	/// </summary>
	/// <param name="key">Schluesselwert fuer die Resource-Datei</param>
	/// <returns>die uebersetzte Zeichenfolge</returns>
	public delegate string TranslateVarDelegate(string key);
}
