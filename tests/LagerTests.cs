using System;
using System.Collections.Generic;
using System.IO;
using DatabaseLibrary;
using Logistik.Fahrtenbücher;
using Logistik.Fuhrpark;
using Logistik.Tools;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

// The data classes work on User.Current (one static user): test classes that log in their own client must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// A client database of its own for the stock and logistics tests: the user tables and the tables of
	/// articles, stock and vehicles; the test account is logged in (User.Current).
	/// </summary>
	public sealed class LagerFixture : IDisposable
	{
		public readonly string Name = "zephir_lagertest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
		public User User { get; private set; }

		public LagerFixture()
		{
			using (DB_Connection root = new DB_Connection("", "127.0.0.1", 3306, "zephir_test", "zephir_test"))
				root.nonquery("CREATE DATABASE " + Name + " CHARACTER SET utf8mb4");
			using (DB_Connection conn = new DB_Connection(Name, "127.0.0.1", 3306, "zephir_test", "zephir_test"))
			{
				BenutzerSchema.Anlegen(conn);
				foreach (string sql in LagerTabellen.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
					if (sql.Trim().Length > 0)
						conn.nonquery(sql);
				conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			}
			User = new User(Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
		}

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User.Current != User)
				User = new User(Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
		}

		public void Dispose()
		{
			using (DB_Connection root = new DB_Connection("", "127.0.0.1", 3306, "zephir_test", "zephir_test"))
				root.nonquery("DROP DATABASE " + Name);
		}

		private const string LagerTabellen = @"
CREATE TABLE IF NOT EXISTS fahrtenbuch (FahrtenbuchID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PersID INT NULL, LeihArbID INT NULL,
  AnschriftVonID INT NOT NULL DEFAULT 0, AnschriftNachID INT NOT NULL DEFAULT 0, FahrzeugID INT NOT NULL DEFAULT 0,
  NutzungsID INT NOT NULL DEFAULT 0, ReiseID INT NOT NULL DEFAULT -1, KategorieID INT NOT NULL DEFAULT 0, FahrzeugRouteID INT NULL,
  fpKmStandEnde DECIMAL(15,3) NOT NULL DEFAULT 0, fpKmStandAnfang DECIMAL(15,3) NOT NULL DEFAULT 0, fpEntfernung DECIMAL(15,3) NOT NULL DEFAULT 0,
  datetimeAbfahrt DATETIME NULL, datetimeAnkunft DATETIME NULL, aVonOrt VARCHAR(255) NOT NULL DEFAULT '', aNachOrt VARCHAR(255) NOT NULL DEFAULT '',
  aFahrerVorname VARCHAR(64) NOT NULL DEFAULT '', aFahrerName VARCHAR(64) NOT NULL DEFAULT '', aBemerkungen TEXT NULL,
  aNutzung VARCHAR(255) NOT NULL DEFAULT '', bStorniert TINYINT(1) NOT NULL DEFAULT 0, bVerbucht TINYINT(1) NOT NULL DEFAULT 0,
  VersionHash BIGINT UNSIGNED NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS fahrzeug (FahrzeugID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, KundenID INT NULL, PersID INT NULL, LeihArbID INT NULL,
  KategorieID INT NULL, AnlagegutID INT NULL, LeistungPs INT NOT NULL DEFAULT 0, HubraumCcm INT NOT NULL DEFAULT 0, DauerAfA INT NOT NULL DEFAULT 0,
  FahrzeugNr VARCHAR(64) NOT NULL DEFAULT '', aMarke VARCHAR(64) NOT NULL DEFAULT '', aTyp VARCHAR(64) NOT NULL DEFAULT '',
  aKennzeichen VARCHAR(32) NOT NULL DEFAULT '', aHalterName VARCHAR(255) NOT NULL DEFAULT '', HalterAnschriftID INT NULL,
  aVersicherungsnehmer VARCHAR(255) NOT NULL DEFAULT '', aKFZBriefnummer VARCHAR(64) NOT NULL DEFAULT '', aFahrgestellnummer VARCHAR(64) NOT NULL DEFAULT '',
  aMotornummer VARCHAR(64) NOT NULL DEFAULT '', aReifengroesse VARCHAR(64) NOT NULL DEFAULT '', aDocText TEXT NULL,
  fpUST DECIMAL(15,3) NOT NULL DEFAULT 0, fpUSTVorabzug DECIMAL(15,3) NOT NULL DEFAULT 0, fpAnfangsKm DECIMAL(15,3) NOT NULL DEFAULT 0,
  fpListenpreis DECIMAL(15,3) NOT NULL DEFAULT 0, fpAnschaffungspreis DECIMAL(15,3) NOT NULL DEFAULT 0, dateBeginnAfA DATE NULL,
  StdNutzung INT NOT NULL DEFAULT 0, bIsLeasing TINYINT(1) NOT NULL DEFAULT 0, bArchiviert TINYINT(1) NOT NULL DEFAULT 0,
  eKraftstoff INT NOT NULL DEFAULT 0, VersionHash BIGINT UNSIGNED NOT NULL DEFAULT 0, BlobBild LONGBLOB NULL, VersichererID INT NULL);
CREATE TABLE IF NOT EXISTS fahrzeugerinnerung (FahrzeugErinnerungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, FahrzeugID INT NOT NULL DEFAULT 0,
  aErinnerung VARCHAR(255) NOT NULL DEFAULT '', dateErinnerungsdatum DATE NULL, fpKmStand DECIMAL(15,3) NOT NULL DEFAULT 0,
  eAnzeigen TINYINT(1) NOT NULL DEFAULT 1, eArt SMALLINT NOT NULL DEFAULT 0);
";
	}

	[CollectionDefinition("Lager")]
	public class LagerCollection : ICollectionFixture<LagerFixture>
	{
	}

	[Collection("Lager")]
	public class LagerTests
	{
		private readonly LagerFixture mandant;

		public LagerTests(LagerFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private Fahrzeug NeuesFahrzeug(string nr, decimal anfangsKm)
		{
			Fahrzeug fz = new Fahrzeug(mandant.User);
			fz.Fahrzeugnr = nr;
			fz.Marke = "Opel";
			fz.Kennzeichen = "KA-" + nr;
			fz.AnfangsKm = anfangsKm;
			fz.Save();
			return fz;
		}

		private Fahrtenbuch Fahrt(Fahrzeug fz, DateTime ab, DateTime an, decimal kmAnfang, decimal km)
		{
			Fahrtenbuch fahrt = new Fahrtenbuch(mandant.User);
			fahrt.Fahrzeugid = fz.ID;
			fahrt.Abfahrt = ab;
			fahrt.Ankunft = an;
			fahrt.AnschriftVon.Plz = "76131";
			fahrt.AnschriftVon.Ort = "Karlsruhe";
			fahrt.AnschriftNach.Plz = "70173";
			fahrt.AnschriftNach.Ort = "Stuttgart";
			fahrt.Nutzungsid = 1;
			fahrt.Fahrername = "Maier";
			fahrt.Fahrervorname = "Eva";
			fahrt.Entfernung = km;
			fahrt.KmStandAnfang = kmAnfang;
			fahrt.KmStandEnde = kmAnfang + km;
			fahrt.Save();
			return fahrt;
		}

		// Logistik > Fuhrpark / Fahrtenbuch: a vehicle with its holder's address, and a trip in its log book.
		[Fact]
		public void VehicleWithLogbookTripIsSavedAndRead()
		{
			Fahrzeug fz = new Fahrzeug(mandant.User);
			fz.Fahrzeugnr = "F-1";
			fz.Marke = "VW";
			fz.Typ = "Caddy";
			fz.Kennzeichen = "KA-XY 12";
			fz.AnfangsKm = 12000m;
			fz.IsLeasing = true;
			fz.Personalid = -1;
			fz.AnschriftHalter.Ort = "Karlsruhe";
			fz.Save();

			Fahrtenbuch fahrt = Fahrt(fz, new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 3, 2, 9, 30, 0), 12000m, 84.5m);

			Fahrzeug gelesen = new Fahrzeug(mandant.User, fz.ID);
			Assert.Equal("VW", gelesen.Marke);
			Assert.Equal("KA-XY 12", gelesen.Kennzeichen);
			Assert.True(gelesen.IsLeasing);
			Assert.Equal(-1, gelesen.Personalid);
			Assert.Equal("Karlsruhe", gelesen.AnschriftHalter.Ort);
			Fahrtenbuch fahrtGelesen = new Fahrtenbuch(mandant.User, fahrt.ID);
			Assert.Equal(fz.ID, fahrtGelesen.Fahrzeugid);
			Assert.Equal("Stuttgart", fahrtGelesen.AnschriftNach.Ort);
			Assert.Equal(84.5m, fahrtGelesen.Entfernung);
			Assert.Equal(1, FBToolkit.AnzahlDerFahrten(fz.ID));
			Assert.Equal(12084.5m, gelesen.KmStandAkt);
		}

		[Fact]
		public void OdometerStartsAtInitialReadingAndIgnoresCancelledTrips()
		{
			Fahrzeug fz = NeuesFahrzeug("F-2", 500m);
			Assert.Equal(500m, FBToolkit.GetAktuellenKmStand(fz.ID));

			Fahrtenbuch fahrt = Fahrt(fz, new DateTime(2026, 4, 1, 8, 0, 0), new DateTime(2026, 4, 1, 10, 0, 0), 500m, 100m);
			Assert.Equal(600m, FBToolkit.GetAktuellenKmStand(fz.ID));

			fahrt.Storniert = true;
			fahrt.Save();
			Assert.Equal(500m, FBToolkit.GetAktuellenKmStand(fz.ID));
		}

		[Fact]
		public void TripOverlappingAnotherTripOfTheVehicleIsDetected()
		{
			Fahrzeug fz = NeuesFahrzeug("F-3", 0m);
			Fahrzeug anderes = NeuesFahrzeug("F-4", 0m);
			DateTime ab = new DateTime(2026, 5, 4, 8, 0, 0), an = new DateTime(2026, 5, 4, 12, 0, 0);
			Fahrt(fz, ab, an, 0m, 200m);

			Assert.True(FBToolkit.CheckFahrtzeit(fz.ID, ab.AddHours(3), an.AddHours(3)));
			Assert.False(FBToolkit.CheckFahrtzeit(fz.ID, an, an.AddHours(1)));
			Assert.False(FBToolkit.CheckFahrtzeit(fz.ID, ab, an));
			Assert.False(FBToolkit.CheckFahrtzeit(anderes.ID, ab.AddHours(1), an));
		}

		[Fact]
		public void ReminderIsDueByMileageAndDoneRemindersGoAway()
		{
			Fahrzeug fz = NeuesFahrzeug("F-5", 29000m);
			DB_Connection db = mandant.Db;
			int km = db.InsertValues_ID("fahrzeugerinnerung", new Parameter("FahrzeugID", fz.ID), new Parameter("aErinnerung", "Inspektion"),
				new Parameter("fpKmStand", 30000m), new Parameter("eArt", 1));
			int datum = db.InsertValues_ID("fahrzeugerinnerung", new Parameter("FahrzeugID", fz.ID), new Parameter("aErinnerung", "TÜV"),
				new Parameter("dateErinnerungsdatum", new DateTime(2000, 1, 1)), new Parameter("eArt", 0));
			Assert.Equal(new List<int> { datum }, FBToolkit.CheckErinnerung(fz.ID));

			Fahrt(fz, new DateTime(2026, 6, 1, 8, 0, 0), new DateTime(2026, 6, 1, 20, 0, 0), 29000m, 1200m);
			Assert.Equal(new List<int> { km, datum }, FBToolkit.CheckErinnerung(fz.ID));

			FBToolkit.ErinnerungenUpdaten(new List<int> { km }, new List<int> { datum });
			Assert.Empty(FBToolkit.CheckErinnerung(fz.ID));
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM fahrzeugerinnerung WHERE FahrzeugID=" + fz.ID)));
		}
	}
}
