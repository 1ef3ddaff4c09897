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
	/// Datei > Export > EDIFACT > Schnittstelle (general interface), each created as its menu handler creates it; of
	/// Datei > Export > EDIFACT > Transaktionen the transactions' search panel and the parser the dialog builds on.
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

		// The dialog's explanation tells what OK deletes.
		[Fact]
		public void NumberPoolDialogTellsWhatOkDeletes()
		{
			using (DatevModul.RechnungsnummerAktualisierungDlg dlg = new DatevModul.RechnungsnummerAktualisierungDlg())
				Assert.Contains("OK löscht die Nummern aus dem Pool", Feld<Control>(dlg, "tbInfo").Text);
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

		private static string Feldx(string id, string wert, string typ = "an", int min = 0, int max = 35)
		{
			return "<field id=\"" + id + "\"><description/><condition>M</condition><repeatition>1</repeatition><type>" + typ + "</type><minlength>" + min +
				"</minlength><maxlength>" + max + "</maxlength><mapping>" + System.Security.SecurityElement.Escape(wert) + "</mapping><occurrence/></field>";
		}

		private static string Gruppe(string id, string felder, string bedingung = "M")
		{
			return "<composite id=\"" + id + "\"><description/><condition>" + bedingung + "</condition><repeatition>1</repeatition><occurrence/>" + felder + "</composite>";
		}

		private static string Segment(string tag, string inhalt, string zuordnung = "", string bedingung = "M")
		{
			return "<segment tag=\"" + tag + "\"><description/><condition>" + bedingung + "</condition><repeatition>1</repeatition><mapping>" + zuordnung +
				"</mapping><occurrence/>" + inhalt + "</segment>";
		}

		private static string Profil(string wurzel, string name, string version, string struktur)
		{
			return "<" + wurzel + "><name>" + name + "</name><version>" + version + "</version><description/><text/><structure>" + struktur + "</structure></" + wurzel + ">";
		}

		private int ProfilAnlegen(string name, string typ, string xml)
		{
			return mandant.Db.InsertValues_ID("edifactprofil", new Parameter("ANAME", name), new Parameter("ATYP", typ),
				new Parameter("BLOBPROFIL", System.Text.Encoding.UTF8.GetBytes(xml)));
		}

		private static readonly EDIFACT.TreeListViewColumnIndex Spalten = new EDIFACT.TreeListViewColumnIndex(0, 3, 4, 5, 6, 7, 8, 2, 1);

		// Datei > Export > EDIFACT > Transaktionen: a transaction is listed in the dialog's search panel with its profile and
		// status; its frame profile with the invoice message inserted gives the interchange, written to its file and kept
		// (as the dialog stores it) in the transaction, from which it is built again.
		[Fact]
		public void EdifactTransactionListedAndInterchangeWritten()
		{
			string nachrichtXml = Profil("message", "INVOIC", "D96A",
				Segment("UNH", Feldx("0062", "1") + Gruppe("S009", Feldx("0065", "INVOIC") + Feldx("0052", "D") + Feldx("0054", "96A") + Feldx("0051", "UN"))) +
				Segment("BGM", Gruppe("C002", Feldx("1001", "380")) + Feldx("1004", "RE+1")) +
				Segment("FTX", Feldx("4451", ""), "", "C") +
				Segment("UNT", Feldx("0074", "3") + Feldx("0062", "1")));
			int nachricht = ProfilAnlegen("Rechnung", "message", nachrichtXml);
			string rahmenXml = Profil("rahmen", "", "",
				Segment("UNA", "") +
				Segment("UNB", Gruppe("S001", Feldx("0001", "UNOC") + Feldx("0002", "3")) + Gruppe("S002", Feldx("0004", "SENDER")) +
					Gruppe("S003", Feldx("0010", "4012345000009") + Feldx("0007", "14"))) +
				Segment("Nachricht", "", nachricht.ToString()) +
				Segment("UNZ", Feldx("0036", "1") + Feldx("0020", "7")));
			int rahmen = ProfilAnlegen("Rahmen Rechnung", "rahmen", rahmenXml);
			int kunde = mandant.Db.InsertValues_ID("kunden", new Parameter("Nummer", 10077), new Parameter("aFirm1", "Handel GmbH"));
			int ta = mandant.Db.InsertValues_ID("edifacttransaktionen", new Parameter("ANUMMER", "7"), new Parameter("ABEZEICHNUNG", "Transaktion7"),
				new Parameter("DATEERSTELLDATUM", DateTime.Today), new Parameter("PROFIL", rahmen.ToString()), new Parameter("KUNDE", kunde.ToString()),
				new Parameter("ASTATUS", "D"));
			mandant.Db.InsertValues("edifactnachrichten", new Parameter("PROFIL", nachricht.ToString()), new Parameter("TRANSAKTION", ta.ToString()),
				new Parameter("AOBJEKT", "beleg3"), new Parameter("NUMMER", 1));

			using (EDIFACT.Controls.TransaktionenSuchPanel panel = new EDIFACT.Controls.TransaktionenSuchPanel())
			{
				panel.CreateControl();
				panel.SucheBeginnen();
				ListViewItem zeile = null;
				foreach (ListViewItem lvi in panel.LvTransaktion.Items)
					if (ta.Equals(lvi.Tag))
						zeile = lvi;
				Assert.NotNull(zeile);
				zeile.Selected = true;
				Assert.Equal("Entwurf", zeile.SubItems[2].Text);
				Assert.Equal("Rahmen Rechnung", panel.ProfilName);
				Assert.Equal(rahmen.ToString(), panel.ProfilID);
				Assert.Equal(ta.ToString(), panel.TAID);
				Assert.Equal("10077", panel.KundenNummer);
				Assert.Equal("Handel GmbH", panel.KundenName);
			}

			DB_Connection db = mandant.Db;
			Assert.Equal(new[] { "4012345000009", "14" }, EDIFACT.EdifactParser.GetEmpfängerIdentifikation(db, rahmen.ToString()));
			Assert.Equal("UNOC", EDIFACT.EdifactParser.GetInterchangeIdentifikation(db, rahmen.ToString())[0]);
			Assert.Equal(new[] { "beleg3" }, EDIFACT.EdifactParser.GetObjectZuordnung(db, nachricht.ToString(), ta.ToString()));
			ListViewItem msg = EDIFACT.EdifactParser.GetNachrichtenImProfil(db, rahmen.ToString()).Items[0];
			Assert.Equal(nachricht.ToString(), msg.Tag);
			Assert.Equal("INVOIC", msg.SubItems[2].Text);

			System.Xml.XmlDocument doc = EDIFACT.EdifactParser.ProfilLaden(db, rahmen.ToString());
			doc = EDIFACT.EdifactParser.InsertNachrichtenInProfil(doc, nachricht.ToString(), 0, Spalten);
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem baum = EDIFACT.EdifactParser.EdifactStrukturAusProfil(db, doc, Spalten, true, "0");
			using (WindowsControlLibrary.SpecialControls.TreeListView.TreeListView tlv = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView())
			{
				tlv.Items.Add(baum);
				EDIFACT.EdifactParser.CleanEdifactStruktur(tlv, Spalten);
			}
			char[] tz = new char[] { '+', ':', '.', '?', ' ', '\'' };
			string text = EDIFACT.EdifactParser.EdifactNachrichtErzeugen("", baum, Spalten, tz);
			Assert.Equal("UNA:+.? '\nUNB+UNOC:3+SENDER+4012345000009:14'\nUNH+1+INVOIC:D:96A:UN'\nBGM+380+RE?+1'\nUNT+3+1'\nUNZ+1+7'\n", text);

			// exported as Exportieren writes the preview's lines: one run of text without line breaks
			string datei = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "edifact_" + ta + ".edi");
			using (System.IO.StreamWriter w = System.IO.File.CreateText(datei))
				foreach (string zeile in text.Split('\n'))
					w.Write(zeile);
			Assert.Equal("UNA:+.? 'UNB+UNOC:3+SENDER+4012345000009:14'UNH+1+INVOIC:D:96A:UN'BGM+380+RE?+1'UNT+3+1'UNZ+1+7'", System.IO.File.ReadAllText(datei));
			System.IO.File.Delete(datei);

			// the tree kept in the transaction (DatenÜbernehmen) and loaded again (TabEdifactLaden) gives the same interchange
			mandant.Db.UpdateValues("edifacttransaktionen", "EDIFACTTRANSAKTIONENID=" + ta,
				new Parameter("BLOBINTERCHANGE", EDIFACT.EdifactParser.XMLProfilErzeugen(db, "transaktion", baum, Spalten)));
			EDIFACT.Transaktion geladen = new EDIFACT.Transaktion(ta);
			System.Xml.XmlDocument gespeichert = new System.Xml.XmlDocument();
			gespeichert.Load(new System.IO.MemoryStream(geladen.Interchange));
			Assert.Equal(text, EDIFACT.EdifactParser.EdifactNachrichtErzeugen("", EDIFACT.EdifactParser.EdifactStrukturAusProfil(db, gespeichert, Spalten, true, "0"), Spalten, tz));
			Assert.Equal(new[] { Zahl("SELECT MAX(EDIFACTNACHRICHTENID) FROM edifactnachrichten") }, EDIFACT.EdifactParser.GetNachrichtenIDs(db, ta));
		}

		// EDIFACT syntax rules of the parser: release character before separators in values, components joined by the
		// component separator with empty trailing ones dropped, the UNA's own separators, the character set, the
		// length/numeric checks of a data element and the mapping markers.
		[Fact]
		public void EdifactParserSyntaxRules()
		{
			string xml = Profil("message", "X", "", Segment("UNA", "") +
				Segment("NAD", Feldx("3035", "BY") + Gruppe("C082", Feldx("3039", "4?0'1") + Feldx("1131", "") + Feldx("3055", "")) +
					Gruppe("C058", Feldx("3124", "")) + Feldx("3036", "A:B") + Feldx("3042", "")));
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml(xml);
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem baum = EDIFACT.EdifactParser.EdifactStrukturAusProfil(mandant.Db, doc, Spalten, true, "0");
			Assert.Equal("UNA:+.? '\nNAD+BY+4??0?'1++A?:B'\n", EDIFACT.EdifactParser.EdifactNachrichtErzeugen("", baum, Spalten, new[] { '+', ':', '.', '?', ' ', '\'' }));
			// other separators (UNA*|,! ~): the release character now guards '*', '|', '!' and '~', no more '+' or ':'
			Assert.Equal("UNA*|,! ~\nNAD|BY|4?0'1||A:B~\n", EDIFACT.EdifactParser.EdifactNachrichtErzeugen("", baum, Spalten, new[] { '|', '*', ',', '!', ' ', '~' }));

			EDIFACT.EdifactDataTyp n3 = new EDIFACT.EdifactDataTyp("n", 2, 3);
			Assert.Equal(3, EDIFACT.EdifactParser.DatentypTest("1.25", n3));
			Assert.Equal(-1, EDIFACT.EdifactParser.DatentypTest("7", n3));
			Assert.Equal(-2, EDIFACT.EdifactParser.DatentypTest("1234", n3));
			Assert.Equal(-3, EDIFACT.EdifactParser.DatentypTest("12A", n3));
			Assert.Equal(new[] { "ü", "a" }, EDIFACT.EdifactParser.SyntaxTest("MüLLa", "UNOA", n3));
			Assert.Null(EDIFACT.EdifactParser.SyntaxTest("Müller", "UNOC", n3));
			Assert.Equal("UE", EDIFACT.EdifactParser.ZeichenKonvertierung("ü", "UNOA", n3));
			Assert.Equal("€", EDIFACT.EdifactParser.ZeichenKonvertierung("€", "UNOC", n3));

			// mappings: a function of EdifactFunktionen replaces its #FS#…#FE# marker, a path its #PS#…#PE# marker; what
			// cannot be resolved stays as it is (the dialog logs it as an assignment error)
			EDIFACT.EdifactFunktionen.interchangeReferenceNumber = "42";
			Assert.Equal("REF42", EDIFACT.EdifactParser.Zuordnung_Funktion(mandant.Db, "REF#FS#InterchangeReferenzNummer()#FE#", null, null));
			Assert.Equal("#FS#Unbekannt()#FE#", EDIFACT.EdifactParser.Zuordnung_Funktion(mandant.Db, "#FS#Unbekannt()#FE#", null, null));
			Assert.Equal("Len 7", EDIFACT.EdifactParser.Zuordnung_Pfad(mandant.Db, "Len #PS#String.Length#PE#", "ABCDEFG"));
			Assert.Equal("#PS#Fehlt#PE#", EDIFACT.EdifactParser.Zuordnung_Pfad(mandant.Db, "#PS#Fehlt#PE#", "ABC"));
			// a position list repeats its segment once per entry, each copy's paths pointing at its own entry
			var beleg = new { Positionen = new List<string> { "A1", "B22" } };
			System.Xml.XmlDocument lin = new System.Xml.XmlDocument();
			lin.LoadXml(Profil("message", "X", "", Segment("LIN", Feldx("1082", "#PS#Positionen.Length#PE#"), "#LS#Positionen#LE#")));
			using (WindowsControlLibrary.SpecialControls.TreeListView.TreeListView tlv = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView())
			{
				tlv.Size = new System.Drawing.Size(400, 300);
				tlv.CreateControl();
				foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item in EDIFACT.EdifactParser.EdifactStrukturAusProfil(mandant.Db, lin, Spalten, true, "0").Items)
					tlv.Items.Add(item);
				tlv.Items[0].Focused = true;
				EDIFACT.EdifactParser.Zuordnung_Liste(mandant.Db, tlv.Items[0].SubItems[Spalten.Zuordnung].Text, beleg, tlv, Spalten);
				Assert.Equal(2, tlv.Items.Count);
				Assert.Equal("2", EDIFACT.EdifactParser.Zuordnung_Pfad(mandant.Db, tlv.Items[0].Items[0].SubItems[Spalten.Zuordnung].Text, beleg));
				Assert.Equal("3", EDIFACT.EdifactParser.Zuordnung_Pfad(mandant.Db, tlv.Items[1].Items[0].SubItems[Spalten.Zuordnung].Text, beleg));
			}
		}

		// EDIFACT date formats: a month beside the year is the month also where no day follows (CCYYMM), not the minutes.
		[Fact]
		public void EdifactDateFormatWithCenturyYearAndMonthGivesTheMonth()
		{
			EDIFACT.EdifactFunktionen funktionen = new EDIFACT.EdifactFunktionen();
			DateTime zeit = new DateTime(2024, 3, 5, 14, 7, 0);
			Assert.Equal("202403", funktionen.DatumFormatieren(zeit, "CCYYMM"));
			Assert.Equal("202403051407", funktionen.DatumFormatieren(zeit, "CCYYMMDDHHMM"));
		}
	}
}
