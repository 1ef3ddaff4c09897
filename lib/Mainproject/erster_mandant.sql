-- The first client ("Mandant") and its first user, in the client database that schema.sql has just made
-- (run it in that database; mandanten.sql has made the list of clients):
--   mysql -uroot zephir_firma < lib/Mainproject/erster_mandant.sql
-- It enters the database in the list of clients (with the program's version, 2.2.14), makes the database account of the first user "admin"
-- (password "admin") with all rights on this database and the right to create the database accounts of the program's users
-- (CREATE USER, passing on its rights; PROCESS, which Dienste > Laufende Transaktionen reads the InnoDB status with), and writes the rows the program reads before its
-- first screen: the client (mandant, its address, country (with its ISO code, which the e-invoice names) with its federal states to choose from, and currency), the languages, the default profile,
-- the general setup (zephireinrichtung), the one-row set-ups that the program only loads and updates (ID 1: wawieinrichtung,
-- lagereinrichtung, dateveinrichtung, personaleinrichtung; row 0 of pmonatsabschluss and ujahresabschluss: first monthly
-- and yearly staff closing not yet set, which Personal > Einrichtung > Bearbeiten > Speichern sets from the booking month it offers),
-- the first evaluation period of the invoice books and order lists (wawiauswertungsperiode 1: the current year, current in
-- wawieinrichtung; the program makes each next one when a period is closed), the helper store 1 (Lager.HilfslagerlagerortID) with the default place of each typed area that
-- LagerManager.Get_LagerDefaultPlatz reads (IDs as the Lager constants), the default warehouse as the program makes a new one (Hauptlager with its default
-- area and default place, the storage set-up's Standardlager), the six price lists (0..5) the storage masks name, the
-- article presets (base article 1 in pieces, unit 32 of the program's standard units, with its variant and purchase factor, from which the article mask makes a new article), and the
-- roots of the tree tables as their masks read them (company structure bereiche 0, which an AUTO_INCREMENT column only takes
-- by the UPDATE after the insert; fixed-asset categories 1) with the general post book 1 of the root area, as the post
-- set-up itself writes it,
-- the standard units with the ids the program uses (EinheitenTabelle.Standardeinheiten, bSystem; units a user saves follow from 33),
-- the chart of accounts the FiBu set-up reads (FiBuParameter.UmstellungSKR): the accounts its code names for SKR 03 and SKR 04
-- (sachkonto, standard numbers and names) and the SKR 03 tax keys with their accounts (steuerschluessel 1, 2, 19 sales,
-- 500, 501, 519 purchase; the set-up copies them into SKR 04 when that is chosen; the keys 3, 499, 502, 999 it also names
-- are left out, as their rates can't be told from their accounts) with the null key (Nummer 0, which no screen can save) of both charts (SKR 03's at ID 0, as the booking code takes
-- it: AktStSchl.ID == 0), which the chart's accounts carry as their tax key (sachkonto.StSchl, as the account mask saves it),
-- except the revenue and cost accounts that the SKR 03 keys name, which carry the key naming them (8400 key 19, 8300 key 2,
-- 3400 key 519, 3300 key 501; of the 16 % and 19 % keys naming one account, the 19 % one), so that a booking on them
-- (the cash entry takes its counter account's key) books its VAT or input tax,
-- the positions of the VAT pre-return that the shipped keys book (ustpositionen of the current year, SKR 03, type 0, as
-- UStVoranmeldung reads them: line 20 turnover 19 % (Kz 81, column 1) and its tax (column 2), line 21 turnover 7 % (Kz 86)
-- and its tax, line 53 the VAT total (Options -2), line 55 the input tax (Kz 66, Options -1: shown positive), line 66 the
-- amount due (Kz 83, Options -3: VAT total less input tax)) with the shipped accounts assigned (ustvakontozuordnung: 8400,
-- 1776, 8300, 1771 to their lines, 1571, 1575, 1576 to the input tax) and marked for the return (sachkonto.bUSTVA),
-- the accounts' categories (sachkonto.KategorieID as KontenKategorie, which the key figures sum) after the standard meaning of
-- their number ranges, and the balance position 2151 (Jahresüberschuss/Jahresfehlbetrag on the passive side, which
-- Bilanzposition.BilanzLaden names; in SKR 03's balance structure below 2100 Eigenkapital) of the profit-and-loss accounts of
-- both charts, through which BilanzLaden gives the key figures the accounts' bookings (kontenauswertung; own values: the
-- ranges, the positions' names and groups and 2100, README section 6),
-- the balance positions of both charts after § 266 HGB (bilanzaufbau: Aktiva B. Umlaufvermögen with B.II Forderungen und
-- sonstige Vermögensgegenstände and B.IV Kassenbestand, Passiva C. Verbindlichkeiten with C.4 aus Lieferungen und Leistungen and
-- C.8 sonstige Verbindlichkeiten) and the position of each balance account by its category (sachkonto.Bilanz1 or Bilanz2), which
-- the consistency check of GuV, Bilanz and BWA wants of every booked account below 9000 without a GuV line (own values,
-- README section 6),
-- the lines of the profit and loss statement (guvpositionen: ID = the code GuVRechnung sums into its lines 1-20 and the
-- consistency check looks up, names after § 275 HGB as the GuV mask reads them) and the line of each profit-and-loss
-- account (sachkonto.GuV after its category and number range: 1 Umsatzerlöse, 4 sonstige betriebliche Erträge, 5
-- Materialaufwand a), 7/8 Personalaufwand a)/b), 10 Abschreibungen a), 12 sonstige betriebliche Aufwendungen, 17 sonstige
-- Zinsen, 20 Zinsen und ähnliche Aufwendungen, 26 Steuern vom Einkommen und vom Ertrag; own values, README section 6),
-- the bookkeeping's parameter row (fibuparameter, not yet set up,
-- SKR 03, 4|5-digit accounts; without it FiBuParameter resets itself in an endless recursion) with the current business year
-- and its first period and follow-up period, the default tax keys (19, 519) and the default accounts as the first FiBu set-up
-- writes them, the user with all rights in every
-- role (user.blobRollenRechte: one byte per role code 00..FF, each RoleAccess.FullAccess = 0x3F; Rechte_UsrGrpMnd: users,
-- groups, client), and the rows the code reads by a fixed name or ID: the area type "Werkbereich" (bereichetyp, looked up by
-- the production area mask), the standard work area 1 with its row in the company structure below the root (werkbereich 1,
-- a bereiche row of that type: a routing or work step saved without a standard area takes area 1, as
-- Werkbereich.GetStandardwerkbereichID answers, and an area loads joined with its bereiche row; the licence keeps
-- Produktion > Ressourcen > Werkbereiche > Neu off), the roots of the type trees the code opens by number (strukturtyp 1, 2,
-- 3, 4, 7, 9 as StrukturTyp), the roots of the category trees at the IDs Kategorie.GetRoot expects (kategorien 1..10 = KategorienTyp, so a
-- user's first category never takes a root's ID), the key figures FormelSuchPanel computes by ID (kennzahlen 101-114,
-- 201-206, 301-311 in three groups, named and described after what the code computes), the ELSTER fields of the form USt2A
-- for the current year (elsternummern: the field numbers the code's return calculation names, 3 + line + field; line and
-- field taken from the number), the ELSTER set-up row 1, the day value 0 a partner saved by the program points at (tage 0)
-- and the standard payment term 1 (Zahlungsbedingung.GetStandardZBedingung) every new document falls back to, and the
-- templates a new record is copied from by a fixed ID: customer 1 and supplier 2 (Geschäftspartner.DefaultKundenID,
-- DefaultLieferantID) with a contact each (a new contact of a customer or supplier takes its settings), the
-- salutation and title 0 (empty, anrede and titel: a contact saved without them keeps 0, and a contact is loaded joined
-- with both), the contact types the post book names (kontaktart: Brief, E-Mail, Alle), the predefined employee 1 (Personal.VordefinierterMitarbeiter, also the clerk of a new task) and
-- the temporary worker 1 (Leiharbeiter.DEFAULT_ID), and the payment methods the code names by ID (zahlungsarten 0..10 as
-- ZahlungsArt, offered in Germany, the client's country), which the set-up's and documents' payment-method lists show.
-- At the end: the public holidays of each federal state and the number ranges of the sales and purchase documents.
-- No licences, keys or modules: those stay as the licence checks find them.
INSERT INTO mandanten.mandanten (aName, aBeschreibung, aDbName, aZephirVersion, aClientVersion)
	VALUES (DATABASE(), 'Erster Mandant', DATABASE(), '2.2.14', '2.2.14')
	ON DUPLICATE KEY UPDATE aDbName = VALUES(aDbName), aZephirVersion = VALUES(aZephirVersion), aClientVersion = VALUES(aClientVersion);
CREATE USER IF NOT EXISTS 'admin'@'localhost' IDENTIFIED BY 'admin';
CREATE USER IF NOT EXISTS 'admin'@'127.0.0.1' IDENTIFIED BY 'admin';
SET @recht = CONCAT('GRANT ALL PRIVILEGES ON `', DATABASE(), '`.* TO ''admin''@''localhost'' WITH GRANT OPTION');
PREPARE recht FROM @recht;
EXECUTE recht;
SET @recht = CONCAT('GRANT ALL PRIVILEGES ON `', DATABASE(), '`.* TO ''admin''@''127.0.0.1'' WITH GRANT OPTION');
PREPARE recht FROM @recht;
EXECUTE recht;
DEALLOCATE PREPARE recht;
GRANT CREATE USER ON *.* TO 'admin'@'localhost', 'admin'@'127.0.0.1' WITH GRANT OPTION;
GRANT PROCESS ON *.* TO 'admin'@'localhost', 'admin'@'127.0.0.1';

INSERT INTO sprache (glSprachID, aSprache, bDefault, ISO639_2B, csvDefaultCultureNames) VALUES
	(1, 'Deutsch', 1, 'ger', 'de-DE,de-AT,de-CH'),
	(2, 'Englisch', 0, 'eng', 'en-GB,en-US'),
	(3, 'Spanisch', 0, 'spa', 'es-ES'),
	(4, 'Französisch', 0, 'fre', 'fr-FR');
INSERT INTO mandantensprache (MandantenspracheID, aBezeichnung, SprachID, aCultureName, ISO639_2B) VALUES
	(1, 'Deutsch', 1, 'de-DE', 'ger');
INSERT INTO waehrung (WaehrungID, aWaehrung, aKuerzel, fpKurs, NachkommaStellen, aWKZ) VALUES (1, 'Euro', '€', 1, 2, 'EUR');
INSERT INTO landart (LandArtID, aBezeichnung) VALUES (1, 'Inland'), (2, 'EU-Mitglied'), (3, 'Drittland');
INSERT INTO landregion (LandRegionID, aBezeichnung) VALUES (1, 'Europa');
INSERT INTO bundeslandbezeichnung (BundeslandBezeichnungID, aBezeichnungEinzahl, aBezeichnungMehrzahl) VALUES (1, 'Bundesland', 'Bundesländer');
INSERT INTO land (LandID, SprachID, aLandname, aLandnameENG, aLandnameSPA, aLandnameFRE, aVorwahl, aKrzZeichen, aIntrastatKrzZeichen, WaehrungID, aISO3166_A3)
	VALUES (1, 1, 'Deutschland', 'Germany', 'Alemania', 'Allemagne', '+49', 'DE', 'DE', 1, 'DEU');
INSERT INTO bundesland (BundID, LandID, aBundname, aISO3166) VALUES
	(1, 1, 'Baden-Württemberg', 'DE-BW'), (2, 1, 'Bayern', 'DE-BY'), (3, 1, 'Berlin', 'DE-BE'), (4, 1, 'Brandenburg', 'DE-BB'),
	(5, 1, 'Bremen', 'DE-HB'), (6, 1, 'Hamburg', 'DE-HH'), (7, 1, 'Hessen', 'DE-HE'), (8, 1, 'Mecklenburg-Vorpommern', 'DE-MV'),
	(9, 1, 'Niedersachsen', 'DE-NI'), (10, 1, 'Nordrhein-Westfalen', 'DE-NW'), (11, 1, 'Rheinland-Pfalz', 'DE-RP'), (12, 1, 'Saarland', 'DE-SL'),
	(13, 1, 'Sachsen', 'DE-SN'), (14, 1, 'Sachsen-Anhalt', 'DE-ST'), (15, 1, 'Schleswig-Holstein', 'DE-SH'), (16, 1, 'Thüringen', 'DE-TH');
INSERT INTO anschrift (AnschriftID, LandID) VALUES (1, 1);
INSERT INTO mandant (MandID, aFirm1, aFirmenkurzbez, AnschriftID, SprachID, WaehrungID, Einrichtungsstatus) VALUES (1, 'Meine Firma', 'Firma', 1, 1, 1, 0);
INSERT INTO zephireinrichtung (ZephireinrichtungID, MengenangabenNKS, MengenAnzeigeMinNKS, EinzelpreiseNKS, WaehrungsangabenNKS, UmrechnungsfaktorMengeNKS, EtikettendruckerDPI)
	VALUES (1, 2, 0, 2, 2, 4, 203);
INSERT INTO geschaeftsjahr (JahrID, dateBeginn, dateEnde, eJahresabschluss, eJahrTyp)
	VALUES (1, MAKEDATE(YEAR(CURDATE()), 1), MAKEDATE(YEAR(CURDATE()) + 1, 1) - INTERVAL 1 DAY, 0, 1);
INSERT INTO sachkonto (Nummer, aBezeichnung, eFunktion, KontoKlasse, StSchl, SKRNummer) VALUES
	(1000, 'Kasse', 3, 1, NULL, 3), (1001, 'Nebenkasse', 3, 1, NULL, 3), (1250, 'Postenkonto', 0, 1, NULL, 3),
	(1400, 'Forderungen aus Lieferungen und Leistungen', 4, 1, NULL, 3), (1571, 'Abziehbare Vorsteuer 7 %', 0, 1, NULL, 3),
	(1575, 'Abziehbare Vorsteuer 16 %', 0, 1, NULL, 3), (1576, 'Abziehbare Vorsteuer 19 %', 0, 1, NULL, 3),
	(1600, 'Verbindlichkeiten aus Lieferungen und Leistungen', 4, 1, NULL, 3), (1761, 'Umsatzsteuer nicht fällig 7 %', 0, 1, NULL, 3),
	(1765, 'Umsatzsteuer nicht fällig 16 %', 0, 1, NULL, 3), (1766, 'Umsatzsteuer nicht fällig 19 %', 0, 1, NULL, 3),
	(1771, 'Umsatzsteuer 7 %', 0, 1, NULL, 3), (1775, 'Umsatzsteuer 16 %', 0, 1, NULL, 3), (1776, 'Umsatzsteuer 19 %', 0, 1, NULL, 3),
	(2150, 'Aufwendungen aus Kursdifferenzen', 0, 2, NULL, 3), (2660, 'Erträge aus Kursdifferenzen', 0, 2, NULL, 3),
	(3300, 'Wareneingang 7 % Vorsteuer', 2, 3, NULL, 3), (3400, 'Wareneingang 19 % Vorsteuer', 2, 3, NULL, 3),
	(3731, 'Erhaltene Skonti 7 % Vorsteuer', 2, 3, NULL, 3), (3735, 'Erhaltene Skonti 16 % Vorsteuer', 2, 3, NULL, 3),
	(8300, 'Erlöse 7 % USt', 1, 8, NULL, 3), (8400, 'Erlöse 19 % USt', 1, 8, NULL, 3),
	(8731, 'Gewährte Skonti 7 % USt', 1, 8, NULL, 3), (8735, 'Gewährte Skonti 16 % USt', 1, 8, NULL, 3),
	(9000, 'Saldenvorträge Sachkonten', 0, 9, NULL, 3), (9008, 'Saldenvorträge Debitoren', 0, 9, NULL, 3), (9009, 'Saldenvorträge Kreditoren', 0, 9, NULL, 3),
	(1200, 'Forderungen aus Lieferungen und Leistungen', 4, 1, NULL, 4), (1401, 'Abziehbare Vorsteuer 7 %', 0, 1, NULL, 4),
	(1405, 'Abziehbare Vorsteuer 16 %', 0, 1, NULL, 4), (1600, 'Kasse', 3, 1, NULL, 4), (1601, 'Nebenkasse', 3, 1, NULL, 4),
	(1850, 'Postenkonto', 0, 1, NULL, 4), (3300, 'Verbindlichkeiten aus Lieferungen und Leistungen', 4, 3, NULL, 4),
	(3801, 'Umsatzsteuer 7 %', 0, 3, NULL, 4), (3805, 'Umsatzsteuer 16 %', 0, 3, NULL, 4), (3806, 'Umsatzsteuer 19 %', 0, 3, NULL, 4),
	(3811, 'Umsatzsteuer nicht fällig 7 %', 0, 3, NULL, 4), (3815, 'Umsatzsteuer nicht fällig 16 %', 0, 3, NULL, 4),
	(3816, 'Umsatzsteuer nicht fällig 19 %', 0, 3, NULL, 4), (4300, 'Erlöse 7 % USt', 1, 4, NULL, 4), (4400, 'Erlöse 19 % USt', 1, 4, NULL, 4),
	(4731, 'Gewährte Skonti 7 % USt', 1, 4, NULL, 4), (4735, 'Gewährte Skonti 16 % USt', 1, 4, NULL, 4),
	(4840, 'Erträge aus Kursdifferenzen', 0, 4, NULL, 4), (5300, 'Wareneingang 7 % Vorsteuer', 2, 5, NULL, 4),
	(5400, 'Wareneingang 19 % Vorsteuer', 2, 5, NULL, 4), (5731, 'Erhaltene Skonti 7 % Vorsteuer', 2, 5, NULL, 4),
	(5735, 'Erhaltene Skonti 16 % Vorsteuer', 2, 5, NULL, 4), (6880, 'Aufwendungen aus Kursdifferenzen', 0, 6, NULL, 4),
	(9000, 'Saldenvorträge Sachkonten', 0, 9, NULL, 4), (9008, 'Saldenvorträge Debitoren', 0, 9, NULL, 4), (9009, 'Saldenvorträge Kreditoren', 0, 9, NULL, 4);
INSERT INTO steuerschluessel (Nummer, aBezeichnung, eSchluesselart, fpSteuersatz, bAktiv, SKRNummer, ErloesKonto, MwStKonto, SkontoKonto, MwStNFKonto, KostenKonto, VstKonto)
	SELECT k.Nummer, k.aBezeichnung, k.eSchluesselart, k.fpSteuersatz, 1, 3, e.SachKontoID, m.SachKontoID, s.SachKontoID, n.SachKontoID, ko.SachKontoID, v.SachKontoID FROM (
		SELECT 0 AS Nummer, 'Nullschlüssel' AS aBezeichnung, 0 AS eSchluesselart, 0 AS fpSteuersatz, 0 AS Erl, 0 AS MwSt, 0 AS Sk, 0 AS NF, 0 AS Ko, 0 AS VSt
		UNION ALL SELECT 1, 'Umsatzsteuer 16 %', 1, 16, 8400, 1775, 8735, 1765, 0, 0
		UNION ALL SELECT 2, 'Umsatzsteuer 7 %', 1, 7, 8300, 1771, 8731, 1761, 0, 0
		UNION ALL SELECT 19, 'Umsatzsteuer 19 %', 1, 19, 8400, 1776, 8735, 1766, 0, 0
		UNION ALL SELECT 500, 'Vorsteuer 16 %', 2, 16, 0, 0, 3735, 0, 3400, 1575
		UNION ALL SELECT 501, 'Vorsteuer 7 %', 2, 7, 0, 0, 3731, 0, 3300, 1571
		UNION ALL SELECT 519, 'Vorsteuer 19 %', 2, 19, 0, 0, 3735, 0, 3400, 1576) k
	LEFT JOIN sachkonto e ON e.Nummer = k.Erl AND e.SKRNummer = 3 LEFT JOIN sachkonto m ON m.Nummer = k.MwSt AND m.SKRNummer = 3
	LEFT JOIN sachkonto s ON s.Nummer = k.Sk AND s.SKRNummer = 3 LEFT JOIN sachkonto n ON n.Nummer = k.NF AND n.SKRNummer = 3
	LEFT JOIN sachkonto ko ON ko.Nummer = k.Ko AND ko.SKRNummer = 3 LEFT JOIN sachkonto v ON v.Nummer = k.VSt AND v.SKRNummer = 3
	ORDER BY k.Nummer;
INSERT INTO steuerschluessel (Nummer, aBezeichnung, eSchluesselart, fpSteuersatz, bAktiv, SKRNummer) VALUES (0, 'Nullschlüssel', 0, 0, 1, 4);
UPDATE steuerschluessel SET SteuerschluesselID = 0 WHERE Nummer = 0 AND SKRNummer = 3;
UPDATE sachkonto s JOIN steuerschluessel n ON n.Nummer = 0 AND n.SKRNummer = s.SKRNummer SET s.StSchl = n.SteuerschluesselID;
UPDATE sachkonto s JOIN steuerschluessel k ON k.Nummer IN (2, 19, 501, 519) AND k.SKRNummer = 3 AND s.SachKontoID IN (k.ErloesKonto, k.KostenKonto)
	SET s.StSchl = k.SteuerschluesselID;
INSERT INTO ustpositionen (aBezeichnung, UStZeile, UStSpalte, aDetailliert, UstPosition, eTyp, Kennzahl, Jahr, Options, eSKR)
	SELECT p.aBezeichnung, p.Zeile, p.Spalte, p.aDetailliert, p.Position, 0, p.Kennzahl, YEAR(CURDATE()), p.Options, 3 FROM (
		SELECT 'Lieferungen und sonstige Leistungen' AS aBezeichnung, 20 AS Zeile, 1 AS Spalte, 'Umsätze zum Steuersatz von 19 %' AS aDetailliert, 1 AS Position, 81 AS Kennzahl, 0 AS Options
		UNION ALL SELECT 'Lieferungen und sonstige Leistungen', 20, 2, 'Steuer zum Steuersatz von 19 %', 1, 0, 0
		UNION ALL SELECT 'Lieferungen und sonstige Leistungen', 21, 1, 'Umsätze zum Steuersatz von 7 %', 1, 86, 0
		UNION ALL SELECT 'Lieferungen und sonstige Leistungen', 21, 2, 'Steuer zum Steuersatz von 7 %', 1, 0, 0
		UNION ALL SELECT 'Lieferungen und sonstige Leistungen', 53, 2, 'Umsatzsteuer', 1, 0, -2
		UNION ALL SELECT 'Abziehbare Vorsteuerbeträge', 55, 2, 'Vorsteuerbeträge aus Rechnungen von anderen Unternehmern', 2, 66, -1
		UNION ALL SELECT 'Abziehbare Vorsteuerbeträge', 66, 2, 'Verbleibende Umsatzsteuer-Vorauszahlung', 2, 83, -3) p;
INSERT INTO ustvakontozuordnung (UStID, SkID)
	SELECT p.UStID, s.SachKontoID FROM (
		SELECT 20 AS Zeile, 1 AS Spalte, 8400 AS Nummer UNION ALL SELECT 20, 2, 1776 UNION ALL SELECT 21, 1, 8300 UNION ALL SELECT 21, 2, 1771
		UNION ALL SELECT 55, 2, 1571 UNION ALL SELECT 55, 2, 1575 UNION ALL SELECT 55, 2, 1576) z
	JOIN ustpositionen p ON p.UStZeile = z.Zeile AND p.UStSpalte = z.Spalte AND p.Jahr = YEAR(CURDATE()) AND p.eTyp = 0 AND p.eSKR = 3
	JOIN sachkonto s ON s.Nummer = z.Nummer AND s.SKRNummer = 3;
UPDATE sachkonto s JOIN ustvakontozuordnung z ON z.SkID = s.SachKontoID SET s.bUSTVA = 1;
UPDATE sachkonto SET KategorieID = IF(SKRNummer = 3,
	CASE WHEN Nummer < 1400 THEN 240 WHEN Nummer < 1500 THEN 221 WHEN Nummer < 1600 THEN 225 WHEN Nummer < 1700 THEN 801 WHEN Nummer < 2000 THEN 804
		WHEN Nummer < 2500 THEN 503 WHEN Nummer < 3000 THEN 404 WHEN Nummer < 4000 THEN 501 WHEN Nummer < 8000 THEN 503 WHEN Nummer < 9000 THEN 401 ELSE 1000 END,
	CASE WHEN Nummer < 1300 THEN 221 WHEN Nummer < 1500 THEN 225 WHEN Nummer < 2000 THEN 240 WHEN Nummer < 3800 THEN 801 WHEN Nummer < 4000 THEN 804
		WHEN Nummer < 4800 THEN 401 WHEN Nummer < 5000 THEN 404 WHEN Nummer < 6000 THEN 501 WHEN Nummer < 9000 THEN 503 ELSE 1000 END);
INSERT INTO bilanzaufbau (BilanzpositionID, eSeite, aBezeichnung, Nummer, GruppeID1, GruppeID2, SKRNummer) VALUES
	(2100, 1, 'Eigenkapital', 1, 1, 0, 3), (2151, 1, 'Jahresüberschuss/Jahresfehlbetrag', 105, 1, 5, 3);
UPDATE sachkonto SET Bilanz2 = 2151 WHERE KategorieID BETWEEN 400 AND 699;
INSERT INTO bilanzaufbau (eSeite, aBezeichnung, Nummer, GruppeID1, GruppeID2, SKRNummer)
	SELECT p.eSeite, p.aBezeichnung, p.Nummer, p.GruppeID1, p.GruppeID2, k.SKRNummer FROM (
		SELECT 0 AS eSeite, 'Umlaufvermögen' AS aBezeichnung, 2 AS Nummer, 2 AS GruppeID1, 0 AS GruppeID2
		UNION ALL SELECT 0, 'Forderungen und sonstige Vermögensgegenstände', 202, 2, 2
		UNION ALL SELECT 0, 'Kassenbestand, Guthaben bei Kreditinstituten', 204, 2, 4
		UNION ALL SELECT 1, 'Verbindlichkeiten', 3, 3, 0
		UNION ALL SELECT 1, 'Verbindlichkeiten aus Lieferungen und Leistungen', 304, 3, 4
		UNION ALL SELECT 1, 'sonstige Verbindlichkeiten', 308, 3, 8) p
	CROSS JOIN (SELECT 3 AS SKRNummer UNION ALL SELECT 4) k;
UPDATE sachkonto s JOIN bilanzaufbau b ON b.SKRNummer = s.SKRNummer
	AND b.Nummer = CASE WHEN s.KategorieID IN (221, 225) THEN 202 WHEN s.KategorieID = 240 THEN 204 WHEN s.KategorieID = 801 THEN 304 WHEN s.KategorieID = 804 THEN 308 END
	SET s.Bilanz1 = IF(b.eSeite = 0, b.BilanzpositionID, 0), s.Bilanz2 = IF(b.eSeite = 1, b.BilanzpositionID, 0);
INSERT INTO guvpositionen (GuVPositionID, aBezeichnung, GuVPosition, aDetailliert, aGuVZeile) VALUES
	(1, 'Umsatzerlöse', '1', '', '1'), (2, 'Erhöhung oder Verminderung des Bestands an fertigen und unfertigen Erzeugnissen', '2', '', '2'),
	(3, 'andere aktivierte Eigenleistungen', '3', '', '3'), (4, 'sonstige betriebliche Erträge', '4', '', '4'),
	(5, 'Materialaufwand', '5', 'Aufwendungen für Roh-, Hilfs- und Betriebsstoffe und für bezogene Waren', '5a'),
	(6, 'Materialaufwand', '5', 'Aufwendungen für bezogene Leistungen', '5b'), (7, 'Personalaufwand', '6', 'Löhne und Gehälter', '6a'),
	(8, 'Personalaufwand', '6', 'soziale Abgaben und Aufwendungen für Altersversorgung und für Unterstützung', '6b'),
	(9, 'Personalaufwand', '6', 'davon für Altersversorgung', '6b davon'),
	(10, 'Abschreibungen', '7', 'auf immaterielle Vermögensgegenstände des Anlagevermögens und Sachanlagen', '7a'),
	(11, 'Abschreibungen', '7', 'auf Vermögensgegenstände des Umlaufvermögens, soweit diese die in der Kapitalgesellschaft üblichen Abschreibungen überschreiten', '7b'),
	(12, 'sonstige betriebliche Aufwendungen', '8', '', '8'), (13, 'Erträge aus Beteiligungen', '9', 'Erträge aus Beteiligungen', '9'),
	(14, 'Erträge aus Beteiligungen', '9', 'davon aus verbundenen Unternehmen', '9 davon'),
	(15, 'Erträge aus anderen Wertpapieren und Ausleihungen des Finanzanlagevermögens', '10', 'Erträge aus anderen Wertpapieren', '10'),
	(16, 'Erträge aus anderen Wertpapieren und Ausleihungen des Finanzanlagevermögens', '10', 'davon aus verbundenen Unternehmen', '10 davon'),
	(17, 'sonstige Zinsen und ähnliche Erträge', '11', 'sonstige Zinsen und ähnliche Erträge', '11'),
	(18, 'sonstige Zinsen und ähnliche Erträge', '11', 'davon aus verbundenen Unternehmen', '11 davon'),
	(19, 'Abschreibungen auf Finanzanlagen und auf Wertpapiere des Umlaufvermögens', '12', '', '12'),
	(20, 'Zinsen und ähnliche Aufwendungen', '13', 'Zinsen und ähnliche Aufwendungen', '13'),
	(21, 'Zinsen und ähnliche Aufwendungen', '13', 'davon an verbundene Unternehmen', '13 davon'), (23, 'außerordentliche Erträge', '15', '', '15'),
	(24, 'außerordentliche Aufwendungen', '16', '', '16'), (26, 'Steuern vom Einkommen und vom Ertrag', '18', '', '18'), (27, 'sonstige Steuern', '19', '', '19');
UPDATE sachkonto SET GuV = IFNULL(IF(SKRNummer = 3,
	CASE WHEN Nummer BETWEEN 2100 AND 2149 THEN 20 WHEN Nummer BETWEEN 2200 AND 2284 THEN 26 WHEN Nummer BETWEEN 2650 AND 2659 THEN 17
		WHEN Nummer BETWEEN 4130 AND 4169 THEN 8 WHEN Nummer BETWEEN 4100 AND 4199 THEN 7 WHEN Nummer BETWEEN 4820 AND 4869 THEN 10 END,
	CASE WHEN Nummer BETWEEN 6000 AND 6099 THEN 7 WHEN Nummer BETWEEN 6100 AND 6199 THEN 8 WHEN Nummer BETWEEN 6200 AND 6269 THEN 10
		WHEN Nummer BETWEEN 7100 AND 7199 THEN 17 WHEN Nummer BETWEEN 7300 AND 7399 THEN 20 WHEN Nummer BETWEEN 7600 AND 7649 THEN 26 END),
	IF(KategorieID < 500, IF(KategorieID = 401, 1, 4), IF(KategorieID = 501, 5, 12))) WHERE KategorieID BETWEEN 400 AND 699;
INSERT INTO fibuparameter (FiBuParameterID, eSKR, eKontonummern, Nachkomma, GeschaeftsJahrID, StSchlVerkaufID, StSchlEinkaufID,
	KontoErloese, KontoForderungen, KontoHauptkasse, KontoKasse, KontoKosten, KontoKuSkonti, KontoLiSkonti, KontoMwSt,
	KontoPosten, KontoVerbindlichkeiten, KontoVorsteuer, KontoSaldenvortragKu, KontoSaldenvortragLi, KontoSaldenvortragSK, KontoErtraegeKursdiff, KontoAufwendungenKursdiff)
	SELECT 1, 3, 4, 2, 1, (SELECT SteuerschluesselID FROM steuerschluessel WHERE Nummer = 19 AND SKRNummer = 3),
	(SELECT SteuerschluesselID FROM steuerschluessel WHERE Nummer = 519 AND SKRNummer = 3),
	MAX(IF(Nummer = 8400, SachKontoID, NULL)), MAX(IF(Nummer = 1400, SachKontoID, NULL)), MAX(IF(Nummer = 1000, SachKontoID, NULL)), MAX(IF(Nummer = 1001, SachKontoID, NULL)),
	MAX(IF(Nummer = 3400, SachKontoID, NULL)), MAX(IF(Nummer = 8735, SachKontoID, NULL)), MAX(IF(Nummer = 3735, SachKontoID, NULL)), MAX(IF(Nummer = 1776, SachKontoID, NULL)),
	MAX(IF(Nummer = 1250, SachKontoID, NULL)), MAX(IF(Nummer = 1600, SachKontoID, NULL)), MAX(IF(Nummer = 1576, SachKontoID, NULL)), MAX(IF(Nummer = 9008, SachKontoID, NULL)),
	MAX(IF(Nummer = 9009, SachKontoID, NULL)), MAX(IF(Nummer = 9000, SachKontoID, NULL)), MAX(IF(Nummer = 2660, SachKontoID, NULL)), MAX(IF(Nummer = 2150, SachKontoID, NULL))
	FROM sachkonto WHERE SKRNummer = 3;
INSERT INTO buchungsperiode (PeriodeID, aBezeichnung, Nummer, Monat, Jahr, eStatus, Quartal, JahrID, bGesperrt) VALUES
	(1, CONCAT('01/', YEAR(CURDATE())), 1, 1, YEAR(CURDATE()), 1, 1, 1, 0),
	(2, CONCAT('02/', YEAR(CURDATE())), 2, 2, YEAR(CURDATE()), 2, 1, 1, 0);
INSERT INTO wawiauswertungsperiode (WaWiAuswertungsPeriodeID, aBezeichnung, MonatAnfang, MonatEnde, JahrAnfang, JahrEnde, bAbgeschlossen)
	VALUES (1, CONCAT('1/', YEAR(CURDATE()), ' - 12/', YEAR(CURDATE())), 1, 12, YEAR(CURDATE()), YEAR(CURDATE()), 0);
INSERT INTO wawieinrichtung (WaWiEinrichtungID, WaWiAuswertungsPeriodeID) VALUES (1, 1);
INSERT INTO anschrift (AnschriftID, LandID) VALUES (2, 1), (3, 1);
INSERT INTO lagerort (LagerOrtID, AnschriftID, aNummer, aBez, eTyp, angelegtAm) VALUES (1, 2, '0', 'Hilfslager', -1, NOW()), (2, 3, '1', 'Hauptlager', 1, NOW());
INSERT INTO lagerbereich (LagerbereichID, LagerOrtID, aNummer, aBez, eTyp, bDefault) VALUES (1, 2, '0', '', 0, 1),
	(2, 1, '1', 'Wareneingangslager', 1, 0), (3, 1, '2', 'Inventurlager', 2, 0), (4, 1, '3', 'Warenausgangslager', 3, 0), (100, 1, '4', 'Reparaturlager', 4, 0),
	(201, 1, '5', 'Kundenbeistelllager', 6, 0), (202, 1, '6', 'Lieferantenbeistelllager', 7, 0), (203, 1, '7', 'Lieferantenkonsignationslager', 8, 0);
INSERT INTO lagerplatz (LagerplatzID, LagerbereichID, LagerortID, Nummer, bDefault) VALUES (1, 1, 2, 1, 1),
	(2, 2, 1, 1, 1), (3, 3, 1, 2, 1), (4, 4, 1, 3, 1), (100, 100, 1, 4, 1), (201, 201, 1, 5, 1), (202, 202, 1, 6, 1), (203, 203, 1, 7, 1);
INSERT INTO lagereinrichtung (LagerEinrichtungID, StandardlagerID) VALUES (1, 1);
INSERT INTO dateveinrichtung (DatevEinrichtungID) VALUES (1);
INSERT INTO personaleinrichtung (EinrichtungID) VALUES (1);
INSERT INTO pmonatsabschluss (PMonatsabschlussID, Monat, Jahr) VALUES (0, '0', 0);
INSERT INTO ujahresabschluss (UJahresabschlussID, Jahr) VALUES (0, 0);
INSERT INTO profiles (ProfileID, aBezeichnung, bDefault, MandSprachID) VALUES (1, 'Standard', 1, 1);
INSERT INTO user (UserID, aUserName, aName, aFunktion, eTyp, dateAngelegt, Rechte_UsrGrpMnd, blobRollenRechte)
	VALUES (1, 'admin', 'Administrator', 'Administrator', 0, NOW(), 7, UNHEX(REPEAT('3F', 256)));
INSERT INTO bereiche (BereicheID, aBez, lft, rgt, WaehrungID, AnschriftID) VALUES (1, 'Meine Firma', 1, 2, 1, 1);
UPDATE bereiche SET BereicheID = 0 WHERE BereicheID = 1;
UPDATE bereiche SET rgt = rgt + 2 WHERE BereicheID = 0;
INSERT INTO bereiche (WerkbereichID, typID, aBez, lft, rgt, WaehrungID, AnschriftID)
	SELECT 1, 1, 'Werkbereich', rgt - 2, rgt - 1, 1, 1 FROM bereiche WHERE BereicheID = 0;
INSERT INTO werkbereich (WerkBereichID, aWerkBereichNummer, dateErstelltAm, bStandardwerkbereich) VALUES (1, '1', NOW(), 1);
INSERT INTO postbuecher (PostbuchID, BereichID, Nummer, aBezeichnung) VALUES (1, 0, 0, 'Allgemeines Postbuch');
INSERT INTO preisliste (PreisListeID, aBez) VALUES (0, 'Preisliste 1'), (1, 'Preisliste 2'), (2, 'Preisliste 3'), (3, 'Preisliste 4'), (4, 'Preisliste 5'), (5, 'Preisliste 6');
INSERT INTO einkauffaktor (EKFaktorID, fpEKMenge, fpFaktorEkZuVk, EkEinheitID) VALUES (1, 1, 1, 32);
INSERT INTO basisartikel (BasisArtikelID, EKFaktorID, fpVKMenge, VkEinheitID, PPSEinheitID, fpFaktorVKzuPPS, dateAngelegt) VALUES (1, 1, 1, 32, 32, 1, NOW());
INSERT INTO varianten (VariantenID, BasisArtikelID) VALUES (1, 1);
INSERT INTO anlagenkategorien (KategorieID, KategorieNr, aKategorieName, lft, rgt, root) VALUES (1, 0, 'Anlagen', 1, 2, 1);
INSERT INTO ppseinheit (EinheitID, KategorieID, fpFaktor, bDefault, bSystem, aBez, aBezeichnungMZ, aEinheitenzeichen) VALUES
	(4, 3, 0.001, 0, 1, 'Millimeter', 'Millimeter', 'mm'), (5, 3, 0.01, 0, 1, 'Zentimeter', 'Zentimeter', 'cm'), (6, 3, 1, 1, 1, 'Meter', 'Meter', 'm'),
	(7, 3, 1000, 0, 1, 'Kilometer', 'Kilometer', 'km'), (11, 2, 1, 0, 1, 'Sekunde', 'Sekunden', 's;sek'), (12, 2, 60, 1, 1, 'Minute', 'Minuten', 'min'),
	(13, 2, 3600, 0, 1, 'Stunde', 'Stunden', 'h;Std'), (14, 2, 86400, 0, 1, 'Tag', 'Tage', 'd;Tg'), (15, 2, 604800, 0, 1, 'Woche', 'Wochen', 'Wo'),
	(18, 4, 0.001, 0, 1, 'Gramm', 'Gramm', 'g'), (19, 4, 1, 1, 1, 'Kilogramm', 'Kilogramm', 'kg'), (20, 4, 1000, 0, 1, 'Tonne', 'Tonnen', 't'),
	(23, 6, 1, 1, 1, 'Quadratmeter', 'Quadratmeter', 'm²;m2;qm'), (29, 7, 0.001, 0, 1, 'Liter', 'Liter', 'l'),
	(30, 7, 1, 1, 1, 'Kubikmeter', 'Kubikmeter', 'm³;m3'), (32, 1, 1, 1, 1, 'Stück', 'Stück', 'Stk;St');
INSERT INTO bereichetyp (BereicheTypID, aBezeichnung) VALUES (1, 'Werkbereich');
INSERT INTO strukturtyp (StrukturTypID, aBezeichnung, lft, rgt, root, bLoeschsperre, aFullSubPath) VALUES
	(1, 'Material', 1, 2, 1, 1, 'Material'), (2, 'Werkzeug', 1, 2, 2, 1, 'Werkzeug'), (3, 'Maschine', 1, 2, 3, 1, 'Maschine'),
	(4, 'Arbeitskraft', 1, 2, 4, 1, 'Arbeitskraft'), (7, 'Arbeitskraftgruppe', 1, 2, 7, 1, 'Arbeitskraftgruppe'),
	(9, 'Betriebskalender', 1, 2, 9, 1, 'Betriebskalender');
INSERT INTO kategorien (KategorienID, aBez, lft, rgt, root, LieferantID, aFullSubPath) VALUES
	(1, 'Artikelkategorien', 1, 2, 1, -1, 'Artikelkategorien'), (2, 'Kundenkategorien', 1, 2, 2, -1, 'Kundenkategorien'),
	(3, 'Lieferantenkategorien', 1, 2, 3, -1, 'Lieferantenkategorien'), (4, 'Warenkategorien', 1, 2, 4, -1, 'Warenkategorien'),
	(5, 'Personalkategorien', 1, 2, 5, -1, 'Personalkategorien'), (6, 'Stücklistenkategorien', 1, 2, 6, -1, 'Stücklistenkategorien'),
	(7, 'Aufgabenkategorien', 1, 2, 7, -1, 'Aufgabenkategorien'), (8, 'Tourkategorien', 1, 2, 8, -1, 'Tourkategorien'),
	(9, 'Interessentenkategorien', 1, 2, 9, -1, 'Interessentenkategorien'), (10, 'Adresskategorien', 1, 2, 10, -1, 'Adresskategorien');
INSERT INTO kennzahlen (KZID, KZNr, aBezeichnung, aDetailliert, aText) VALUES
	(101, '101', 'Ergebnis', 'Ordentliches Ergebnis', '{\\rtf1\\ansi Ordentliches Ergebnis\\par Ordentlicher Ertrag abz\\''fcglich ordentlicher Aufwand.}'),
	(102, '102', 'Ergebnis', 'Ergebnis nach Steuern', '{\\rtf1\\ansi Ergebnis nach Steuern\\par Ordentlicher Ertrag abz\\''fcglich ordentlicher Aufwand und Steuern.}'),
	(103, '103', 'Ergebnis', 'Gesamtgewinn', '{\\rtf1\\ansi Gesamtgewinn\\par Gewinn des Zeitraums.}'),
	(104, '104', 'Ergebnis', 'Eigenkapitalrentabilität', '{\\rtf1\\ansi Eigenkapitalrentabilit\\''e4t\\par Gesamtgewinn in Prozent des Eigenkapitals.}'),
	(105, '105', 'Ergebnis', 'Gewinn vor Fremdkapitalzinsen', '{\\rtf1\\ansi Gewinn vor Fremdkapitalzinsen\\par Gesamtgewinn zuz\\''fcglich Fremdkapitalzinsen.}'),
	(106, '106', 'Ergebnis', 'Gesamtkapital', '{\\rtf1\\ansi Gesamtkapital\\par Bilanzsumme abz\\''fcglich ausstehender Einlagen.}'),
	(107, '107', 'Ergebnis', 'Gesamtkapitalrentabilität', '{\\rtf1\\ansi Gesamtkapitalrentabilit\\''e4t\\par Gesamtgewinn zuz\\''fcglich Fremdkapitalzinsen in Prozent des Gesamtkapitals.}'),
	(108, '108', 'Ergebnis', 'Außerordentliches Ergebnis', '{\\rtf1\\ansi Au\\''dferordentliches Ergebnis\\par Au\\''dferordentlicher Ertrag abz\\''fcglich au\\''dferordentlicher Aufwand.}'),
	(109, '109', 'Ergebnis', 'Finanzergebnis', '{\\rtf1\\ansi Finanzergebnis\\par Sonstige Ertr\\''e4ge, Ertr\\''e4ge aus Wertpapieren und Zinsertr\\''e4ge abz\\''fcglich Aufwendungen aus Verlust\\''fcbernahme.}'),
	(110, '110', 'Ergebnis', 'Betriebsergebnis', '{\\rtf1\\ansi Betriebsergebnis\\par Gesamtleistung abz\\''fcglich Kosten.}'),
	(111, '111', 'Ergebnis', 'Cashflow', '{\\rtf1\\ansi Cashflow\\par Zahlungsbegleiteter Ertrag abz\\''fcglich zahlungsbegleiteter Aufwand.}'),
	(112, '112', 'Ergebnis', 'Cashflow nach Bestandskorrekturen', '{\\rtf1\\ansi Cashflow nach Bestandskorrekturen\\par Zahlungsbegleiteter Ertrag abz\\''fcglich zahlungsbegleiteter Aufwand und Bestandskorrekturen.}'),
	(113, '113', 'Ergebnis', 'Ergebnis vor Abschreibungen', '{\\rtf1\\ansi Ergebnis vor Abschreibungen\\par Umsatzerl\\''f6se, Bestandsver\\''e4nderungen, Ertr\\''e4ge aus Wertpapieren und sonstige Ertr\\''e4ge abz\\''fcglich Material-, Personal- und sonstiger Aufwendungen.}'),
	(114, '114', 'Ergebnis', 'Wertschöpfung', '{\\rtf1\\ansi Wertsch\\''f6pfung\\par Gesamtleistung abz\\''fcglich Materialaufwand, Abschreibungen und sonstiger Aufwendungen.}'),
	(201, '201', 'Rentabilität', 'Gesamtkapitalrentabilität vor Steuern', '{\\rtf1\\ansi Gesamtkapitalrentabilit\\''e4t vor Steuern\\par Ordentliches Ergebnis vor Steuern in Prozent des Gesamtkapitals.}'),
	(202, '202', 'Rentabilität', 'Gesamtkapitalrentabilität nach Steuern', '{\\rtf1\\ansi Gesamtkapitalrentabilit\\''e4t nach Steuern\\par Ordentliches Ergebnis nach Steuern in Prozent des Gesamtkapitals.}'),
	(203, '203', 'Rentabilität', 'Betriebsnotwendiges Kapital', '{\\rtf1\\ansi Betriebsnotwendiges Kapital\\par Gesamtkapital abz\\''fcglich Finanzanlagen, Wertpapieren und sonstiger Verm\\''f6gensgegenst\\''e4nde.}'),
	(204, '204', 'Rentabilität', 'Kapitalumschlag', '{\\rtf1\\ansi Kapitalumschlag\\par Umsatz in Prozent des betriebsnotwendigen Kapitals.}'),
	(205, '205', 'Rentabilität', 'Umsatzrentabilität', '{\\rtf1\\ansi Umsatzrentabilit\\''e4t\\par Betriebsergebnis nach Kostensteuern in Prozent des Umsatzes.}'),
	(206, '206', 'Rentabilität', 'Leverage-Faktor', '{\\rtf1\\ansi Leverage-Faktor\\par Eigenkapitalrentabilit\\''e4t geteilt durch Gesamtkapitalrentabilit\\''e4t.}'),
	(301, '301', 'Liquidität und Verschuldung', 'Liquide Mittel', '{\\rtf1\\ansi Liquide Mittel\\par Kasse, Bank und Schecks.}'),
	(302, '302', 'Liquidität und Verschuldung', 'Kurzfristige Verbindlichkeiten', '{\\rtf1\\ansi Kurzfristige Verbindlichkeiten\\par Verbindlichkeiten mit kurzer Laufzeit.}'),
	(303, '303', 'Liquidität und Verschuldung', 'Gesamte Verbindlichkeiten', '{\\rtf1\\ansi Gesamte Verbindlichkeiten\\par Alle Verbindlichkeiten.}'),
	(304, '304', 'Liquidität und Verschuldung', 'Entschuldungsdauer', '{\\rtf1\\ansi Entschuldungsdauer\\par Gesamte Verbindlichkeiten geteilt durch den Cashflow (Jahre).}'),
	(305, '305', 'Liquidität und Verschuldung', 'Working Capital', '{\\rtf1\\ansi Working Capital\\par Kurzfristige Verbindlichkeiten abz\\''fcglich Umlaufverm\\''f6gen.}'),
	(306, '306', 'Liquidität und Verschuldung', 'Liquidität 1. Grades', '{\\rtf1\\ansi Liquidit\\''e4t 1. Grades\\par Liquide Mittel in Prozent der kurzfristigen Verbindlichkeiten.}'),
	(307, '307', 'Liquidität und Verschuldung', 'Liquidität 2. Grades', '{\\rtf1\\ansi Liquidit\\''e4t 2. Grades\\par Liquide Mittel und Forderungen in Prozent der kurzfristigen Verbindlichkeiten.}'),
	(308, '308', 'Liquidität und Verschuldung', 'Liquidität 3. Grades', '{\\rtf1\\ansi Liquidit\\''e4t 3. Grades\\par Umlaufverm\\''f6gen in Prozent der kurz- und mittelfristigen Verbindlichkeiten.}'),
	(309, '309', 'Liquidität und Verschuldung', 'Langfristiges Kapital', '{\\rtf1\\ansi Langfristiges Kapital\\par Eigenkapital und langfristiges Fremdkapital.}'),
	(310, '310', 'Liquidität und Verschuldung', 'Anlagendeckungsgrad', '{\\rtf1\\ansi Anlagendeckungsgrad\\par Eigenkapital und langfristiges Kapital in Prozent des Anlageverm\\''f6gens.}'),
	(311, '311', 'Liquidität und Verschuldung', 'Eigenkapitalquote', '{\\rtf1\\ansi Eigenkapitalquote\\par Eigenkapital in Prozent des Gesamtkapitals.}');
INSERT INTO elsternummern (Zuordnungsnummer, Beschreibungstext, Jahr, Vordruck, Zeile, Feld, Format)
	SELECT n, CONCAT('Zeile ', n DIV 100 MOD 10000, ', Feld ', n MOD 100), YEAR(CURDATE()), 'USt2A', n DIV 100 MOD 10000, n MOD 100, 'U' FROM (
		SELECT 3003302 AS n UNION ALL SELECT 3003404 UNION ALL SELECT 3003504 UNION ALL SELECT 3003704 UNION ALL SELECT 3003804 UNION ALL SELECT 3004402 UNION ALL SELECT 3005002 UNION ALL SELECT 3005302 UNION ALL SELECT 3005502
		UNION ALL SELECT 3006001 UNION ALL SELECT 3006201 UNION ALL SELECT 3006301 UNION ALL SELECT 3006401 UNION ALL SELECT 3006501 UNION ALL SELECT 3006502 UNION ALL SELECT 3006503 UNION ALL SELECT 3006601 UNION ALL SELECT 3006701
		UNION ALL SELECT 3006801 UNION ALL SELECT 3006901 UNION ALL SELECT 3009201 UNION ALL SELECT 3009401 UNION ALL SELECT 3009501 UNION ALL SELECT 3009502 UNION ALL SELECT 3009602 UNION ALL SELECT 3009701 UNION ALL SELECT 3009801
		UNION ALL SELECT 3009901 UNION ALL SELECT 3010001 UNION ALL SELECT 3010201 UNION ALL SELECT 3010401 UNION ALL SELECT 3010501 UNION ALL SELECT 3010601 UNION ALL SELECT 3011001 UNION ALL SELECT 3011101 UNION ALL SELECT 3011301
		UNION ALL SELECT 3011401) f;
INSERT INTO elstereinrichtung (ElsterEinrichtungID) VALUES (1);
INSERT INTO tage (TagID, Tag, aTagValue) VALUES (0, 0, '0');
INSERT INTO zahlungsbedingungen (ZBedID, aMatchcode, aBezeichnung, NettoTage, SkontoTage, SkontoTage2) VALUES (1, 'Standard', '30 Tage netto', '30', '0', '0');
INSERT INTO kunden (KundenID, Nummer, eTyp, eLieferantenTyp, aFirm1) VALUES (1, 0, 1, 0, 'Kundenvoreinstellung'), (2, 0, 2, 1, 'Lieferantenvoreinstellung');
INSERT INTO anrede (AnredeID, aAnrede) VALUES (0, '');
INSERT INTO titel (TitelID, aTitel) VALUES (0, '');
INSERT INTO ansprechpartner (KundenID, AnredeID, TitelID) VALUES (1, 0, 0), (2, 0, 0);
INSERT INTO kontaktart (KontaktartID, aKontaktart) VALUES (1, 'Brief'), (2, 'E-Mail'), (3, 'Alle');
INSERT INTO personal (PersID, aName) VALUES (1, 'Standardmitarbeiter');
INSERT INTO leiharbeiter (LeihArbID, aName) VALUES (1, 'Standardmitarbeiter');
INSERT INTO zahlungsarten (ZahlungsartID, aBez, bStandard) VALUES (0, 'Keine Angabe', 1), (1, 'SEPA - Überweisung', 1), (2, 'Scheck', 1),
	(3, 'SEPA - Lastschrift', 1), (4, 'Auslandsüberweisung', 1), (5, 'Barzahlung', 1), (6, 'EC-Karte', 1), (7, 'Kreditkarte', 1),
	(8, 'Banküberweisung', 1), (9, 'Internationale Überweisung', 1), (10, 'Debitkarte', 1);
INSERT INTO zahlungsartjeland (ZahlungsartID, LandID) SELECT ZahlungsartID, 1 FROM zahlungsarten;
-- The public holidays of each federal state (feiertage), as Personal > Einrichtung > Feiertage and the time account read them
-- once the client's address names a state: a fixed holiday is a yearly row of the state without a movable-holiday ID (its
-- month and day, system holiday, no weekday shift: eWochentag -1), a movable one (computed from Easter) is free in the state
-- that has a row with its ID (BeweglicherFeiertag: 3 Ostersonntag, 4 Ostermontag, 5 Karfreitag, 6 Christi Himmelfahrt, 7
-- Pfingstsonntag, 8 Pfingstmontag, 9 Fronleichnam, 10 Buß- und Bettag; without a row it is "gesperrt"); the states by their
-- ISO code (a holiday with no list holds in all of them).
INSERT INTO feiertage (BLandID, aFeiertage, dateFeiertag, BeweglFeiertagID, bJaehrlich, eWochentag)
	SELECT b.BundID, f.aFeiertage, f.dateFeiertag, f.BeweglFeiertagID, 1, -1 FROM bundesland b JOIN (
		SELECT 'Neujahr' AS aFeiertage, '2000-01-01' AS dateFeiertag, 0 AS BeweglFeiertagID, '' AS Laender
		UNION ALL SELECT 'Heilige Drei Könige', '2000-01-06', 0, 'BW,BY,ST'
		UNION ALL SELECT 'Internationaler Frauentag', '2000-03-08', 0, 'BE,MV'
		UNION ALL SELECT 'Tag der Arbeit', '2000-05-01', 0, ''
		UNION ALL SELECT 'Mariä Himmelfahrt', '2000-08-15', 0, 'SL'
		UNION ALL SELECT 'Weltkindertag', '2000-09-20', 0, 'TH'
		UNION ALL SELECT 'Tag der Deutschen Einheit', '2000-10-03', 0, ''
		UNION ALL SELECT 'Reformationstag', '2000-10-31', 0, 'BB,HB,HH,MV,NI,SH,SN,ST,TH'
		UNION ALL SELECT 'Allerheiligen', '2000-11-01', 0, 'BW,BY,NW,RP,SL'
		UNION ALL SELECT '1. Weihnachtsfeiertag', '2000-12-25', 0, ''
		UNION ALL SELECT '2. Weihnachtsfeiertag', '2000-12-26', 0, ''
		UNION ALL SELECT 'Ostersonntag', NULL, 3, 'BB,HE'
		UNION ALL SELECT 'Ostermontag', NULL, 4, ''
		UNION ALL SELECT 'Karfreitag', NULL, 5, ''
		UNION ALL SELECT 'Christi Himmelfahrt', NULL, 6, ''
		UNION ALL SELECT 'Pfingstsonntag', NULL, 7, 'BB,HE'
		UNION ALL SELECT 'Pfingstmontag', NULL, 8, ''
		UNION ALL SELECT 'Fronleichnam', NULL, 9, 'BW,BY,HE,NW,RP,SL'
		UNION ALL SELECT 'Buß- und Bettag', NULL, 10, 'SN') f
	ON f.Laender = '' OR FIND_IN_SET(SUBSTRING(b.aISO3166, 4), f.Laender) > 0;
-- The number ranges of the sales and purchase documents (laufendenummern, Datei > Administration > Nummernkreise > Belege:
-- eKategorie 2 Verkauf, 1 Einkauf, in the order of nummernindex), so that their first number can be set before the first
-- document: each under the name a document of its type gives its range (BelegBase: the type's name, BelegTypen.TypName),
-- holding the next number to give.
INSERT INTO laufendenummern (aBez, aBeschreibung, aWert, eKategorie, nummernindex) VALUES
	('Angebot', 'Angebot', '1', 2, 1), ('Auftrag', 'Auftrag', '1', 2, 2), ('Lieferschein', 'Lieferschein', '1', 2, 3),
	('Rechnung', 'Rechnung', '1', 2, 4), ('Gutschrift', 'Gutschrift', '1', 2, 5), ('Proformarechnung', 'Proformarechnung', '1', 2, 6),
	('Preisanfrage', 'Preisanfrage', '1', 1, 1), ('Bestellung', 'Bestellung', '1', 1, 2), ('Wareneingang', 'Wareneingang', '1', 1, 3),
	('Eingangsrechnung', 'Eingangsrechnung', '1', 1, 4), ('Lieferantengutschrift', 'Lieferantengutschrift', '1', 1, 5)
	ON DUPLICATE KEY UPDATE aBeschreibung = VALUES(aBeschreibung), eKategorie = VALUES(eKategorie), nummernindex = VALUES(nummernindex);
-- The service segments of the EDIFACT syntax (ISO 9735, syntax version 4) that the frame of an EDIFACT profile holds and
-- that head, divide and end its message (Datei > Export > EDIFACT > Profile, Neu: EdifactMappingEditor reads UNB, UNG, UNE,
-- UNZ, UNH, UNT, UNS from edifactsegment by their tag alone); a UN/EDIFACT directory (EDSD.96A …) holds none of them, so the
-- client has them whatever directory is imported.
INSERT INTO edifactsegment (AVERSION, ATAG, BLOBSEGMENT) VALUES
	('4', 'UNB', '<segment><name>UNB</name><version>4</version><description>INTERCHANGE HEADER</description><text>To start, identify and specify an interchange.</text><structure><composite id="S001"><description>SYNTAX IDENTIFIER</description><status>M</status><field id="0001"><description>Syntax identifier</description><status>M</status><repeat>1</repeat><type>a</type><min>4</min><max>4</max></field><field id="0002"><description>Syntax version number</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>1</max></field><field id="0080"><description>Service code list directory version number</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>6</max></field><field id="0133"><description>Character encoding, coded</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field></composite><composite id="S002"><description>INTERCHANGE SENDER</description><status>M</status><field id="0004"><description>Interchange sender identification</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>35</max></field><field id="0007"><description>Identification code qualifier</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>4</max></field><field id="0008"><description>Interchange sender internal identification</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>35</max></field><field id="0042"><description>Interchange sender internal sub-identification</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>35</max></field></composite><composite id="S003"><description>INTERCHANGE RECIPIENT</description><status>M</status><field id="0010"><description>Interchange recipient identification</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>35</max></field><field id="0007"><description>Identification code qualifier</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>4</max></field><field id="0014"><description>Interchange recipient internal identification</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>35</max></field><field id="0046"><description>Interchange recipient internal sub-identification</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>35</max></field></composite><composite id="S004"><description>DATE AND TIME OF PREPARATION</description><status>M</status><field id="0017"><description>Date</description><status>M</status><repeat>1</repeat><type>n</type><min>8</min><max>8</max></field><field id="0019"><description>Time</description><status>M</status><repeat>1</repeat><type>n</type><min>4</min><max>4</max></field></composite><field id="0020"><description>Interchange control reference</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field><composite id="S005"><description>RECIPIENT REFERENCE/PASSWORD DETAILS</description><status>C</status><field id="0022"><description>Recipient reference/password</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field><field id="0025"><description>Recipient reference/password qualifier</description><status>C</status><repeat>1</repeat><type>an</type><min>2</min><max>2</max></field></composite><field id="0026"><description>Application reference</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field><field id="0029"><description>Processing priority code</description><status>C</status><repeat>1</repeat><type>a</type><min>1</min><max>1</max></field><field id="0031"><description>Acknowledgement request</description><status>C</status><repeat>1</repeat><type>n</type><min>1</min><max>1</max></field><field id="0032"><description>Interchange agreement identifier</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>35</max></field><field id="0035"><description>Test indicator</description><status>C</status><repeat>1</repeat><type>n</type><min>1</min><max>1</max></field></structure></segment>'),
	('4', 'UNG', '<segment><name>UNG</name><version>4</version><description>GROUP HEADER</description><text>To head, identify and specify a group of messages and/or packages.</text><structure><field id="0038"><description>Message group identification</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>6</max></field><composite id="S006"><description>APPLICATION SENDER IDENTIFICATION</description><status>C</status><field id="0040"><description>Application sender identification</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>35</max></field><field id="0007"><description>Identification code qualifier</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>4</max></field></composite><composite id="S007"><description>APPLICATION RECIPIENT IDENTIFICATION</description><status>C</status><field id="0044"><description>Application recipient identification</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>35</max></field><field id="0007"><description>Identification code qualifier</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>4</max></field></composite><composite id="S004"><description>DATE AND TIME OF PREPARATION</description><status>C</status><field id="0017"><description>Date</description><status>M</status><repeat>1</repeat><type>n</type><min>8</min><max>8</max></field><field id="0019"><description>Time</description><status>M</status><repeat>1</repeat><type>n</type><min>4</min><max>4</max></field></composite><field id="0048"><description>Group reference number</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field><field id="0051"><description>Controlling agency, coded</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><composite id="S008"><description>MESSAGE VERSION</description><status>C</status><field id="0052"><description>Message version number</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0054"><description>Message release number</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0057"><description>Association assigned code</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>6</max></field></composite><field id="0058"><description>Application password</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field></structure></segment>'),
	('4', 'UNE', '<segment><name>UNE</name><version>4</version><description>GROUP TRAILER</description><text>To end and check the completeness of a group.</text><structure><field id="0060"><description>Group control count</description><status>M</status><repeat>1</repeat><type>n</type><min>1</min><max>6</max></field><field id="0048"><description>Group reference number</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field></structure></segment>'),
	('4', 'UNZ', '<segment><name>UNZ</name><version>4</version><description>INTERCHANGE TRAILER</description><text>To end and check the completeness of an interchange.</text><structure><field id="0036"><description>Interchange control count</description><status>M</status><repeat>1</repeat><type>n</type><min>1</min><max>6</max></field><field id="0020"><description>Interchange control reference</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field></structure></segment>'),
	('4', 'UNH', '<segment><name>UNH</name><version>4</version><description>MESSAGE HEADER</description><text>To head, identify and specify a message.</text><structure><field id="0062"><description>Message reference number</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field><composite id="S009"><description>MESSAGE IDENTIFIER</description><status>M</status><field id="0065"><description>Message type</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>6</max></field><field id="0052"><description>Message version number</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0054"><description>Message release number</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0051"><description>Controlling agency, coded</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0057"><description>Association assigned code</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>6</max></field><field id="0110"><description>Code list directory version number</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>6</max></field><field id="0113"><description>Message type sub-function identification</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>6</max></field></composite><field id="0068"><description>Common access reference</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>35</max></field><composite id="S010"><description>STATUS OF THE TRANSFER</description><status>C</status><field id="0070"><description>Sequence of transfers</description><status>M</status><repeat>1</repeat><type>n</type><min>1</min><max>2</max></field><field id="0073"><description>First and last transfer</description><status>C</status><repeat>1</repeat><type>a</type><min>1</min><max>1</max></field></composite><composite id="S016"><description>MESSAGE SUBSET IDENTIFICATION</description><status>C</status><field id="0115"><description>Message subset identification</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field><field id="0116"><description>Message subset version number</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0118"><description>Message subset release number</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0051"><description>Controlling agency, coded</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field></composite><composite id="S017"><description>MESSAGE IMPLEMENTATION GUIDELINE IDENTIFICATION</description><status>C</status><field id="0121"><description>Message implementation guideline identification</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field><field id="0122"><description>Message implementation guideline version number</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0124"><description>Message implementation guideline release number</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0051"><description>Controlling agency, coded</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field></composite><composite id="S018"><description>SCENARIO IDENTIFICATION</description><status>C</status><field id="0127"><description>Scenario identification</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field><field id="0128"><description>Scenario version number</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0130"><description>Scenario release number</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field><field id="0051"><description>Controlling agency, coded</description><status>C</status><repeat>1</repeat><type>an</type><min>1</min><max>3</max></field></composite></structure></segment>'),
	('4', 'UNT', '<segment><name>UNT</name><version>4</version><description>MESSAGE TRAILER</description><text>To end and check the completeness of a message.</text><structure><field id="0074"><description>Number of segments in a message</description><status>M</status><repeat>1</repeat><type>n</type><min>1</min><max>10</max></field><field id="0062"><description>Message reference number</description><status>M</status><repeat>1</repeat><type>an</type><min>1</min><max>14</max></field></structure></segment>'),
	('4', 'UNS', '<segment><name>UNS</name><version>4</version><description>SECTION CONTROL</description><text>To separate header, detail and summary sections of a message.</text><structure><field id="0081"><description>Section identification</description><status>M</status><repeat>1</repeat><type>a</type><min>1</min><max>1</max></field></structure></segment>');
