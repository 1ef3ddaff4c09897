using System;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using PeriodenAbschluss;
using PeriodenAbschluss.Quellensteuer;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;
using static Tests.LizenzMaskenTests;

namespace Tests
{
	/// <summary>
	/// Without a licence: the project's Umsatzsteuer-Voranmeldung (also QStmeldung Gewinn und MwSt; first
	/// client) and QStmeldung GwSt (Colombian client) have Berechnen, which makes the return's head row at once, and
	/// Speichern grey and store nothing; with the right given by hand they store as before.
	/// </summary>
	public class LizenzUStVAQStMeldungTests : IClassFixture<MenueFixture>, IClassFixture<QuellensteuerMandant>
	{
		private readonly MenueFixture mandant;
		private readonly QuellensteuerMandant kolumbien;

		public LizenzUStVAQStMeldungTests(MenueFixture Mandant, QuellensteuerMandant Kolumbien)
		{
			mandant = Mandant;
			kolumbien = Kolumbien;
			mandant.Anmelden();
		}

		private static string Wert(DB_Connection Db, string Sql)
		{
			return Convert.ToString(Db.getScalar(Sql));
		}

		[Fact]
		public void ReturnsAreComputedAndStoredOnlyWithTheRight()
		{
			// Rechnungswesen > Auswertungen > Umsatzsteuer > Umsatzsteuer-Voranmeldung (Monatlich 02/2026) and Rechnungswesen >
			// Quellensteuer > QStmeldung Gewinn und MwSt (the same class) on the first client
			string ustvaZeilen = "SELECT CONCAT((SELECT COUNT(*) FROM ustva), '/', (SELECT COUNT(*) FROM ustvapositionen))";
			using (UStVAFormular ustva = new UStVAFormular(mandant.User))
			using (UStVAFormular gewinn = new UStVAFormular(mandant.User, UStVoranmeldungSteuerart.Quellensteuer))
			{
				ustva.Show();
				gewinn.Show();
				ustva.PeriodeID = 2;
				gewinn.PeriodeID = 2;
				Assert.DoesNotContain(new[] { ustva, gewinn }, f => Feld<Button>(f, "buBerechnen").Enabled || Feld<Button>(f, "buSpeichern").Enabled);
				foreach (Action schritt in new Action[] { ustva.Berechnen, ustva.Speichern, gewinn.Berechnen, gewinn.Speichern })
					schritt();
				Assert.Equal("0/0", Wert(mandant.User.Datenbankverbindung, ustvaZeilen));
				// with the right Berechnen makes the head row; Speichern without it (taken again) leaves the return new
				RechtGeben(ustva);
				ustva.Berechnen();
				Assert.True(Feld<Button>(ustva, "buSpeichern").Enabled);
				new DatensatzPermSet("20", CallaTia.LizenzTyp.UStFormular, false, ustva);
				ustva.Speichern();
				Assert.True(ustva.Meldung.IsNew);
				Assert.Equal("1/0", Wert(mandant.User.Datenbankverbindung, ustvaZeilen));
				RechtGeben(ustva);
				ustva.Speichern();
			}
			Assert.Equal("1/7", Wert(mandant.User.Datenbankverbindung, ustvaZeilen));

			// Rechnungswesen > Quellensteuer > QStmeldung GwSt (03/2026) on a Colombian client
			kolumbien.Anmelden();
			int ort = kolumbien.Ort("BV1");
			kolumbien.GwStPosition(ort, 1, 8, 1, kolumbien.Konto(417001));
			string qstZeilen = "SELECT CONCAT((SELECT COUNT(*) FROM qstmeldung), '/', (SELECT COUNT(*) FROM qstmeldungpositionen))";
			using (QStMeldungFormular qst = new QStMeldungFormular(kolumbien.User, false))
			{
				qst.Show();
				qst.OrtID = ort;
				Feld<NumericUpDown>(qst, "nudJahr").Value = 2026;
				Feld<NumericUpDown>(qst, "nudPeriode").Value = 3;
				qst.Berechnen();
				Assert.False(Feld<Button>(qst, "buBerechnen").Enabled || Feld<Button>(qst, "buSpeichern").Enabled);
				qst.MeldungSpeichern();
				Assert.Equal("0/0", Wert(kolumbien.Db.Conn, qstZeilen));
				RechtGeben(qst);
				qst.Berechnen();
				Assert.True(Feld<Button>(qst, "buSpeichern").Enabled);
				new DatensatzPermSet("27", CallaTia.LizenzTyp.Quellensteuer, false, qst);
				qst.MeldungSpeichern();
				Assert.True(qst.Meldung.IsNew);
				Assert.Equal("1/0", Wert(kolumbien.Db.Conn, qstZeilen));
				RechtGeben(qst);
				qst.MeldungSpeichern();
			}
			Assert.Equal("1/1", Wert(kolumbien.Db.Conn, qstZeilen));
		}
	}
}
