using System;
using System.Linq;
using DatabaseLibrary;
using FiBuModul.Sachkonto;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The Rechnungswesen evaluations on the first client as the README makes it (erster_mandant.sql).
	/// </summary>
	public class AuswertungenRechnungswesenTests
	{
		// Job: Rechnungswesen > Auswertungen > Gewinn- und Verlustrechnung on the first client: after a cash
		// sale and a receivable paid into the petty cash, in SKR 03 and in SKR 04, every booked account has its GuV line or
		// Bilanz position, so the statement is made and shows the revenue.
		[Fact]
		public void ProfitAndLossIsMadeAfterBookingsOnCashReceivablesAndTax()
		{
			using (MenueFixture frisch = new MenueFixture())
			{
				DB_Connection db = frisch.User.Datenbankverbindung;
				foreach (var (skr, konten) in new[] { (3, new[] { 1000, 8400, 1776, 1001, 1400 }), (4, new[] { 1600, 4400, 3806, 1601, 1200 }) })
				{
					db.nonquery("UPDATE fibuparameter SET eSKR=" + skr);
					AuswertungMandant.Zurücksetzen();
					int buchung = db.InsertValues_ID("buchung", new Parameter("PeriodeID", 1), new Parameter("eStapelKennzeichen", 1));
					foreach (var (konto, soll, haben) in new[] { (konten[0], 119m, 0m), (konten[1], 0m, 100m), (konten[2], 0m, 19m), (konten[3], 50m, 0m), (konten[4], 0m, 50m) })
						db.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("KontoID", SachKonto.SachKontoLaden(konto).ID), new Parameter("Konto", konto),
							new Parameter("eKontoArtKonto", FiBuModul.Base.KontoArt.Sachkonto.ID), new Parameter("fpUmsatzSoll", soll), new Parameter("fpUmsatzHaben", haben));
					AuswertungModul.GuVRechnung guv = new AuswertungModul.GuVRechnung(frisch.User, new FiBuModul.Buchungsperiode.BuchungPeriode(frisch.User, 1), null, -1, -1);
					Assert.Equal(100m, guv.Z1);
				}
				AuswertungMandant.Zurücksetzen();
			}
		}

		// Gewinn- und Verlustrechnung: a booking period chosen, then the business year: the statement is the year's, and
		// the month is no longer what the print names.
		[Fact]
		public void BusinessYearChosenAfterAPeriodIsWhatThePrintNames()
		{
			using (MenueFixture frisch = new MenueFixture())
			using (AuswertungModul.GuVFormular form = new AuswertungModul.GuVFormular(frisch.User))
			{
				form.Show();
				AuswertungModul.GuVSuchPanel suche = (AuswertungModul.GuVSuchPanel)form.GetType().GetField("ucSuchPanel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
				suche.PeriodeListView.Items[1].Selected = true;
				Assert.NotNull(form.aktBuchungsperiode);
				suche.tcGuV.SelectedIndex = 1;
				suche.GeschäftsjahrListView.Items[0].Selected = true;
				Assert.NotNull(form.aktJahr);
				Assert.Null(form.aktBuchungsperiode);
			}
		}

		// Rechnungswesen > Auswertungen > Offene Posten Listen with Stichtag 15.12.2026: an item of 1.190,00 paid 500,00 on
		// 16.12.2026 (its payment, assignment and booking as the booking writes them) shows the 1.190,00 open that day, not 690,00.
		[Fact]
		public void OpenItemListShowsTheRestOnTheKeyDate()
		{
			using (MenueFixture frisch = new MenueFixture())
			{
				DB_Connection db = frisch.User.Datenbankverbindung;
				int kunde = db.InsertValues_ID("kunden", new Parameter("Nummer", 10001), new Parameter("aFirm1", "Müller KG"), new Parameter("AnschriftID", 1), new Parameter("eTyp", 1),
					new Parameter("KontoID", db.InsertValues_ID("personenkonto", new Parameter("fpUmsatzSollJahr", 0m))));
				int op = db.InsertValues_ID("offene_posten", new Parameter("KundenID", kunde), new Parameter("aBelegNr1", "AR-2"), new Parameter("fpUmsatzSoll", 1190m),
					new Parameter("fpRestbetragSoll", 690m), new Parameter("eStatus", 1), new Parameter("dateBelegDatum", new DateTime(2026, 12, 1)));
				int zahlung = db.InsertValues_ID("zahlung", new Parameter("bVerbucht", true));
				db.InsertValues("buchung", new Parameter("ZahlungID", zahlung), new Parameter("fpBetrag", 500m), new Parameter("dateBelegDatum", new DateTime(2026, 12, 16)));
				db.InsertValues("opzahlungzuordnung", new Parameter("OPID", op), new Parameter("fpZahlungsBetrag", 500m),
					new Parameter("ZahlungspositionID", db.InsertValues_ID("zahlungsposition", new Parameter("ZahlungID", zahlung), new Parameter("fpBetrag", 500m))));
				using (AuswertungModul.OffenePostenListenFormularA form = new AuswertungModul.OffenePostenListenFormularA(frisch.User))
				{
					form.Show();
					Func<object, string, object> feld = (o, n) => o.GetType().GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
					AuswertungModul.OffenePostenListenSuchPanelA suche = (AuswertungModul.OffenePostenListenSuchPanelA)feld(form, "ucSuchPanel");
					AuswertungModul.OffenePostenSuchPanelA liste = (AuswertungModul.OffenePostenSuchPanelA)feld(form, "ucoffenePostenSuchPanel");
					suche.AuswertungsdatumVergangenheit = new ZephirDate(new DateTime(2026, 12, 15));
					suche.SucheBeginnen();
					Assert.Equal((-1190m).ToString("n2"), liste.OPListView.Items[0].SubItems[((System.Windows.Forms.ColumnHeader)feld(liste, "chOP")).Index].Text);
				}
			}
		}

		// Offene Posten Listen: RE-1 of 72,55, part-paid 30,00 on 18.12.2026, its customer chosen (Einzelnachweis: today's
		// rest 42,55); then "Stichtag" ticked with 17.12.2026: the Einzelnachweis and the list show the 72,55 open that day
		// at once, without a search or a tab switch; unticked, today's rest again.
		[Fact]
		public void KeyDateSetAfterTheCustomerIsChosenShowsTheRestOnThatDay()
		{
			using (MenueFixture frisch = new MenueFixture())
			{
				DB_Connection db = frisch.User.Datenbankverbindung;
				int kunde = db.InsertValues_ID("kunden", new Parameter("Nummer", 10001), new Parameter("aFirm1", "Meier GmbH"), new Parameter("AnschriftID", 1), new Parameter("eTyp", 1),
					new Parameter("KontoID", db.InsertValues_ID("personenkonto", new Parameter("fpUmsatzSollJahr", 72.55m))));
				int op = db.InsertValues_ID("offene_posten", new Parameter("KundenID", kunde), new Parameter("aBelegNr1", "RE-1"), new Parameter("fpUmsatzSoll", 72.55m),
					new Parameter("fpRestbetragSoll", 42.55m), new Parameter("eStatus", 1), new Parameter("dateBelegDatum", new DateTime(2026, 12, 10)));
				int zahlung = db.InsertValues_ID("zahlung", new Parameter("bVerbucht", true));
				db.InsertValues("buchung", new Parameter("ZahlungID", zahlung), new Parameter("fpBetrag", 30m), new Parameter("dateBelegDatum", new DateTime(2026, 12, 18)));
				db.InsertValues("opzahlungzuordnung", new Parameter("OPID", op), new Parameter("fpZahlungsBetrag", 30m),
					new Parameter("ZahlungspositionID", db.InsertValues_ID("zahlungsposition", new Parameter("ZahlungID", zahlung), new Parameter("fpBetrag", 30m))));
				using (AuswertungModul.OffenePostenListenFormularA form = new AuswertungModul.OffenePostenListenFormularA(frisch.User))
				{
					form.Show();
					Func<object, string, object> feld = (o, n) => o.GetType().GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
					AuswertungModul.OffenePostenListenSuchPanelA suche = (AuswertungModul.OffenePostenListenSuchPanelA)feld(form, "ucSuchPanel");
					AuswertungModul.OffenePostenSuchPanelA liste = (AuswertungModul.OffenePostenSuchPanelA)feld(form, "ucoffenePostenSuchPanel");
					AuswertungModul.OffenePostenSuchPanelEinzelA einzel = (AuswertungModul.OffenePostenSuchPanelEinzelA)feld(form, "ucoffenePostenSuchPanelEinzel");
					Func<string> einzelRest = () => einzel.OPListView.Items[0].SubItems[((System.Windows.Forms.ColumnHeader)feld(einzel, "chOP")).Index].Text;
					suche.KundenKontoListView.FindByTag(kunde).Selected = true;
					Assert.Equal((-42.55m).ToString("n2"), einzelRest());
					((System.Windows.Forms.CheckBox)feld(suche, "cbVergangenheit")).Checked = true;
					((WindowsControlLibrary.BaseControls.ZephirDatePicker)feld(suche, "dtVergangenheit")).Value = new DateTime(2026, 12, 17);
					Assert.Equal((-72.55m).ToString("n2"), einzelRest());
					Assert.Equal((-72.55m).ToString("n2"), liste.OPListView.Items[0].SubItems[((System.Windows.Forms.ColumnHeader)feld(liste, "chOP")).Index].Text);
					((System.Windows.Forms.CheckBox)feld(suche, "cbVergangenheit")).Checked = false;
					Assert.Equal((-42.55m).ToString("n2"), einzelRest());
				}
			}
		}

		// Summen- und Saldenlisten, Sachkonten of 01/2026: "2" typed into the month of "bis" and the period left with Tab
		// (to the year, and on out of the field) lists the bookings up to 02/2026 (Kasse: 119,00 of January and 238,00 of
		// February in Summen Soll).
		[Fact]
		public void PeriodTypedAndLeftWithTabReloadsTheList()
		{
			using (MenueFixture frisch = new MenueFixture())
			{
				DB_Connection db = frisch.User.Datenbankverbindung;
				db.nonquery("UPDATE fibuparameter SET bEingerichtet=1");
				frisch.Anmelden();
				foreach (var (periode, betrag) in new[] { (1, 119m), (2, 238m) })
				{
					int buchung = db.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("eStapelKennzeichen", 1));
					foreach (var (konto, soll, haben) in new[] { (1000, betrag, 0m), (8400, 0m, betrag) })
						db.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("KontoID", SachKonto.SachKontoLaden(konto).ID), new Parameter("Konto", konto),
							new Parameter("eKontoArtKonto", FiBuModul.Base.KontoArt.Sachkonto.ID), new Parameter("fpUmsatzSoll", soll), new Parameter("fpUmsatzHaben", haben));
				}
				using (AuswertungModul.SummenSaldenFormular form = new AuswertungModul.SummenSaldenFormular(frisch.User))
				{
					form.Show();
					Func<object, string, object> feld = (o, n) => o.GetType().GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
					AuswertungModul.SummenSaldenSuchPanel suche = (AuswertungModul.SummenSaldenSuchPanel)feld(form, "ucSuchPanel");
					((System.Windows.Forms.RadioButton)feld(suche, "raSachkonten")).Checked = true;
					Func<string> kasseSoll = () => suche.SummenSaldenListView.Items.Cast<System.Windows.Forms.ListViewItem>().First(i => i.Text == "1000")
						.SubItems[((System.Windows.Forms.ColumnHeader)feld(suche, "chSumSoll")).Index].Text;
					Assert.Equal(119m.ToString("n2"), kasseSoll());
					FiBuModul.Buchungsperiode.BuchPeriodePicker bis = (FiBuModul.Buchungsperiode.BuchPeriodePicker)feld(suche, "ucZeitraumBis");
					System.Windows.Forms.Control monat = (System.Windows.Forms.Control)feld(bis, "tbBuchMonat");
					monat.Focus();
					monat.Text = "2";
					// Tab, as the form takes it: the next control in the tab order
					System.Windows.Forms.Control jahr = (System.Windows.Forms.Control)feld(bis, "tbBuchJahr");
					form.SelectNextControl(monat, true, true, true, true);
					Assert.True(jahr.Focused);
					form.SelectNextControl(jahr, true, true, true, true);
					Assert.Equal(2, bis.BuchPeriode.Monat);
					Assert.Equal(357m.ToString("n2"), kasseSoll());
				}
			}
		}
	}
}
