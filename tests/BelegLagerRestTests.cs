using System;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>Issue 34, the rest of C1 and C3: the transfer of a sales offer through the program's own transfer code; the store's address and the area's type; the invoice automation's print.</summary>
	public class BelegLagerRestTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public BelegLagerRestTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// C1 Verkauf > Verkaufsbelege > Überführen: the offer's article line (an article without weight unit)
		// becomes the order's line, with its article, quantity and price, then the delivery note's and the invoice's
		// (which plan through the helper store's default places), as the form's Überführung runs it (Belegüberführung.Komplettüberführung).
		[Fact]
		public void AngebotWirdAuftrag()
		{
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT KontoVerbindlichkeiten FROM fibuparameter")) == 0)
			{
				int forderungen = mandant.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1400), new Parameter("aBezeichnung", "Forderungen"));
				int verbindlichkeiten = mandant.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1600), new Parameter("aBezeichnung", "Verbindlichkeiten"));
				mandant.Db.nonquery("UPDATE fibuparameter SET KontoForderungen=" + forderungen + ", KontoVerbindlichkeiten=" + verbindlichkeiten);
				mandant.Anmelden();
			}
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			int ba = mandant.Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "UE-1"), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1m));
			int v = mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", "UE-1"), new Parameter("aBez", "Überführungsartikel"));
			BelegBase angebot = Belege.BelegErzeugen(BelegTyp.Angebot);
			angebot.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			angebot.Bearbeiter = mandant.User;
			angebot.Save();
			// the form inserts a line into the saved document and saves the line itself (InsertBelegPosition)
			BasisArtikelPosition pos = new BasisArtikelPosition(angebot, PositionsTyp.Artikel);
			pos.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(v);
			pos.Menge = 3m;
			pos.EinzelPreis = 10m;
			angebot.Positionen.Add(pos);
			pos.Save();
			angebot.Save();

			BelegBase auftrag = new Belegüberführung().Komplettüberführung(null, angebot, BelegTyp.Auftrag, false, false, angebot.Belegcontroller, null);

			Assert.NotNull(auftrag);
			Assert.Equal((int)BelegTyp.Auftrag, Convert.ToInt32(mandant.Db.getScalar("SELECT BelegTyp FROM einkaufbeleg WHERE BelegID=" + auftrag.ID)));
			using (IDataReaderEx dr = mandant.Db.getResultReaderEx("SELECT ArtikelID, fpMenge, fpEinzelpreis FROM bestellungartikelpositionen WHERE BestellungID=" + auftrag.ID))
			{
				Assert.True(dr.Read());
				Assert.Equal(v, dr.GetInt32("ArtikelID"));
				Assert.Equal(3m, dr.GetDecimal("fpMenge"));
				Assert.Equal(10m, dr.GetDecimal("fpEinzelpreis"));
				Assert.False(dr.Read());
			}

			BelegBase lieferschein = new Belegüberführung().Komplettüberführung(null, auftrag, BelegTyp.Lieferschein, false, false, auftrag.Belegcontroller, null);
			Assert.NotNull(lieferschein);
			Assert.Equal(3m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpMenge FROM einkaufartikelpositionen WHERE BelegID=" + lieferschein.ID)));
			BelegBase rechnung = new Belegüberführung().Komplettüberführung(null, lieferschein, BelegTyp.Rechnung, false, false, lieferschein.Belegcontroller, null);
			Assert.NotNull(rechnung);
			Assert.Equal(30m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpMenge*fpEinzelpreis FROM einkaufartikelpositionen WHERE BelegID=" + rechnung.ID)));
		}

		private static T Feld<T>(object ziel, string name)
		{
			return (T)ziel.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ziel);
		}

		// C3 Lager > Lager: the chosen store takes street, postcode and town (its anschrift row), the chosen area its type.
		[Fact]
		public void LagerNimmtAnschriftUndBereichTyp()
		{
			using (WaWi.Artikel.Lagerverwaltung.LagerFormular form = new WaWi.Artikel.Lagerverwaltung.LagerFormular())
			{
				System.Windows.Forms.TreeView baum = Feld<System.Windows.Forms.TreeView>(form, "tvLager");
				baum.SelectedNode = baum.Nodes[1]; // 0 • Hilfslager, 1 • Hauptlager
				Feld<System.Windows.Forms.TextBox>(form, "tbStraße").Text = "Hafenstraße 5";
				Feld<System.Windows.Forms.TextBox>(form, "tbPlz").Text = "76187";
				Feld<System.Windows.Forms.TextBox>(form, "tbOrt").Text = "Karlsruhe";
				form.Speichern();
				baum.SelectedNode = baum.Nodes[1].Nodes[0];
				Feld<System.Windows.Forms.ComboBox>(form, "cbTyp").SelectedItem = WaWi.Artikel.Lagerverwaltung.LagerTyp.Warenausgangslager;
				form.Speichern();
			}
			using (IDataReaderEx dr = mandant.Db.getResultReaderEx("SELECT a.aStrasse, a.aPlz, a.aOrt FROM lagerort l JOIN anschrift a ON a.AnschriftID=l.AnschriftID WHERE l.LagerOrtID=1"))
			{
				Assert.True(dr.Read());
				Assert.Equal(new[] { "Hafenstraße 5", "76187", "Karlsruhe" }, new[] { dr.GetString(0), dr.GetString(1), dr.GetString(2) });
			}
			Assert.Equal(WaWi.Artikel.Lagerverwaltung.LagerTyp.Warenausgangslager.ID, Convert.ToInt32(mandant.Db.getScalar("SELECT eTyp FROM lagerbereich WHERE LagerbereichID=1")));
		}

		// C14 Verkauf > Rechnungsautomation, "Rechnungen drucken": the made invoice goes to the program's document print
		// (Belegdruck, quick print); a print that fails is named in the screen's history, the screen stays.
		[Fact]
		public void RechnungsautomationDrucktUndMeldetDenVerweigertenDruck()
		{
			BelegBase rechnung = Belege.BelegErzeugen(BelegTyp.Rechnung);
			rechnung.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			rechnung.Bearbeiter = mandant.User;
			rechnung.Save();
			using (WaWi.Belege.Belegautomation.RechnungsautomationFormular form = new WaWi.Belege.Belegautomation.RechnungsautomationFormular(mandant.User))
			{
				form.GetType().GetMethod("Drucken", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { typeof(BelegBase) }, null).Invoke(form, new object[] { rechnung });
				Assert.Contains("Rechnung " + rechnung.BelegNummer + " nicht gedruckt: ", form.Verlauf);
			}
		}
	}
}
