using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Rechnungsbücher;
using WaWiVerbuchen;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.TreeListView;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the order list (Verkauf > Berichte > Auftragsliste): client, currency, tax year
	/// and tax keys, store, payment terms, two customers, an evaluation period 2026 named in the WaWi settings; the test
	/// account with all rights, logged in.
	/// </summary>
	public sealed class BelegeRestFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_belegerest");

		public BelegeRestFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			int jahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			Nullschlüssel = db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 0), new Parameter("aBezeichnung", "Nullschlüssel"), new Parameter("bAktiv", true), new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			Umsatzsteuer = db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 3), new Parameter("aBezeichnung", "Umsatzsteuer 19 %"), new Parameter("bAktiv", true), new Parameter("fpSteuersatz", 19),
				new Parameter("eSchluesselart", SchlüsselArt.Mehrwertsteuer.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID), new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2),
				new Parameter("StSchlVerkaufID", Umsatzsteuer), new Parameter("StSchlEinkaufID", Umsatzsteuer));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1), new Parameter("bDefault", true));
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			db.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 1), new Parameter("aMatchcode", "1"), new Parameter("NettoTage", "30"), new Parameter("SkontoTage", "0"), new Parameter("SkontoTage2", "0"));
			int periode = db.InsertValues_ID("wawiauswertungsperiode", new Parameter("aBezeichnung", "2026"), new Parameter("JahrAnfang", 2026), new Parameter("MonatAnfang", 1), new Parameter("JahrEnde", 2026), new Parameter("MonatEnde", 12));
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("EKZahlungsbedingungID", 1), new Parameter("VKZahlungsbedingungID", 1), new Parameter("WaWiAuswertungsPeriodeID", periode));
			db.InsertValues("kunden", new Parameter("KundenID", 1), new Parameter("Nummer", 10001), new Parameter("eTyp", GeschäftspartnerTyp.Kunde.ID), new Parameter("aFirm1", "Alpha Regale"), new Parameter("AnschriftID", 1), new Parameter("ZBedID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("kunden", new Parameter("KundenID", 2), new Parameter("Nummer", 10002), new Parameter("eTyp", GeschäftspartnerTyp.Kunde.ID), new Parameter("aFirm1", "Beta Leitern"), new Parameter("AnschriftID", 1), new Parameter("ZBedID", 1), new Parameter("WaehrungID", 1));
			// the day value a partner's offer, delivery and confirmation times point at (TagID 0: none)
			db.InsertValues("tage", new Parameter("TagID", 0), new Parameter("Tag", 0), new Parameter("aTagValue", "0"));
			// the price list a document form offers (the first client has six)
			db.InsertValues("preisliste", new Parameter("PreisListeID", 0), new Parameter("aBez", "Preisliste 1"));
			Anmelden();
		}

		public readonly int Nullschlüssel;

		public readonly int Umsatzsteuer;

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			CachesVerwerfen();
		}

		/// <summary>The stock, WaWi, bookkeeping and tax key caches are static: read them from this client.</summary>
		private static void CachesVerwerfen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(Steuerschlüssel), typeof(LagerManager) })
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
	/// Verkauf > Berichte > Auftragsliste (WaWiVerbuchen.AuftragslistenFormular, main-window handler miAuftragslisten_Click):
	/// the orders of the evaluation period with their lines, the panel's filters, closing an order.
	/// </summary>
	public class BelegeRestTests : IClassFixture<BelegeRestFixture>
	{
		private readonly BelegeRestFixture mandant;
		private static int nummer = 500;

		public BelegeRestTests(BelegeRestFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return (T)f.GetValue(form);
			}
			throw new MissingFieldException(form.GetType().Name, name);
		}

		private static object Aufrufen(object form, string name)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(form, null);
			}
			throw new MissingMethodException(form.GetType().Name, name);
		}

		/// <summary>An order of the list's kind (VerbuchungsTyp.VKAuftrag) for a customer.</summary>
		private int Auftrag(int Kunde, DateTime Datum, decimal Netto, bool Gebucht = false, bool Geliefert = false)
		{
			return mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.CO_AR_ORDER), new Parameter("BelegNummer", ++nummer), new Parameter("GeschaeftspartnerID", Kunde),
				new Parameter("Kundennummer", (10000 + Kunde).ToString()), new Parameter("dateErstellung", Datum), new Parameter("dateAusgang", Datum), new Parameter("bGebucht", Gebucht),
				new Parameter("bWareErhalten", Geliefert), new Parameter("fpGesamtwert", Netto), new Parameter("fpSteuerBetrag", Netto * 0.19m),
				new Parameter("AnschriftID", 1), new Parameter("ZahlungsBedID", 1), new Parameter("WaehrungID", 1), new Parameter("DefaultLagerplatzID", 1),
				new Parameter("StSchlID1", mandant.Umsatzsteuer), new Parameter("StSchlID2", mandant.Nullschlüssel), new Parameter("StSchlID3", mandant.Nullschlüssel));
		}

		private static TreeListViewItem Zeile(TreeListView Liste, int BelegID)
		{
			return Liste.Items.Cast<TreeListViewItem>().SingleOrDefault(z => (int)z.Tag == BelegID);
		}

		// Verkauf > Berichte > Auftragsliste: the form as the handler creates it lists the orders of the set-up's period,
		// each with its lines below it; an order outside the period is not listed.
		[Fact]
		public void AuftragslisteZeigtAufträgeDerPeriodeMitPositionen()
		{
			int auftrag = Auftrag(1, new DateTime(2026, 5, 4), 100m);
			mandant.Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", auftrag), new Parameter("aArtikelNummer", "AL-1"), new Parameter("aBez1", "Regalboden"),
				new Parameter("fpMenge", 4), new Parameter("fpGesamtPreis", 100m), new Parameter("BelegPosition", 1), new Parameter("aBelegPositionsNummer", "1"));
			int vorjahr = Auftrag(1, new DateTime(2025, 12, 30), 70m);
			using (AuftragslistenFormular form = new AuftragslistenFormular(mandant.User, false))
			{
				form.Show();
				AuftragslistenSuchPanel panel = Feld<AuftragslistenSuchPanel>(form, "ucSuchPanel");
				Assert.Equal("2026", panel.Periode.Bezeichnung);
				TreeListView liste = (TreeListView)panel.ActiveListView;
				TreeListViewItem zeile = Zeile(liste, auftrag);
				Assert.NotNull(zeile);
				Assert.Null(Zeile(liste, vorjahr));
				Assert.Equal("Alpha Regale", zeile.SubItems[3].Text);
				Assert.Equal(WindowsControlLibrary.Misc.Format.Währung(119m), zeile.SubItems[5].Text);
				Assert.Equal(1, zeile.Items.Count);
				Assert.Equal("AL-1", zeile.Items[0].SubItems[1].Text);
				panel.AlleAufklappen();
				Assert.True(zeile.IsExpanded);
			}
		}

		// The filters the print takes over: closed and delivered orders hidden, a customer number.
		[Fact]
		public void AuftragslisteFiltertAbgeschlosseneGelieferteUndKunde()
		{
			int offen = Auftrag(2, new DateTime(2026, 6, 1), 10m);
			int abgeschlossen = Auftrag(2, new DateTime(2026, 6, 2), 20m, Gebucht: true);
			int geliefert = Auftrag(2, new DateTime(2026, 6, 3), 30m, Geliefert: true);
			int andererKunde = Auftrag(1, new DateTime(2026, 6, 4), 40m);
			using (AuftragslistenFormular form = new AuftragslistenFormular(mandant.User, false))
			{
				form.Show();
				AuftragslistenSuchPanel panel = Feld<AuftragslistenSuchPanel>(form, "ucSuchPanel");
				TreeListView liste = (TreeListView)panel.ActiveListView;
				Feld<TextBox>(panel, "tbKundenNummer").Text = "10002";
				Feld<CheckBox>(panel, "cbAbgeschlosseneAusblenden").Checked = true;
				Feld<CheckBox>(panel, "cbGelieferteAusblenden").Checked = true;
				panel.SucheBeginnen();
				Assert.NotNull(Zeile(liste, offen));
				Assert.Null(Zeile(liste, abgeschlossen));
				Assert.Null(Zeile(liste, geliefert));
				Assert.Null(Zeile(liste, andererKunde));
			}
		}

		// Closing (F2 "Abschließen") marks the selected order closed; a second close of the same order is refused,
		// and reopening clears the mark again.
		[Fact]
		public void AuftragAbschließenUndAufheben()
		{
			int auftrag = Auftrag(1, new DateTime(2026, 7, 1), 50m);
			using (AuftragslistenFormular form = new AuftragslistenFormular(mandant.User, false))
			{
				form.Show();
				AuftragslistenSuchPanel panel = Feld<AuftragslistenSuchPanel>(form, "ucSuchPanel");
				TreeListView liste = (TreeListView)panel.ActiveListView;
				Zeile(liste, auftrag).Selected = true;
				Assert.Equal(auftrag, panel.AktBeleg.ID);
				WaWiVerbuchung verbuchen = Feld<WaWiVerbuchung>(form, "verbuchen");
				verbuchen.Verbuchen(panel.AktBeleg);
				panel.UpdateSelectedItem();
				Assert.Equal("Ja", Zeile(liste, auftrag).SubItems[6].Text);
				Assert.True(panel.AktBeleg.Abgeschlossen);
				Assert.Throws<ApplicationException>(() => verbuchen.Verbuchen(panel.AktBeleg));
				verbuchen.ResetVerbucht(panel.AktBeleg);
				Assert.False(Convert.ToBoolean(mandant.Db.getScalar("SELECT bGebucht FROM einkaufbeleg WHERE BelegID=@id", new Parameter("id", auftrag))));
			}
		}
		// The evaluation periods (WaWiVerbuchen.AuswertungsPeriodeFormular, the periods the order list and invoice
		// books choose from): a new period entered in the mask is saved and listed; one ending before it starts is refused.
		[Fact]
		public void AuswertungsperiodeWirdGespeichertUndFalscheAbgelehnt()
		{
			using (AuswertungsPeriodeFormular form = new AuswertungsPeriodeFormular(mandant.User, false))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbBezeichnung").Text = "Sommer 2027";
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbMonatVon").Value = 6;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbJahrVon").Value = 2027;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbMonatBis").Value = 8;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbJahrBis").Value = 2027;
				Feld<ToolBarButton>(form, "buSpeichern").Enabled = true;
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				int id = Convert.ToInt32(mandant.Db.getScalar("SELECT wawiAuswertungsPeriodeID FROM wawiauswertungsperiode WHERE aBezeichnung='Sommer 2027'"));
				Assert.Equal(8, new WaWiAuswertungsPeriode(mandant.User, id).MonatEnde);
				AuswertungsPeriodeSuchPanel panel = Feld<AuswertungsPeriodeSuchPanel>(form, "ucSuchPanel");
				Assert.NotNull(panel.PeriodenListView.FindByTag(id));

				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbBezeichnung").Text = "Rückwärts";
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbMonatVon").Value = 9;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbJahrVon").Value = 2027;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbMonatBis").Value = 3;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbJahrBis").Value = 2027;
				Feld<ToolBarButton>(form, "buSpeichern").Enabled = true;
				Assert.False((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM wawiauswertungsperiode WHERE aBezeichnung='Rückwärts'")));
			}
		}

		// Logistik > Sendungen und Verladungen, a shipment > Überführen: the sales search panel there keeps only the
		// documents tab; choosing picking slip or delivery note lists them on it (it deselected every tab, the orders tab
		// being gone).
		[Fact]
		public void SendungsauswahlBleibtAufDemBelegeReiter()
		{
			using (Form form = new Form())
			{
				WaWi.Belege.Verkauf.VerkaufBelegeSuchPanel panel = new WaWi.Belege.Verkauf.VerkaufBelegeSuchPanel();
				form.Controls.Add(panel);
				panel.ZuSendung3Modus();
				form.Show();
				ComboBox typ = Feld<ComboBox>(panel, "cobBelegTyp");
				foreach (BelegTypenEnum gewählt in new[] { BelegTypenEnum.Rüstschein, BelegTypenEnum.Lieferschein })
				{
					typ.SelectedItem = gewählt;
					Assert.Same(panel.tabPageBelege, panel.tabControl.SelectedTab);
				}
			}
		}

		/// <summary>A supplier (IDs 1 and 2 stand for the default partners, so suppliers come after them).</summary>
		private int Lieferant(string Firma, int ZBedID)
		{
			return mandant.Db.InsertValues_ID("kunden", new Parameter("Nummer", 70000 + ++nummer), new Parameter("eTyp", GeschäftspartnerTyp.Lieferant.ID), new Parameter("aFirm1", Firma),
				new Parameter("AnschriftID", 1), new Parameter("ZBedID", ZBedID), new Parameter("WaehrungID", 1));
		}

		/// <summary>A demand-list proposal entered as Bedarfsliste > Neu does: the dialog's entries, then saved.</summary>
		private static WaWi.Belege.Bedarfsliste.Einkaufsvorschlag Vorschlag(string Firma, string Nummer, decimal Menge, decimal Preis)
		{
			WaWi.Belege.Bedarfsliste.Einkaufsvorschlag vorschlag = new WaWi.Belege.Bedarfsliste.Einkaufsvorschlag(true, false);
			using (WaWi.Belege.Bedarfsliste.BestellvorschlagDialog dialog = new WaWi.Belege.Bedarfsliste.BestellvorschlagDialog(vorschlag))
			{
				Feld<TextBox>(dialog, "tbArtikelnummer").Text = Nummer;
				Feld<TextBox>(dialog, "tbBez1").Text = "Schrauben " + Nummer;
				ComboBox lieferanten = Feld<ComboBox>(dialog, "cobLieferant");
				lieferanten.SelectedItem = lieferanten.Items.Cast<object>().Single(e => e.ToString() == Firma);
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(dialog, "tbMenge").Value = Menge;
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(dialog, "tbEKP").Value = Preis;
				dialog.Übernehmen();
			}
			vorschlag.Save();
			return vorschlag;
		}

		private static void Bestellen(WaWi.Belege.Bedarfsliste.Einkaufsvorschlag Vorschlag)
		{
			WaWi.Belege.Bedarfsliste.EinkaufslisteBelegFactory.BelegErzeugen(null,
				new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<WaWi.Belege.Bedarfsliste.Einkaufsvorschlag>> { { Vorschlag.LieferantID, new System.Collections.Generic.List<WaWi.Belege.Bedarfsliste.Einkaufsvorschlag> { Vorschlag } } },
				BelegTyp.Bestellung, true);
		}

		// Einkauf > Bedarfsliste: a proposal entered with a supplier shows the supplier's name; Bestellen makes the
		// supplier's order with the proposal's line (no bookkeeping accounts set up) and opens it in the purchase
		// document form; the proposal is done.
		[Fact]
		public void BestellungAusBedarfsliste()
		{
			int lieferant = Lieferant("Holzhandel Berger", 1);
			WaWi.Belege.Bedarfsliste.Einkaufsvorschlag vorschlag = Vorschlag("Holzhandel Berger", "SCH-12", 250m, 0.12m);
			Assert.Equal("Holzhandel Berger", vorschlag.Lieferantenbez);
			Bestellen(vorschlag);

			int bestellung = Convert.ToInt32(mandant.Db.getScalar("SELECT BelegID FROM einkaufbeleg WHERE GeschaeftspartnerID=@l AND BelegTyp=@t",
				new Parameter("l", lieferant), new Parameter("t", (int)BelegTyp.Bestellung)));
			using (IDataReaderEx dr = mandant.Db.getResultReaderEx("SELECT aArtikelNummer, fpMenge, fpEinzelPreis FROM bestellungartikelpositionen WHERE BestellungID=@b", new Parameter("b", bestellung)))
			{
				Assert.True(dr.Read());
				Assert.Equal("SCH-12", dr.GetString("aArtikelNummer"));
				Assert.Equal(250m, dr.GetDecimal("fpMenge"));
				Assert.Equal(0.12m, dr.GetDecimal("fpEinzelPreis"));
				Assert.False(dr.Read());
			}
			Assert.Null(mandant.Db.getScalar("SELECT BedarfslisteID FROM bedarfsliste WHERE BedarfslisteID=@v", new Parameter("v", vorschlag.ID)));
			using (WaWi.Belege.Einkauf.EinkaufsBelegEditFormular form = Application.OpenForms.OfType<WaWi.Belege.Einkauf.EinkaufsBelegEditFormular>().Single())
			{
				Assert.Equal(bestellung, form.Beleg.ID);
				Assert.Equal("Holzhandel Berger", form.Beleg.Geschäftspartner.FirmBez1);
			}
		}

		// A failed Bestellen (the supplier's payment terms are gone) leaves no empty order behind.
		[Fact]
		public void FehlgeschlageneBestellungHinterlässtKeinenBeleg()
		{
			int lieferant = Lieferant("Sägewerk Ohnezahl", 1);
			WaWi.Belege.Bedarfsliste.Einkaufsvorschlag vorschlag = Vorschlag("Sägewerk Ohnezahl", "BR-20", 10m, 3m);
			mandant.Db.nonquery("UPDATE kunden SET ZBedID=99 WHERE KundenID=@l", new Parameter("l", lieferant));
			Bestellen(vorschlag);
			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM einkaufbeleg WHERE BelegTyp=@t AND (GeschaeftspartnerID=@l OR GeschaeftspartnerID IS NULL)",
				new Parameter("t", (int)BelegTyp.Bestellung), new Parameter("l", lieferant))));
		}

		// Einkauf > Rechnungseingangsbuch and Verkauf > Rechnungsausgangsbuch list the invoices the program makes: a
		// purchase invoice in the one, a sales invoice in the other.
		[Fact]
		public void RechnungsbücherZeigenRechnungenDesProgramms()
		{
			int lieferant = Lieferant("Farbenhaus Roth", 1);
			foreach (var buch in new[] { (VerbuchungsTyp.REEingang, BelegTyp.Eingangsrechnung, lieferant), (VerbuchungsTyp.REAusgang, BelegTyp.Rechnung, 1) })
			{
				WaWi.Belege.Base.BelegBase rechnung = WaWi.Belege.Base.Belege.BelegErzeugen(buch.Item2);
				rechnung.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(buch.Item3);
				rechnung.Bearbeiter = mandant.User;
				rechnung.Save();
				using (RechnungsbuchFormular form = new RechnungsbuchFormular(mandant.User, buch.Item1))
				{
					form.Show();
					RechnungsSuchPanel panel = Feld<RechnungsSuchPanel>(form, "ucSuchPanel");
					panel.SucheBeginnen();
					Assert.NotNull(panel.ActiveListView.FindByTag(rechnung.ID));
				}
			}
		}
	}
}
