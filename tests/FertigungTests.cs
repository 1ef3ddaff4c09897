using System;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using Disposition.Verbrauchsgesteuert;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The production and disposition jobs, on the production tests' client database.
	/// </summary>
	[Collection("Produktion")]
	public class FertigungTests : IClassFixture<MenueFixture>
	{
		private readonly ProduktionFixture mandant;
		private readonly MenueFixture ersterMandant;

		public FertigungTests(ProduktionFixture Mandant, MenueFixture ErsterMandant)
		{
			mandant = Mandant;
			ersterMandant = ErsterMandant;
			mandant.Anmelden();
		}

		private int Variante(string nummer, string bezeichnung)
		{
			return mandant.Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", nummer), new Parameter("aBez", bezeichnung));
		}

		private void Bewegung(int variantenID, string nummer, decimal menge, int typ, DateTime datum)
		{
			mandant.Db.InsertValues("lagerbewegung", new Parameter("VariantenID", variantenID), new Parameter("aArtikelnummer", nummer),
				new Parameter("fpMenge", menge), new Parameter("bBewegungTyp", typ), new Parameter("dateBewegDatum", datum));
		}

		// Produktion > Fertigungsauftrag > Einsteuern on the first client, an order of 10 from a routing whose work step has
		// the machine M-1 as setter (0,50 EUR/min, 10 min set-up) and the worker AK-1 as operator (0,40 EUR/min, 5 min a
		// piece): its pre-costing charges 5,00 machine and 20,00 labour, without a box ("Unbekannter Ressourcentyp" for
		// the resources' own types, all costs 0,00).
		[Fact]
		public void PreCostingChargesTheMachineAndTheWorkerOfTheRouting()
		{
			ersterMandant.Anmelden();
			DB_Connection db = ersterMandant.User.Datenbankverbindung;
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
			int wb = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereichID();
			int tech = db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "KA-100"), new Parameter("aBezeichnung", "Welle"),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("WerkbereichID", wb), new Parameter("eStatus", 1), new Parameter("Bearbeiter", 1));
			int basis = db.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32), new Parameter("fpVKMenge", 1));
			db.InsertValues("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "KA-100"), new Parameter("TechnologieID", tech));
			int ag = db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-20"), new Parameter("aBezeichnung", "Drehen"), new Parameter("bEigenleistbar", 1),
				new Parameter("WerkbereichID", wb), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
			int eigenleistung = db.InsertValues_ID("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeit", 10), new Parameter("fpRuestzeitWE", 12),
				new Parameter("fpDurchlaufzeit", 5), new Parameter("fpDurchlaufzeitWE", 12), new Parameter("fpDurchlaufzeitMaschWE", 12), new Parameter("fpTransportzeitWE", 12), new Parameter("fpLiegezeitWE", 12));
			db.InsertValues("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1),
				new Parameter("fpMengeVar", 1), new Parameter("fpBenoetigteMenge", 1));
			foreach (var (typ, nummer, tabelle, einrichter, kostenTA, kostenTSLohn) in new[] { (3, "M-1", "maschine", true, 0.5m, 0m), (4, "AK-1", "arbeitskraft", false, 0m, 0.4m) })
			{
				int kopf = db.InsertValues_ID("ressourcenheader", new Parameter("TypID", typ), new Parameter("aNummer", nummer), new Parameter("aBezeichnung", nummer), new Parameter("dateAngelegtAm", DateTime.Today));
				int ressource = db.InsertValues_ID(tabelle, new Parameter("RessourcenHeaderID", kopf), new Parameter("DetailID", db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))));
				db.nonquery("UPDATE ressourcenheader SET RessourcenID=@r WHERE RessourcenHeaderID=@k", new Parameter("r", ressource), new Parameter("k", kopf));
				db.InsertValues("eigenleistungresszuo", new Parameter("EigenleistungID", eigenleistung), new Parameter("RessourcenheaderID", kopf), new Parameter("fpKostenTA", kostenTA),
					new Parameter("fpKostenTSLohn", kostenTSLohn), new Parameter("bEinrichter", einrichter), new Parameter("bBearbeiter", !einrichter), new Parameter("AnzahlRessourcen", 1));
			}
			WindowsControlLibrary.SpecialControls.Einheiten.Einheit stück = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32);
			PPS.Fertigungsaufträge.Fertigungsauftrag auftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag { Bearbeiter = ersterMandant.User,
				Sollmenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(10m, stück), Zusatzmenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0m, stück) };
			auftrag.CreateFertigungsauftrag(new PPS.Planung.Technologien.Technologie(tech), false, false, false);
			System.Collections.Generic.List<string> meldungen = new System.Collections.Generic.List<string>();
			PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation;
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						meldungen.Add(Meldungen.Text(box));
						box.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				// what Einsteuern calculates first (FertigungsauftragAktionen.VorKalkulieren)
				kalkulation = PPS.Planung.Technologien.Kalkulation.KalkulationForm.CreateKalkulation(auftrag, auftrag.MengeGesamt, auftrag.Technologie, false, null);
			}
			Assert.Empty(meldungen);
			Assert.Equal(1, kalkulation.KalkulationCollection.Count);
			PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel staffel = kalkulation.KalkulationCollection[0];
			Assert.Equal(5m, staffel.GesamtKostenMaschine);
			Assert.Equal(20m, staffel.GesamtKostenLohn);
		}

		// Kalkulation > Neu on a routing without work steps yet: the chooser of its options builds an empty tree and needs no
		// choice (it read the empty tree's first row and threw, so no calculation could be started).
		[Fact]
		public void ChooserOfARoutingWithoutWorkStepsNeedsNoChoice()
		{
			ersterMandant.Anmelden();
			int tech = ersterMandant.User.Datenbankverbindung.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "KA-200"),
				new Parameter("aBezeichnung", "Deckel"), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("Bearbeiter", 1));
			using (PPS.Planung.Technologien.Kalkulation.Controls.KalkulationsChoozer choozer = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationsChoozer())
				Assert.False(choozer.Initialize(new PPS.Planung.Technologien.Technologie(tech)));
		}

		// Kalkulation > Neu on a routing whose work step has two optional materials, both chosen: the chooser warns of it as
		// it opens (the warning was computed before the mask was built and stayed blank until a click).
		[Fact]
		public void ChooserWarnsOfTwoChosenOptionalMaterialsAsItOpens()
		{
			ersterMandant.Anmelden();
			DB_Connection db = ersterMandant.User.Datenbankverbindung;
			int tech = db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "KA-400"), new Parameter("aBezeichnung", "Platte"),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("Bearbeiter", 1));
			int ag = db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-40"), new Parameter("aBezeichnung", "Sägen"), new Parameter("bEigenleistbar", 1),
				new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
			db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeitWE", 12), new Parameter("fpDurchlaufzeitWE", 12),
				new Parameter("fpDurchlaufzeitMaschWE", 12), new Parameter("fpTransportzeitWE", 12), new Parameter("fpLiegezeitWE", 12));
			int pos = db.InsertValues_ID("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1),
				new Parameter("fpMengeVar", 1), new Parameter("fpBenoetigteMenge", 1));
			foreach (string nummer in new[] { "KA-401", "KA-402" })
			{
				int basis = db.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32), new Parameter("fpVKMenge", 1));
				int variante = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", nummer), new Parameter("aBez", "Blech " + nummer));
				db.InsertValues("techposmatzuordnung", new Parameter("OberTechnologieID", tech), new Parameter("TechnologieID", DBNull.Value), new Parameter("TechPosID", pos), new Parameter("VariantenID", variante),
					new Parameter("fpMengeVar", 1), new Parameter("fpMengeVarWE", 32), new Parameter("fpMengeFixWE", 32), new Parameter("fpLieferzeitWE", 12), new Parameter("fpEntnommenWE", 32),
					new Parameter("eOptionalSelected", 2));
			}
			using (Label status = new Label())
			using (PPS.Planung.Technologien.Kalkulation.Controls.KalkulationsChoozer choozer = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationsChoozer())
			{
				choozer.LaStatusText = status;
				choozer.Initialize(new PPS.Planung.Technologien.Technologie(tech));
				Assert.Equal("Mindestens einem Arbeitsgang sind mehrere optionale Materialen zugeordnet.", status.Text);
			}
		}

		// An order of a variant, its routing's work step with a sub-assembly used only in other variants: the chooser skips it
		// and takes it out of the step's sub-assemblies (it threw on its optionality, and took out materials of its ID).
		[Fact]
		public void ChooserTakesOutASubAssemblyUsedOnlyInVariants()
		{
			ersterMandant.Anmelden();
			DB_Connection db = ersterMandant.User.Datenbankverbindung;
			int tech = db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "KA-500"), new Parameter("aBezeichnung", "Rahmen"),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("Bearbeiter", 1));
			int bg = db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "KA-501"), new Parameter("aBezeichnung", "Strebe"),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("Bearbeiter", 1), new Parameter("KopieNummer", 1));
			int ag = db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-50"), new Parameter("aBezeichnung", "Schweißen"), new Parameter("bEigenleistbar", 1),
				new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
			db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeitWE", 12), new Parameter("fpDurchlaufzeitWE", 12),
				new Parameter("fpDurchlaufzeitMaschWE", 12), new Parameter("fpTransportzeitWE", 12), new Parameter("fpLiegezeitWE", 12));
			int pos = db.InsertValues_ID("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1),
				new Parameter("fpMengeVar", 1), new Parameter("fpBenoetigteMenge", 1));
			db.InsertValues("techposmatzuordnung", new Parameter("OberTechnologieID", tech), new Parameter("TechnologieID", bg), new Parameter("TechPosID", pos), new Parameter("VariantenID", DBNull.Value),
				new Parameter("fpMengeVar", 1), new Parameter("fpMengeVarWE", 32), new Parameter("fpMengeFixWE", 32), new Parameter("bEigenfertigung", 1), new Parameter("eOptionalSelected", 3));
			PPS.Planung.Technologien.Technologie technologie = new PPS.Planung.Technologien.Technologie(tech);
			using (PPS.Planung.Technologien.Kalkulation.Controls.KalkulationsChoozer choozer = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationsChoozer())
				choozer.Initialize(technologie);
			Assert.Equal(0, technologie.Positioncollection[0].BaugruppenCollection.Count);
		}

		// The calculation's supplier cache gives a supplier's catalogue entries of an article, once loaded, again on the next
		// ask (it matched them by the first entry's own ID instead of its supplier, so it loaded and stored them anew).
		[Fact]
		public void SupplierCacheGivesTheLoadedCatalogueEntriesAgain()
		{
			ersterMandant.Anmelden();
			DB_Connection db = ersterMandant.User.Datenbankverbindung;
			int variante = db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "KA-300"), new Parameter("aBez", "Mutter"));
			db.InsertValues("lieferantenartikelstamm", new Parameter("VariantenID", variante), new Parameter("LieferantID", 2), new Parameter("WaehrungID", 1), new Parameter("EKFaktorID", 1),
				new Parameter("aBestellnummer", "B-300"));
			PPS.Planung.Technologien.Kalkulation.KalkulationLieferantenCache.ClearCache();
			WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog[] geladen = PPS.Planung.Technologien.Kalkulation.KalkulationLieferantenCache.GetLieferantenkatalog(variante, 2);
			Assert.Single(geladen);
			Assert.Same(geladen, PPS.Planung.Technologien.Kalkulation.KalkulationLieferantenCache.GetLieferantenkatalog(variante, 2));
		}

		// Kalkulation > Mengenstaffeln from 1 to 8 in steps of 3: the tiers are 1, 4 and 7 (the last was 10, above the
		// maximum).
		[Fact]
		public void QuantityTiersStayWithinTheMaximum()
		{
			PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung.Schrittweitencollection staffeln = new PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung.Schrittweitencollection();
			staffeln.CollectionFüllen(1m, 3m, 8m);
			Assert.Equal(new[] { 1m, 4m, 7m }, Enumerable.Range(0, staffeln.Count).Select(i => staffeln[i].Menge).ToArray());
		}

		// Produktion > Ressourcen > Werkbereiche: the area costs changed from 1 to 10 are logged (both texts were padded to
		// "10" and the change was dropped as none).
		[Fact]
		public void AreaCostsFromOneToTenAreLogged()
		{
			ersterMandant.Anmelden();
			int wb = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereichID();
			PPS.Organisationseinheiten.Werkbereich bereich = new PPS.Organisationseinheiten.Werkbereich(wb);
			bereich.History.Enabled = false;
			bereich.FlächenKostenProQm = 1m;
			bereich.History.Enabled = true;
			bereich.FlächenKostenProQm = 10m;
			bereich.History.Save();
			Assert.Equal(1, Convert.ToInt32(ersterMandant.User.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM LoggingTabelle WHERE DatensatzID=" + wb
				+ " AND TabellenID=" + PPS.Planung.Technologien.Logging.HistoryTables.Werkbereich.ID + " AND aBemerkung LIKE '%wurde geändert: 10'")));
		}

		// Einkauf > Disposition: the wizard opens as the menu handler creates it and its second page lists the
		// stock withdrawals of the article per month, with their sum and monthly mean.
		[Fact]
		public void DispositionListsTheMonthlyWithdrawalsOfAnArticle()
		{
			string nr = "DSP" + new Random().Next(10000, 99999);
			int id = Variante(nr, "Schraube M6");
			DateTime von = new DateTime(2025, 1, 1);
			Bewegung(id, nr, 4m, 0, von.AddDays(3));
			Bewegung(id, nr, 6m, 0, von.AddDays(20));
			Bewegung(id, nr, 5m, 0, von.AddMonths(2).AddDays(1));
			using (VerbrauchDispoFormular form = new VerbrauchDispoFormular(mandant.User))
			{
				form.Show();
				form.Von = von;
				form.Perioden = 3;
				form.Artikelnummer = nr;
				form.VerbrauchAnzeigen();
				ArtikelObjekte a = Assert.Single(form.Artikel);
				Assert.Equal(id, a.ArtID);
				Assert.Equal("Schraube M6", a.BezObjekt);
				Assert.Equal(new[] { 10m, 0m, 5m }, a.PeriodenMengenObjekt.Select(m => decimal.Round(m, 2)).ToArray());
				ListView lv = (ListView)form.Controls.Find("lvVerbrauch", true)[0];
				ListViewItem item = Assert.Single(lv.Items.Cast<ListViewItem>());
				Assert.Equal(nr, item.Text);
				Assert.Equal(15m, decimal.Parse(item.SubItems[5].Text));
				Assert.Equal(5m, decimal.Parse(item.SubItems[6].Text));
			}
		}

		// Disposition counts only withdrawals (bBewegungTyp 0) inside the months asked for; receipts and
		// withdrawals before or after them are left out.
		[Fact]
		public void DispositionLeavesOutReceiptsAndMovementsOutsideThePeriod()
		{
			string nr = "DSQ" + new Random().Next(10000, 99999);
			int id = Variante(nr, "Mutter M6");
			DateTime von = new DateTime(2025, 4, 1);
			Bewegung(id, nr, 7m, 0, von.AddDays(2));
			Bewegung(id, nr, 100m, 1, von.AddDays(2));
			Bewegung(id, nr, 9m, 0, von.AddDays(-1));
			Bewegung(id, nr, 11m, 0, von.AddMonths(2));
			ArtikelObjekte a = Assert.Single(VerbrauchDispoFormular.VerbrauchErmitteln(von, 2, nr));
			Assert.Equal(7m, decimal.Round(a.SummenObjekt, 2));
			Assert.Empty(VerbrauchDispoFormular.VerbrauchErmitteln(von.AddYears(1), 2, nr));
		}
	}
}
