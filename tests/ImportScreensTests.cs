using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database with the test account and one client row, for the import, export and service screens.
	/// </summary>
	public sealed class ImportScreensFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_importscreens");

		public ImportScreensFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Import-Test"), new Parameter("SprachID", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	/// <summary>
	/// Datei > Dienste (Belegnummernpool zurücksetzen, Duplikatsprüfung), Management > Dokumente and
	/// Datei > Export > EDIFACT > Schnittstelle (general interface), each created as its menu handler creates it.
	/// </summary>
	public class ImportScreensTests : IClassFixture<ImportScreensFixture>
	{
		private readonly ImportScreensFixture mandant;

		public ImportScreensTests(ImportScreensFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private int Zahl(string sql, params Parameter[] p)
		{
			return Convert.ToInt32(mandant.Db.getScalar(sql, p));
		}

		// Belegnummernpool zurücksetzen: the dialog's update with a date takes out the numbers pooled from that date on.
		[Fact]
		public void NumberPoolResetFromDateKeepsOlderNumbers()
		{
			mandant.Db.nonquery("DELETE FROM belegnummern_pool");
			mandant.Db.InsertValues("belegnummern_pool", new Parameter("Belegnummer", 1001), new Parameter("Belegtyp", 2), new Parameter("DateAusgang", new DateTime(2024, 1, 10)));
			mandant.Db.InsertValues("belegnummern_pool", new Parameter("Belegnummer", 1002), new Parameter("Belegtyp", 2), new Parameter("DateAusgang", new DateTime(2024, 3, 5)));
			using (DatevModul.RechnungsnummerAktualisierungDlg dlg = new DatevModul.RechnungsnummerAktualisierungDlg())
				Assert.NotNull(Feld<Control>(dlg, "zdDatum"));

			Datev.Datev.RechnungsnummerAktualisierung(DB_Connection.DateTimeToDBString(new DateTime(2024, 2, 1)));

			Assert.Equal(1, Zahl("SELECT COUNT(*) FROM belegnummern_pool"));
			Assert.Equal(1001, Zahl("SELECT Belegnummer FROM belegnummern_pool"));
		}

		// Without a date the whole pool is reset.
		[Fact]
		public void NumberPoolResetWithoutDateEmptiesPool()
		{
			mandant.Db.InsertValues("belegnummern_pool", new Parameter("Belegnummer", 2001), new Parameter("Belegtyp", 3), new Parameter("DateAusgang", new DateTime(2020, 1, 1)));
			Datev.Datev.RechnungsnummerAktualisierung("");
			Assert.Equal(0, Zahl("SELECT COUNT(*) FROM belegnummern_pool"));
		}

		// Management > Dokumente: the client's documents are listed.
		[Fact]
		public void ClientDocumentsAreListed()
		{
			mandant.Db.InsertValues("mandantendokumente", new Parameter("ADATEINAME", "Satzung.pdf"), new Parameter("APFAD", "/tmp/1/Satzung.pdf"), new Parameter("dokumentenid", 1));
			mandant.Db.InsertValues("mandantendokumente", new Parameter("ADATEINAME", "Fremd.pdf"), new Parameter("APFAD", "/tmp/2/Fremd.pdf"), new Parameter("dokumentenid", 2));
			using (WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControlDialog dlg = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControlDialog(mandant.User))
			{
				dlg.Show();
				ListView lv = Feld<ListView>(dlg.DocControl, "lvDateien");
				Assert.Single(lv.Items);
				Assert.Equal("Satzung.pdf", lv.Items[0].Text);
			}
		}

		private static void Warten(DublettenModul.Base.Basis suche, int schwelle, List<string> felder)
		{
			bool fertig = false;
			suche.thexit += delegate { fertig = true; };
			suche.Testen(schwelle, felder);
			DateTime bis = DateTime.Now.AddSeconds(20);
			while (!fertig && DateTime.Now < bis)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.True(fertig);
		}

		// Datei > Dienste > Duplikatsprüfung: the screen offers the customer fields; two customers whose firm and town
		// nearly agree are found as one group, a third one is not.
		[Fact]
		public void DuplicateCustomersAreGrouped()
		{
			int ort1 = mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Dresden"));
			int ort2 = mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Dresden"));
			int ort3 = mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Leipzig"));
			int k1 = mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("aFirm1", "Meier Elektro GmbH"), new Parameter("AnschriftID", ort1));
			int k2 = mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("aFirm1", "Maier Elektro GmbH"), new Parameter("AnschriftID", ort2));
			mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("aFirm1", "Schulze Bau AG"), new Parameter("AnschriftID", ort3));
			// a supplier with the same name is no customer
			mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 2), new Parameter("aFirm1", "Meier Elektro GmbH"), new Parameter("AnschriftID", ort1));

			using (DublettenModul.DublettenFormular form = new DublettenModul.DublettenFormular())
			{
				form.Show();
				ComboBox cob = Feld<ComboBox>(form, "cobTabelle");
				cob.SelectedIndex = 0;
				ListView felder = Feld<ListView>(form, "lvVerfügbareFelder");
				Assert.Equal(11, felder.Items.Count);
			}

			DublettenModul.Kunden.DubletteKunden suche = new DublettenModul.Kunden.DubletteKunden();
			Warten(suche, 90, new List<string> { "k.aFirm1", "a.aOrt" });

			Assert.Single(suche.Dubletten);
			Assert.Equal(new[] { k1, k2 }, suche.Dubletten[0].ConvertAll(d => d.ID).ToArray());
		}

		// A stricter threshold than the records' similarity finds no duplicate.
		[Fact]
		public void ThresholdAboveSimilarityFindsNone()
		{
			Assert.Equal(94, DublettenModul.Base.Basis.Ähnlichkeit("Meier Elektro GmbH", "maier elektro gmbh"));
			mandant.Db.InsertValues("basisartikel", new Parameter("aMatchCode", "SCHRAUBE M8"));
			mandant.Db.InsertValues("basisartikel", new Parameter("aMatchCode", "SCHRAUBE M6"));
			DublettenModul.ArtikelDubl.DubletteArtikel suche = new DublettenModul.ArtikelDubl.DubletteArtikel();
			Warten(suche, 95, new List<string> { "aMatchCode" });
			Assert.Empty(suche.Dubletten);
		}

		// Records whose chosen fields are all empty are no duplicates of each other.
		[Fact]
		public void EmptyRecordsAreNoDuplicates()
		{
			mandant.Db.InsertValues("lieferantenartikelstamm", new Parameter("LieferantID", 77), new Parameter("aBestellnummer", ""));
			mandant.Db.InsertValues("lieferantenartikelstamm", new Parameter("LieferantID", 77), new Parameter("aBestellnummer", ""));
			DublettenModul.LieferantenKatalogDubl.DubletteLieferantenKatalog suche = new DublettenModul.LieferantenKatalogDubl.DubletteLieferantenKatalog();
			suche.Append = " WHERE LieferantID = 77";
			Warten(suche, 60, new List<string> { "aBestellnummer" });
			Assert.Empty(suche.Dubletten);
		}

		// A field the table does not offer is refused before the search starts.
		[Fact]
		public void UnknownSearchFieldIsRefused()
		{
			DublettenModul.Kunden.DubletteKunden suche = new DublettenModul.Kunden.DubletteKunden();
			Assert.Throws<ArgumentException>(() => suche.Testen(90, new List<string> { "k.aFirm1; DROP TABLE kunden" }));
		}

		// Datei > Export > EDIFACT > Schnittstelle (general interface): the editor offers the sales and purchase
		// documents, and a mapping entered is saved. (Choosing a document expands its whole class graph, which does
		// not end in a test's time on the WaWi document classes.)
		[Fact]
		public void InterfaceMappingIsSaved()
		{
			using (EDIFACT.SchnittstellenEditor form = new EDIFACT.SchnittstellenEditor(mandant.User))
			{
				form.Show();
				ComboBox cob = Feld<ComboBox>(form, "cbObjekt");
				Assert.Equal(2, cob.Items.Count);
				Assert.Equal("EinkaufsBeleg", cob.Items[1]);
				ListView lv = Feld<ListView>(form, "lvSchnittstelle");
				lv.Items.Add(new ListViewItem(new[] { "BGM", "EinkaufsBeleg\\Belegnummer", "Belegnummer" }));
				MethodInfo speichern = form.GetType().GetMethod("Speichern", BindingFlags.NonPublic | BindingFlags.Instance);
				Assert.True((bool)speichern.Invoke(form, null));
			}
			Assert.Equal("EinkaufsBeleg\\Belegnummer", mandant.Db.getScalar("SELECT AINTERNEBEZEICHNUNG FROM schnittstellendefinition WHERE ABEZEICHNER=@B", new Parameter("B", "BGM")));
		}
	}
}
