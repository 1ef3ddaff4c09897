using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The evaluations on the booking chain (journal, cost-centre sheets), each screen created as its menu handler
	/// creates it, on a client with a set-up bookkeeping (fibuparameter row; the FiBu statics reset before and after,
	/// so no set-up message box pops up).
	/// </summary>
	public sealed class AuswertungMandant : IDisposable
	{
		public readonly FiBuMandant M = new FiBuMandant();
		public readonly int JahrID;
		public readonly int PeriodeID;
		public readonly int SitzungID;

		public AuswertungMandant()
		{
			JahrID = Convert.ToInt32(M.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			M.Db.Conn.nonquery("UPDATE fibuparameter SET bEingerichtet=1");
			M.Db.Conn.nonquery("UPDATE geschaeftsjahr SET eJahrTyp=" + JahrTyp.Aktuell.ID);
			PeriodeID = M.Db.Conn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", JahrID), new Parameter("Monat", 3),
				new Parameter("Jahr", 2026), new Parameter("Nummer", 3), new Parameter("Quartal", 1),
				new Parameter("aBezeichnung", "03/2026"), new Parameter("eStatus", BPStatus.Aktuell.ID), new Parameter("bGesperrt", false));
			SitzungID = 1;
			M.Db.Conn.InsertValues("sitzung", new Parameter("SitzungID", SitzungID), new Parameter("Nummer", 1),
				new Parameter("PeriodeID", PeriodeID), new Parameter("aBezeichnung", "Sitzung 1"));
			Zurücksetzen();
		}

		/// <summary>The cached parameters, periods and tax keys of the FiBu classes are dropped.</summary>
		public static void Zurücksetzen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		/// <summary>A posted booking (batch mark 1, not printed) of the session, with its one booking line.</summary>
		public int Buchung(int nummer, int soll, int haben, decimal betrag, int kostenstelleID = 0, int herkunft = 0, bool gedruckt = false)
		{
			int id = M.Db.Conn.InsertValues_ID("buchung", new Parameter("Nummer", nummer), new Parameter("eHerkunft", herkunft), new Parameter("KontoSoll", soll),
				new Parameter("KontoHaben", haben), new Parameter("fpBetrag", betrag), new Parameter("SitzungID", SitzungID),
				new Parameter("PeriodeID", PeriodeID), new Parameter("eStapelKennzeichen", 1), new Parameter("bGedruckt", gedruckt),
				new Parameter("dateAktDatum", new DateTime(2026, 3, 10)), new Parameter("dateBelegDatum", new DateTime(2026, 3, 9)),
				new Parameter("aBuchungText", "Buchung " + nummer), new Parameter("SteuerschluesselID1", 1));
			M.Db.Conn.InsertValues("buchungsvorgang", new Parameter("BuchungID", id), new Parameter("Nummer", nummer),
				new Parameter("Konto", soll), new Parameter("GegenKonto", haben), new Parameter("fpUmsatzSoll", betrag),
				new Parameter("aBuchungsText", "Buchung " + nummer), new Parameter("SteuerschluesselID", 1),
				new Parameter("KostenstelleID", kostenstelleID));
			return id;
		}

		/// <summary>A ledger account of the chart, saved through the program's SachKonto.</summary>
		public void Sachkonto(int nummer, string bezeichnung)
		{
			FiBuModul.Sachkonto.SachKonto konto = new FiBuModul.Sachkonto.SachKonto();
			konto.KontoNr = nummer;
			konto.Bezeichnung = bezeichnung;
			konto.Save_and_LeaveEditmode();
		}

		public void Dispose()
		{
			M.Dispose();
			Zurücksetzen();
		}
	}

	public class AuswertungTests
	{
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

		// Job: Rechnungswesen > Auswertungen > Buchungsjournal: the journal of the business year lists the two
		// posted bookings not yet printed, line by line with their amounts.
		[Fact]
		public void JournalListsThePostedBookings()
		{
			using (AuswertungMandant a = new AuswertungMandant())
			{
				a.Buchung(1, 1200, 8400, 119m);
				a.Buchung(2, 4400, 1200, 50m);
				using (AuswertungModul.BuchungsjournalFormular form = new AuswertungModul.BuchungsjournalFormular(a.M.User))
				{
					form.Show();
					AuswertungModul.BuchungsjournalSuchPanel panel = Feld<AuswertungModul.BuchungsjournalSuchPanel>(form, "ucSuchPanel");
					// the year is chosen as the user chooses it
					Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(panel, "cobJahr").SetSelectedValueDBKey(a.JahrID);
					panel.SucheBeginnen();
					ListView liste = panel.DetailBuchungListView;
					Assert.Equal(2, liste.Items.Count);
					Assert.Equal("119.00", liste.Items[0].SubItems[Feld<ColumnHeader>(panel, "chUmsatzSoll").Index].Text.Replace(",", "."));
				}
			}
		}
			// Job: Rechnungswesen > Auswertungen > Kostenstellen und -träger: choosing a cost centre lists its bookings
		// of the current period and totals their debit turnover.
		[Fact]
		public void CostCentreSheetListsItsBookingsAndTotal()
		{
			using (AuswertungMandant a = new AuswertungMandant())
			{
				a.M.Db.Conn.InsertValues("sachkonto", new Parameter("Nummer", 4400), new Parameter("aBezeichnung", "Bürobedarf"),
					new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
				int kst = a.M.Db.Conn.InsertValues_ID("kostenstelle", new Parameter("Nummer", 100), new Parameter("aName", "Verwaltung"),
					new Parameter("eTyp", FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle.ID), new Parameter("bAktiv", true));
				a.Buchung(1, 4400, 1200, 80m, kst);
				a.Buchung(2, 4400, 1200, 20m, kst);
				a.Buchung(3, 4400, 1200, 500m);
				using (AuswertungModul.KstKontenblätterFormular form = new AuswertungModul.KstKontenblätterFormular(a.M.User))
				{
					form.Show();
					AuswertungModul.KstKontenSuchPanel suche = Feld<AuswertungModul.KstKontenSuchPanel>(form, "ucSuchPanel");
					suche.SucheBeginnen();
					Assert.Single(suche.KostenstelleListView.Items);
					suche.KostenstelleListView.Items[0].Selected = true;
					AuswertungModul.KstKontenblätterSuchPanel blatt = Feld<AuswertungModul.KstKontenblätterSuchPanel>(form, "ucKontenblätterSuchPanel");
					Assert.Equal(2, Feld<ListView>(blatt, "lvKontenblätterListView").Items.Count);
					Assert.Equal(-100m, Feld<FiBuModul.BetragAnzeigePicker>(blatt, "tbUSAP").Betrag);
				}
			}
		}
		// Job: Rechnungswesen > Auswertungen > Kostenstellen und -träger, tab Kostenträger: the search text entered narrows the
		// cost objects listed, as on the cost-centre tab (all were listed whatever was entered).
		[Fact]
		public void CostObjectListTakesTheSearchText()
		{
			using (AuswertungMandant a = new AuswertungMandant())
			{
				foreach (var (nummer, name) in new[] { (700, "Projekt Nord"), (701, "Projekt Süd") })
					a.M.Db.Conn.InsertValues("kostenstelle", new Parameter("Nummer", nummer), new Parameter("aName", name),
						new Parameter("eTyp", FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger.ID), new Parameter("bAktiv", true));
				using (AuswertungModul.KstKontenblätterFormular form = new AuswertungModul.KstKontenblätterFormular(a.M.User))
				{
					form.Show();
					AuswertungModul.KstKontenSuchPanel suche = Feld<AuswertungModul.KstKontenSuchPanel>(form, "ucSuchPanel");
					Feld<TabControl>(suche, "tabControl1").SelectedTab = Feld<TabPage>(suche, "tpKostenträger");
					Feld<Control>(suche, "tbSuchText").Text = "Süd";
					suche.SucheBeginnen();
					Assert.Equal(new[] { "701" }, suche.KostenträgerListView.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
				}
			}
		}
			// Job: Rechnungswesen > Auswertungen > Kontenblätter: choosing a ledger account shows its account sheet, the
		// bookings of the period, and the period's debit turnover.
		[Fact]
		public void AccountSheetShowsTheAccountsBookingsAndTurnover()
		{
			using (AuswertungMandant a = new AuswertungMandant())
			{
				a.Sachkonto(4400, "Bürobedarf");
				a.Buchung(1, 4400, 1200, 80m);
				a.Buchung(2, 4400, 1200, 20m);
				a.Buchung(3, 4500, 1200, 500m);
				using (AuswertungModul.KontenblätterFormular form = new AuswertungModul.KontenblätterFormular(a.M.User))
				{
					form.Show();
					AuswertungModul.KontenblätterSuchPanel blatt = Konto(form, 4400);
					Assert.Equal(2, blatt.KontenblätterListView.Items.Count);
					Assert.Equal(-100m, Feld<FiBuModul.BetragAnzeigePicker>(blatt, "tbUSAP").Betrag);
					// the debit turnover and the balance of an expense account show on the Soll side
					foreach (string feld in new[] { "tbUSAP", "tbSaldoAktuell" })
						Assert.EndsWith(" " + KontoSeite.Soll.Bezeichnung, Feld<TextBox>(Feld<FiBuModul.BetragAnzeigePicker>(blatt, feld), "tbBetrag").Text);
				}
			}
		}

		// Rule (Kontenblätter): the account list shows the year's debit and credit turnover as amounts.
		[Fact]
		public void AccountListShowsTheYearsTurnoverAsAmounts()
		{
			using (AuswertungMandant a = new AuswertungMandant())
			{
				a.Sachkonto(4400, "Bürobedarf");
				a.M.Db.Conn.nonquery("UPDATE sachkonto SET fpUmsatzSollJahr=1234.5 WHERE Nummer=4400");
				using (AuswertungModul.KontenblätterFormular form = new AuswertungModul.KontenblätterFormular(a.M.User))
				{
					form.Show();
					AuswertungModul.KontenSuchPanel suche = Feld<AuswertungModul.KontenSuchPanel>(form, "ucSuchPanel");
					suche.SucheBeginnen();
					Assert.Equal(1234.5m.ToString("n2"), suche.SachKontoListView.Items[0].SubItems[Feld<ColumnHeader>(suche, "chUmsatzSoll").Index].Text);
				}
			}
		}

		/// <summary>The account of the given number is chosen in the account search, as the user chooses it.</summary>
		private static AuswertungModul.KontenblätterSuchPanel Konto(AuswertungModul.KontenblätterFormular form, int nummer)
		{
			AuswertungModul.KontenSuchPanel suche = Feld<AuswertungModul.KontenSuchPanel>(form, "ucSuchPanel");
			suche.SucheBeginnen();
			ListView konten = suche.SachKontoListView;
			for (int i = 0; i < konten.VirtualListSize; i++)
				if (konten.Items[i].Text == nummer.ToString())
					konten.Items[i].Selected = true;
			return Feld<AuswertungModul.KontenblätterSuchPanel>(form, "ucKontenblätterSuchPanel");
		}

		// Job: Rechnungswesen > Auswertungen > Kontenblätter, tabs Kunden and Lieferanten: a click on the
		// customer's or supplier's account shows its sheet, its booking and the period's debit turnover.
		[Fact]
		public void PartnerAccountChosenOnItsTabShowsItsSheet()
		{
			using (AuswertungMandant a = new AuswertungMandant())
			{
				foreach (var (nummer, typ) in new[] { (10000, GeschäftspartnerTyp.Kunde), (70000, GeschäftspartnerTyp.Lieferant) })
				{
					a.M.Db.Conn.InsertValues("kunden", new Parameter("KundenID", nummer), new Parameter("Nummer", nummer), new Parameter("aFirm1", "Partner " + nummer),
						new Parameter("eTyp", typ.ID), new Parameter("KontoID", a.M.Db.Conn.InsertValues_ID("personenkonto", new Parameter("fpUmsatzSollJahr", 119m))));
					a.Buchung(nummer, nummer, 8400, 119m);
				}
				using (AuswertungModul.KontenblätterFormular form = new AuswertungModul.KontenblätterFormular(a.M.User))
				{
					form.Show();
					AuswertungModul.KontenSuchPanel suche = Feld<AuswertungModul.KontenSuchPanel>(form, "ucSuchPanel");
					AuswertungModul.KontenblätterSuchPanel blatt = Feld<AuswertungModul.KontenblätterSuchPanel>(form, "ucKontenblätterSuchPanel");
					foreach (var (reiter, liste) in new[] { (suche.tpKunden, suche.KundenKontoListView), (suche.tpLieferanten, suche.LieferantenKontoListView) })
					{
						Feld<TabControl>(suche, "tabControl1").SelectedTab = reiter;
						liste.Items[0].Selected = true;
						ListViewItem zeile = Assert.Single(blatt.KontenblätterListView.Items.Cast<ListViewItem>());
						Assert.Equal(liste.Items[0].Text, zeile.SubItems[Feld<ColumnHeader>(blatt, "chBuchNr").Index].Text);
						Assert.Equal(-119m, Feld<FiBuModul.BetragAnzeigePicker>(blatt, "tbUSAP").Betrag);
						Assert.Equal(-119m, Feld<FiBuModul.BetragAnzeigePicker>(blatt, "tbUSAJ").Betrag);
					}
				}
			}
		}

		// Rule: the carry-forward (origin 4) stands on the account sheet but is left out of the period turnover.
		[Fact]
		public void AccountSheetTurnoverLeavesOutTheCarryForward()
		{
			using (AuswertungMandant a = new AuswertungMandant())
			{
				a.Sachkonto(4400, "Bürobedarf");
				a.Buchung(1, 4400, 9000, 1000m, herkunft: (int)Herkunft.SV);
				a.Buchung(2, 4400, 1200, 30m);
				using (AuswertungModul.KontenblätterFormular form = new AuswertungModul.KontenblätterFormular(a.M.User))
				{
					form.Show();
					AuswertungModul.KontenblätterSuchPanel blatt = Konto(form, 4400);
					Assert.Equal(2, blatt.KontenblätterListView.Items.Count);
					Assert.Equal(-30m, Feld<FiBuModul.BetragAnzeigePicker>(blatt, "tbUSAP").Betrag);
				}
			}
		}

		// Job: Rechnungswesen > Vortragsbuchung, then Auswertungen > Summen- und Saldenliste: the bank's
		// opening balance 500,00 booked against 9000 stands in the Vortrag column, and with the month's 188,00 debit the
		// balance is 688,00 debit; the account sheet shows the carry-forward too.
		[Fact]
		public void OpeningBalanceBookedStandsInTheCarryForwardOfTheTrialBalance()
		{
			using (BuchungTests.Buchhaltung b = new BuchungTests.Buchhaltung())
			using (AuswertungModul.SummenSaldenSuchPanel panel = new AuswertungModul.SummenSaldenSuchPanel())
			{
				// the carry-forward accounts of the set-up (ledger, customers, suppliers)
				foreach (var (feld, nummer) in new[] { ("SK", 9000), ("Ku", 9008), ("Li", 9009) })
					b.M.Db.Conn.nonquery("UPDATE fibuparameter SET KontoSaldenvortrag" + feld + "=" + BuchungTests.Buchhaltung.Konto(nummer, "Saldenvorträge", KontoFunktion.KeineUmsatzbuchung).ID);
				BuchungTests.Buchhaltung.Zurücksetzen();
				ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(b.User);
				foreach (var (form, gegen, betrag) in new (BuchungModul.StandardbuchungFormular, int, decimal)[] {
					(new BuchungModul.VortragsbuchungFormular(), 9000, 500m), (new BuchungModul.StandardbuchungFormular(b.User, 0, null), 8400, 188m) })
					using (form)
					{
						form.Show();
						BuchungTests.Aufrufen(form, "Neu");
						BuchungTests.Feld<FiBuModul.KontoPicker>(form, "ucKontoSoll").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(1200);
						BuchungTests.Feld<FiBuModul.KontoPicker>(form, "ucKontoHaben").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(gegen);
						BuchungTests.Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag").Value = betrag;
						BuchungTests.Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "tbBelegdatum").Value = new DateTime(2026, 3, 10);
						BuchungTests.Feld<Control>(form, "tbBelegNr1").Text = "B-" + gegen;
						BuchungTests.Feld<Control>(form, "cobBuchText").Text = "Buchung";
						BuchungTests.Feld<ReWeModul.Sitzung.SitzungPicker>(form, "ucSitzung1").Sitzung = sitzung;
						Assert.True((bool)BuchungTests.Aufrufen(form, "FeldCheck") && (bool)BuchungTests.Aufrufen(form, "Verbuchen"));
					}
				panel.User = b.User;
				((RadioButton)panel.Controls.Find("raSachkonten", true)[0]).Checked = true;
				panel.PeriodeVon.BuchPeriode = panel.PeriodeBis.BuchPeriode = new BuchungPeriode(b.User, b.März);
				panel.SucheBeginnen();
				System.Data.DataRow bank = panel.DataSet.Tables[0].Select("Konto = 1200")[0];
				Assert.Equal(new[] { 500m, 188m, 688m }, new[] { bank["SVSoll"], bank["Soll"], bank["SaldoSoll"] }.Select(Convert.ToDecimal).ToArray());
				Assert.Equal(-688m, FiBuModul.Sachkonto.SachKonto.SachKontoLaden(1200).SaldoAktuell);
			}
		}

		// Rule: the journal lists only bookings not yet printed; a printed one comes again only through the number range.
		[Fact]
		public void JournalLeavesOutPrintedBookingsUnlessTheirNumbersAreChosen()
		{
			using (AuswertungMandant a = new AuswertungMandant())
			{
				a.Buchung(1, 1200, 8400, 119m, gedruckt: true);
				a.Buchung(2, 4400, 1200, 50m);
				using (AuswertungModul.BuchungsjournalFormular form = new AuswertungModul.BuchungsjournalFormular(a.M.User))
				{
					form.Show();
					AuswertungModul.BuchungsjournalSuchPanel panel = Feld<AuswertungModul.BuchungsjournalSuchPanel>(form, "ucSuchPanel");
					Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(panel, "cobJahr").SetSelectedValueDBKey(a.JahrID);
					panel.SucheBeginnen();
					Assert.Single(panel.DetailBuchungListView.Items);
					Assert.Equal("2", panel.DetailBuchungListView.Items[0].SubItems[Feld<ColumnHeader>(panel, "chNummer").Index].Text);

					Feld<CheckBox>(panel, "cbWiederholung").Checked = true;
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(panel, "tbVon").Value = 1;
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(panel, "tbBis").Value = 1;
					panel.SucheBeginnen();
					Assert.Single(panel.DetailBuchungListView.Items);
					Assert.Equal("1", panel.DetailBuchungListView.Items[0].SubItems[Feld<ColumnHeader>(panel, "chNummer").Index].Text);
				}
			}
		}
	}
}
