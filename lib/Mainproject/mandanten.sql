-- The list of Mandanten that the login (Fenvito.StartSeite through Fenvito.MandantList) offers, in its
-- plainest working form: database "mandanten", table "mandanten", read by the account "zephir" (no
-- password) that zephir.reg names. Each row points at the database of one Mandant; the program's users
-- log in to that database with their own database account.
--   mysql -uroot < lib/Mainproject/mandanten.sql
CREATE DATABASE IF NOT EXISTS mandanten CHARACTER SET utf8mb4;
CREATE TABLE IF NOT EXISTS mandanten.mandanten (
	MandantID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	aName VARCHAR(100) NOT NULL,
	aBeschreibung VARCHAR(255) NOT NULL DEFAULT '',
	aDbName VARCHAR(64) NOT NULL,
	aHostname_IP VARCHAR(100) NOT NULL DEFAULT '127.0.0.1',
	Port INT NOT NULL DEFAULT 3306,
	eInterface VARCHAR(30) NOT NULL DEFAULT 'MySQL_Direct',
	aZephirVersion VARCHAR(20) NOT NULL DEFAULT '',
	aClientVersion VARCHAR(20) NOT NULL DEFAULT '',
	aUpdatePfad VARCHAR(255) NOT NULL DEFAULT '',
	bSperre TINYINT NOT NULL DEFAULT 0,
	UNIQUE KEY (aName)
);
-- The server's soft licences (CallaTia.SoftLizenz, Lizenz), empty: no key is entered here.
CREATE TABLE IF NOT EXISTS mandanten.seckeytable (
	Key1 VARCHAR(191) NOT NULL,
	Key2 INT NOT NULL,
	aName VARCHAR(255) DEFAULT '',
	dateValidTo DATETIME,
	blobLicense LONGBLOB,
	PRIMARY KEY (Key1, Key2)
);
CREATE USER IF NOT EXISTS 'zephir'@'localhost';
CREATE USER IF NOT EXISTS 'zephir'@'127.0.0.1';
GRANT SELECT ON mandanten.* TO 'zephir'@'localhost';
GRANT SELECT ON mandanten.* TO 'zephir'@'127.0.0.1';
