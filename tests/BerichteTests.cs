using System;
using System.Reflection;
using System.Windows.Forms;
using ArtikelModul.AbcAnalyse;
using DatabaseLibrary;
using FiBuModul.Base;
using GeschäftspartnerModul.AbcAnalyse;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using Xunit;
using WaWiEinrichtung = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the report screens (ABC analyses), made from the shipped schema: the test
	/// account with every right, the settings rows (thresholds A 80 %, B 15 % of the total, by turnover) and a store.
	/// </summary>
	public sealed class BerichteFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_berichtetest");

		public BerichteFixture()
		{
			DB_Connection db = datenbank.Conn;
			byte[] rechte = new byte[0x100];
			for (int i = 0; i < rechte.Length; i++)
				rechte[i] = 0xFF;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", rechte));
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("KundenUntergrenzeA", 80m),
				new Parameter("KundenUntergrenzeB", 15m), new Parameter("KundenAuswertungsArt", 0), new Parameter("KundenBerechnungsArt", 0),
				new Parameter("LieferantenUntergrenzeA", 5000m), new Parameter("LieferantenUntergrenzeB", 1000m),
				new Parameter("LieferantenAuswertungsArt", 0), new Parameter("LieferantenBerechnungsArt", 2));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1),
				new Parameter("bDefault", true));
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1),
				new Parameter("ArtikelUmsatzAbcUntergrenzeA", 80m), new Parameter("ArtikelUmsatzAbcUntergrenzeB", 15m),
				new Parameter("ArtikelUmsatzAbcAuswertungsArt", 0), new Parameter("ArtikelUmsatzAbcBerechnungsArt", 0));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			// the settings are cached statically: read them anew from this client
			typeof(WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			typeof(LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class BerichteTests : IClassFixture<BerichteFixture>
	{
		private readonly BerichteFixture mandant;

		public BerichteTests(BerichteFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Form, string Name) =>
			(T)Form.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

		private static object Aufruf(object Form, string Name) =>
			Form.GetType().GetMethod(Name, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(Form, null);

		// the period of the analysis: the year of the test documents
		private static void Zeitraum(Form Form)
		{
			Feld<DateTimePicker>(Form, "dateVon").Value = new DateTime(2026, 1, 1);
			Feld<DateTimePicker>(Form, "dateBis").Value = new DateTime(2026, 12, 31);
		}

		private int Beleg(int Partner, WindowsControlLibrary.Belege.BelegTyp Typ, decimal Wert) =>
			mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("GeschaeftspartnerID", Partner), new Parameter("BelegTyp", (int)Typ),
				new Parameter("fpGesamtwert", Wert), new Parameter("fpRohgewinn", Wert / 4), new Parameter("dateAusgang", new DateTime(2026, 3, 1)));

		// Marketing > Berichte > Kunden ABC-Analyse: the screen opens on the stored thresholds (A 80 %, B 15 % of the
		// turnover), classes the customers by their running share of the invoiced total minus credit notes
		// (700 of 1000 is A, 900 B, 1000 C), writes the classes into the customers, and saves changed thresholds.
		[Fact]
		public void CustomerAbcAnalysisClassesByShareOfTurnoverAndSavesThresholds()
		{
			DB_Connection db = mandant.Db;
			// the shares are of all invoices of the period: only this test's documents count
			db.nonquery("DELETE FROM einkaufbeleg");
			int k3 = db.InsertValues_ID("kunden", new Parameter("Nummer", 10003), new Parameter("aFirm1", "Klein"));
			int k2 = db.InsertValues_ID("kunden", new Parameter("Nummer", 10002), new Parameter("aFirm1", "Mittel"));
			int k1 = db.InsertValues_ID("kunden", new Parameter("Nummer", 10001), new Parameter("aFirm1", "Groß"), new Parameter("aABC", "C"));
			Beleg(k1, WindowsControlLibrary.Belege.BelegTyp.Rechnung, 400m);
			Beleg(k1, WindowsControlLibrary.Belege.BelegTyp.Rechnung, 350m);
			Beleg(k1, WindowsControlLibrary.Belege.BelegTyp.Gutschrift, 50m);
			Beleg(k2, WindowsControlLibrary.Belege.BelegTyp.Rechnung, 200m);
			Beleg(k3, WindowsControlLibrary.Belege.BelegTyp.Rechnung, 100m);
			using (GeschäftspartnerAbcAnalyseForm form = new GeschäftspartnerAbcAnalyseForm(GeschäftspartnerTyp.Kunde))
			{
				Assert.Equal(80m, Feld<DecimalTextBox>(form, "tbAKundenAb").Value);
				Assert.True(Feld<RadioButton>(form, "raProzentGesamt").Checked);
				Zeitraum(form);
				Aufruf(form, "Wertezuweisen");
				GeschäftspartnerABCAnalyse analyse = Feld<GeschäftspartnerABCAnalyse>(form, "abcAnalyse");
				analyse.DeleteTempTable();
				analyse.AnalyseDurchführen();
				Assert.Equal("10001", db.gettext(analyse.GetQuery('A')));
				analyse.Übernehmen();
				Assert.Equal("A", db.gettext("select aABC from kunden where KundenID=" + k1));
				Assert.Equal("B", db.gettext("select aABC from kunden where KundenID=" + k2));
				Assert.Equal("C", db.gettext("select aABC from kunden where KundenID=" + k3));

				Feld<DecimalTextBox>(form, "tbAKundenAb").Value = 70m;
				Assert.True((bool)Aufruf(form, "Speichern"));
				analyse.DeleteTempTable();
			}
			Assert.Equal(70m, decimal.Parse(db.gettext("select KundenUntergrenzeA from wawieinrichtung")));
		}

		// Einkauf > Berichte > Lieferanten ABC-Analyse: for suppliers the screen takes the supplier thresholds (simple
		// comparison of absolute amounts: from 5000 A, from 1000 B) and incoming invoices; B above A is refused.
		[Fact]
		public void SupplierAbcAnalysisComparesAmountsAndRefusesBAboveA()
		{
			DB_Connection db = mandant.Db;
			int l1 = db.InsertValues_ID("kunden", new Parameter("Nummer", 70001), new Parameter("aFirm1", "Zulieferer"));
			Beleg(l1, WindowsControlLibrary.Belege.BelegTyp.Eingangsrechnung, 2500m);
			using (GeschäftspartnerAbcAnalyseForm form = new GeschäftspartnerAbcAnalyseForm(GeschäftspartnerTyp.Lieferant))
			{
				Assert.Equal(5000m, Feld<DecimalTextBox>(form, "tbAKundenAb").Value);
				Assert.True(Feld<RadioButton>(form, "raAbsolut").Checked);
				Zeitraum(form);
				Aufruf(form, "Wertezuweisen");
				GeschäftspartnerABCAnalyse analyse = Feld<GeschäftspartnerABCAnalyse>(form, "abcAnalyse");
				analyse.DeleteTempTable();
				analyse.AnalyseDurchführen();
				Assert.Equal("B", db.gettext("select newABC from kundenAbcZuordnung where KundenID=" + l1));
				analyse.DeleteTempTable();
				analyse.UntergrenzeB = 6000m;
				Assert.Throws<DatabaseLibrary.Base.ZephirIllegalOperationException>(() => analyse.AnalyseDurchführen());
			}
		}

		// Lager > Berichte > ABC-Analyse Artikel nach Verkauf: the screen opens on the stored article thresholds,
		// classes the articles by their running share of the invoiced sales (600, 900, 1000 of 1000: A, B, C), writes
		// the classes into the articles, and saves changed thresholds in the stock settings.
		[Fact]
		public void ArticleAbcAnalysisClassesBySalesAndSavesThresholds()
		{
			DB_Connection db = mandant.Db;
			db.nonquery("DELETE FROM einkaufbeleg");
			int[] varianten = new int[3];
			decimal[] werte = { 600m, 300m, 100m };
			for (int i = 0; i < 3; i++)
			{
				varianten[i] = db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "ABC-" + i), new Parameter("aBez", "Artikel " + i));
				int beleg = Beleg(0, WindowsControlLibrary.Belege.BelegTyp.Rechnung, werte[i]);
				int position = db.InsertValues_ID("bestellungartikelpositionen", new Parameter("ArtikelID", varianten[i]));
				db.InsertValues("einkaufartikelpositionen", new Parameter("BestellungArtikelPositionenID", position), new Parameter("BelegID", beleg),
					new Parameter("fpGesamtpreis", werte[i]), new Parameter("fpRohertrag", werte[i] / 4));
			}
			using (ArtikelAbcAnalyseForm form = new ArtikelAbcAnalyseForm(WaWiBereich.Verkauf))
			{
				Assert.Equal(80m, Feld<DecimalTextBox>(form, "tbAKundenAb").Value);
				Feld<CheckBox>(form, "cbStücklistenAuflösen").Checked = false;
				Zeitraum(form);
				Aufruf(form, "Wertezuweisen");
				ArtikelABCAnalyse analyse = Feld<ArtikelABCAnalyse>(form, "abcAnalyse");
				analyse.DeleteTempTable();
				analyse.AnalyseDurchführen();
				analyse.Übernehmen();
				Assert.Equal("A", db.gettext("select aABC from varianten where VariantenID=" + varianten[0]));
				Assert.Equal("B", db.gettext("select aABC from varianten where VariantenID=" + varianten[1]));
				Assert.Equal("C", db.gettext("select aABC from varianten where VariantenID=" + varianten[2]));

				Feld<DecimalTextBox>(form, "tbBKundenAb").Value = 10m;
				Assert.True((bool)Aufruf(form, "Speichern"));
				analyse.DeleteTempTable();
			}
			Assert.Equal(10m, decimal.Parse(db.gettext("select ArtikelUmsatzAbcUntergrenzeB from lagereinrichtung")));
		}

	}
}
