using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Sachkonto;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The VAT of the first client as the README makes it: the shipped accounts that the shipped tax
	/// keys name carry those keys, and the client holds the positions of the VAT pre-return its keys book.
	/// </summary>
	public class ErsterMandantUStTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public ErsterMandantUStTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static object Aufrufen(object o, string name)
		{
			return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(o, null);
		}

		private static T Feld<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		private decimal Summe(string spalte, int konto)
		{
			return Convert.ToDecimal(mandant.User.Datenbankverbindung.getScalar("SELECT IFNULL(SUM(" + spalte + "), 0) FROM buchungsvorgang WHERE Konto=@Konto",
				new Parameter("Konto", konto)));
		}

		// Rechnungswesen > Kassenbuchung: "Barverkauf" 119,00 on the shipped revenue account 8400 takes its
		// key 19 and, once the sheet is booked, books 100,00 to 8400 and 19,00 to the VAT account 1776 (119,00 to the cash).
		[Fact]
		public void CashSaleOnTheShippedRevenueAccountIsBookedWithItsVat()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			int kassenbuch = db.InsertValues_ID("kassenbuch", new Parameter("Nummer", 1), new Parameter("aBezeichnung", "Hauptkasse"), new Parameter("JahrID", 1),
				new Parameter("KontoID", SachKonto.SachKontoLaden(1000).ID), new Parameter("fpAnfangsbestand", 0m), new Parameter("fpEndbestand", 0m));
			using (BuchungModul.KassenblattFormular kasse = new BuchungModul.KassenblattFormular(mandant.User))
			{
				kasse.Show();
				// the mask's right given by hand (without its licence it stores nothing)
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(kasse.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, kasse);
				kasse.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, kassenbuch);
				Aufrufen(kasse, "Neu");
				Feld<Control>(kasse, "tbBuchungstext").Text = "Barverkauf";
				Feld<SachKontoPicker>(kasse, "ucGegenkonto").Konto = SachKonto.SachKontoLaden(8400);
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(kasse, "tbBetrag").Value = 119m;
				Assert.True((bool)Aufrufen(kasse, "BelegErfassen"));
				Assert.True(FinanzJobsTests.Verbuchen(kasse, new ReWeModul.Sitzung.Sitzung(mandant.User)));
			}
			Assert.Equal(100m, Summe("fpUmsatzHaben", 8400));
			Assert.Equal(19m, Summe("fpUmsatzHaben", 1776));
			Assert.Equal(119m, Summe("fpUmsatzSoll", 1000));
		}

		// Rechnungswesen > Auswertungen > Umsatzsteuer > Umsatzsteuer-Voranmeldung, Monatlich, Berechnen: the
		// return of 02 sums that month's bookings on the shipped accounts (not January's): turnover 19 % (Kz 81) and its
		// tax, input tax (Kz 66) and the amount due (Kz 83).
		[Fact]
		public void VatReturnOfAMonthShowsItsTurnoverAndTax()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			Action<int, int, decimal, decimal> buchen = (periode, nummer, soll, haben) => db.InsertValues("buchungsvorgang",
				new Parameter("BuchungID", db.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("eStapelKennzeichen", 1))),
				new Parameter("KontoID", SachKonto.SachKontoLaden(nummer).ID), new Parameter("Konto", nummer), new Parameter("eKontoArtKonto", FiBuModul.Base.KontoArt.Sachkonto.ID),
				new Parameter("fpUmsatzSoll", soll), new Parameter("fpUmsatzHaben", haben), new Parameter("fpSteuersatz", 19m));
			buchen(2, 8400, 0m, 1000m);
			buchen(2, 1776, 0m, 190m);
			buchen(2, 3400, 500m, 0m);
			buchen(2, 1576, 95m, 0m);
			buchen(1, 8400, 0m, 300m);
			buchen(1, 1776, 0m, 57m);
			using (PeriodenAbschluss.UStVAFormular form = new PeriodenAbschluss.UStVAFormular(mandant.User))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.Intervall = FiBuModul.Base.Abrechnungsintervall.Monatliche;
				form.PeriodeID = 2;
				form.Berechnen();
				Assert.Equal(1000m, form.Meldung.UstVAListPos.Single(p => p.Kennzahl == 81).Betrag);
				Assert.Equal(190m, form.Meldung.UstVAListPos.Single(p => p.UStZeile == 20 && p.UStSpalte == 2).Betrag);
				Assert.Equal(95m, form.Meldung.UstVAListPos.Single(p => p.Kennzahl == 66).Betrag);
				Assert.Equal(95m, form.Meldung.UstVAListPos.Single(p => p.Kennzahl == 83).Betrag);
			}
		}
	}
}
