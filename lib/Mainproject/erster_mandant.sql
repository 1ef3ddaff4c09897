-- The first client ("Mandant") and its first user, in the client database that schema.sql has just made
-- (run it in that database; mandanten.sql has made the list of clients):
--   mysql -uroot zephir_firma < lib/Mainproject/erster_mandant.sql
-- It enters the database in the list of clients (with the program's version, 2.2.14), makes the database account of the first user "admin"
-- (password "admin") with all rights on this database and the right to create the database accounts of the program's users
-- (CREATE USER, passing on its rights), and writes the rows the program reads before its
-- first screen: the client (mandant, its address, country with its federal states to choose from, and currency), the languages, the default profile,
-- the general setup (zephireinrichtung), the one-row set-ups that the program only loads and updates (ID 1: wawieinrichtung,
-- lagereinrichtung, dateveinrichtung, personaleinrichtung; row 0 of pmonatsabschluss and ujahresabschluss: first monthly
-- and yearly staff closing not yet set), the helper store 1 (Lager.HilfslagerlagerortID) with the default place of each typed area that
-- LagerManager.Get_LagerDefaultPlatz reads (IDs as the Lager constants), the default warehouse as the program makes a new one (Hauptlager with its default
-- area and default place, the storage set-up's Standardlager), the six price lists (0..5) the storage masks name, the
-- article presets (base article 1 in pieces, unit 32 of the program's standard units, with its variant and purchase factor, from which the article mask makes a new article), and the
-- roots of the tree tables as their masks read them (company structure bereiche 0, which an AUTO_INCREMENT column only takes
-- by the UPDATE after the insert; fixed-asset categories 1) with the general post book 1 of the root area, as the post
-- set-up itself writes it,
-- the standard units with the ids the program uses (EinheitenTabelle.Standardeinheiten, bSystem; units a user saves follow from 33),
-- the bookkeeping's parameter row (fibuparameter, not yet set up,
-- SKR 03, 4|5-digit accounts; without it FiBuParameter resets itself in an endless recursion) with the current business year
-- and its first period and follow-up period as the first FiBu set-up writes them, and the user with all rights in every
-- role (user.blobRollenRechte: one byte per role code 00..FF, each RoleAccess.FullAccess = 0x3F; Rechte_UsrGrpMnd: users,
-- groups, client).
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
INSERT INTO land (LandID, SprachID, aLandname, aLandnameENG, aLandnameSPA, aLandnameFRE, aVorwahl, aKrzZeichen, WaehrungID, aISO3166_A3)
	VALUES (1, 1, 'Deutschland', 'Germany', 'Alemania', 'Allemagne', '+49', 'DE', 1, 'DEU');
INSERT INTO bundesland (BundID, LandID, aBundname, aISO3166) VALUES
	(1, 1, 'Schleswig-Holstein', 'DE-SH'), (2, 1, 'Hamburg', 'DE-HH'), (3, 1, 'Niedersachsen', 'DE-NI'), (4, 1, 'Bremen', 'DE-HB'),
	(5, 1, 'Nordrhein-Westfalen', 'DE-NW'), (6, 1, 'Hessen', 'DE-HE'), (7, 1, 'Rheinland-Pfalz', 'DE-RP'), (8, 1, 'Baden-Württemberg', 'DE-BW'),
	(9, 1, 'Bayern', 'DE-BY'), (10, 1, 'Saarland', 'DE-SL'), (11, 1, 'Berlin', 'DE-BE'), (12, 1, 'Brandenburg', 'DE-BB'),
	(13, 1, 'Mecklenburg-Vorpommern', 'DE-MV'), (14, 1, 'Sachsen', 'DE-SN'), (15, 1, 'Sachsen-Anhalt', 'DE-ST'), (16, 1, 'Thüringen', 'DE-TH');
INSERT INTO anschrift (AnschriftID, LandID) VALUES (1, 1);
INSERT INTO mandant (MandID, aFirm1, aFirmenkurzbez, AnschriftID, SprachID, WaehrungID, Einrichtungsstatus) VALUES (1, 'Meine Firma', 'Firma', 1, 1, 1, 0);
INSERT INTO zephireinrichtung (ZephireinrichtungID, MengenangabenNKS, MengenAnzeigeMinNKS, EinzelpreiseNKS, WaehrungsangabenNKS, UmrechnungsfaktorMengeNKS, EtikettendruckerDPI)
	VALUES (1, 2, 0, 2, 2, 4, 203);
INSERT INTO geschaeftsjahr (JahrID, dateBeginn, dateEnde, eJahresabschluss, eJahrTyp)
	VALUES (1, MAKEDATE(YEAR(CURDATE()), 1), MAKEDATE(YEAR(CURDATE()) + 1, 1) - INTERVAL 1 DAY, 0, 1);
INSERT INTO fibuparameter (FiBuParameterID, eSKR, eKontonummern, Nachkomma, GeschaeftsJahrID) VALUES (1, 3, 4, 2, 1);
INSERT INTO buchungsperiode (PeriodeID, aBezeichnung, Nummer, Monat, Jahr, eStatus, Quartal, JahrID, bGesperrt) VALUES
	(1, CONCAT('01/', YEAR(CURDATE())), 1, 1, YEAR(CURDATE()), 1, 1, 1, 0),
	(2, CONCAT('02/', YEAR(CURDATE())), 2, 2, YEAR(CURDATE()), 2, 1, 1, 0);
INSERT INTO wawieinrichtung (WaWiEinrichtungID) VALUES (1);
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
