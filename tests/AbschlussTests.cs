using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A set-up bookkeeping for the closing and evaluation screens (007/032): business year 2026, tax keys, all role
	/// rights; each test lays down its own periods and accounts (Neu) and reads the FiBu statics from this client.
	/// </summary>
	public sealed class AbschlussFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_abschluss");
		public int JahrID;

		public AbschlussFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			JahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)),
				new Parameter("eJahrTyp", JahrTyp.Aktuell.ID));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", JahrID), new Parameter("Nachkomma", 2), new Parameter("bEingerichtet", true), new Parameter("eKontonummern", 0));
			db.InsertValues("steuerschluessel", new Parameter("Nummer", 0), new Parameter("aBezeichnung", "Nullschlüssel"),
				new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			// the booking chain takes the null tax key as the one of ID 0
			db.nonquery("UPDATE steuerschluessel SET SteuerschluesselID=0 WHERE Nummer=0");
			db.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 1), new Parameter("aMatchcode", "1"), new Parameter("NettoTage", "30"),
				new Parameter("SkontoTage", "0"), new Parameter("SkontoTage2", "0"));
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("EKZahlungsbedingungID", 1), new Parameter("VKZahlungsbedingungID", 1));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Abschluss-Test"), new Parameter("AnschriftID", 1),
				new Parameter("WaehrungID", 1), new Parameter("SprachID", 1), new Parameter("BUFANr", "2613"));
			db.InsertValues("kunden", new Parameter("KundenID", 1), new Parameter("Nummer", 1), new Parameter("aFirm1", "Barverkauf"), new Parameter("eTyp", GeschäftspartnerTyp.Kunde.ID));
			db.InsertValues("finanzaemter", new Parameter("BUFA_Nr", "2613"), new Parameter("Finanzamtsname", "Karlsruhe-Stadt"));
		}

		public User User { get; private set; }

		public DB_Connection Db => datenbank.Conn;

		/// <summary>
		/// Empties the periods, accounts, bookings and returns of the client, lays down the given periods of 2026
		/// (month, status; locked none) and logs in anew with the FiBu statics read from this client.
		/// </summary>
		public int[] Neu(params (int Monat, BPStatus Status)[] perioden)
		{
			foreach (string tabelle in new[] { "buchungsperiode", "sachkonto", "buchung", "buchungsvorgang", "sitzung", "ustva", "ustvapositionen",
				"ustpositionen", "ustvakontozuordnung", "bilanzaufbau", "kontenauswertung", "kassenblatt", "zahlung", "offene_posten", "personenkonto" })
				Db.nonquery("DELETE FROM " + tabelle);
			// the cash customer (ID 1) stays: the account ranges leave him out
			Db.nonquery("DELETE FROM kunden WHERE KundenID<>1");
			Db.nonquery("UPDATE geschaeftsjahr SET eJahresabschluss=0");
			Db.nonquery("UPDATE fibuparameter SET GeschaeftsJahrID=" + JahrID + ", KontoSaldenvortragSK=0");
			int[] ids = perioden.Select(p => Periode(2026, p.Monat, p.Status)).ToArray();
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			Zurücksetzen();
			return ids;
		}

		/// <summary>An unlocked booking period (the year's periods take the business year of 2026).</summary>
		public int Periode(int jahr, int monat, BPStatus status)
		{
			return Db.InsertValues_ID("buchungsperiode", new Parameter("JahrID", JahrID), new Parameter("Monat", monat),
				new Parameter("Jahr", jahr), new Parameter("Nummer", monat), new Parameter("Quartal", (monat - 1) / 3 + 1),
				new Parameter("aBezeichnung", string.Format("{0:D2}/{1}", monat, jahr)), new Parameter("eStatus", status.ID),
				new Parameter("bGesperrt", false));
		}

		/// <summary>The FiBu settings are cached statically: read them anew from this client.</summary>
		public static void Zurücksetzen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel), typeof(MahnwesenEinrichtung),
				typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		/// <summary>A ledger account of the chart, saved as the account screen saves it.</summary>
		public SachKonto Konto(int nummer, string bezeichnung, KontoFunktion funktion)
		{
			SachKonto konto = new SachKonto();
			konto.KontoNr = nummer;
			konto.Bezeichnung = bezeichnung;
			konto.Funktion = funktion;
			konto.Save_and_LeaveEditmode();
			return konto;
		}

		public void Dispose()
		{
			Zurücksetzen();
			User?.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	/// <summary>
	/// Rechnungswesen > Periodenabschluss (period and year close), Auswertungen > Umsatzsteuer-Voranmeldung and Bilanz:
	/// the screens the menu opens, on a client of AbschlussFixture.
	/// </summary>
	public class AbschlussTests : IClassFixture<AbschlussFixture>
	{
		private readonly AbschlussFixture m;

		public AbschlussTests(AbschlussFixture fixture)
		{
			m = fixture;
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private static object Aufrufen(object form, string name)
		{
			Type t = form.GetType();
			MethodInfo mi = null;
			while (mi == null && t != null)
			{
				mi = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				t = t.BaseType;
			}
			return mi.Invoke(form, null);
		}

		/// <summary>
		/// Books an amount from the debit to the credit account in the mask of the booking form, in a session of the
		/// current period (its field check and its posting, the step after the confirmation).
		/// </summary>
		private void Buchen(int soll, int haben, decimal betrag, string belegNr)
		{
			ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(m.User);
			using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(m.User, 0, null))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<FiBuModul.KontoPicker>(form, "ucKontoSoll").Konto = SachKonto.SachKontoLaden(soll);
				Feld<FiBuModul.KontoPicker>(form, "ucKontoHaben").Konto = SachKonto.SachKontoLaden(haben);
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag").Value = betrag;
				Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "tbBelegdatum").Value = new DateTime(2026, sitzung.AktPeriode.Monat, 10);
				Feld<Control>(form, "tbBelegNr1").Text = belegNr;
				Feld<Control>(form, "cobBuchText").Text = "Test";
				Feld<ReWeModul.Sitzung.SitzungPicker>(form, "ucSitzung1").Sitzung = sitzung;
				Assert.True((bool)Aufrufen(form, "FeldCheck"));
				Assert.True((bool)Aufrufen(form, "Verbuchen"));
			}
		}

		// Job: Rechnungswesen > Periodenabschluss > Periodenabschluss: the open periods are listed; a period chosen
		// there and renamed in the mask is saved.
		[Fact]
		public void PeriodChosenAndRenamedIsSaved()
		{
			int[] p = m.Neu((3, BPStatus.Aktuell), (4, BPStatus.Folgeperiode));
			using (PeriodenAbschluss.PeriodenabschlussFormular form = new PeriodenAbschluss.PeriodenabschlussFormular(m.User))
			{
				form.Show();
				ListView liste = Feld<WindowsControlLibrary.PeriodenabschlussSuchPanel>(form, "ucSuchPanel").PeriodeListView;
				Assert.Equal(2, liste.Items.Count);
				liste.Items.Cast<ListViewItem>().First(i => (int)i.Tag == p[0]).Selected = true;
				Assert.Equal(p[0], form.AusgewähltePeriode.ID);
				Aufrufen(form, "Bearbeiten");
				Feld<Control>(form, "tbPeriodeBez").Text = "März 2026";
				// what typing into the box raises (the box reports only edits made while it has the focus)
				form.DatensatzWurdeVerändert(Feld<Control>(form, "tbPeriodeBez"), EventArgs.Empty);
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal("März 2026", Convert.ToString(m.Db.getScalar("SELECT aBezeichnung FROM buchungsperiode WHERE PeriodeID=" + p[0])));
		}

		// Rule: closing the current period locks it as the previous period, makes the follow-up period current and
		// lays down the next follow-up; the booking screens take no booking into the locked period.
		[Fact]
		public void ClosedPeriodIsLockedAndTheNextBecomesCurrent()
		{
			int[] p = m.Neu((3, BPStatus.Aktuell), (4, BPStatus.Folgeperiode));
			new BuchungPeriode(m.User, p[0]).PeriodeAbschliessen();
			BuchungPeriode märz = new BuchungPeriode(m.User, p[0]);
			Assert.True(märz.Gesperrt);
			Assert.Equal(BPStatus.Vorperiode, märz.PeriodeStatus);
			Assert.Equal(p[1], new BuchungPeriode(m.User, BPStatus.Aktuell).ID);
			Assert.Equal(5, new BuchungPeriode(m.User, BPStatus.Folgeperiode).Monat);
			// a session opened now books into April, the current period
			Assert.Equal(p[1], new ReWeModul.Sitzung.Sitzung(m.User).AktPeriode.ID);
		}

		// Rule: a locked period waiting for the year close (locked while current) stays locked when unlocked; a
		// closed previous period of an open year is unlocked.
		[Fact]
		public void PeriodWaitingForTheYearCloseStaysLocked()
		{
			int[] p = m.Neu((12, BPStatus.Aktuell), (11, BPStatus.Vorperiode));
			m.Db.nonquery("UPDATE buchungsperiode SET bGesperrt=1");
			BuchungPeriode dezember = new BuchungPeriode(m.User, p[0]);
			Assert.Equal(BuchungsArt.Vorperiode, dezember.BuchungsArt);
			dezember.PeriodeEntsperren();
			Assert.True(new BuchungPeriode(m.User, p[0]).Gesperrt);
			BuchungPeriode november = new BuchungPeriode(m.User, p[1]);
			Assert.Equal(BuchungsArt.Storno, november.BuchungsArt);
			november.PeriodeEntsperren();
			Assert.False(new BuchungPeriode(m.User, p[1]).Gesperrt);
		}

		// Job: Rechnungswesen > Periodenabschluss > Jahresabschluss: in the last month of the business year the
		// screen shows the year and offers the provisional year close.
		[Fact]
		public void YearCloseIsOfferedInTheLastMonth()
		{
			m.Neu((12, BPStatus.Aktuell));
			using (PeriodenAbschluss.JahresabschlussFormular form = new PeriodenAbschluss.JahresabschlussFormular(m.User))
			{
				form.Show();
				Assert.True(Feld<ToolStripItem>(form, "tsVorläufig").Enabled);
				Assert.False(Feld<ToolStripItem>(form, "tsEndgültig").Enabled);
				Assert.Equal(new DateTime(2026, 1, 1), Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "dateBeginn").Value.Date);
				Assert.Equal(new DateTime(2026, 12, 31), Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "dateEnde").Value.Date);
			}
		}

		// Rule: the provisional year close (what the screen's button runs after its checks) carries the balance of
		// an account marked for carry-forward into the new year against the carry-forward account, and closes the
		// old year provisionally.
		[Fact]
		public void YearCloseCarriesTheBankBalanceForward()
		{
			m.Neu((12, BPStatus.Aktuell));
			m.Periode(2027, 1, BPStatus.Folgeperiode);
			SachKonto bank = m.Konto(1200, "Bank", KontoFunktion.Geldkonto);
			m.Konto(800, "Gezeichnetes Kapital", KontoFunktion.KeineUmsatzbuchung);
			SachKonto vortrag = m.Konto(9000, "Saldenvorträge Sachkonten", KontoFunktion.KeineUmsatzbuchung);
			m.Db.nonquery("UPDATE sachkonto SET bSaldouebernahme=1 WHERE SachKontoID=" + bank.ID);
			m.Db.nonquery("UPDATE fibuparameter SET KontoSaldenvortragSK=" + vortrag.ID);
			AbschlussFixture.Zurücksetzen();
			Buchen(1200, 800, 5000m, "EK-1");
			Assert.True(ReWeModul.Buchung.Data.Standardbuchung.VortragsBuchung(m.User, new BuchungPeriode(m.User, BPStatus.Aktuell), FiBuParameter.GetFibuParameter(m.User)));
			Assert.Equal(Jahresabschluss.Vorläufig.ID, Convert.ToInt32(m.Db.getScalar("SELECT eJahresabschluss FROM buchungsperiode WHERE Monat=12")));
			Assert.Equal(5000m, Convert.ToDecimal(m.Db.getScalar("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang bv JOIN buchung b ON b.BuchungID=bv.BuchungID WHERE bv.Konto=1200 AND b.aBelegNr1 LIKE 'SV%'")));
			Assert.Equal(5000m, Convert.ToDecimal(m.Db.getScalar("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=9000")));
		}

		// Rule: the provisional year close of a business year from July to June checks the accounts against the bookings
		// of July to June and carries the bank balance forward; it locks the periods of both calendar years as provisionally
		// closed, and its last month stays marked as the last month of the previous year.
		[Fact]
		public void YearCloseOfABusinessYearFromJulyCarriesTheBalanceAndLocksItsPeriods()
		{
			int[] p = m.Neu((6, BPStatus.Aktuell), (7, BPStatus.Folgeperiode));
			int dezember = m.Periode(2025, 12, BPStatus.Kein);
			m.Db.nonquery("UPDATE geschaeftsjahr SET dateBeginn=?, dateEnde=? WHERE JahrID=?", new Parameter("beginn", new DateTime(2025, 7, 1)),
				new Parameter("ende", new DateTime(2026, 6, 30)), new Parameter("id", m.JahrID));
			SachKonto bank = m.Konto(1200, "Bank", KontoFunktion.Geldkonto);
			m.Konto(800, "Gezeichnetes Kapital", KontoFunktion.KeineUmsatzbuchung);
			SachKonto vortrag = m.Konto(9000, "Saldenvorträge Sachkonten", KontoFunktion.KeineUmsatzbuchung);
			m.Db.nonquery("UPDATE sachkonto SET bSaldouebernahme=1 WHERE SachKontoID=" + bank.ID);
			m.Db.nonquery("UPDATE fibuparameter SET KontoSaldenvortragSK=" + vortrag.ID);
			AbschlussFixture.Zurücksetzen();
			try
			{
				Buchen(1200, 800, 5000m, "EK-1");
				Assert.True(ReWeModul.Buchung.Data.Standardbuchung.VortragsBuchung(m.User, new BuchungPeriode(m.User, BPStatus.Aktuell), FiBuParameter.GetFibuParameter(m.User)));
				Assert.Equal(5000m, Convert.ToDecimal(m.Db.getScalar("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=9000")));
				Assert.Equal("1 " + Jahresabschluss.Vorläufig.ID, Convert.ToString(m.Db.getScalar("SELECT CONCAT(bGesperrt, ' ', eJahresabschluss) FROM buchungsperiode WHERE PeriodeID=?",
					new Parameter("id", dezember))));
				Assert.Equal(BPStatus.LtzMonVorjahr, new BuchungPeriode(m.User, p[0]).PeriodeStatus);
			}
			finally
			{
				m.Db.nonquery("UPDATE geschaeftsjahr SET dateBeginn=?, dateEnde=? WHERE JahrID=?", new Parameter("beginn", new DateTime(2026, 1, 1)),
					new Parameter("ende", new DateTime(2026, 12, 31)), new Parameter("id", m.JahrID));
			}
		}

		/// <summary>The VAT pre-return layout of 2026: line 20 (base, column 1; tax, column 2) on revenue and VAT account.</summary>
		private void UStVAAufbau(SachKonto erlöse, SachKonto umsatzsteuer)
		{
			int basis = m.Db.InsertValues_ID("ustpositionen", new Parameter("aBezeichnung", "Umsätze 19 %"), new Parameter("UStZeile", 20), new Parameter("UStSpalte", 1),
				new Parameter("Kennzahl", 81), new Parameter("Jahr", 2026), new Parameter("eTyp", 0), new Parameter("eSKR", SachKontoRahmen.SKR03.ID));
			int steuer = m.Db.InsertValues_ID("ustpositionen", new Parameter("aBezeichnung", "Steuer 19 %"), new Parameter("UStZeile", 20), new Parameter("UStSpalte", 2),
				new Parameter("Kennzahl", 0), new Parameter("Jahr", 2026), new Parameter("eTyp", 0), new Parameter("eSKR", SachKontoRahmen.SKR03.ID));
			m.Db.InsertValues("ustvakontozuordnung", new Parameter("UStID", basis), new Parameter("SkID", erlöse.ID));
			m.Db.InsertValues("ustvakontozuordnung", new Parameter("UStID", steuer), new Parameter("SkID", umsatzsteuer.ID));
			m.Db.nonquery("UPDATE sachkonto SET bUSTVA=1 WHERE SachKontoID IN (" + erlöse.ID + "," + umsatzsteuer.ID + ")");
		}

		// Job: Rechnungswesen > Auswertungen > Umsatzsteuer > Umsatzsteuer - Voranmeldung: the return of a period
		// sums revenue and VAT booked in it (not those of the next period) and is saved with its positions.
		[Fact]
		public void VatReturnSumsTheTaxOfItsPeriodAndIsSaved()
		{
			int[] p = m.Neu((3, BPStatus.Aktuell), (4, BPStatus.Folgeperiode));
			m.Konto(1200, "Bank", KontoFunktion.Geldkonto);
			SachKonto erlöse = m.Konto(8400, "Erlöse 19 % USt", KontoFunktion.KeineUmsatzbuchung);
			SachKonto ust = m.Konto(1776, "Umsatzsteuer 19 %", KontoFunktion.KeineUmsatzbuchung);
			UStVAAufbau(erlöse, ust);
			Buchen(1200, 8400, 1000m, "AR-1");
			Buchen(1200, 1776, 190m, "AR-1");
			new BuchungPeriode(m.User, p[0]).PeriodeAbschliessen();
			Buchen(1200, 8400, 500m, "AR-2");
			Buchen(1200, 1776, 95m, "AR-2");
			using (PeriodenAbschluss.UStVAFormular form = new PeriodenAbschluss.UStVAFormular(m.User))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.PeriodeID = p[0];
				form.Berechnen();
				Assert.Equal(1000m, form.Meldung.UstVAListPos.Single(x => x.UStZeile == 20 && x.UStSpalte == 1).Betrag);
				Assert.Equal(190m, form.Meldung.UstVAListPos.Single(x => x.UStZeile == 20 && x.UStSpalte == 2).Betrag);
				form.Speichern();
			}
			Assert.Equal(3, Convert.ToInt32(m.Db.getScalar("SELECT Periode FROM ustva")));
			Assert.Equal(190m, Convert.ToDecimal(m.Db.getScalar("SELECT fpBetrag FROM ustvapositionen WHERE UStZeile=20 AND UStSpalte=2")));
		}

		/// <summary>A customer with his personal account.</summary>
		private int Kunde(int nummer, string firma)
		{
			int konto = m.Db.InsertValues_ID("personenkonto", new Parameter("fpUmsatzSollJahr", 0m));
			return m.Db.InsertValues_ID("kunden", new Parameter("Nummer", nummer), new Parameter("aFirm1", firma), new Parameter("AnschriftID", 1),
				new Parameter("eTyp", GeschäftspartnerTyp.Kunde.ID), new Parameter("KontoID", konto));
		}

		/// <summary>An open item of the customer from a booking of the period (debit: an invoice not yet paid).</summary>
		private int OffenerPosten(int kunde, int periode, string belegNr, decimal betrag, DateTime belegdatum)
		{
			int buchung = m.Db.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("aBuchungText", "Rechnung " + belegNr));
			return m.Db.InsertValues_ID("offene_posten", new Parameter("KundenID", kunde), new Parameter("BuchungID", buchung), new Parameter("eKontoArt", KontoArt.Kunde.ID),
				new Parameter("aBelegNr1", belegNr), new Parameter("fpUmsatzSoll", betrag), new Parameter("fpRestbetragSoll", betrag), new Parameter("eStatus", 1),
				new Parameter("dateBelegDatum", belegdatum), new Parameter("bMahnStatus", true));
		}

		private static string[] Belege(ListView liste, int spalte)
		{
			return liste.Items.Cast<ListViewItem>().Select(i => i.SubItems[spalte].Text).OrderBy(t => t).ToArray();
		}

		// Job: Rechnungswesen > Auswertungen > Offene Posten Listen: the customer with open items is listed, the list
		// shows his open items, narrowed to the items booked in the periods chosen; the customer chosen shows his.
		[Fact]
		public void OpenItemListShowsTheItemsOfThePeriodsChosen()
		{
			int[] p = m.Neu((3, BPStatus.Aktuell), (4, BPStatus.Folgeperiode));
			int kunde = Kunde(10001, "Müller KG");
			OffenerPosten(kunde, p[0], "AR-1", 119m, new DateTime(2026, 3, 10));
			OffenerPosten(kunde, p[1], "AR-2", 238m, new DateTime(2026, 4, 10));
			using (AuswertungModul.OffenePostenListenFormularA form = new AuswertungModul.OffenePostenListenFormularA(m.User))
			{
				form.Show();
				AuswertungModul.OffenePostenListenSuchPanelA suche = Feld<AuswertungModul.OffenePostenListenSuchPanelA>(form, "ucSuchPanel");
				AuswertungModul.OffenePostenSuchPanelA liste = Feld<AuswertungModul.OffenePostenSuchPanelA>(form, "ucoffenePostenSuchPanel");
				ListView posten = liste.OPListView;
				suche.SucheBeginnen();
				Assert.Equal(1, suche.KundenKontoListView.ItemCount);
				int beleg = Feld<ColumnHeader>(liste, "chBelegNR").Index;
				Assert.Equal(new[] { "AR-1", "AR-2" }, Belege(posten, beleg));
				suche.PeriodeVon = new BuchungPeriode(m.User, p[0]);
				suche.PeriodeBis = new BuchungPeriode(m.User, p[0]);
				suche.SucheBeginnen();
				Assert.Equal(new[] { "AR-1" }, Belege(posten, beleg));
				suche.KundenKontoListView.Items[0].Selected = true;
				Assert.Single(Feld<AuswertungModul.OffenePostenSuchPanelEinzelA>(form, "ucoffenePostenSuchPanelEinzel").OPListView.Items);
			}
		}

		// Offene Posten Listen: the list given a start and an end date shows only the items whose document date lies
		// between them.
		[Fact]
		public void OpenItemListGivenDatesShowsTheItemsDatedBetweenThem()
		{
			int[] p = m.Neu((3, BPStatus.Aktuell), (4, BPStatus.Folgeperiode));
			int kunde = Kunde(10001, "Müller KG");
			OffenerPosten(kunde, p[0], "AR-1", 119m, new DateTime(2026, 3, 10));
			OffenerPosten(kunde, p[1], "AR-2", 238m, new DateTime(2026, 4, 10));
			using (AuswertungModul.OffenePostenListenFormularA form = new AuswertungModul.OffenePostenListenFormularA(m.User))
			{
				form.Show();
				Feld<AuswertungModul.OffenePostenListenSuchPanelA>(form, "ucSuchPanel").SucheBeginnen();
				AuswertungModul.OffenePostenSuchPanelA liste = Feld<AuswertungModul.OffenePostenSuchPanelA>(form, "ucoffenePostenSuchPanel");
				liste.DatumVon = new FenvitoDate(new DateTime(2026, 4, 1));
				liste.DatumBis = new FenvitoDate(new DateTime(2026, 4, 30));
				liste.SucheBeginnen();
				Assert.Equal(new[] { "AR-2" }, Belege(liste.OPListView, Feld<ColumnHeader>(liste, "chBelegNR").Index));
			}
		}

		// Rule: at a key date in the past an item settled after it is still open with its full amount; today it
		// is not listed.
		[Fact]
		public void ItemSettledAfterTheKeyDateIsOpenAtIt()
		{
			int[] p = m.Neu((3, BPStatus.Aktuell), (4, BPStatus.Folgeperiode));
			int kunde = Kunde(10001, "Müller KG");
			int op = OffenerPosten(kunde, p[0], "AR-1", 119m, new DateTime(2026, 3, 10));
			m.Db.nonquery("UPDATE offene_posten SET fpRestbetragSoll=0, dateAusgleich=@d WHERE OPID=" + op, new Parameter("d", new DateTime(2026, 3, 20)));
			using (AuswertungModul.OffenePostenListenFormularA form = new AuswertungModul.OffenePostenListenFormularA(m.User))
			{
				form.Show();
				AuswertungModul.OffenePostenListenSuchPanelA suche = Feld<AuswertungModul.OffenePostenListenSuchPanelA>(form, "ucSuchPanel");
				AuswertungModul.OffenePostenSuchPanelA liste = Feld<AuswertungModul.OffenePostenSuchPanelA>(form, "ucoffenePostenSuchPanel");
				suche.SucheBeginnen();
				Assert.Empty(liste.OPListView.Items);
				suche.AuswertungsdatumVergangenheit = new ZephirDate(new DateTime(2026, 3, 15));
				suche.SucheBeginnen();
				ListViewItem posten = Assert.Single(liste.OPListView.Items.Cast<ListViewItem>());
				Assert.Equal((-119m).ToString("n2"), posten.SubItems[Feld<ColumnHeader>(liste, "chOP").Index].Text);
			}
		}

		// Job: Rechnungswesen > Auswertungen > Bilanz: the screen opens on the current period; the balance sheet of
		// the period puts each account's balance on its position and sums the assets.
		[Fact]
		public void BalanceSheetSumsTheAccountsOfItsPositions()
		{
			int[] p = m.Neu((3, BPStatus.Aktuell), (4, BPStatus.Folgeperiode));
			SachKonto bank = m.Konto(1200, "Bank", KontoFunktion.Geldkonto);
			SachKonto kasse = m.Konto(1000, "Kasse", KontoFunktion.Geldkonto);
			SachKonto kapital = m.Konto(800, "Gezeichnetes Kapital", KontoFunktion.KeineUmsatzbuchung);
			int geld = m.Db.InsertValues_ID("bilanzaufbau", new Parameter("eSeite", (int)BilanzSeite.Aktiva), new Parameter("aBezeichnung", "Flüssige Mittel"),
				new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			int ek = m.Db.InsertValues_ID("bilanzaufbau", new Parameter("eSeite", (int)BilanzSeite.Passiva), new Parameter("aBezeichnung", "Eigenkapital"),
				new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			m.Db.nonquery("UPDATE sachkonto SET Bilanz1=" + geld + " WHERE SachKontoID IN (" + bank.ID + "," + kasse.ID + ")");
			m.Db.nonquery("UPDATE sachkonto SET Bilanz2=" + ek + " WHERE SachKontoID=" + kapital.ID);
			Buchen(1200, 800, 5000m, "EK-1");
			Buchen(1000, 1200, 300m, "KA-1");
			using (AuswertungModul.BilanzStartFormular form = new AuswertungModul.BilanzStartFormular(m.User, true))
			{
				form.Show();
				FiBuModul.Buchungsperiode.BuchPeriodePicker monat = Feld<FiBuModul.Buchungsperiode.BuchPeriodePicker>(form, "ucMonat");
				monat.PeriodeID = p[0];
				FiBuModul.AuswertungsAufbau.Bilanz.Bilanzposition.BilanzLaden(monat.PeriodeID, monat.PeriodeID, AuswertungModul.AuswertungsBereich.Alle);
			}
			Assert.Equal(5000m, Convert.ToDecimal(m.Db.getScalar("SELECT fpWert1 FROM bilanzaufbau WHERE BilanzpositionID=" + geld)));
			Assert.Equal(5000m, Convert.ToDecimal(m.Db.getScalar("SELECT fpWert1 FROM bilanzaufbau WHERE BilanzpositionID=" + ek)));
		}
	}
}
