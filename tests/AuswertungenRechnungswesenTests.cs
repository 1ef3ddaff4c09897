using System;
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
		// Job: Rechnungswesen > Auswertungen > Gewinn- und Verlustrechnung on the first client (issue 87 AJ3): after a cash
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
	}
}
