using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Berichtsgenerator;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;
using Modul = WindowsControlLibrary.Berichtsgenerator.Modul;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the report generator, made from the shipped schema: the test account with
	/// every right, the client row, and the generator's catalogue (tabelle, datenbankfelder) of the tables that the
	/// customer lists join by default (customers, addresses, contacts, categories, salutations, titles, countries).
	/// </summary>
	public sealed class BerichtsgeneratorFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_berichtsgen");

		public BerichtsgeneratorFixture()
		{
			DB_Connection db = datenbank.Conn;
			byte[] rechte = new byte[0x100];
			for (int i = 0; i < rechte.Length; i++)
				rechte[i] = 0xFF;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", rechte));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Bericht-Test GmbH"), new Parameter("SprachID", 1));
			const int Text = 1, Zahl = 5;
			Katalog(db, "kunden", "Kunden", "k", ("KundenID", Zahl), ("AnschriftID", Zahl), ("aFirm1", Text), ("eTyp", Zahl));
			Katalog(db, "anschrift", "Anschrift", "a", ("AnschriftID", Zahl), ("LandID", Zahl), ("aOrt", Text));
			Katalog(db, "ansprechpartner", "Ansprechpartner", "ap", ("KundenID", Zahl), ("AnschriftID", Zahl), ("AnredeID", Zahl), ("TitelID", Zahl));
			Katalog(db, "kundenkategorienzuordnung", "Kundenkategorien", "kkz", ("KundenID", Zahl), ("KategorienID", Zahl));
			Katalog(db, "kategorien", "Kategorien", "kat", ("KategorienID", Zahl), ("aBez", Text));
			Katalog(db, "ansprechpartnerkategorienzuordnung", "Ansprechpartnerkategorien", "apkz", ("AnspID", Zahl), ("KategorienID", Zahl));
			Katalog(db, "anrede", "Anrede", "anr", ("AnredeID", Zahl));
			Katalog(db, "titel", "Titel", "tit", ("TitelID", Zahl));
			Katalog(db, "land", "Land", "l", ("LandID", Zahl));
			// the catalogue is cached statically per program run: read it from this client
			typeof(BenutzerlistenTabelle).GetField("tabellen", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			Anmelden();
		}

		internal static void Katalog(DB_Connection Db, string Tabelle, string Bezeichnung, string Alias, params (string Feld, int Typ)[] Felder)
		{
			int id = Db.InsertValues_ID("tabelle", new Parameter("aTabellenName", Tabelle), new Parameter("aBezeichnung", Bezeichnung), new Parameter("aAlias", Alias));
			foreach (var f in Felder)
				Db.InsertValues("datenbankfelder", new Parameter("TabelleID", id), new Parameter("eTyp", f.Typ), new Parameter("aFeld", f.Feld), new Parameter("aBezeichnung", f.Feld));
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

	public class BerichtsgeneratorTests : IClassFixture<BerichtsgeneratorFixture>
	{
		private readonly BerichtsgeneratorFixture mandant;

		public BerichtsgeneratorTests(BerichtsgeneratorFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Form, string Name) =>
			(T)Form.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

		private static object Aufruf(object Form, string Name)
		{
			for (Type t = Form.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(Form, null);
			}
			throw new MissingMethodException(Name);
		}

		private static TableJoin Tabelle(BenutzerReport Bericht, string Name, string Alias)
		{
			TableJoin tj = new TableJoin(Bericht);
			tj.Tabelle = Array.Find(BenutzerlistenTabelle.ListTables(false), t => t.Table.TableName == Name).CreateAlias(Alias);
			return tj;
		}

		private static BoundBenutzerlistenFeld Spalte(TableJoin Tj, string Feld) =>
			(BoundBenutzerlistenFeld)Array.Find(BenutzerlistenFeld.ListBoundFields(Tj), f => f.TableColumn.ColumnName == Feld);

		// Verkauf > Berichte > Kunden (and the other list types the menu handlers pass): the report generator opens for
		// each list type; for the customer lists a new report gets the customer tables joined by default, is saved under
		// the name entered, listed in the search panel of its list type and read back with its joins.
		[Fact]
		public void CustomerReportIsSavedWithDefaultJoinsAndListedForItsType()
		{
			foreach (Modul typ in new[] { Modul.Lieferanten, Modul.Einkaufsbelege, Modul.Verkaufsbelege, Modul.Artikel, Modul.Lieferantenkatalog,
				Modul.Buchungen, Modul.Produktion })
				using (BerichtsgeneratorForm f = new BerichtsgeneratorForm(typ, CallaTia.LizenzTyp.Advanced, "2F", typ.Bezeichnung))
					Assert.Same(typ, Feld<SuchVoreinstellungenSuchPanel>(f, "ucSuchPanel").Modul);
			// the GoBD exports: the columns of their table to choose on the Tabellen tab
			foreach (Modul typ in new[] { Modul.GDPdUBelege, Modul.GDPdUBuchungen })
				using (BerichtsgeneratorForm f = new BerichtsgeneratorForm(typ, CallaTia.LizenzTyp.Standard, "01"))
					Assert.NotEmpty(Feld<ListView>(f, "lvGDPdU1").Items);
			mandant.Db.InsertValues("benutzerreport", new Parameter("aBezeichnung", "Artikelliste"), new Parameter("ModulID", Modul.Artikel.ID), new Parameter("UserID", mandant.User.ID));

			int id;
			using (BerichtsgeneratorForm form = new BerichtsgeneratorForm(Modul.Kunden, CallaTia.LizenzTyp.Advanced, "2E", "Kunden"))
			{
				form.Show();
				Aufruf(form, "Neu");
				Feld<Control>(form, "tbBezeichnung").Text = "Kunden in Karlsruhe";
				Assert.True((bool)Aufruf(form, "Speichern"));
				id = form.BenutzerReport.ID;
				SuchVoreinstellungenSuchPanel panel = Feld<SuchVoreinstellungenSuchPanel>(form, "ucSuchPanel");
				panel.tbSuchText.Text = "";
				panel.SucheBeginnen();
				List<string> liste = new List<string>();
				foreach (ListViewItem i in panel.ActiveListView.Items)
					foreach (ListViewItem.ListViewSubItem s in i.SubItems)
						liste.Add(s.Text);
				Assert.Contains("Kunden in Karlsruhe", liste);
				Assert.DoesNotContain("Artikelliste", liste);
			}
			BenutzerReport gelesen = new BenutzerReport(id);
			Assert.Equal("Kunden in Karlsruhe", gelesen.Bezeichnung);
			Assert.Same(Modul.Kunden, gelesen.Modul);
			Assert.Equal(BenutzerReport.PRIVAT, gelesen.Zugriffsrecht);
			Assert.Equal(11, gelesen.TableJoins.Count);
			TableJoin anschrift = null;
			foreach (TableJoin t in gelesen.TableJoins)
				if (t.Tabelle.Table.Alias == "a")
					anschrift = t;
			Assert.Equal("k", anschrift.JoinTabelle.Tabelle.Table.Alias);
			Assert.Equal("AnschriftID", anschrift.JoinColumn.TableColumn.ColumnName);
		}

		// Produktion > Berichte > Berichtmodul: before a report is chosen the tabs Tabellen and Allgemein open without a
		// message (no tab is filled while the mask shows no record); the chosen report then fills them.
		[Fact]
		public void TabsOpenWithoutMessageBeforeAReportIsChosen()
		{
			int id = mandant.Db.InsertValues_ID("benutzerreport", new Parameter("aBezeichnung", "Arbeitsgänge"), new Parameter("ModulID", Modul.Produktion.ID), new Parameter("UserID", mandant.User.ID));
			using (BerichtsgeneratorForm form = new BerichtsgeneratorForm(Modul.Produktion, CallaTia.LizenzTyp.KundenRelation, "55"))
			{
				form.Show();
				TabControl tabs = Feld<TabControl>(form, "tcFormular");
				WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
				try
				{
					tabs.SelectedTab = Feld<TabPage>(form, "tabTabellen");
					tabs.SelectedTab = Feld<TabPage>(form, "tabAllgemein");
					Assert.Equal("", WindowsControlLibrary.Misc.ZephirEvents.Messages);
				}
				finally
				{
					WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents(null, false);
				}
				SuchVoreinstellungenSuchPanel panel = Feld<SuchVoreinstellungenSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				foreach (ListViewItem i in panel.ActiveListView.Items)
					i.Selected = Equals(i.Tag, id);
				Assert.Equal("Arbeitsgänge", Feld<Control>(form, "tbBezeichnung").Text);
			}
		}

		// The query of a report: its main table, each joined table on its join field, and its search conditions; run on
		// the client it gives the records of the condition only, with the fields of the joined table.
		[Fact]
		public void ReportQueryJoinsItsTablesAndFiltersByItsConditions()
		{
			int land = mandant.Db.InsertValues_ID("land", new Parameter("aLandname", "Deutschland"));
			int a1 = mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Karlsruhe"), new Parameter("LandID", land));
			int a2 = mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Bremen"), new Parameter("LandID", land));
			mandant.Db.InsertValues("kunden", new Parameter("aFirm1", "Alpha Regale"), new Parameter("AnschriftID", a1));
			mandant.Db.InsertValues("kunden", new Parameter("aFirm1", "Beta Leitern"), new Parameter("AnschriftID", a2));

			BenutzerReport bericht = new BenutzerReport(Modul.Kunden) { Bezeichnung = "Abfrage" };
			bericht.Save();
			TableJoin k = Tabelle(bericht, "kunden", "k");
			k.Save();
			TableJoin a = Tabelle(bericht, "anschrift", "a");
			a.JoinType = JoinType.LeftJoin;
			a.JoinTabelle = k;
			a.JoinColumn = k.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Kunden.AnschriftID);
			a.Save();
			FilterCondition bedingung = new FilterCondition(bericht) { BenutzerlistenFeld = Spalte(k, "aFirm1"), ConditionType = Fenvito.Berichtsgenerator.ConditionType.Gleich, Von = "Alpha Regale" };
			bedingung.Save();

			Querygenerator q = new Querygenerator(bericht, new List<BoundBenutzerlistenFeld> { Spalte(k, "aFirm1"), Spalte(a, "aOrt") }, new List<string>(), 0, SortOrder.None);
			Assert.Contains("LEFT JOIN anschrift a ON k.AnschriftID=a.AnschriftID", q.QueryString);
			DataTable t = mandant.Db.getResultReaderEx(q.QueryString).ToDataTable();
			Assert.Equal(1, t.Rows.Count);
			Assert.Equal("Karlsruhe", t.Rows[0]["a_aOrt"]);
		}

		// Lager > Berichte > Artikel, Neu: the new report gets the purchase factor joined by the article's own factor
		// (basisartikel.EKFaktorID), so the list shows each article's purchase quantity.
		[Fact]
		public void NewArticleReportShowsThePurchaseFactorOfEachArticle()
		{
			DB_Connection db = mandant.Db;
			const int Text = 1, Zahl = 5, Dezimal = 2;
			BerichtsgeneratorFixture.Katalog(db, "varianten", "Varianten", "var", ("VariantenID", Zahl), ("BasisArtikelID", Zahl), ("aArtikelNummer", Text));
			BerichtsgeneratorFixture.Katalog(db, "basisartikel", "Basisartikel", "ba", ("BasisArtikelID", Zahl), ("EKFaktorID", Zahl), ("DefaultHerstellerID", Zahl),
				("DefaultLieferantID", Zahl), ("StSchlVkID", Zahl), ("PPSEinheitID", Zahl), ("LangbeschrID", Zahl), ("KurzBeschrID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "artikelkategorienzuordnung", "Artikelkategorien", "akz", ("BasisArtikelID", Zahl), ("KategorienID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "basisartikel_bilder", "Bilder", "bab", ("BasisArtikelID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "steuerschluessel", "Steuerschlüssel", "stschl");
			BerichtsgeneratorFixture.Katalog(db, "ppseinheit", "Einheiten", "ppseinh");
			BerichtsgeneratorFixture.Katalog(db, "rabatte", "Rabatte", "rab", ("VariantenID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "lagervariante", "Lagervariante", "lv", ("VariantenID", Zahl), ("LagerplatzID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "lagerplatz", "Lagerplatz", "lpz", ("LagerbereichID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "lagerbereich", "Lagerbereich", "lb", ("LagerOrtID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "lagerort", "Lagerort", "lo");
			BerichtsgeneratorFixture.Katalog(db, "lagereinrichtung", "Lagereinrichtung", "lagerein", ("StandardlagerID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "lagereinzelobjekte", "Lagereinzelobjekte", "lageinobj", ("VariantenID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "lagerplanung", "Lagerplanung", "lagpl", ("VariantenID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "textzuordnung", "Textzuordnung", "tz");
			BerichtsgeneratorFixture.Katalog(db, "sprachtext", "Sprachtext", "st", ("TexteID", Zahl));
			BerichtsgeneratorFixture.Katalog(db, "einkauffaktor", "Einkaufsfaktoren", "ekf", ("EKFaktorID", Zahl), ("fpEKMenge", Dezimal));
			typeof(BenutzerlistenTabelle).GetField("tabellen", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			db.InsertValues("einkauffaktor", new Parameter("fpEKMenge", 5m));
			int faktor = db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 12m));
			int einheit = db.InsertValues_ID("ppseinheit", new Parameter("aBez", "Stück"));
			int basis = db.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", faktor), new Parameter("PPSEinheitID", einheit));
			db.InsertValues("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "EKF-12"));

			BenutzerReport bericht = new BenutzerReport(Modul.Artikel);
			StandardJoins.StandardJoinsEinfügen(bericht, false);
			TableJoin var = bericht.TableJoins[0], ekf = null;
			foreach (TableJoin t in bericht.TableJoins)
				if (t.Tabelle.Table.Alias == "ekf")
					ekf = t;
			Querygenerator q = new Querygenerator(bericht, new List<BoundBenutzerlistenFeld> { Spalte(var, "aArtikelNummer"), Spalte(ekf, "fpEKMenge") }, new List<string>(), 0, SortOrder.None);
			DataRow[] zeilen = mandant.Db.getResultReaderEx(q.QueryString).ToDataTable().Select("var_aArtikelNummer='EKF-12'");
			Assert.Single(zeilen);
			Assert.Equal(12m, Convert.ToDecimal(zeilen[0]["ekf_fpEKMenge"]));
		}

		// A field with one "oder nicht" and one "nicht" condition and no plain one: the query runs on the client and gives
		// the records the two conditions let through.
		[Fact]
		public void ReportWithOrNotAndNotConditionOnOneFieldRuns()
		{
			mandant.Db.InsertValues("kunden", new Parameter("aFirm1", "Gamma Kisten"));
			BenutzerReport bericht = new BenutzerReport(Modul.Kunden) { Bezeichnung = "Ohne Delta" };
			bericht.Save();
			TableJoin k = Tabelle(bericht, "kunden", "k");
			k.Save();
			new FilterCondition(bericht) { BenutzerlistenFeld = Spalte(k, "aFirm1"), ConditionType = Fenvito.Berichtsgenerator.ConditionType.Gleich, Von = "Delta Paletten", OderNichtVerknüpfung = true }.Save();
			new FilterCondition(bericht) { BenutzerlistenFeld = Spalte(k, "aFirm1"), ConditionType = Fenvito.Berichtsgenerator.ConditionType.Gleich, Von = "Epsilon Boxen", NichtVerknüpfung = true }.Save();

			BenutzerReport gelesen = new BenutzerReport(bericht.ID);
			Querygenerator q = new Querygenerator(gelesen, new List<BoundBenutzerlistenFeld> { Spalte(gelesen.TableJoins[0], "aFirm1") }, new List<string>(), 0, SortOrder.None);
			DataTable t = mandant.Db.getResultReaderEx(q.QueryString).ToDataTable();
			Assert.Single(t.Select("k_aFirm1='Gamma Kisten'"));
		}

		// A search condition with both "nicht" and "oder nicht" ticked keeps both when the report is read again.
		[Fact]
		public void ConditionWithNotAndOrNotKeepsBothAfterSaving()
		{
			BenutzerReport bericht = new BenutzerReport(Modul.Kunden);
			bericht.Save();
			TableJoin k = Tabelle(bericht, "kunden", "k");
			k.Save();
			new FilterCondition(bericht) { BenutzerlistenFeld = Spalte(k, "aFirm1"), ConditionType = Fenvito.Berichtsgenerator.ConditionType.Gleich, Von = "Alpha Regale",
				NichtVerknüpfung = true, OderNichtVerknüpfung = true }.Save();

			FilterCondition gelesen = new BenutzerReport(bericht.ID).Suchbedingungen[0];
			Assert.True(gelesen.NichtVerknüpfung);
			Assert.True(gelesen.OderNichtVerknüpfung);
			Assert.Same(Fenvito.Berichtsgenerator.ConditionType.Gleich, gelesen.ConditionType);
		}

		// Kopieren of a report: the copy keeps the options "eindeutige Datensätze", "Datensätze einschränken" and
		// "Berichtsdefinition drucken" of the original.
		[Fact]
		public void CopiedReportKeepsItsOptions()
		{
			BenutzerReport original = new BenutzerReport(Modul.Kunden) { Bezeichnung = "Vorlage", EindeutigeDatensätze = true, DatensätzeEinschränken = true,
				ReportdefinitionDrucken = true };
			original.Save();
			BenutzerReport kopie = new BenutzerReport(original);
			BenutzerReport gelesen = new BenutzerReport(kopie.ID);
			Assert.NotEqual(original.ID, gelesen.ID);
			Assert.True(gelesen.EindeutigeDatensätze);
			Assert.True(gelesen.DatensätzeEinschränken);
			Assert.True(gelesen.ReportdefinitionDrucken);
		}

		// The print key (Ctrl+P) before a report is chosen does nothing: the mask stays without a report, no error.
		[Fact]
		public void PrintKeyWithoutReportDoesNothing()
		{
			using (BerichtsgeneratorForm form = new BerichtsgeneratorForm(Modul.Kunden, CallaTia.LizenzTyp.Advanced, "2E", "Kunden"))
			{
				form.Show();
				Aufruf(form, "Drucken");
				Assert.Null(form.BenutzerReport);
			}
		}

		/// <summary>The rows of the temporary report table Tabelle, made for the client as a report run makes it.</summary>
		private DataTable TemporäreTabelle(Fenvito.Dal.Schema.TmpTable Tabelle)
		{
			Assert.True(Tabelle.Create(new FilterConditionCollection(new FilterCondition[0])));
			Tabelle.opmode = OpMode.Query;
			return mandant.Db.getResultReaderEx("SELECT * FROM " + Tabelle.TableName).ToDataTable();
		}

		private int Beleg(int Kunde, int Typ, int Nummer, DateTime Erstellt) =>
			mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("GeschaeftspartnerID", Kunde), new Parameter("BelegTyp", Typ), new Parameter("BelegNummer", Nummer),
				new Parameter("dateErstellung", Erstellt));

		private int Position(int Beleg, int Artikel, decimal Menge, decimal Preis, decimal Rohertrag, int Vorgänger) =>
			mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", Beleg), new Parameter("ArtikelID", Artikel), new Parameter("fpMenge", Menge),
				new Parameter("fpGesamtPreis", Preis), new Parameter("fpRohertrag", Rohertrag), new Parameter("VorgaengerArtikelPositionenID", Vorgänger));

		// The customer reports' temporary table of offers and orders (tmp_belege_an_au): an offer with two lines of one
		// article taken over into an order gives the order's whole value and margin, and the offer's date as its offer date.
		[Fact]
		public void OffersToOrdersTableSumsTheOrderLinesAndTakesTheOfferDate()
		{
			int kunde = mandant.Db.InsertValues_ID("kunden", new Parameter("aFirm1", "Zeta Regale"));
			int angebot = Beleg(kunde, -2147483647, 101, new DateTime(2026, 3, 2));
			int p1 = Position(angebot, 7, 1m, 10m, 4m, 0);
			int p2 = Position(angebot, 7, 2m, 20m, 8m, 0);
			int auftrag = Beleg(kunde, -2147483646, 201, new DateTime(2026, 3, 9));
			Position(auftrag, 7, 1m, 10m, 4m, p1);
			Position(auftrag, 7, 2m, 20m, 8m, p2);

			DataRow zeile = TemporäreTabelle(new TMPBelege_AN2AUTable("anau")).Select("KundenID=" + kunde)[0];
			Assert.Equal(1, Convert.ToInt32(zeile["CountAU"]));
			Assert.Equal(30m, Convert.ToDecimal(zeile["fpGesamtPreisAU"]));
			Assert.Equal(12m, Convert.ToDecimal(zeile["fpRohertragAU"]));
			Assert.Equal(new DateTime(2026, 3, 2), Convert.ToDateTime(zeile["dateErstellungAN"]));
		}

		// The customer reports' temporary table of the last document (tmp_kundenletzterbeleg): the type given with a
		// customer's last document date is that document's type.
		[Fact]
		public void LastDocumentTableGivesTheTypeOfTheLastDocument()
		{
			int kunde = mandant.Db.InsertValues_ID("kunden", new Parameter("aFirm1", "Eta Leitern"));
			Beleg(kunde, -2147483647, 102, new DateTime(2026, 1, 5));
			Beleg(kunde, -2147483646, 202, new DateTime(2026, 2, 5));

			DataRow zeile = TemporäreTabelle(new TMPKundenLetzterBelegTable("klb")).Select("KundenID=" + kunde)[0];
			Assert.Equal(new DateTime(2026, 2, 5), Convert.ToDateTime(zeile["dateErstellung"]));
			Assert.Equal(-2147483646, Convert.ToInt32(zeile["BelegTyp"]));
		}

		// A report whose tables are all joined has no main table: its query is refused with that reason.
		[Fact]
		public void ReportWithoutMainTableIsRefused()
		{
			BenutzerReport bericht = new BenutzerReport(Modul.Kunden);
			bericht.Save();
			TableJoin k = Tabelle(bericht, "kunden", "k");
			TableJoin a = Tabelle(bericht, "anschrift", "a");
			k.JoinType = JoinType.InnerJoin;
			k.JoinTabelle = a;
			k.JoinColumn = Spalte(a, "AnschriftID");
			a.JoinType = JoinType.InnerJoin;
			a.JoinTabelle = k;
			a.JoinColumn = Spalte(k, "AnschriftID");
			bericht.TableJoins.Add(k);
			bericht.TableJoins.Add(a);
			ZephirIllegalOperationException e = Assert.Throws<ZephirIllegalOperationException>(() =>
				new Querygenerator(bericht, new List<BoundBenutzerlistenFeld> { Spalte(k, "aFirm1") }, new List<string>(), 0, SortOrder.None));
			Assert.Contains("Haupttabelle", e.Message);
		}

		// Datei > Export > GoBD Buchungen: the export writes the bookings the report selects into the bookings table
		// (one line per booking with accounts, amounts and tax key), the DTD and an index describing that table and
		// its columns for the period; a selection without bookings writes nothing.
		[Fact]
		public void GoBDBookingExportWritesItsTableAndIndex()
		{
			DB_Connection db = mandant.Db;
			int jahr = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			// the account letters (S for ledger accounts) follow the bookkeeping settings of the client
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahr), new Parameter("Nachkomma", 2));
			foreach (FieldInfo f in typeof(FiBuModul.FiBuEinrichtung.FiBuParameter).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			int periode = db.InsertValues_ID("buchungsperiode", new Parameter("aBezeichnung", "März 2026"), new Parameter("Jahr", 2026), new Parameter("Monat", 3), new Parameter("Quartal", 1), new Parameter("JahrID", jahr));
			int währung = 1;
			db.InsertValues("waehrung", new Parameter("WaehrungID", währung), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"));
			int steuer = db.InsertValues_ID("steuerschluessel", new Parameter("aBezeichnung", "USt 19 %"), new Parameter("fpSteuersatz", 19m));
			int kasse = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1000), new Parameter("aBezeichnung", "Kasse"));
			int erlöse = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 8400), new Parameter("aBezeichnung", "Erlöse 19 %"));
			int buchung = db.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("WaehrungID", währung), new Parameter("Nummer", 17),
				new Parameter("dateBelegDatum", new DateTime(2026, 3, 2)), new Parameter("dateAktDatum", new DateTime(2026, 3, 3)));
			int vorgang = db.InsertValues_ID("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("KontoID", kasse), new Parameter("Konto", "1000"),
				new Parameter("eKontoArtKonto", 0), new Parameter("GegenKontoID", erlöse), new Parameter("GegenKonto", "8400"), new Parameter("eKontoArtGegenKonto", 0),
				new Parameter("fpUmsatzSoll", 119m), new Parameter("fpUmsatzHaben", 0m), new Parameter("SteuerschluesselID", steuer),
				new Parameter("aBuchungsText", "Barverkauf"), new Parameter("aBelegNr1", "K-17"));

			Type exporterTyp = typeof(BenutzerReport).Assembly.GetType("WaWi.Berichtsgenerator.GDPdUExporter");
			object exporter = Activator.CreateInstance(exporterTyp, true);
			MethodInfo export = exporterTyp.GetMethod("GDPdUExport");
			string pfad = Path.Combine(Path.GetTempPath(), "gobd_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(pfad);
			try
			{
				GDPdUTyp typ = new GDPdUTyp(GDPdUTyp.BUCHUNGEN);
				object ergebnis = export.Invoke(exporter, new object[] { pfad, "SELECT BuchungVorgangID AS bv_buchungvorgangID FROM buchungsvorgang WHERE BuchungVorgangID=" + vorgang,
					"bv_buchungvorgangID", 1, typ, "1", "Bericht-Test GmbH", "Karlsruhe", "Prüfung 2026", "", false, new ZephirDate(2026, 1, 1), new ZephirDate(2026, 12, 31) });
				Assert.Equal("", ergebnis);
				string[] zeilen = File.ReadAllLines(pfad + typ.Tabellen[0].URL, System.Text.Encoding.Default);
				Assert.Equal(2, zeilen.Length);
				Assert.StartsWith("lfnd. Nummer;Buchungsnummer;", zeilen[0]);
				Assert.StartsWith("1;17;K-17;02.03.2026;\"Euro\";\"S1000\";\"S8400\";119,00;0,00;\"Barverkauf\";\"USt 19 %\"", zeilen[1]);
				Assert.True(File.Exists(pfad + "GoBD-01-08-2002.dtd"));
				GDPdUTabelle[] index = GDPdUXML.LadeXml("index.xml", pfad);
				Assert.Single(index);
				Assert.Equal("Buchungen", index[0].Bezeichnung);
				Assert.Equal(typ.Tabellen[0].URL, index[0].URL);
				Assert.Equal(typ.Tabellen[0].Header, index[0].Header);
				Assert.Equal(typ.Tabellen[0].Format, index[0].Format);

				Directory.Delete(pfad, true);
				Directory.CreateDirectory(pfad);
				ergebnis = export.Invoke(exporter, new object[] { pfad, "SELECT BuchungVorgangID AS bv_buchungvorgangID FROM buchungsvorgang WHERE BuchungVorgangID=-1",
					"bv_buchungvorgangID", 1, new GDPdUTyp(GDPdUTyp.BUCHUNGEN), "1", "Bericht-Test GmbH", "Karlsruhe", "", "", false, new ZephirDate(2026, 1, 1), new ZephirDate(2026, 12, 31) });
				Assert.Equal("  ", ergebnis);
				Assert.Empty(Directory.GetFiles(pfad));
			}
			finally
			{
				Directory.Delete(pfad, true);
			}
		}

		// Datei > Export > GoBD Buchungen for a user of another language: the column list shows the translated headers, and a
		// column unticked there is left out of the export.
		[Fact]
		public void GoBDBookingColumnUntickedInAnotherLanguageIsLeftOut()
		{
			MethodInfo setzen = typeof(WindowsControlLibrary.Globalization.Sprachtools).GetMethod("BenutzerTexteSetzen", BindingFlags.Static | BindingFlags.NonPublic);
			setzen.Invoke(null, new object[] { new Dictionary<string, string> { { "Konto", "Account" }, { "Buchungstext", "Posting text" } } });
			try
			{
				GDPdUTyp typ = new GDPdUTyp(GDPdUTyp.BUCHUNGEN);
				using (ListView spalten = new ListView())
				{
					foreach (ListViewItem i in typ.Tabellen[0].ListViewItems)
						spalten.Items.Add(i);
					foreach (ListViewItem i in spalten.Items)
						i.Checked = i.Text != "Account";
					typ.Tabellen[0].ListViewItems = spalten.Items;
				}
				string[] kopf = typ.Tabellen[0].Header.Split(';');
				Assert.DoesNotContain("Account", kopf);
				Assert.Contains("Posting text", kopf);
			}
			finally
			{
				setzen.Invoke(null, new object[] { null });
			}
		}

		// Finanzen > GoBD, Buchungen: a column unticked on the Tabellen tab is offered again, unticked, the next time the
		// columns are listed, and ticking it writes it again.
		[Fact]
		public void GoBDBookingColumnUntickedCanBeTickedAgain()
		{
			GDPdUTyp typ = new GDPdUTyp(GDPdUTyp.BUCHUNGEN);
			using (ListView spalten = new ListView())
			{
				foreach (ListViewItem i in typ.Tabellen[0].ListViewItems)
					spalten.Items.Add(i);
				foreach (ListViewItem i in spalten.Items)
					i.Checked = i.Text != "Konto";
				typ.Tabellen[0].ListViewItems = spalten.Items;
			}
			Assert.DoesNotContain("Konto", typ.Tabellen[0].Header.Split(';'));
			using (ListView spalten = new ListView())
			{
				foreach (ListViewItem i in typ.Tabellen[0].ListViewItems)
					spalten.Items.Add(i);
				ListViewItem konto = null;
				foreach (ListViewItem i in spalten.Items)
					if (i.Text == "Konto")
						konto = i;
				Assert.NotNull(konto);
				Assert.False(konto.Checked);
				konto.Checked = true;
				typ.Tabellen[0].ListViewItems = spalten.Items;
			}
			Assert.Contains("Konto", typ.Tabellen[0].Header.Split(';'));
		}

		// Berichte, Tabellen tab, Bearbeiten of a joined table: another table picked in the dialog and the dialog cancelled
		// leaves the join as it was.
		[Fact]
		public void JoinDialogCancelledAfterPickingAnotherTableKeepsTheJoin()
		{
			BenutzerReport bericht = new BenutzerReport(Modul.Kunden) { Bezeichnung = "Abbruch" };
			bericht.Save();
			TableJoin k = Tabelle(bericht, "kunden", "k");
			k.Save();
			bericht.TableJoins.Add(k);
			TableJoin a = Tabelle(bericht, "anschrift", "a");
			a.JoinType = JoinType.LeftJoin;
			a.JoinTabelle = k;
			a.JoinColumn = k.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Kunden.AnschriftID);
			a.Save();
			bericht.TableJoins.Add(a);
			using (JoinTabelleDialog dialog = new JoinTabelleDialog(bericht, a))
			{
				ComboBox tabellen = Feld<ComboBox>(dialog, "cobTabelle");
				foreach (BenutzerlistenTabelle t in tabellen.Items)
					if (t.Table.TableName == "land")
						tabellen.SelectedItem = t;
				Assert.Equal("land", ((BenutzerlistenTabelle)tabellen.SelectedItem).Table.TableName);
			}
			Assert.Equal("anschrift", a.Tabelle.Table.TableName);
			Assert.Equal("a", a.Tabelle.Table.Alias);
		}

		private sealed class Bericht : WaWi.Berichtsgenerator.SpezialBerichte.SpezialBericht
		{
			public Bericht() : base(WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichtTyp.ArbeitsgangBericht) { }
			public Bericht(WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichtTyp Typ) : base(Typ) { }
			public Bericht(int ID) : base(ID) { }
			protected override void SaveReport() { }
			protected override void DeleteReport() { }
		}

		// Produktion > Berichte > Spezialberichte: a report saved under its type is read back into the archive list of
		// that type; the form opens with every report type (no key: the PPS checks give false, all types show). The
		// report panels are the production part's (034_PPS): a message that a panel was not found is closed.
		[Fact]
		public void SavedReportIsListedForItsTypeAndTheFormListsTheTypes()
		{
			var typ = WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichtTyp.ArbeitsgangBericht;
			Bericht bericht = new Bericht { Bezeichnung = "Fräsen März" };
			bericht.Save();
			Assert.True(bericht.ID > 0);
			string[] zeile = null;
			foreach (string[] z in WaWi.Berichtsgenerator.SpezialBerichte.SpezialBericht.ListViewLaden(typ))
				if (z[0] == bericht.ID.ToString())
					zeile = z;
			Assert.Equal("Fräsen März", zeile[1]);
			Assert.Equal(mandant.User.VollName, zeile[3]);
			Assert.Empty(WaWi.Berichtsgenerator.SpezialBerichte.SpezialBericht.ListViewLaden(
				WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichtTyp.FLBestellungenBericht));

			using (Timer schließer = new Timer { Interval = 100 })
			{
				schließer.Tick += (o, e) =>
				{
					foreach (Form offen in Application.OpenForms)
						if (offen.GetType().Name.Contains("MessageBox"))
						{
							offen.Close();
							return;
						}
				};
				schließer.Start();
				using (var form = new WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichteFormular(CallaTia.LizenzTyp.FeaturePlus, "55"))
				{
					var panel = (WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichteÜbersichtPanel)form.GetType()
						.GetField("ppsBerichteSuchPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
					List<string> typen = new List<string>();
					foreach (ListViewItem i in panel.LVBerichtstypen.Items)
						typen.Add(i.Text);
					Assert.Equal(WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichtTyp.GetValues().Length, typen.Count);
					Assert.Contains("Arbeitsgang", typen);
					Assert.Contains("Lieferungen von Fremdleistungsartikeln", typen);
					form.Show();
					Application.DoEvents();
				}
			}

			bericht.Delete();
			Assert.Equal(0, bericht.ID);
			Assert.Empty(WaWi.Berichtsgenerator.SpezialBerichte.SpezialBericht.ListViewLaden(typ));
		}

		// A special report without a type is refused and writes nothing; a saved one read back by its number has the
		// same type object, which the form compares with == (licence state, buttons of the production orders report).
		[Fact]
		public void ReportWithoutTypeIsRefusedAndALoadedReportKeepsItsType()
		{
			int vorher = Convert.ToInt32(mandant.Db.gettext("SELECT COUNT(*) FROM ppsbericht"));
			Assert.Throws<ApplicationException>(() => new Bericht((WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichtTyp)null) { Bezeichnung = "ohne Typ" }.Save());
			Assert.Equal(vorher, Convert.ToInt32(mandant.Db.gettext("SELECT COUNT(*) FROM ppsbericht")));

			Bericht bericht = new Bericht(WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichtTyp.FertigungsaufträgeBericht) { Bezeichnung = "KW 11" };
			bericht.Save();
			Bericht gelesen = new Bericht(bericht.ID);
			Assert.Equal("KW 11", gelesen.Bezeichnung);
			Assert.Same(WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichtTyp.FertigungsaufträgeBericht, gelesen.Typ);
			Assert.False(gelesen.IsNew);
			Assert.Throws<ApplicationException>(() => new Bericht(bericht.ID + 1000));
			gelesen.Delete();
		}

		// Lager > Gebindemanagement: the screen opens with every packing unit of the client, with its article and
		// "Kein Lager" where it has no storage place.
		[Fact]
		public void ScreenListsThePackingUnitsWithTheirArticle()
		{
			int variante = mandant.Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "KAN-20"), new Parameter("aBez", "Kanister 20 l"));
			mandant.Db.InsertValues("gebinde", new Parameter("VariantenID", variante), new Parameter("aGebindenummer", "G-0815"),
				new Parameter("aBezeichnung", "Palette Kanister"), new Parameter("fpMenge", 12m));
			using (var form = new WaWi.Artikel.Gebindeverwaltung.GebindeManagementFormular(mandant.User))
			{
				form.Show();
				Application.DoEvents();
				ListView liste = Feld<ListView>(Feld<object>(Feld<object>(form, "ucGebindeObjekteZuordnung"), "ctrlGebindeObjekte"), "lvGebindeAuswahl");
				ListViewItem zeile = null;
				foreach (ListViewItem i in liste.Items)
					if (i.SubItems[0].Text == "KAN-20")
						zeile = i;
				List<string> zellen = new List<string>();
				foreach (ListViewItem.ListViewSubItem z in zeile.SubItems)
					zellen.Add(z.Text);
				Assert.Contains("G-0815", zellen);
				Assert.Contains("Kanister 20 l", zellen);
				Assert.Contains("Palette Kanister", zellen);
				Assert.Contains("Kein Lager", zellen);
				form.Close();
			}
		}
	}
}
