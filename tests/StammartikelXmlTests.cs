using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DatabaseLibrary;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Belege;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.ImportExportXML;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the article XML import, made from the shipped schema: the test account logged in,
	/// the units piece (ID 32), carton and barrel, a business year with the FiBu parameters with their default tax keys and collective accounts.
	/// </summary>
	public sealed class StammartikelXmlFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_stammxml");

		public StammartikelXmlFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", new DateTime(2026, 1, 1)));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Stammartikel-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 32), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 1m),
				new Parameter("bDefault", true), new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "Stk"));
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 77), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 1m),
				new Parameter("aBez", "Fass"), new Parameter("aEinheitenzeichen", "Fa"));
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 33), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 10m),
				new Parameter("aBez", "Karton"), new Parameter("aEinheitenzeichen", "Kt"));
			int jahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(DateTime.Today.Year, 1, 1)), new Parameter("dateEnde", new DateTime(DateTime.Today.Year, 12, 31)));
			int umsatzsteuer = db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 3), new Parameter("aBezeichnung", "Umsatzsteuer 19 %"), new Parameter("bAktiv", true),
				new Parameter("fpSteuersatz", 19), new Parameter("eSchluesselart", SchlüsselArt.Mehrwertsteuer.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			int vorsteuer = db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 9), new Parameter("aBezeichnung", "Vorsteuer 19 %"), new Parameter("bAktiv", true),
				new Parameter("fpSteuersatz", 19), new Parameter("eSchluesselart", SchlüsselArt.Vorsteuer.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			int forderungen = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1400), new Parameter("aBezeichnung", "Forderungen"));
			int verbindlichkeiten = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1600), new Parameter("aBezeichnung", "Verbindlichkeiten"));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID), new Parameter("GeschaeftsJahrID", jahrID),
				new Parameter("Nachkomma", 2), new Parameter("StSchlVerkaufID", umsatzsteuer), new Parameter("StSchlEinkaufID", vorsteuer),
				new Parameter("KontoForderungen", forderungen), new Parameter("KontoVerbindlichkeiten", verbindlichkeiten));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again and reads its units, purchase factors and FiBu parameters anew.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			EinheitenTabelle.Neuladen();
			EinkaufsFaktor.Reset();
			foreach (FieldInfo f in typeof(FiBuModul.FiBuEinrichtung.FiBuParameter).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	/// <summary>
	/// Datei > Import > XML > Stammartikel-Import: articles written by ArtikelExport are imported with
	/// ArtikelFormular.StammartikelImportieren (the path below the file dialog and the result message).
	/// </summary>
	public class StammartikelXmlTests : IClassFixture<StammartikelXmlFixture>
	{
		private readonly StammartikelXmlFixture mandant;

		public StammartikelXmlTests(StammartikelXmlFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		/// <summary>An article (base article, purchase factor, default variant) as its rows stand in the client.</summary>
		private BasisArtikel Artikel(string nummer, string bez, decimal preis, int vkEinheit, int ppsEinheit)
		{
			int ekFaktor = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m), new Parameter("EkEinheitID", 32));
			int basis = mandant.Db.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", ekFaktor), new Parameter("fpVKMenge", 1m), new Parameter("VkEinheitID", vkEinheit),
				new Parameter("eVkEinheitModus", 1), new Parameter("PPSEinheitID", ppsEinheit), new Parameter("fpFaktorVKzuPPS", 1m));
			int variante = mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", nummer), new Parameter("aBez", bez),
				new Parameter("fpPL1", preis));
			return WaWi.Artikel.Artikelstamm.Artikel.LoadNoCache(variante).BasisArtikel;
		}

		/// <summary>Writes the articles with ArtikelExport (with sales prices) and renames the originals, so that the import finds none of them.</summary>
		private string Exportieren(params BasisArtikel[] artikel)
		{
			SortedList<int, BasisArtikel> liste = new SortedList<int, BasisArtikel>();
			foreach (BasisArtikel a in artikel)
				liste.Add(a.ID, a);
			string datei = Path.Combine(Path.GetTempPath(), "stammartikel-" + Guid.NewGuid().ToString("N") + ".xml");
			new ArtikelExport(liste, true, false, false, false, false, true, false, false).SpeichereXML(datei);
			foreach (BasisArtikel a in artikel)
				mandant.Db.nonquery("UPDATE varianten SET aArtikelNummer=CONCAT('ALT-', aArtikelNummer) WHERE BasisArtikelID=@id", new Parameter("id", a.ID));
			return datei;
		}

		// Datei > Import > XML > Stammartikel-Import: two exported articles are created anew with number, name, unit and price.
		[Fact]
		public void ExportedArticlesAreImportedWithNumberNameUnitAndPrice()
		{
			string datei = Exportieren(Artikel("SX-1", "Schraube M6", 1.25m, 32, 32), Artikel("SX-2", "Mutter M6", 0.4m, 33, 32));
			try
			{
				string bericht = ArtikelFormular.StammartikelImportieren(datei, false);
				Assert.StartsWith("2 erfolgreich, 0 fehlgeschlagen", bericht);
				Assert.Contains("SX-2 neu angelegt.", bericht);

				WaWi.Artikel.Artikelstamm.Artikel schraube = WaWi.Artikel.Artikelstamm.Artikel.Load("SX-1");
				Assert.Equal("Schraube M6", schraube.Bezeichnung);
				Assert.Equal(1.25m, schraube.PreisListe[0]);
				Assert.Equal("Stk", schraube.BasisArtikel.PPSEinheit.Einheitenzeichen);
				WaWi.Artikel.Artikelstamm.Artikel mutter = WaWi.Artikel.Artikelstamm.Artikel.Load("SX-2");
				Assert.Equal("Mutter M6", mutter.Bezeichnung);
				Assert.Equal(0.4m, mutter.PreisListe[0]);
				Assert.Equal(33, Convert.ToInt32(mandant.Db.getScalar("SELECT VkEinheitID FROM basisartikel WHERE BasisArtikelID=@id", new Parameter("id", mutter.BasisArtikel.ID))));
			}
			finally
			{
				File.Delete(datei);
			}
		}

		// A PPS unit of the export that this client does not know (neither its sign nor its ID) is reported; the article
		// comes in without it.
		[Fact]
		public void UnknownPpsUnitIsReported()
		{
			string datei = Exportieren(Artikel("FX-1", "Öl", 90m, 32, 77));
			try
			{
				mandant.Db.nonquery("DELETE FROM ppseinheit WHERE EinheitID=77");
				EinheitenTabelle.Neuladen();
				string bericht = ArtikelFormular.StammartikelImportieren(datei, false);
				Assert.StartsWith("1 erfolgreich, 0 fehlgeschlagen", bericht);
				Assert.Contains("Artikel FX-1: PPS-Einheit nicht gefunden.", bericht);
				Assert.Equal(90m, WaWi.Artikel.Artikelstamm.Artikel.Load("FX-1").PreisListe[0]);
			}
			finally
			{
				File.Delete(datei);
			}
		}
	}
}
