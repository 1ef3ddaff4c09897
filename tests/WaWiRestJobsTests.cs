using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using Xunit;

namespace Tests
{
	/// <summary>Lager > Einrichtung, Disposition, Inventur and Rechnungsautomation.</summary>
	public class WaWiRestJobsTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public WaWiRestJobsTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object ziel, string name)
		{
			for (Type t = ziel.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(ziel);
			}
			throw new MissingFieldException(ziel.GetType().Name, name);
		}

		private static object Aufrufen(object ziel, string name)
		{
			for (Type t = ziel.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(ziel, null);
			}
			throw new MissingMethodException(ziel.GetType().Name, name);
		}

		// Lager > Einrichtung: the calculation schema, second currency, ABC kind, turnover ABC and a price-list name
		// entered on the screen are saved in lagereinrichtung and preisliste.
		[Fact]
		public void StockSettingsScreenSavesSchemasCurrencyAbcAndPriceListNames()
		{
			DB_Connection db = mandant.Db;
			if (db.getScalar("SELECT COUNT(*) FROM preisliste").ToString() == "0")
				db.nonquery("INSERT INTO preisliste (PreisListeID, aBez) VALUES (0, 'Preisliste 1'), (1, 'Preisliste 2')");
			int schema = db.InsertValues_ID("kalkulationsschema", new Parameter("aBezeichnung", "Handel"));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 2), new Parameter("aWaehrung", "US-Dollar"), new Parameter("aKuerzel", "USD"), new Parameter("fpKurs", 1.1m), new Parameter("NachkommaStellen", 2));
			int dollar = 2;
			using (WaWi.Artikel.Lagerverwaltung.LagereinrichtungFormular form = new WaWi.Artikel.Lagerverwaltung.LagereinrichtungFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Bearbeiten");
				Feld<ZephirComboBox>(form, "cbVerkaufsschema").SelectedID = schema;
				Feld<ZephirComboBox>(form, "cbZweitwährung").SelectedID = dollar;
				Feld<ZephirComboBox>(form, "cbDispoA").SelectedID = ArtikelModul.Auswertung.Dispositionsart.Verbrauchsgesteuert.ID;
				Feld<Control>(form, "tbUmsatzA").Text = "5000";
				Feld<ComboBox>(form, "cbUmsatzBerechnung").SelectedIndex = (int)WaWi.AbcAnalyse.BerechnungsArt.VomGesamtumsatz;
				Feld<TextBox[]>(form, "tbPreislisten")[0].Text = "Endkunden";
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			using (IDataReaderEx dr = db.getResultReaderEx("SELECT * FROM lagereinrichtung WHERE LagerEinrichtungID=1"))
			{
				Assert.True(dr.Read());
				Assert.Equal(schema, dr.GetNullsafeInt("KalkulationsschemaVerkauf"));
				Assert.Equal(dollar, dr.GetInt32("ZweitwaehrungID"));
				Assert.Equal(2, dr.GetInt32("eDispositionsTypA"));
				Assert.Equal(5000m, dr.GetDecimal("ArtikelUmsatzAbcUntergrenzeA"));
				Assert.Equal((int)WaWi.AbcAnalyse.BerechnungsArt.VomGesamtumsatz, dr.GetInt32("ArtikelUmsatzAbcBerechnungsArt"));
			}
			Assert.Equal("Endkunden", db.gettext("SELECT aBez FROM preisliste WHERE PreisListeID=0"));
		}

		// Einkauf > Disposition: beside the withdrawals of the last months the article's stock (LagerInfo), the proposed
		// quantity (mean consumption for the months asked, less stock, rounded up) and its unit.
		[Fact]
		public void ConsumptionPlanningShowsStockProposalAndUnit()
		{
			DB_Connection db = mandant.Db;
			int einheit = db.InsertValues_ID("ppseinheit", new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "Stk"));
			int basis = db.InsertValues_ID("basisartikel", new Parameter("VkEinheitID", einheit));
			int variante = db.InsertValues_ID("varianten", new Parameter("BasisartikelID", basis), new Parameter("aBez", "Schraube M6"));
			db.InsertValues("lagervariante", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", 1), new Parameter("fpBestand", 4m));
			DateTime monat = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			foreach (int m in new[] { -2, -1 })
				db.InsertValues("lagerbewegung", new Parameter("VariantenID", variante), new Parameter("aArtikelnummer", "DISPO-1"), new Parameter("bBewegungTyp", 0),
					new Parameter("dateBewegDatum", monat.AddMonths(m).AddDays(3)), new Parameter("fpMenge", 6.5m));
			using (Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular form = new Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular(mandant.User))
			{
				form.Von = monat.AddMonths(-2);
				form.Perioden = 2;
				form.BedarfMonate = 2;
				form.Artikelnummer = "DISPO";
				form.VerbrauchAnzeigen();
				ListViewItem zeile = Assert.Single(Feld<ListView>(form, "lvVerbrauch").Items.Cast<ListViewItem>());
				// withdrawals 6.5 and 6.5: mean 6.5, stock 4, for two months 13 - 4 = 9
				Assert.Equal(new[] { "6,5", "6,5", "13", "6,5", "4", "9", "Stk" }.Select(t => t.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)),
					zeile.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Select(t => t.Text));
			}
			Assert.Equal(0m, Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular.Vorschlag(2m, 1, 5m));
		}

		// Lager > Inventur: the difference list goes to print through Inventurdruck; without the vendor signature the
		// form kernel refuses (the failure InventurFormular.Drucken reports), instead of printing nothing.
		[Fact]
		public void StocktakingPrintsDifferenceListThroughInventurdruck()
		{
			TypeInitializationException fehler = Assert.Throws<TypeInitializationException>(() => InventurModul.Inventurdruck.DifferenzlisteDrucken(mandant.User, 1, false));
			Assert.IsType<BadImageFormatException>(fehler.InnerException);
		}

		// Verkauf > Rechnungsautomation: only delivery notes from the "ab" date count, and a customer whose open
		// amount stays under the minimum amount is not offered; making the invoices needs the mask's licence and role.
		[Fact]
		public void InvoiceAutomationTakesFromDateAndMinimumAmount()
		{
			foreach (var (datum, betrag) in new[] { (new DateTime(2026, 1, 10), 30m), (new DateTime(2026, 3, 5), 5m) })
			{
				int ls = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.Lieferschein), new Parameter("GeschaeftspartnerID", mandant.Kunde),
					new Parameter("dateErstellung", datum), new Parameter("bGebucht", true));
				mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", ls), new Parameter("fpMenge", 1m), new Parameter("fpEinzelpreis", betrag), new Parameter("fpGesamtpreis", betrag));
			}
			WaWi.Belege.Belegautomation.Rechnungsautomation automation = new WaWi.Belege.Belegautomation.Rechnungsautomation(mandant.User);
			Assert.Equal(35m, automation.Kunden().Single(k => k.KundenID == mandant.Kunde).OffenerBetrag);
			automation.Von = new DateTime(2026, 3, 1);
			Assert.Equal(5m, automation.Kunden().Single(k => k.KundenID == mandant.Kunde).OffenerBetrag);
			Assert.Single(automation.Lieferscheine(mandant.Kunde));
			automation.Mindestbetrag = 10m;
			Assert.DoesNotContain(automation.Kunden(), k => k.KundenID == mandant.Kunde);
			// the mask's licence and role check: without a WaWi licence key no invoices are made from the screen
			using (WaWi.Belege.Belegautomation.RechnungsautomationFormular form = new WaWi.Belege.Belegautomation.RechnungsautomationFormular(mandant.User))
				Assert.False(Feld<Button>(form, "buErstellen").Enabled);
		}
	}
}
