using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client as the README makes it (Rechnungswesen > Einrichtung > Finanzbuchhaltung saved):
	/// Rechnungswesen > Belegbuchung posts an invoice made by Überführen and closed in the invoice book, with its open
	/// item, which is then paid. The licence keeps the document forms' Neu off: the documents are made through the data
	/// classes, the masks' steps are run as their buttons run them.
	/// </summary>
	public class BelegbuchungTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public BelegbuchungTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		// Rechnungswesen > Einrichtung > Finanzbuchhaltung saved; an order of 3 × 20,00 for customer 10001 made into an invoice
		// by Überführen (71,40) and closed in the sales invoice book
		internal static BelegBase RechnungAbschließen(MenueFixture mandant)
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			using (Form form = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
			{
				form.Show();
				Assert.True((bool)form.GetType().GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}
			int kunde = db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", 10001), new Parameter("aFirm1", "Regalbau Weber"), new Parameter("ZBedID", 1),
				new Parameter("AnschriftID", db.InsertValues_ID("anschrift", new Parameter("LandID", 1))), new Parameter("BoniID", db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))),
				new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
			BelegBase auftrag = Belege.BelegErzeugen(BelegTyp.Auftrag);
			auftrag.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(kunde);
			auftrag.Bearbeiter = mandant.User;
			auftrag.Save();
			int ba = db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "RB-20"), new Parameter("fpVKMenge", 1m),
				new Parameter("EKFaktorID", db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m))));
			BasisArtikelPosition pos = new BasisArtikelPosition(auftrag, PositionsTyp.Artikel);
			pos.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", "RB-20"), new Parameter("aBez", "Regalboden")));
			pos.Menge = 3m;
			pos.EinzelPreis = 20m;
			auftrag.Positionen.Add(pos);
			pos.Save();
			auftrag.Save();
			BelegBase rechnung = new Belegüberführung().Komplettüberführung(null, auftrag, BelegTyp.Rechnung, false, false, auftrag.Belegcontroller, null);
			auftrag.LeaveEditmode();
			rechnung.LeaveEditmode();
			new WaWiVerbuchen.WaWiVerbuchung(mandant.User, WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().AktAuswertungsPeriode).Verbuchen(BelegController.BelegLaden(rechnung.ID));
			return rechnung;
		}

		// Verkauf: an order of 3 × 20,00 made into an invoice by Überführen (71,40) and closed in the sales invoice
		// book; Rechnungswesen > Belegbuchung > Ausgangsbelege posts it in a session (booking, its lines, the open item
		// of 71,40 on the customer); OP-Buchung pays the open item.
		[Fact]
		public void InvoiceIsPostedWithItsOpenItemAndPaid()
		{
			BelegBase rechnung = RechnungAbschließen(mandant);
			Assert.Equal(71.4m, Convert.ToDecimal(Db.getScalar("SELECT fpGesamtwert+fpSteuerBetrag FROM einkaufbeleg WHERE BelegID=" + rechnung.ID)));

			// Belegbuchung > Ausgangsbelege: Buchen of the listed invoice in a new session, "Möchten Sie jetzt buchen?" Yes
			BelegVerbuchen.BelegBuchung buchung = new BelegVerbuchen.BelegBuchung(mandant.User, null) { AktSitzung = new ReWeModul.Sitzung.Sitzung(mandant.User) };
			Assert.Single(buchung.VerbuchenBelegListe(new List<IBeleg> { new Beleg_aus_DB(rechnung.ID) }));
			Assert.Equal("", buchung.Fehler);
			Assert.Equal(1, Convert.ToInt32(Db.getScalar("SELECT bVerbucht FROM einkaufbeleg WHERE BelegID=" + rechnung.ID)));
			// the ledger's lines (the customer's account beside its collective account) balance; the open item is the invoice's
			Assert.Equal("71.400000 71.400000", Db.gettext("SELECT CONCAT(SUM(fpUmsatzSoll), ' ', SUM(fpUmsatzHaben)) FROM buchungsvorgang WHERE eKontoArtKonto=0"));
			Assert.Equal(71.4m, Convert.ToDecimal(Db.getScalar("SELECT fpRestbetragSoll FROM offene_posten WHERE aBelegNr1='1'")));

			// OP-Buchung: the customer's account, the cash account and the amount; the open item chosen, Buchen-F2 (its
			// questions answered Yes): the payment is booked and the open item balanced
			using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(mandant.User, FiBuModul.Base.Herkunft.Sonstiges, buchung.AktSitzung))
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				timer.Start();
				form.Show();
				BuchungTests.Feld<TabControl>(form, "tcFormular").SelectedTab = BuchungTests.Feld<TabPage>(form, "tabOP");
				BuchungTests.Feld<FiBuModul.KontoPicker>(form, "ucPersKonto").Konto = FiBuModul.Base.PersonKonto.PersonKontoLaden(mandant.User, 10001, FiBuModul.Base.KontoArt.Kunde);
				BuchungTests.Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucSachkonto").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(1000);
				BuchungTests.Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbZahlungsbetrag").Value = 71.4m;
				BuchungTests.Feld<ReWeModul.Buchung.GUI.OffenePostenSuchPanel>(form, "opSuchPanel").OPListView.Items[0].Selected = true;
				Assert.True((bool)BuchungTests.Aufrufen(form, "SpeichernAusführen"));
			}
			Assert.Equal("0 0.000000", Db.gettext("SELECT CONCAT(eStatus, ' ', fpRestbetragSoll) FROM offene_posten WHERE aBelegNr1='1'"));
			Assert.Equal(71.4m, Convert.ToDecimal(Db.getScalar("SELECT fpUmsatzSoll FROM buchungsvorgang WHERE Konto=1000")));
		}

		// OP-Buchung: D 10002, 297,50, the open item chosen, Sachkonto left empty, Buchen-F2: "Es sind nicht alle benötigten
		// Felder richtig ausgefüllt!"; the mask stays in the edit with the open item chosen, so the Sachkonto filled in then
		// and Buchen-F2 book the payment (without Neu and typing everything again).
		[Fact]
		public void RefusedPaymentIsCompletedAndBooked()
		{
			using (Form form = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
			{
				form.Show();
				Assert.True((bool)form.GetType().GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}
			ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(mandant.User);
			int rechnung = Db.InsertValues_ID("buchung", new Parameter("aBuchungText", "Rechnung RE-9"), new Parameter("SitzungID", sitzung.SitzungID), new Parameter("PeriodeID", sitzung.AktPeriode.ID));
			int kunde = Db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", 10002), new Parameter("aFirm1", "Holzbau Roth"),
				new Parameter("KontoID", Db.InsertValues_ID("personenkonto", new Parameter("fpUmsatzSollJahr", 297.5m))));
			int op = Db.InsertValues_ID("offene_posten", new Parameter("KundenID", kunde), new Parameter("eKontoArt", FiBuModul.Base.KontoArt.Kunde.ID),
				new Parameter("aBelegNr1", "RE-9"), new Parameter("fpUmsatzSoll", 297.5m), new Parameter("fpRestbetragSoll", 297.5m),
				new Parameter("eStatus", (int)ReWeModul.Buchung.Data.OPStatus.offen), new Parameter("dateBelegDatum", DateTime.Today), new Parameter("dateFaelligohneSK", DateTime.Today),
				new Parameter("WaehrungID", Db.getScalar("SELECT WaehrungID FROM mandant")), new Parameter("fpKurs", 1m), new Parameter("BuchungID", rechnung));
			using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(mandant.User, FiBuModul.Base.Herkunft.Sonstiges, sitzung))
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				timer.Start();
				form.Show();
				BuchungTests.Feld<TabControl>(form, "tcFormular").SelectedTab = BuchungTests.Feld<TabPage>(form, "tabOP");
				BuchungTests.Feld<FiBuModul.KontoPicker>(form, "ucPersKonto").Konto = FiBuModul.Base.PersonKonto.PersonKontoLaden(mandant.User, 10002, FiBuModul.Base.KontoArt.Kunde);
				BuchungTests.Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbZahlungsbetrag").Value = 297.5m;
				ListView offenePosten = BuchungTests.Feld<ReWeModul.Buchung.GUI.OffenePostenSuchPanel>(form, "opSuchPanel").OPListView;
				offenePosten.Items[0].Selected = true;
				Assert.False((bool)BuchungTests.Aufrufen(form, "SpeichernAusführen"));
				Assert.True(form.IstImEditiermodus);
				Assert.Single(offenePosten.SelectedItems);

				BuchungTests.Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucSachkonto").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(1000);
				Assert.True((bool)BuchungTests.Aufrufen(form, "SpeichernAusführen"));
			}
			Assert.Equal("0 0.000000", Db.gettext("SELECT CONCAT(eStatus, ' ', fpRestbetragSoll) FROM offene_posten WHERE OPID=" + op));
		}
	}

	/// <summary>
	/// Rechnungswesen > OP-Buchung hands each choice of its mask to the booking as the value of that work:
	/// a part payment leaves the remainder open, a payment without an open item is booked and left open.
	/// </summary>
	public class OPBuchungRestbetragTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public OPBuchungRestbetragTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		// OP-Buchung: the customer's account, Sachkonto 1000 and the amount, then the mask's step; Buchen-F2 with its
		// questions answered Yes
		private bool OPBuchen(ReWeModul.Sitzung.Sitzung sitzung, int kunde, decimal betrag, Action<BuchungModul.StandardbuchungFormular> schritt)
		{
			using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(mandant.User, FiBuModul.Base.Herkunft.Sonstiges, sitzung))
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				timer.Start();
				form.Show();
				BuchungTests.Feld<TabControl>(form, "tcFormular").SelectedTab = BuchungTests.Feld<TabPage>(form, "tabOP");
				BuchungTests.Feld<FiBuModul.KontoPicker>(form, "ucPersKonto").Konto = FiBuModul.Base.PersonKonto.PersonKontoLaden(mandant.User, kunde, FiBuModul.Base.KontoArt.Kunde);
				BuchungTests.Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucSachkonto").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(1000);
				BuchungTests.Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbZahlungsbetrag").Value = betrag;
				schritt(form);
				return (bool)BuchungTests.Aufrufen(form, "SpeichernAusführen");
			}
		}

		// 20,00 on the posted invoice of 71,40, "Soll der Restbetrag wirklich weiterhin als OP bestehen bleiben?" Yes:
		// 20,00 is booked, the open item keeps 51,40 open, the invoice is not paid
		[Fact]
		public void PartPaymentLeavesTheRemainderOpen()
		{
			BelegBase rechnung = BelegbuchungTests.RechnungAbschließen(mandant);
			BelegVerbuchen.BelegBuchung buchung = new BelegVerbuchen.BelegBuchung(mandant.User, null) { AktSitzung = new ReWeModul.Sitzung.Sitzung(mandant.User) };
			Assert.Single(buchung.VerbuchenBelegListe(new List<IBeleg> { new Beleg_aus_DB(rechnung.ID) }));
			Assert.True(OPBuchen(buchung.AktSitzung, 10001, 20m, form => BuchungTests.Feld<ReWeModul.Buchung.GUI.OffenePostenSuchPanel>(form, "opSuchPanel").OPListView.Items[0].Selected = true));
			Assert.Equal("20.000000 0.000000", Db.gettext("SELECT CONCAT(SUM(fpUmsatzSoll), ' ', SUM(fpUmsatzHaben)) FROM buchungsvorgang WHERE Konto=1000"));
			Assert.Equal(51.4m, Convert.ToDecimal(Db.getScalar("SELECT fpRestbetragSoll FROM offene_posten WHERE aBelegNr1='1'")));
			Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT bBezahlt FROM einkaufbeleg WHERE BelegID=" + rechnung.ID)));
		}

		// "Zahlung ohne OP" of 50,00 for a customer without open items: the payment is booked and stands as an open
		// item of the customer's account
		[Fact]
		public void PaymentWithoutOpenItemIsBookedAndLeftOpen()
		{
			using (Form form = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
			{
				form.Show();
				Assert.True((bool)form.GetType().GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}
			int kunde = Db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", 10003), new Parameter("aFirm1", "Tischlerei Vogt"),
				new Parameter("AnschriftID", Db.InsertValues_ID("anschrift", new Parameter("LandID", 1))), new Parameter("KontoID", Db.InsertValues_ID("personenkonto")));
			Assert.True(OPBuchen(new ReWeModul.Sitzung.Sitzung(mandant.User), 10003, 50m, form => BuchungTests.Aufrufen(form, "ZahlungOhneOP")));
			Assert.Equal(50m, Convert.ToDecimal(Db.getScalar("SELECT fpUmsatzHaben FROM buchungsvorgang WHERE Konto=10003")));
			Assert.Equal(50m, Convert.ToDecimal(Db.getScalar("SELECT fpRestbetragHaben FROM offene_posten WHERE KundenID=" + kunde)));
		}
	}

	/// <summary>
	/// Rechnungswesen > Belegbuchung > Ausgangsbelege lists every closed, unposted invoice, whatever its date; "Alle" posts
	/// those of the session's period.
	/// </summary>
	public class BelegbuchungDatumTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public BelegbuchungDatumTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// an invoice of 5 January, closed: the mask's list (the IDs "Alle buchen" reads) holds it, and it is posted
		[Fact]
		public void ClosedInvoiceOfAnEarlierDayIsListedAndPosted()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			BelegBase rechnung = BelegbuchungTests.RechnungAbschließen(mandant);
			db.nonquery("UPDATE einkaufbeleg SET dateAusgang=" + DbTools.ValueToDBValue(new DateTime(DateTime.Today.Year, 1, 5)) + " WHERE BelegID=" + rechnung.ID);
			using (BelegVerbuchen.BelegBuchenFormular form = new BelegVerbuchen.BelegBuchenFormular(mandant.User, FiBuModul.Base.WaWiBereich.Verkauf))
			{
				form.Show();
				BelegVerbuchen.BelegeSuchPanel panel = BuchungTests.Feld<BelegVerbuchen.BelegeSuchPanel>(form, "ucSuchPanel");
				Assert.Equal(new object[] { rechnung.ID }, db.getSingleColumn_Raw(panel.GetAlleBelegeQueryString(true)).Cast<object>().ToArray());
			}
			BelegVerbuchen.BelegBuchung buchung = new BelegVerbuchen.BelegBuchung(mandant.User, null) { AktSitzung = new ReWeModul.Sitzung.Sitzung(mandant.User) };
			Assert.Single(buchung.VerbuchenBelegListe(new List<IBeleg> { new Beleg_aus_DB(rechnung.ID) }));
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT bVerbucht FROM einkaufbeleg WHERE BelegID=" + rechnung.ID)));
		}

		// Belegbuchung > Ausgangsbelege, "Alle" in a session whose period has a provisional year-end closing: the note "Sie
		// buchen Ihre Belege im Vorjahr" is shown, and after "Wollen Sie ALLE ... buchen?" Yes the invoice is posted, as
		// Buchen of the single invoice does (the note ended the run and nothing was posted).
		[Fact]
		public void AllDocumentsArePostedAfterThePreviousYearNote()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			BelegBase rechnung = BelegbuchungTests.RechnungAbschließen(mandant);
			ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(mandant.User);
			db.nonquery("UPDATE einkaufbeleg SET dateAusgang=" + DbTools.ValueToDBValue(new DateTime(sitzung.AktPeriode.Jahr, sitzung.AktPeriode.Monat, 5)) + " WHERE BelegID=" + rechnung.ID);
			db.nonquery("UPDATE buchungsperiode SET eJahresabschluss=" + FiBuModul.Base.Jahresabschluss.Vorläufig.ID + " WHERE PeriodeID=" + sitzung.AktPeriode.ID);
			List<string> texte = new List<string>();
			try
			{
				sitzung = new ReWeModul.Sitzung.Sitzung(mandant.User, sitzung.SitzungID);
				using (BelegVerbuchen.BelegBuchenFormular form = new BelegVerbuchen.BelegBuchenFormular(mandant.User, FiBuModul.Base.WaWiBereich.Verkauf))
				using (Timer timer = new Timer { Interval = 100 })
				{
					timer.Tick += delegate
					{
						foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						{
							texte.Add(Meldungen.Text(box));
							box.DialogResult = DialogResult.Yes;
						}
					};
					timer.Start();
					form.Show();
					// the right given by hand
					new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
					BuchungTests.Feld<BelegVerbuchen.BelegeSuchPanel>(form, "ucSuchPanel").SucheBeginnen();
					BuchungTests.Aufrufen(form, "UpdateButtons");
					BuchungTests.Feld<ReWeModul.Sitzung.SitzungPicker>(form, "ucSitzungPicker").Sitzung = sitzung;
					form.AlleVerbuchen();
				}
			}
			finally
			{
				db.nonquery("UPDATE buchungsperiode SET eJahresabschluss=" + FiBuModul.Base.Jahresabschluss.Kein.ID + " WHERE PeriodeID=" + sitzung.AktPeriode.ID);
			}
			Assert.Contains(texte, t => t.StartsWith("Sie buchen Ihre Belege im Vorjahr."));
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT bVerbucht FROM einkaufbeleg WHERE BelegID=" + rechnung.ID)));
		}
	}
}
