using System;
using System.Linq;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>The transfer of a sales offer through the program's own transfer code; the store's address and the area's type; the invoice automation's print.</summary>
	public class BelegLagerRestTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public BelegLagerRestTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Verkauf > Verkaufsbelege > Überführen: the offer's article line (an article without weight unit)
		// becomes the order's line, with its article, quantity and price, then the delivery note's and the invoice's
		// (which plan through the helper store's default places), as the form's Überführung runs it (Belegüberführung.Komplettüberführung).
		[Fact]
		public void AngebotWirdAuftrag()
		{
			SammelkontenEinrichten();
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

		// Überführen into an invoice: the sales and the purchase invoice keep the order's contact person (who takes
		// the invoices), and the purchase order's line counts its quantity as invoiced.
		[Fact]
		public void RechnungBehältAnsprechpartnerUndZähltRechnungsmenge()
		{
			int lieferant = Partner(2, 70101, "Holzhandel Berger");
			int kunde = Partner(1, 10101, "Regalbau Weber");
			mandant.Db.InsertValues("anrede", new Parameter("AnredeID", 1), new Parameter("aAnrede", "Frau"));
			mandant.Db.InsertValues("titel", new Parameter("TitelID", 1), new Parameter("aTitel", ""));
			foreach (var (auftragTyp, rechnungTyp, partner) in new[] { (BelegTyp.Auftrag, BelegTyp.Rechnung, kunde), (BelegTyp.Bestellung, BelegTyp.Eingangsrechnung, lieferant) })
			{
				int ansp = mandant.Db.InsertValues_ID("ansprechpartner", new Parameter("KundenID", partner), new Parameter("AnredeID", 1), new Parameter("TitelID", 1),
					new Parameter("aVName", "Eva"), new Parameter("aName", "Berg"), new Parameter("bAuftrag", true), new Parameter("bRechnung", true));
				BelegBase auftrag = Hauptbeleg(auftragTyp, partner, "UE-2" + partner, ansp);

				BelegBase rechnung = new Belegüberführung().Komplettüberführung(null, auftrag, rechnungTyp, false, false, auftrag.Belegcontroller, null);

				Assert.Equal(ansp, Convert.ToInt32(mandant.Db.getScalar("SELECT AnspID FROM einkaufbeleg WHERE BelegID=" + rechnung.ID)));
				Assert.Equal("Frau Eva Berg", mandant.Db.getScalar("SELECT aLieferantenAnsp FROM einkaufbeleg WHERE BelegID=" + rechnung.ID));
			}
			Assert.Equal(100m, Convert.ToDecimal(mandant.Db.getScalar("SELECT bap.fpInRechnung FROM bestellungartikelpositionen bap JOIN einkaufbeleg b ON b.BelegID=bap.BestellungID WHERE b.GeschaeftspartnerID=" + lieferant)));
		}

		// Verkauf > Verkaufsbelege, an offer > Überführen > Auftrag: the order's line follows the offer's (Belegstruktur
		// anzeigen lists the offer under Vorbelege), the offer's line counts its quantity as called off and the offer is closed.
		[Fact]
		public void AuftragAusAngebotFolgtDemAngebot()
		{
			BelegBase angebot = Hauptbeleg(BelegTyp.Angebot, mandant.Kunde, "AU-1", 0);
			BelegBase auftrag = new Belegüberführung().Komplettüberführung(null, angebot, BelegTyp.Auftrag, false, false, angebot.Belegcontroller, null);
			int position = Convert.ToInt32(mandant.Db.getScalar("SELECT BestellungArtikelPositionenID FROM bestellungartikelpositionen WHERE BestellungID=" + angebot.ID));
			Assert.Equal(position, Convert.ToInt32(mandant.Db.getScalar("SELECT VorgaengerArtikelPositionenID FROM bestellungartikelpositionen WHERE BestellungID=" + auftrag.ID)));
			Assert.Equal(100m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpAbgerufeneMenge FROM bestellungartikelpositionen WHERE BestellungArtikelPositionenID=" + position)));
			Assert.True(Convert.ToBoolean(mandant.Db.getScalar("SELECT bVorgangabgeschlossen FROM einkaufbeleg WHERE BelegID=" + angebot.ID)));
		}

		// Verkauf > Verkaufsbelege, an order > Überführen > Rechnung: the invoice's line counts its transferred quantity as
		// returnable, as a line written in an invoice does (it took the line's quantity before that was set, 0)
		[Fact]
		public void RechnungAusAuftragZähltIhreMengeAlsRetouremenge()
		{
			BelegBase auftrag = Hauptbeleg(BelegTyp.Auftrag, mandant.Kunde, "RE-1", 0);

			BelegBase rechnung = new Belegüberführung().Komplettüberführung(null, auftrag, BelegTyp.Rechnung, false, false, auftrag.Belegcontroller, null);

			Assert.Equal(100m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpRetoureMenge FROM einkaufartikelpositionen WHERE BelegID=" + rechnung.ID)));
		}

		// Konsignation: an invoice line of 100 reports the consumption entries of its list in order (100, then 30):
		// the 100 is reported whole; the 30, left when the quantity is used up, stays as it is (it was split with 0, a
		// reported copy of 0 was stored).
		[Fact]
		public void VerbrauchsmeldungLässtRestlicheEinträgeStehen()
		{
			BelegBase auftrag = Hauptbeleg(BelegTyp.Auftrag, mandant.Kunde, "VM-1", 0);
			BelegBase rechnung = new Belegüberführung().Komplettüberführung(null, auftrag, BelegTyp.Rechnung, false, false, auftrag.Belegcontroller, null);
			FolgeArtikelPosition pos = (FolgeArtikelPosition)rechnung.ArtikelPositionen[0];
			foreach (decimal menge in new[] { 100m, 30m })
				mandant.Db.InsertValues("verbrauchsobjekte", new Parameter("EinkaufsBelegID", rechnung.ID), new Parameter("EinkaufArtikelPositionenID", pos.ID), new Parameter("fpMenge", menge));
			WaWi.Belege.Konsignation.VerbrauchsobjektListe liste = new WaWi.Belege.Konsignation.VerbrauchsobjektListe(mandant.User, rechnung.ID, pos.ID, false);
			pos.Verbrauchsliste = liste;

			liste.PositioneninVerbrauchsmeldungÜberführen(pos);

			Assert.Equal("100.000000:1 30.000000:0", mandant.Db.getScalar("SELECT GROUP_CONCAT(fpMenge, ':', bMeldungerstellt ORDER BY ObjektID SEPARATOR ' ') FROM verbrauchsobjekte WHERE EinkaufArtikelPositionenID=" + pos.ID));
		}

		// Datei > Administration > Nummernkreise, the ranges the first client ships set to 500: the next offer, its order
		// (Überführen > Auftrag), a credit note, a purchase order and its invoice are numbered 500 from them and count on in
		// them (the types gave other names of theirs, which counted from 1 in hidden ranges of their own).
		[Fact]
		public void BelegeZählenInDenNummernkreisenDesErstenMandanten()
		{
			mandant.Db.nonquery(Datenbank.Anweisungen(Datenbank.SchemaDatei("erster_mandant.sql")).Single(s => s.Contains("INSERT INTO laufendenummern")));
			mandant.Db.nonquery("UPDATE laufendenummern SET aWert='500' WHERE eKategorie IN (1, 2)");
			BelegBase angebot = Hauptbeleg(BelegTyp.Angebot, mandant.Kunde, "AX-1", 0);
			BelegBase auftrag = new Belegüberführung().Komplettüberführung(null, angebot, BelegTyp.Auftrag, false, false, angebot.Belegcontroller, null);
			BelegBase gutschrift = Belege.BelegErzeugen(BelegTyp.Gutschrift);
			gutschrift.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			gutschrift.Bearbeiter = mandant.User;
			gutschrift.Save();
			BelegBase bestellung = Hauptbeleg(BelegTyp.Bestellung, Partner(2, 70103, "Eisenwaren Kurz"), "AX-2", 0);
			BelegBase rechnung = new Belegüberführung().Komplettüberführung(null, bestellung, BelegTyp.Eingangsrechnung, false, false, bestellung.Belegcontroller, null);

			Assert.Equal(new long[] { 500, 500, 500, 500, 500 }, new[] { angebot, auftrag, gutschrift, bestellung, rechnung }.Select(b => b.BelegNummer));
			Assert.Equal("501 501 501 501 501", mandant.Db.getScalar("SELECT GROUP_CONCAT(aWert ORDER BY nummernindex SEPARATOR ' ') FROM laufendenummern WHERE aBez IN ('Angebot', 'Auftrag', 'Gutschrift', 'Bestellung', 'Eingangsrechnung')"));
		}

		// Einkauf > Bedarfsliste, two lines of one supplier selected, Anfrage: a price request with both is made and kept
		// (it was deleted again, "Operation is not valid due to the current state of the object."); Einkauf > Einkaufsbelege,
		// filter Preisanfragen, lists it on its tab Preisanfragen.
		[Fact]
		public void AnfrageAusBedarfslisteIstPreisanfrage()
		{
			int lieferant = Partner(2, 70104, "Schraubenwerk Ost");
			System.Collections.Generic.List<WaWi.Belege.Bedarfsliste.Einkaufsvorschlag> zeilen = new System.Collections.Generic.List<WaWi.Belege.Bedarfsliste.Einkaufsvorschlag>();
			foreach (string nummer in new[] { "AX-3", "AX-4" })
			{
				WaWi.Belege.Bedarfsliste.Einkaufsvorschlag vorschlag = new WaWi.Belege.Bedarfsliste.Einkaufsvorschlag(true, false);
				using (WaWi.Belege.Bedarfsliste.BestellvorschlagDialog dialog = new WaWi.Belege.Bedarfsliste.BestellvorschlagDialog(vorschlag))
				{
					Feld<System.Windows.Forms.TextBox>(dialog, "tbArtikelnummer").Text = nummer;
					Feld<System.Windows.Forms.TextBox>(dialog, "tbBez1").Text = "Schrauben " + nummer;
					System.Windows.Forms.ComboBox lieferanten = Feld<System.Windows.Forms.ComboBox>(dialog, "cobLieferant");
					lieferanten.SelectedItem = lieferanten.Items.Cast<object>().Single(e => e.ToString() == "Schraubenwerk Ost");
					Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(dialog, "tbMenge").Value = 40m;
					dialog.Übernehmen();
				}
				vorschlag.Save();
				zeilen.Add(vorschlag);
			}
			// what the list's Anfrage hands the factory (BedarfsFormular.Preisanfrage)
			WaWi.Belege.Bedarfsliste.EinkaufslisteBelegFactory.BelegErzeugen(null,
				new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<WaWi.Belege.Bedarfsliste.Einkaufsvorschlag>> { { lieferant, zeilen } }, BelegTyp.Preisanfrage, false);
			foreach (WaWi.Belege.Einkauf.EinkaufsBelegEditFormular form in System.Windows.Forms.Application.OpenForms.OfType<WaWi.Belege.Einkauf.EinkaufsBelegEditFormular>().ToArray())
				form.Dispose();

			int anfrage = Convert.ToInt32(mandant.Db.getScalar("SELECT BelegID FROM einkaufbeleg WHERE GeschaeftspartnerID=@l AND BelegTyp=@t",
				new Parameter("l", lieferant), new Parameter("t", (int)BelegTyp.Preisanfrage)));
			Assert.Equal("AX-3 AX-4", mandant.Db.getScalar("SELECT GROUP_CONCAT(aArtikelNummer ORDER BY aArtikelNummer SEPARATOR ' ') FROM bestellungartikelpositionen WHERE BestellungID=@b", new Parameter("b", anfrage)));
			using (WaWi.Belege.Einkauf.EinkaufsBelegeFormular liste = new WaWi.Belege.Einkauf.EinkaufsBelegeFormular())
			{
				liste.Show();
				WaWi.Belege.BaseGUI.BelegeSuchPanelBase suche = Feld<WaWi.Belege.Einkauf.EinkaufsBelegeSuchPanel>(liste, "ucSuchPanel");
				Feld<System.Windows.Forms.ComboBox>(suche, "cobBelegTyp").SelectedItem = BelegTypenEnum.Preisanfrage;
				Warten(() => suche.PreisanfrageListView.ItemCount > 0);
				Assert.Equal(anfrage, (int)suche.PreisanfrageListView.Items[0].Tag);
				// the list keeps the last filter for the user: back to the one it starts with
				Feld<System.Windows.Forms.ComboBox>(suche, "cobBelegTyp").SelectedItem = BelegTypenEnum.Bestellung;
			}
		}

		// Einkauf > Einkaufsbelege, tab Bestellungen: the order chosen on the documents tab is listed, and with the order
		// chosen its invoice among the linked documents (each row reads the export, payment, gross and representative columns).
		[Fact]
		public void BestellungenZeigenBestellungUndVerbundeneBelege()
		{
			BelegBase bestellung = Hauptbeleg(BelegTyp.Bestellung, Partner(2, 70102, "Sägewerk Ohnezahl"), "UE-3", 0);
			BelegBase rechnung = new Belegüberführung().Komplettüberführung(null, bestellung, BelegTyp.Eingangsrechnung, false, false, bestellung.Belegcontroller, null);
			using (WaWi.Belege.Einkauf.EinkaufsBelegeFormular liste = new WaWi.Belege.Einkauf.EinkaufsBelegeFormular())
			{
				liste.Show();
				WaWi.Belege.BaseGUI.BelegeSuchPanelBase suche = Feld<WaWi.Belege.Einkauf.EinkaufsBelegeSuchPanel>(liste, "ucSuchPanel");
				System.Windows.Forms.TabControl reiter = suche.tabControl;
				reiter.SelectedIndex = reiter.TabPages.IndexOfKey("tabPageBelege");
				Warten(() => suche.BelegeListView.FindByTag(bestellung.ID) != null);
				suche.BelegeListView.FindByTag(bestellung.ID).Selected = true;
				Warten(() => suche.CurrentBeleg != null);
				reiter.SelectedIndex = reiter.TabPages.IndexOfKey("tabPageBestellungen");
				Assert.Equal(bestellung.ID, (int)suche.BestellungsListView.Items[0].Tag);
				Assert.NotNull(suche.FolgeBelegeListView.FindByTag(rechnung.ID));
			}
		}

		// Einkauf > Einkaufsbelege, the export box cycled to unchecked: its caption says what the search then lists, the
		// documents not exported (it kept "nur Exportierte").
		[Fact]
		public void ExportfilterNenntNichtExportierte()
		{
			using (WaWi.Belege.Einkauf.EinkaufsBelegeFormular liste = new WaWi.Belege.Einkauf.EinkaufsBelegeFormular())
			{
				liste.Show();
				WaWi.Belege.BaseGUI.BelegeSuchPanelBase suche = Feld<WaWi.Belege.Einkauf.EinkaufsBelegeSuchPanel>(liste, "ucSuchPanel");
				System.Windows.Forms.CheckBox export = Feld<System.Windows.Forms.CheckBox>(suche, "cbRechnungexport");
				export.CheckState = System.Windows.Forms.CheckState.Checked;
				Assert.Equal("nur Exportierte", export.Text);
				export.CheckState = System.Windows.Forms.CheckState.Unchecked;
				Assert.Equal("nur nicht Exportierte", export.Text);
				// the list keeps the last filter for the user: back to the one it starts with
				export.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			}
		}

		// A document form shows its own captions (partner, due date) and tab names, not the designer's placeholders.
		[Fact]
		public void BelegmaskeZeigtIhreBeschriftungen()
		{
			BelegBase auftrag = Hauptbeleg(BelegTyp.Auftrag, Partner(1, 10102, "Tischlerei Roth"), "UE-4", 0);
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(auftrag))
			{
				Assert.Equal(auftrag.GeschäftspartnerBez, Feld<System.Windows.Forms.Control>(form, "lbGeschäftspartner").Text);
				Assert.Equal(auftrag.FälligkeitsDatumBez, Feld<System.Windows.Forms.Control>(form, "lbFällig").Text);
				Assert.DoesNotContain(Feld<System.Windows.Forms.TabControl>(form, "tcFormular").TabPages.Cast<System.Windows.Forms.TabPage>(), p => p.Text.StartsWith("tab"));
			}
		}

		/// <summary>A partner of the type (1 customer, 2 supplier) that may be sold to.</summary>
		private int Partner(int Typ, int Nummer, string Firma)
		{
			return mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", Typ), new Parameter("Nummer", Nummer), new Parameter("aFirm1", Firma), new Parameter("AnschriftID", 1),
				new Parameter("BoniID", mandant.Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))), new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
		}

		/// <summary>An order or purchase order with its contact person (0: none) and one line of 100 pieces of a new article, as the form saves them.</summary>
		private BelegBase Hauptbeleg(BelegTyp Typ, int Partner, string Artikelnummer, int Ansp)
		{
			SammelkontenEinrichten();
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			int ba = mandant.Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", Artikelnummer), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1m));
			int v = mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", Artikelnummer), new Parameter("aBez", "Latten"));
			BelegBase beleg = Belege.BelegErzeugen(Typ);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Partner);
			if (Ansp != 0)
				beleg.Ansprechpartner = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(mandant.User, Ansp);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			BasisArtikelPosition pos = new BasisArtikelPosition(beleg, PositionsTyp.Artikel);
			pos.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(v);
			pos.Menge = 100m;
			pos.EinzelPreis = 2m;
			beleg.Positionen.Add(pos);
			pos.Save();
			beleg.Save();
			return beleg;
		}

		/// <summary>Lets the form's timers and events run until the condition holds (at most 5 s).</summary>
		private static void Warten(Func<bool> Bedingung)
		{
			for (int i = 0; i < 50 && !Bedingung(); i++)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
		}

		/// <summary>The receivables and payables accounts the transfer books the partners' lines on.</summary>
		private void SammelkontenEinrichten()
		{
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT KontoVerbindlichkeiten FROM fibuparameter")) == 0)
			{
				int forderungen = mandant.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1400), new Parameter("aBezeichnung", "Forderungen"), new Parameter("SKRNummer", 3));
				int verbindlichkeiten = mandant.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1600), new Parameter("aBezeichnung", "Verbindlichkeiten"), new Parameter("SKRNummer", 3));
				mandant.Db.nonquery("UPDATE fibuparameter SET KontoForderungen=" + forderungen + ", KontoVerbindlichkeiten=" + verbindlichkeiten);
				mandant.Anmelden();
			}
		}

		private static T Feld<T>(object ziel, string name)
		{
			Type t = ziel.GetType();
			while (t.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) == null)
				t = t.BaseType;
			return (T)t.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ziel);
		}

		// Lager > Lager: the chosen store takes street, postcode and town (its anschrift row), the chosen area its type.
		[Fact]
		public void LagerNimmtAnschriftUndBereichTyp()
		{
			using (WaWi.Artikel.Lagerverwaltung.LagerFormular form = new WaWi.Artikel.Lagerverwaltung.LagerFormular())
			{
				form.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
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

		// Verkauf > Rechnungsautomation, "Rechnungen drucken": the made invoice goes to the program's document print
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
