using System;
using System.Linq;
using System.Reflection;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the document-position tests (text lines, contract info lines, the
	/// position order of a document): client, currency, tax year and null tax key, store, payment terms, the
	/// WaWi settings row; the test account with all rights as its one user, logged in.
	/// </summary>
	public sealed class BelegpositionenFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_belegpostest");

		public BelegpositionenFixture()
		{
			DB_Connection db = datenbank.Conn;
			// all rights on every role (a document is saved only with the admin right on its role)
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			int jahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID), new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2));
			Steuerschlüssel = db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 0), new Parameter("aBezeichnung", "Nullschlüssel"), new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1), new Parameter("bDefault", true));
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			db.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 1), new Parameter("aMatchcode", "1"), new Parameter("NettoTage", "30"), new Parameter("SkontoTage", "0"), new Parameter("SkontoTage2", "0"));
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("EKZahlungsbedingungID", 1), new Parameter("VKZahlungsbedingungID", 1));
			Anmelden();
		}

		public readonly int Steuerschlüssel;

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			CachesVerwerfen();
		}

		/// <summary>
		/// The stock, WaWi and bookkeeping settings, the store, tax key and purchase factor caches are static:
		/// drop them, so they are read from this client (and, on Dispose, the next client's tests do not meet ours).
		/// </summary>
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

	[CollectionDefinition("Belegpositionen")]
	public class BelegpositionenCollection : ICollectionFixture<BelegpositionenFixture>
	{
	}

	[Collection("Belegpositionen")]
	public class BelegpositionenTests
	{
		private readonly BelegpositionenFixture mandant;

		public BelegpositionenTests(BelegpositionenFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		/// <summary>
		/// A sales order (or a document of the type given), its header row written here (address, payment terms, currency,
		/// store, the null tax key in its three tax slots), loaded through the document controller and put in edit mode.
		/// </summary>
		private BelegBase NeuerAuftrag(BelegTyp Typ = BelegTyp.Auftrag)
		{
			int id = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)Typ), new Parameter("BelegNummer", 1), new Parameter("AnschriftID", 1), new Parameter("ZahlungsBedID", 1), new Parameter("WaehrungID", 1), new Parameter("DefaultLagerplatzID", 1),
				new Parameter("StSchlID1", mandant.Steuerschlüssel), new Parameter("StSchlID2", mandant.Steuerschlüssel), new Parameter("StSchlID3", mandant.Steuerschlüssel));
			BelegBase auftrag = BelegController.BelegLaden(id);
			auftrag.QueryEditmode();
			return auftrag;
		}

		private static BestellungTextPosition Textzeile(BelegBase Beleg, int BelegPosition, string Nummer)
		{
			BestellungTextPosition zeile = new BestellungTextPosition(Beleg);
			zeile.Rtf = "Zeile " + BelegPosition;
			zeile.BelegPosition = BelegPosition;
			zeile.BelegPositionsNummerAlternativ = Nummer;
			Beleg.Positionen.Add(zeile);
			zeile.Save();
			return zeile;
		}

		private int Vertragsstatus(BestellungTextPosition Zeile)
		{
			return Convert.ToInt32(mandant.Db.getScalar("SELECT eVertragsstatus FROM bestellungtextpositionen WHERE BestellungTextPositionenID=" + Zeile.ID));
		}

		[Fact]
		public void PositionenFolgenDerBelegpositionOhneManuelleNummern()
		{
			BelegBase auftrag = NeuerAuftrag();
			Textzeile(auftrag, 3, "1.1");
			Textzeile(auftrag, 1, "1.3");
			Textzeile(auftrag, 2, "1.2");

			auftrag.SortierePositionen();

			Assert.Equal(new[] { 1, 2, 3 }, auftrag.Positionen.ToCloneArray().Select(p => p.BelegPosition).ToArray());
		}

		[Fact]
		public void ManuelleNummernSortierenAbschnittweiseAlsZahl()
		{
			BelegBase auftrag = NeuerAuftrag();
			auftrag.BelegDruckeinstellungen |= BelegDruckeinstellungen.ManuellePositionsnummern;
			Textzeile(auftrag, 1, "1.10");
			Textzeile(auftrag, 2, "2");
			Textzeile(auftrag, 3, "1.9");

			auftrag.SortierePositionen();

			Assert.Equal(new[] { "1.9", "1.10", "2" }, auftrag.Positionen.ToCloneArray().Cast<ITextPosition>().Select(p => p.BelegPositionsNummerAlternativ).ToArray());

			// one line without a number: the standard order by document position applies again
			Textzeile(auftrag, 0, null);
			auftrag.SortierePositionen();
			Assert.Equal(new[] { 0, 1, 2, 3 }, auftrag.Positionen.ToCloneArray().Select(p => p.BelegPosition).ToArray());
		}

		[Fact]
		public void PositionMitFertigungsauftragUndFremdleistungWirdGemeldet()
		{
			BelegBase auftrag = NeuerAuftrag();
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			int position = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", auftrag.ID), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
				new Parameter("fpMenge", 1), new Parameter("BelegPosition", 1), new Parameter("EKFaktorID", ekf));
			// the line is assigned to customer order K 4711 and is the outsourced work of a position of stock order L 4712
			int kundenauftrag = mandant.Db.InsertValues_ID("fertigungsauftrag", new Parameter("eArt", FertigungsauftragArt.Kundenauftrag.ID), new Parameter("aAuftragNummer", "4711"));
			mandant.Db.InsertValues("feauftragbelegzuordnung", new Parameter("FeAuftragID", kundenauftrag), new Parameter("BestellungArtikelPositionenID", position));
			int lagerauftrag = mandant.Db.InsertValues_ID("fertigungsauftrag", new Parameter("eArt", FertigungsauftragArt.Lagerauftrag.ID), new Parameter("aAuftragNummer", "4712"));
			int faPosition = mandant.Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", lagerauftrag));
			mandant.Db.InsertValues("fremdleistung", new Parameter("FAPID", faPosition), new Parameter("BAPID", position));

			var meldungen = BelegBase.GetPPSconstraints(BelegController.BelegLaden(auftrag.ID).ArtikelPositionen.Cast<IArtikelPosition>().ToList());

			Assert.Equal(2, meldungen.Count);
			Assert.EndsWith("ist Fertigungsauftrag K 4711 zugeordnet.", meldungen[0]);
			Assert.EndsWith("ist einer Fremdleistung in Fertigungsauftrag L 4712 zugeordnet.", meldungen[1]);
		}

		[Fact]
		public void LieferscheinpositionTraegtNettoAbzueglichEinkaufAlsRohertrag()
		{
			// the order line: 3 pieces at 10, purchase price 6 each
			BelegBase auftrag = NeuerAuftrag();
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			int position = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", auftrag.ID), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
				new Parameter("fpMenge", 3), new Parameter("BelegPosition", 1), new Parameter("EKFaktorID", ekf), new Parameter("fpEinzelpreis", 10), new Parameter("fpEKP", 6),
				new Parameter("fpGesamtpreis", 30), new Parameter("SteuerschluesselID", mandant.Steuerschlüssel));
			// its delivery note with 10 % document discount, and the follow-up line taking the order line over
			int lieferscheinID = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Lieferschein), new Parameter("BelegNummer", 1), new Parameter("fpRabatt", 10),
				new Parameter("AnschriftID", 1), new Parameter("ZahlungsBedID", 1), new Parameter("WaehrungID", 1), new Parameter("DefaultLagerplatzID", 1),
				new Parameter("StSchlID1", mandant.Steuerschlüssel), new Parameter("StSchlID2", mandant.Steuerschlüssel), new Parameter("StSchlID3", mandant.Steuerschlüssel));
			mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", lieferscheinID), new Parameter("BestellungArtikelPositionenID", position), new Parameter("BelegPosition", 1),
				new Parameter("fpMenge", 3), new Parameter("fpEinzelpreis", 10), new Parameter("fpEKP", 6), new Parameter("fpGesamtpreis", 30), new Parameter("SteuerschluesselID", mandant.Steuerschlüssel));

			FolgeArtikelPosition zeile = Assert.IsType<FolgeArtikelPosition>(BelegController.BelegLaden(lieferscheinID).ArtikelPositionen.Cast<IArtikelPosition>().Single());

			Assert.Equal(30m, zeile.GesamtPreisNetto);
			// 30 less 10 % document discount, less 3 x 6 purchase cost
			Assert.Equal(9m, zeile.Rohertrag);
		}

		// Belegbuchung: the withholding VAT (QSt MwSt) of an order line is assigned to its account once, with its own amount
		[Fact]
		public void QuellensteuerMwStEinerZeileWirdEinmalZugeordnet()
		{
			mandant.Db.nonquery("INSERT INTO sachkonto (Nummer, aBezeichnung, SKRNummer) VALUES (2409, 'QSt MwSt', @SKR)", new Parameter("SKR", SachKontoRahmen.SKR03.ID));
			int konto = Convert.ToInt32(mandant.Db.getScalar("SELECT SachKontoID FROM sachkonto WHERE Nummer=2409"));
			int qst = mandant.Db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 90), new Parameter("aBezeichnung", "QSt MwSt 15 %"), new Parameter("fpSteuersatz", 15),
				new Parameter("eSchluesselart", SchlüsselArt.QuellensteuerMwSt.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID), new Parameter("SteuerVerkaufskonto", konto));
			BelegBase auftrag = NeuerAuftrag();
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			mandant.Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", auftrag.ID), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
				new Parameter("fpMenge", 1), new Parameter("BelegPosition", 1), new Parameter("EKFaktorID", ekf), new Parameter("fpEinzelpreis", 100), new Parameter("fpGesamtpreis", 100),
				new Parameter("SteuerschluesselID", mandant.Steuerschlüssel), new Parameter("QStMwStID", qst));
			IBeleg beleg = BelegController.BelegLaden(auftrag.ID);
			IArtikelPosition zeile = beleg.ArtikelPositionen.Cast<IArtikelPosition>().Single();
			zeile.QStMwStBetrag = 2.85m;

			var zuordnung = PositionsToolkit.QuellensteuerzuordnungLaden(beleg, false).Values.Single();

			Assert.Equal(2.85m, zuordnung.Betrag);
			Assert.Equal(konto, zuordnung.Konto.ID);
		}

		// Document totals: two lines of 100 with 15 % withholding VAT on the net amount withhold 30, so 170 remain
		[Fact]
		public void QuellensteuerZweierZeilenZaehltImSkontiertenWertEinmal()
		{
			int qst = mandant.Db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 91), new Parameter("aBezeichnung", "QSt MwSt 15 %"), new Parameter("fpSteuersatz", 15),
				new Parameter("fpMaxBetrag", 1000000), new Parameter("fpMinBetragsFaktor", 1), new Parameter("eSchluesselart", SchlüsselArt.QuellensteuerMwSt.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			BelegBase auftrag = NeuerAuftrag();
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			for (int zeile = 1; zeile <= 2; zeile++)
				mandant.Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", auftrag.ID), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
					new Parameter("fpMenge", 1), new Parameter("BelegPosition", zeile), new Parameter("EKFaktorID", ekf), new Parameter("fpEinzelpreis", 100), new Parameter("fpGesamtpreis", 100),
					new Parameter("SteuerschluesselID", mandant.Steuerschlüssel), new Parameter("QStMwStID", qst));
			BelegBase beleg = BelegController.BelegLaden(auftrag.ID);

			BelegStatistik werte = beleg.GesamtWerteAktualisieren_BW(beleg.ArtikelPositionen.Cast<IArtikelPosition>().ToList());

			Assert.Equal(30m, werte.QStMwStSteuerBetrag);
			Assert.Equal(170m, werte.Skontiert1);
		}

		// Cash discount of a gross-priced invoice: a discountable line of 119 gross at 19 % with 2 % discount gives 2,38
		// (2 % of the gross amount, as on a net invoice of 100), not 2 % of the 100 net
		[Fact]
		public void SkontoEinesBruttobelegsVomBruttobetrag()
		{
			int ust = mandant.Db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 92), new Parameter("aBezeichnung", "USt 19 %"), new Parameter("fpSteuersatz", 19),
				new Parameter("eSchluesselart", SchlüsselArt.Mehrwertsteuer.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			mandant.Db.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 92), new Parameter("aMatchcode", "92"), new Parameter("NettoTage", "30"), new Parameter("SkontoTage", "10"),
				new Parameter("fpSkonto", 2), new Parameter("SkontoTage2", "0"));
			BelegBase auftrag = NeuerAuftrag();
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			int position = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", auftrag.ID), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
				new Parameter("fpMenge", 1), new Parameter("BelegPosition", 1), new Parameter("EKFaktorID", ekf), new Parameter("fpEinzelpreis", 119), new Parameter("fpGesamtpreis", 119),
				new Parameter("SteuerschluesselID", ust), new Parameter("bSkonto", true));
			int rechnung = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Rechnung), new Parameter("BelegNummer", 1), new Parameter("eBruttoNetto", BruttoNetto.Brutto.ID),
				new Parameter("fpKurs", 1), new Parameter("AnschriftID", 1), new Parameter("ZahlungsBedID", 92), new Parameter("WaehrungID", 1), new Parameter("DefaultLagerplatzID", 1),
				new Parameter("StSchlID1", ust), new Parameter("StSchlID2", mandant.Steuerschlüssel), new Parameter("StSchlID3", mandant.Steuerschlüssel));
			mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", rechnung), new Parameter("BestellungArtikelPositionenID", position), new Parameter("BelegPosition", 1),
				new Parameter("fpMenge", 1), new Parameter("fpEinzelpreis", 119), new Parameter("fpGesamtpreis", 119), new Parameter("SteuerschluesselID", ust));

			Beleg_aus_DB beleg = new Beleg_aus_DB(rechnung);
			Assert.Equal(1, beleg.ArtikelPositionen.Count);

			Assert.Equal(2.38m, beleg.Skontobetrag1);
		}

		// Document search by article: the search for the article with ID 1 lists the order holding that article, not an
		// order holding another one
		[Fact]
		public void BelegsucheNachArtikelEinsFiltert()
		{
			BelegBase mitArtikel = NeuerAuftrag(), ohneArtikel = NeuerAuftrag();
			foreach (var (auftrag, artikel) in new[] { (mitArtikel, 1), (ohneArtikel, 2) })
				mandant.Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", auftrag.ID), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
					new Parameter("ArtikelID", artikel), new Parameter("fpMenge", 1), new Parameter("BelegPosition", 1), new Parameter("SteuerschluesselID", mandant.Steuerschlüssel));

			string suche = WaWi.Belege.Allgemein.BelegSuche.BelegeLaden("", null, null, null, 0, null, null, WaWiBereich.EinkaufUndVerkauf, true, true, true, BelegeModul.Suchart.AlleFelder,
				BelegTyp.Auftrag, null, 1, false, WaWi.Belege.LEFsuchmodus.KeineLEF);
			var gefunden = mandant.Db.getSingleColumn("SELECT DISTINCT s.BelegID FROM (" + suche + ") s").Cast<object>().Select(Convert.ToInt32).ToList();

			Assert.Contains(mitArtikel.ID, gefunden);
			Assert.DoesNotContain(ohneArtikel.ID, gefunden);
		}

		// Document position priced on a date (Belegposition > Preisfindung): a sales price whose validity ended before the
		// document date is not offered beside the current one
		[Fact]
		public void PositionspreiseAmDatumOhneAbgelaufenenPreis()
		{
			BelegBase auftrag = NeuerAuftrag();
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			int v = mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", mandant.Db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""), new Parameter("EKFaktorID", ekf))), new Parameter("aArtikelNummer", "GUE-1"));
			mandant.Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", auftrag.ID), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
				new Parameter("ArtikelID", v), new Parameter("EKFaktorID", ekf), new Parameter("fpMenge", 1), new Parameter("BelegPosition", 1), new Parameter("SteuerschluesselID", mandant.Steuerschlüssel));
			DateTime heute = new DateTime(2026, 6, 15);
			foreach (var (preis, von, bis) in new[] { (10m, heute.AddMonths(-1), (DateTime?)null), (7m, heute.AddMonths(-6), heute.AddMonths(-2)) })
				mandant.Db.InsertValues("rabatte", new[] { "TechPosID", "MatEigenleistungID", "ProjektID", "KundenID", "KundenKategorieID", "ArtikelKategorieID", "LieferantID", "LieferantenartikelID" }
					.Select(Spalte => new Parameter(Spalte, null)).Concat(new[] { new Parameter("VariantenID", v), new Parameter("fpPL1", preis), new Parameter("eRabattTyp", WaWi.Artikel.Rabatte.RabattTyp.FestpreisAbMenge),
					new Parameter("eWaWiBereich", WaWiBereich.Verkauf), new Parameter("dateVon", von), new Parameter("dateBis", bis) }).ToArray());
			IArtikelPosition zeile = BelegController.BelegLaden(auftrag.ID).ArtikelPositionen.Cast<IArtikelPosition>().Single();

			WaWi.Artikel.Rabatte.RabattCollection preise = WaWi.Artikel.Rabatte.RabattCollection.BelegPositionsrabatte(zeile, 0m, null, heute);

			Assert.Equal(new[] { 10m }, preise.Rabatte.Select(r => r.Preisliste[0]).ToArray());
		}

		// Main documents of a delivery note: the listed order shows its own payment terms, not those of the delivery note
		[Fact]
		public void HauptbelegZeigtSeineZahlungsbedingung()
		{
			mandant.Db.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 93), new Parameter("aMatchcode", "93"), new Parameter("aBezeichnung", "14 Tage netto"), new Parameter("NettoTage", "14"));
			BelegBase auftrag = NeuerAuftrag();
			mandant.Db.nonquery("UPDATE einkaufbeleg SET ZahlungsBedID=93 WHERE BelegID=" + auftrag.ID);
			int position = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", auftrag.ID), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
				new Parameter("fpMenge", 1), new Parameter("BelegPosition", 1), new Parameter("SteuerschluesselID", mandant.Steuerschlüssel));
			int lieferschein = NeuerAuftrag(BelegTyp.Lieferschein).ID;
			mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", lieferschein), new Parameter("BestellungArtikelPositionenID", position), new Parameter("BelegPosition", 1),
				new Parameter("fpMenge", 1), new Parameter("SteuerschluesselID", mandant.Steuerschlüssel));

			using (IDataReaderEx hauptbelege = mandant.Db.getResultReaderEx(WaWi.Belege.Allgemein.BelegSuche.HauptBelegeQuery(lieferschein)))
			{
				Assert.True(hauptbelege.Read());
				Assert.Equal(auftrag.ID, hauptbelege.GetInt32("BelegID"));
				Assert.Equal("14 Tage netto", hauptbelege.GetString("zahlungsbedingung"));
			}
		}

		// Transfer of a combined line: 4 pieces to take over from delivery note lines with 3 and 3 still open hand 3 and 1
		// to the lines, not 3 and 3
		[Fact]
		public void SammelzeileVerteiltDieUeberfuehrungsmenge()
		{
			BelegBase auftrag = NeuerAuftrag();
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			int lieferschein = NeuerAuftrag(BelegTyp.Lieferschein).ID;
			foreach (var (zeile, menge, abgerechnet) in new[] { (1, 5m, 2m), (2, 3m, 0m) })
			{
				int position = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", auftrag.ID), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
					new Parameter("fpMenge", menge), new Parameter("BelegPosition", zeile), new Parameter("EKFaktorID", ekf), new Parameter("SteuerschluesselID", mandant.Steuerschlüssel));
				mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", lieferschein), new Parameter("BestellungArtikelPositionenID", position), new Parameter("BelegPosition", zeile),
					new Parameter("fpMenge", menge), new Parameter("fpAb2ReMenge", abgerechnet), new Parameter("SteuerschluesselID", mandant.Steuerschlüssel));
			}
			FolgeArtikelPosition[] zeilen = BelegController.BelegLaden(lieferschein).ArtikelPositionen.Cast<FolgeArtikelPosition>().OrderBy(p => p.BelegPosition).ToArray();
			SuperPosition sammelzeile = new SuperPosition(zeilen);

			sammelzeile.TempÜberführungsMenge = 4;

			Assert.Equal(new[] { 3m, 1m }, zeilen.Select(p => p.TempÜberführungsMenge).ToArray());
			Assert.Equal(4m, sammelzeile.TempÜberführungsMenge);
		}

		// An offer whose line carries an article object (serial SN-1 in bestellungartikelobjekt) opens with its line and
		// the object, and so does the delivery note whose line took the object over (einkaufartikelobjekt)
		[Fact]
		public void ZeileMitArtikelobjektLaedtIhrObjekt()
		{
			BelegBase angebot = NeuerAuftrag(BelegTyp.Angebot);
			int position = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", angebot.ID), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
				new Parameter("fpMenge", 1), new Parameter("BelegPosition", 1), new Parameter("EKFaktorID", mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1))));
			int objekt = mandant.Db.InsertValues_ID("bestellungartikelobjekt", new Parameter("BestellungArtikelPositionenID", position), new Parameter("aSerial", "SN-1"), new Parameter("fpMenge", 1));
			int lieferschein = NeuerAuftrag(BelegTyp.Lieferschein).ID;
			int folge = mandant.Db.InsertValues_ID("einkaufartikelpositionen", new Parameter("BelegID", lieferschein), new Parameter("BestellungArtikelPositionenID", position), new Parameter("BelegPosition", 1), new Parameter("fpMenge", 1));
			mandant.Db.InsertValues("einkaufartikelobjekt", new Parameter("BestellungArtikelObjektID", objekt), new Parameter("EinkaufArtikelPositionenID", folge), new Parameter("fpMenge", 1));

			foreach (int beleg in new[] { angebot.ID, lieferschein })
			{
				IArtikelPosition zeile = BelegController.BelegLaden(beleg).ArtikelPositionen.Cast<IArtikelPosition>().Single();
				Assert.Equal("SN-1", zeile.EinzelObjekte.Cast<WaWi.Belege.Serials.IPositionsEinzelObjekt>().Single().Serial);
			}
		}

		// Document form, Verwerfen: the header is read anew (its delivery addresses are dropped to be read again when
		// asked for); deleting a line then clears the unused delivery addresses: the default one stays, the other goes
		[Fact]
		public void UnbenutzteLieferanschriftNachNeuemBelegkopfGelöscht()
		{
			BelegBase auftrag = NeuerAuftrag();
			for (int i = 0; i < 2; i++)
				mandant.Db.InsertValues("bestellunglieferanschriften", new Parameter("BelegID", auftrag.ID), new Parameter("anschriftID", mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Karlsruhe"))),
					new Parameter("TransportartID", DBNull.Value), new Parameter("LieferbedingungID", DBNull.Value));
			auftrag.LadeBelegkopf(true);

			auftrag.LieferanschriftenLöschen();

			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM bestellunglieferanschriften WHERE BelegID=" + auftrag.ID)));
		}
	}
}
