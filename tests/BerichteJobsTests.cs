using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.Belegautomation;
using WaWi.Belege.Berichte;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the report and document automation jobs: client, currency, tax year and null
	/// tax key, store, payment terms, the WaWi settings row, two customers and a supplier; the test account with all
	/// rights, logged in.
	/// </summary>
	public sealed class BerichteJobsFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_berichtejobs");

		public BerichteJobsFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			int jahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			Steuerschlüssel = db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 0), new Parameter("aBezeichnung", "Nullschlüssel"), new Parameter("bAktiv", true), new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			// the sales tax key the invoice lines take (19 %)
			Umsatzsteuer = db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 3), new Parameter("aBezeichnung", "Umsatzsteuer 19 %"), new Parameter("bAktiv", true), new Parameter("fpSteuersatz", 19),
				new Parameter("eSchluesselart", SchlüsselArt.Mehrwertsteuer.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			// the collective accounts of document lines: receivables and payables
			int forderungen = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1400), new Parameter("aBezeichnung", "Forderungen"));
			int verbindlichkeiten = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1600), new Parameter("aBezeichnung", "Verbindlichkeiten"));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID), new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2),
				new Parameter("KontoForderungen", forderungen), new Parameter("KontoVerbindlichkeiten", verbindlichkeiten),
				new Parameter("StSchlVerkaufID", Umsatzsteuer), new Parameter("StSchlEinkaufID", Umsatzsteuer));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1), new Parameter("bDefault", true));
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			db.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 1), new Parameter("aMatchcode", "1"), new Parameter("NettoTage", "30"), new Parameter("SkontoTage", "0"), new Parameter("SkontoTage2", "0"));
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("EKZahlungsbedingungID", 1), new Parameter("VKZahlungsbedingungID", 1));
			db.InsertValues("kunden", new Parameter("KundenID", 1), new Parameter("Nummer", 10001), new Parameter("eTyp", GeschäftspartnerTyp.Kunde.ID), new Parameter("aFirm1", "Alpha Regale"), new Parameter("AnschriftID", 1), new Parameter("ZBedID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("kunden", new Parameter("KundenID", 2), new Parameter("Nummer", 10002), new Parameter("eTyp", GeschäftspartnerTyp.Kunde.ID), new Parameter("aFirm1", "Beta Leitern"), new Parameter("AnschriftID", 1), new Parameter("ZBedID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("kunden", new Parameter("KundenID", 3), new Parameter("Nummer", 70001), new Parameter("eTyp", GeschäftspartnerTyp.Lieferant.ID), new Parameter("aFirm1", "Gamma Holz"), new Parameter("AnschriftID", 1), new Parameter("ZBedID", 1), new Parameter("WaehrungID", 1));
			Anmelden();
		}

		public readonly int Steuerschlüssel;

		public readonly int Umsatzsteuer;

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			CachesVerwerfen();
		}

		/// <summary>The stock, WaWi, bookkeeping, tax key and purchase factor caches are static: read them from this client.</summary>
		private static void CachesVerwerfen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(Steuerschlüssel), typeof(EinkaufsFaktor), typeof(LagerManager) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				{
					if (f.GetValue(null) is System.Collections.IDictionary cache)
						cache.Clear();
					else if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				}
			typeof(LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			typeof(WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			CachesVerwerfen();
		}
	}

	/// <summary>
	/// The jobs of the main menu's order and purchase reports, the document automation (Rechnungsautomation,
	/// Lieferliste), the web shop export and the Kardex entries: each screen or data class on the seeded client.
	/// </summary>
	public class BerichteJobsTests : IClassFixture<BerichteJobsFixture>
	{
		private readonly BerichteJobsFixture mandant;
		private static int nummer = 100;

		public BerichteJobsTests(BerichteJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private int Beleg(BelegTyp Typ, int Kunde, DateTime Datum, bool Gebucht = false, decimal Wert = 0m)
		{
			return mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)Typ), new Parameter("BelegNummer", ++nummer), new Parameter("GeschaeftspartnerID", Kunde),
				new Parameter("dateErstellung", Datum), new Parameter("bGebucht", Gebucht), new Parameter("fpGesamtwert", Wert),
				new Parameter("AnschriftID", 1), new Parameter("ZahlungsBedID", 1), new Parameter("WaehrungID", 1), new Parameter("DefaultLagerplatzID", 1),
				new Parameter("StSchlID1", mandant.Umsatzsteuer), new Parameter("StSchlID2", mandant.Steuerschlüssel), new Parameter("StSchlID3", mandant.Steuerschlüssel));
		}

		/// <summary>A line of a main document (order, purchase order): quantity at a unit price.</summary>
		private int Position(int Beleg, string Artikel, decimal Menge, decimal Preis, DateTime? Lieferfrist = null, int VariantenID = 0)
		{
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			List<Parameter> p = new List<Parameter> { new Parameter("BestellungID", Beleg), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel), new Parameter("aArtikelNummer", Artikel),
				new Parameter("aBez1", "Artikel " + Artikel), new Parameter("fpMenge", Menge), new Parameter("BelegPosition", 1), new Parameter("EKFaktorID", ekf),
				new Parameter("fpEinzelpreis", Preis), new Parameter("fpGesamtpreis", Menge * Preis), new Parameter("SteuerschluesselID", mandant.Umsatzsteuer), new Parameter("ArtikelID", VariantenID) };
			if (Lieferfrist.HasValue)
				p.Add(new Parameter("dateLieferfrist", Lieferfrist.Value));
			return mandant.Db.InsertValues_ID("bestellungartikelpositionen", p.ToArray());
		}

		/// <summary>A line of a follow-up document (delivery note, goods receipt) taking over part of a main line.</summary>
		private int Folgeposition(int Beleg, int Hauptposition, decimal Menge, decimal Preis, int Vorgänger = 0)
		{
			return mandant.Db.InsertValues_ID("einkaufartikelpositionen", new Parameter("BelegID", Beleg), new Parameter("BestellungArtikelPositionenID", Hauptposition), new Parameter("BelegPosition", 1),
				new Parameter("VorgaengerPositionID", Vorgänger), new Parameter("fpMenge", Menge), new Parameter("fpEinzelpreis", Preis), new Parameter("fpGesamtpreis", Menge * Preis),
				new Parameter("SteuerschluesselID", mandant.Umsatzsteuer));
		}

		// Verkauf > Belegautomation > Rechnungsautomation: a customer's two booked delivery notes become one invoice
		// over the quantities not yet invoiced; afterwards the customer is no longer listed.
		[Fact]
		public void RechnungsautomationStelltSammelrechnungAus()
		{
			int auftrag = Beleg(BelegTyp.Auftrag, 1, new DateTime(2026, 3, 1));
			int pos1 = Position(auftrag, "RA-1", 5, 10m);
			int pos2 = Position(auftrag, "RA-2", 4, 2.5m);
			int ls1 = Beleg(BelegTyp.Lieferschein, 1, new DateTime(2026, 3, 2), true);
			int lsPos1 = Folgeposition(ls1, pos1, 5, 10m);
			// 2 of its 5 are invoiced already
			Folgeposition(Beleg(BelegTyp.Rechnung, 1, new DateTime(2026, 3, 2), true), pos1, 2, 10m, lsPos1);
			int ls2 = Beleg(BelegTyp.Lieferschein, 1, new DateTime(2026, 3, 3), true);
			int lsPos2 = Folgeposition(ls2, pos2, 4, 2.5m);

			using (RechnungsautomationFormular form = new RechnungsautomationFormular(mandant.User))
			{
				form.Show();
				ListViewItem alpha = form.Kunden.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == 1);
				Assert.Equal("2", alpha.SubItems[2].Text);
				// 3 of 5 at 10 still open, 4 at 2.50
				Assert.Equal(40m.ToString("N2"), alpha.SubItems[3].Text);
				alpha.Checked = true;
				form.RechnungenErstellen();
				Assert.DoesNotContain("Fehler", form.Verlauf);
				Assert.DoesNotContain(form.Kunden.Items.Cast<ListViewItem>(), i => (int)i.Tag == 1);
			}
			int rechnung = Convert.ToInt32(mandant.Db.getScalar("SELECT MAX(BelegID) FROM einkaufbeleg WHERE BelegTyp=@typ AND GeschaeftspartnerID=1", new Parameter("typ", (int)BelegTyp.Sammelrechnung)));
			Assert.Equal(7m, Convert.ToDecimal(mandant.Db.getScalar("SELECT SUM(fpMenge) FROM einkaufartikelpositionen WHERE BelegID=@id", new Parameter("id", rechnung))));
			Assert.Equal(0m, new Rechnungsautomation(mandant.User).OffeneMenge(lsPos1));
			Assert.Equal(0m, new Rechnungsautomation(mandant.User).OffeneMenge(lsPos2));
		}
	
		private static BelegBerichtZeile Zeile(BelegBerichtFormular Form, Func<BelegBerichtZeile, bool> Wo)
		{
			return Form.Liste.Items.Cast<ListViewItem>().Select(i => (BelegBerichtZeile)i.Tag).SingleOrDefault(Wo);
		}

		// Einkauf > Berichte > Bestellübersicht: a purchase order with its goods received so far.
		[Fact]
		public void BestellübersichtZeigtEingegangeneMenge()
		{
			int bestellung = Beleg(BelegTyp.Bestellung, 3, new DateTime(2026, 4, 1), Wert: 50m);
			int pos = Position(bestellung, "BE-1", 10, 5m);
			Folgeposition(Beleg(BelegTyp.Wareneingang, 3, new DateTime(2026, 4, 5)), pos, 4, 5m);
			using (BelegBerichtFormular form = new BelegBerichtFormular(mandant.User, BelegBerichtArt.Bestellübersicht))
			{
				form.Show();
				BelegBerichtZeile z = Zeile(form, r => r.BelegID == bestellung);
				Assert.Equal("Gamma Holz", z.Partner);
				Assert.Equal(10m, z.Menge);
				Assert.Equal(4m, z.Geliefert);
				Assert.Equal(50m, z.Wert);
				Assert.Equal("teilgeliefert", z.Status);
				Assert.Null(Zeile(form, r => r.BelegID != bestellung && mandant.Db.getScalar("SELECT BelegTyp FROM einkaufbeleg WHERE BelegID=" + r.BelegID).ToString() != ((int)BelegTyp.Bestellung).ToString()));
			}
		}

		// Verkauf > Berichte > Auftragsübersicht: orders of the period with their delivery state; a closed order
		// counts as closed whatever was delivered.
		[Fact]
		public void AuftragsübersichtZeigtLieferstandImZeitraum()
		{
			int geliefert = Beleg(BelegTyp.Auftrag, 2, new DateTime(2026, 5, 10));
			Folgeposition(Beleg(BelegTyp.Lieferschein, 2, new DateTime(2026, 5, 11)), Position(geliefert, "AU-1", 3, 1m), 3, 1m);
			int abgeschlossen = Beleg(BelegTyp.Auftrag, 2, new DateTime(2026, 5, 12));
			Position(abgeschlossen, "AU-2", 3, 1m);
			mandant.Db.nonquery("UPDATE einkaufbeleg SET bVorgangabgeschlossen=1 WHERE BelegID=@id", new Parameter("id", abgeschlossen));
			int früher = Beleg(BelegTyp.Auftrag, 2, new DateTime(2026, 4, 30));
			using (BelegBerichtFormular form = new BelegBerichtFormular(mandant.User, BelegBerichtArt.Auftragsübersicht))
			{
				form.Show();
				form.Von.Value = new DateTime(2026, 5, 1);
				form.Von.Checked = true;
				form.Bis.Value = new DateTime(2026, 5, 31);
				form.Bis.Checked = true;
				form.Laden();
				Assert.Equal("geliefert", Zeile(form, r => r.BelegID == geliefert).Status);
				Assert.Equal("abgeschlossen", Zeile(form, r => r.BelegID == abgeschlossen).Status);
				Assert.Null(Zeile(form, r => r.BelegID == früher));
			}
		}

		// Verkauf > Berichte > Offene Auftragspositionen: only lines with quantity left to deliver, with the rest
		// and its value.
		[Fact]
		public void OffeneAuftragspositionenZeigenRestmenge()
		{
			int auftrag = Beleg(BelegTyp.Auftrag, 1, new DateTime(2026, 6, 1));
			int offen = Position(auftrag, "OP-1", 6, 2m);
			int erledigt = Position(auftrag, "OP-2", 2, 3m);
			int ls = Beleg(BelegTyp.Lieferschein, 1, new DateTime(2026, 6, 2));
			Folgeposition(ls, offen, 2, 2m);
			Folgeposition(ls, erledigt, 2, 3m);
			using (BelegBerichtFormular form = new BelegBerichtFormular(mandant.User, BelegBerichtArt.OffeneAuftragspositionen))
			{
				form.Show();
				BelegBerichtZeile z = Zeile(form, r => r.PositionID == offen);
				Assert.Equal(4m, z.Offen);
				Assert.Equal(8m, z.Wert);
				Assert.Null(Zeile(form, r => r.PositionID == erledigt));
			}
		}

		// Verkauf > Belegautomation > Lieferliste: open order lines due by the chosen day, with the stock of the
		// article and whether it covers the rest; lines due later are not listed.
		[Fact]
		public void LieferlisteZeigtFaelligePositionenMitBestand()
		{
			int variante = mandant.Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "LL-1"), new Parameter("aBez", "Leiter"));
			mandant.Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 5));
			int auftrag = Beleg(BelegTyp.Auftrag, 2, new DateTime(2026, 6, 1));
			int fällig = Position(auftrag, "LL-1", 4, 1m, new DateTime(2026, 7, 1), variante);
			int zuViel = Position(auftrag, "LL-1", 9, 1m, new DateTime(2026, 7, 2), variante);
			int später = Position(auftrag, "LL-1", 1, 1m, new DateTime(2026, 8, 1), variante);
			using (BelegBerichtFormular form = new BelegBerichtFormular(mandant.User, BelegBerichtArt.Lieferliste))
			{
				form.Show();
				form.Bis.Value = new DateTime(2026, 7, 15);
				form.Laden();
				BelegBerichtZeile z = Zeile(form, r => r.PositionID == fällig);
				Assert.Equal(5m, z.Bestand);
				Assert.True(z.Lieferbar);
				Assert.False(Zeile(form, r => r.PositionID == zuViel).Lieferbar);
				Assert.Null(Zeile(form, r => r.PositionID == später));
			}
		}

		// The invoice run takes booked delivery notes up to its day only: an unbooked one and a later one stay out.
		[Fact]
		public void RechnungsautomationNimmtNurGebuchteLieferscheineBisZumStichtag()
		{
			int auftrag = Beleg(BelegTyp.Auftrag, 2, new DateTime(2026, 9, 1));
			int pos = Position(auftrag, "RS-1", 9, 1m);
			Folgeposition(Beleg(BelegTyp.Lieferschein, 2, new DateTime(2026, 9, 2), true), pos, 3, 1m);
			Folgeposition(Beleg(BelegTyp.Lieferschein, 2, new DateTime(2026, 9, 3), false), pos, 3, 1m);
			int später = Beleg(BelegTyp.Lieferschein, 2, new DateTime(2026, 9, 20), true);
			Folgeposition(später, pos, 3, 1m);
			Rechnungsautomation automation = new Rechnungsautomation(mandant.User) { Bis = new DateTime(2026, 9, 10) };
			RechnungsautomationKunde beta = automation.Kunden().Single(k => k.KundenID == 2);
			Assert.Equal(1, beta.Lieferscheine);
			Assert.Equal(3m, beta.OffenerBetrag);
			Assert.DoesNotContain(später, automation.Lieferscheine(2));
		}

		// Lager > Export für Webshop: a web shop article is created in the shop with detail, stock and price; the
		// stock export then writes the new stock of the article already in the shop and leaves its price.
		[Fact]
		public void WebshopExportLegtArtikelAnUndSchreibtBestand()
		{
			string shopName = "zephir_bjshop_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (DB_Connection root = new DB_Connection("", Datenbank.Server, Datenbank.Port, Datenbank.Benutzer, Datenbank.Passwort))
				root.nonquery("CREATE DATABASE " + shopName + " CHARACTER SET utf8mb4");
			try
			{
				using (DB_Connection shop = new DB_Connection(shopName, Datenbank.Server, Datenbank.Port, Datenbank.Benutzer, Datenbank.Passwort))
					foreach (string sql in Datenbank.Anweisungen(StreamDbFixture.Quelle("stubs/Shopware/shopware.sql")))
						shop.nonquery(sql);
				int basis = mandant.Db.InsertValues_ID("basisartikel", new Parameter("bWebshop", 1));
				int variante = mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "WS-1"), new Parameter("aBez", "Stehleiter"), new Parameter("fpPL1", 49.9m));
				mandant.Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 7));
				using (Webshop.WebshopExportFormular form = new Webshop.WebshopExportFormular())
				{
					form.Show();
					form.Server.Text = Datenbank.Server;
					form.Port.Text = Datenbank.Port.ToString();
					form.Datenbank.Text = shopName;
					form.Benutzer.Text = Datenbank.Benutzer;
					form.Passwort.Text = Datenbank.Passwort;
					form.Exportieren();
					Assert.Contains(": 1", form.Ergebnis);

					mandant.Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 3));
					mandant.Db.nonquery("UPDATE varianten SET fpPL1=@p WHERE VariantenID=@v", new Parameter("p", 10m), new Parameter("v", variante));
					form.Modus.SelectedIndex = 1;
					form.Exportieren();
				}
				using (DB_Connection shop = new DB_Connection(shopName, Datenbank.Server, Datenbank.Port, Datenbank.Benutzer, Datenbank.Passwort))
				{
					Assert.Equal("Stehleiter", shop.gettext("SELECT a.name FROM s_articles a JOIN s_articles_details d ON d.id=a.main_detail_id WHERE d.ordernumber='WS-1'"));
					Assert.Equal(10m, Convert.ToDecimal(shop.getScalar("SELECT instock FROM s_articles_details WHERE ordernumber='WS-1'")));
					Assert.Equal(49.9, Convert.ToDouble(shop.getScalar("SELECT p.price FROM s_articles_prices p JOIN s_articles_details d ON d.id=p.articledetailsID WHERE d.ordernumber='WS-1'")), 3);
				}
			}
			finally
			{
				Webshop.Shopware.ExportGenerator.Modus = Webshop.Shopware.swModus.alle;
				using (DB_Connection root = new DB_Connection("", Datenbank.Server, Datenbank.Port, Datenbank.Benutzer, Datenbank.Passwort))
					root.nonquery("DROP DATABASE " + shopName);
			}
		}

		// Lager > Bestandsabgleich Kardex > Abgleich aktivieren: refused while the set-up lacks its store place,
		// then switched on and saved in the Kardex set-up row.
		[Fact]
		public void KardexAbgleichWirdNurBeiVollstaendigerEinrichtungAktiviert()
		{
			mandant.Db.nonquery("DELETE FROM postgresqlverbindung");
			mandant.Db.InsertValues("postgresqlverbindung", new Parameter("PostgresqlverbindungID", WaWi.ImportExport.Kardex.MsSQLEinrichtung.MsSQL_EinrichtungID),
				new Parameter("aServerIP", "10.0.0.5"), new Parameter("aDatenbank", "kardex"), new Parameter("aUser", "lager"));
			Assert.Throws<ApplicationException>(() => WaWi.ImportExport.Kardex.KardexAbgleich.Aktivieren(mandant.User));
			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT bZephirImportAutomatisch FROM postgresqlverbindung")));

			mandant.Db.nonquery("UPDATE postgresqlverbindung SET LagerplatzID=1");
			WaWi.ImportExport.Kardex.KardexAbgleich.Aktivieren(mandant.User);
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT bZephirImportAutomatisch FROM postgresqlverbindung")));
			Assert.True(new WaWi.ImportExport.Kardex.MsSQLEinrichtung(mandant.User).AutomatischerAbgleich);
		}
	}
}
