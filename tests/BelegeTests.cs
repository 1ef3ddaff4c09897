using System;
using System.Reflection;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the document core tests, made from the shipped schema, with the
	/// test account as its one user, logged in (User.Current).
	/// </summary>
	public sealed class BelegeFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_belegtest");

		public BelegeFixture()
		{
			DB_Connection db = datenbank.Conn;
			// the test account with every right on every role
			byte[] rechte = new byte[0x100];
			for (int i = 0; i < rechte.Length; i++)
				rechte[i] = 0xFF;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", rechte));
			// what every client has: the settings rows, the standard payment terms (ID 1), a store with
			// its default place
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1));
			db.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 1), new Parameter("aMatchcode", "Standard"),
				new Parameter("NettoTage", "30"), new Parameter("SkontoTage", "0"), new Parameter("SkontoTage2", "0"), new Parameter("aBezeichnung", "30 Tage netto"));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1),
				new Parameter("AnschriftID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1),
				new Parameter("bDefault", true));
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			// the settings are cached statically: read them anew from this client
			typeof(LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (FieldInfo cache in typeof(LagerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				(cache.GetValue(null) as System.Collections.IDictionary)?.Clear();
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class BelegeTests : IClassFixture<BelegeFixture>
	{
		private readonly BelegeFixture mandant;

		public BelegeTests(BelegeFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Verkauf > Aufträge: a new order is saved with its number and read back.
		[Fact]
		public void AuftragWirdGespeichertUndGeladen()
		{
			BelegBase auftrag = Belege.BelegErzeugen(BelegTyp.Auftrag);
			auftrag.Save();
			int id = auftrag.ID;
			Assert.True(id > 0);
			IBeleg geladen = BelegController.BelegLaden(id);
			Assert.Equal(BelegTyp.Auftrag, geladen.BelegTyp);
			Assert.Equal(auftrag.BelegNummer, geladen.BelegNummer);
		}

		// A document's delivery address is stored with its own address and read back.
		[Fact]
		public void LieferanschriftDesBelegsWirdGespeichertUndGeladen()
		{
			BelegBase bestellung = Belege.BelegErzeugen(BelegTyp.Bestellung);
			Anschrift anschrift = new Anschrift { Straße = "Hafenstraße 4", Plz = "76187", Ort = "Karlsruhe" };
			anschrift.Save();
			Lieferanschrift lieferanschrift = new Lieferanschrift(bestellung, anschrift) { Bezeichnung = "Baustelle Rheinhafen" };
			lieferanschrift.Save();

			Lieferanschrift geladen = new Lieferanschrift(BelegController.BelegLaden(bestellung.ID), lieferanschrift.ID);

			Assert.Equal("Baustelle Rheinhafen", geladen.Bezeichnung);
			Assert.Equal("Karlsruhe", geladen.Anschrift.Ort);
			Assert.True(lieferanschrift.LieferanschriftenGleich(geladen, out string grund), grund);
		}

		// A delivery address that uses the client's own address is deleted without that address, which its Save never writes.
		[Fact]
		public void LieferanschriftLöschenLässtAnschriftDesMandanten()
		{
			BelegBase bestellung = Belege.BelegErzeugen(BelegTyp.Bestellung);
			int anschriftID = mandant.User.Mandant.Anschrift.ID;
			Lieferanschrift lieferanschrift = new Lieferanschrift(bestellung, mandant.User.Mandant.Anschrift);
			lieferanschrift.Delete();

			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM bestellunglieferanschriften WHERE BestellungLieferanschriftenID=" + lieferanschrift.ID)));
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM anschrift WHERE AnschriftID=" + anschriftID)));
		}

		// Document numbers run on per type.
		[Fact]
		public void BelegeBekommenFortlaufendeNummern()
		{
			BelegBase erster = Belege.BelegErzeugen(BelegTyp.Angebot);
			BelegBase zweiter = Belege.BelegErzeugen(BelegTyp.Angebot);
			Assert.Equal(erster.BelegNummer + 1, zweiter.BelegNummer);
		}

		// Belegdruck, amount in words in Spanish: one thousand is "MIL", not "UN MIL"
		[Fact]
		public void TausendHeisstAufSpanischMil()
		{
			Assert.Equal("MIL", Belegdruck.ConverterNumberToText.NumbertoWordsSp(1000).Trim());
			Assert.StartsWith("MIL ", Belegdruck.ConverterNumberToText.NumbertoWordsSp(1500).Trim());
		}

		// A new document stays locked for its editor until he leaves edit mode; then it can be locked again.
		[Fact]
		public void BelegsperreWirdFreigegebenUndNeuGesetzt()
		{
			BelegBase auftrag = Belege.BelegErzeugen(BelegTyp.Auftrag);
			Assert.True(auftrag.Editiermodus);
			Assert.Equal(LockStatus.Locked, auftrag.CheckEditmode(auftrag.ID));

			auftrag.LeaveEditmode();
			Assert.False(auftrag.Editiermodus);
			Assert.Equal(LockStatus.Free, auftrag.CheckEditmode(auftrag.ID));

			Assert.False(auftrag.QueryEditmode());
			Assert.True(auftrag.Editiermodus);
		}

		// Document form, Übernehmen > GAEB-Preise of a GAEB XML document: the offer's unit price "12.50" is read as
		// 12.50 on a machine whose culture writes decimals with a dot, as on one that writes them with a comma.
		[Fact]
		public void GaebXmlPricesAreReadWhateverTheCulture()
		{
			string datei = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "preise_" + Guid.NewGuid().ToString("N") + ".x84");
			System.IO.File.WriteAllText(datei, "<?xml version=\"1.0\" encoding=\"utf-8\"?><GAEB xmlns=\"http://www.gaeb.de/GAEB_DA_XML/DA84/3.2\"><Award><BoQ><BoQBody>" +
				"<BoQCtgy RNoPart=\"01\"><BoQBody><Itemlist><Item RNoPart=\"0010\"><UP>12.50</UP></Item></Itemlist></BoQBody></BoQCtgy></BoQBody></BoQ></Award></GAEB>");
			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				// the price list the form makes for a GAEB XML document (GAEBXMLData, internal to the program)
				Type typ = typeof(WaWi.Belege.GAEB.IGAEBImport).Assembly.GetType("WaWi.Belege.GAEB.GAEBXMLData", true);
				WaWi.Belege.GAEB.IGAEBImport preisliste = (WaWi.Belege.GAEB.IGAEBImport)typ.GetConstructor(new[] { typeof(IBeleg) }).Invoke(new object[] { null });
				foreach (string name in new[] { "en-US", "de-DE" })
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(name);
					Assert.Equal(12.50m, Assert.Contains("01.0010", preisliste.ImportPreiseVonDatei(datei)));
				}
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
				System.IO.File.Delete(datei);
			}
		}

		// GAEB XML, a text with a table (DA83 additional text): each cell's ordinary text is read, one entry per cell.
		[Fact]
		public void GaebTabellenzellenMitTextWerdenGelesen()
		{
			string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><GAEB xmlns=\"http://www.gaeb.de/GAEB_DA_XML/DA83/3.2\"><AddText><OutlineAddText>" +
				"<table><tr><th>Material</th><th>Einheit</th></tr><tr><td>Beton C25/30</td><td>m³</td></tr></table></OutlineAddText></AddText></GAEB>";
			WaWi.Belege.GAEB.GAEBXMLData2 gaeb = (WaWi.Belege.GAEB.GAEBXMLData2)new System.Xml.Serialization.XmlSerializer(typeof(WaWi.Belege.GAEB.GAEBXMLData2))
				.Deserialize(new System.IO.StringReader(xml));

			WaWi.Belege.GAEB.TableRow[] zeilen = ((WaWi.Belege.GAEB.Table2)gaeb.Zusatztexte[0].OutlineAddText.DetailTextChoices[0]).TableRows;
			Assert.Equal("Material|Einheit", string.Join("|", zeilen[0].TableHeight));
			Assert.Equal("Beton C25/30|m³", string.Join("|", zeilen[1].TableD));
		}
	}
}
