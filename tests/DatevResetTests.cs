using System;
using DatabaseLibrary;
using Xunit;


namespace Tests
{
	/// <summary>
	/// Datei > Dienste > DATEV zurücksetzen (Stammdaten Debitoren/Kreditoren, Sachkontenbeschriftungen,
	/// Bewegungsdaten): the staged DATEV records of the chosen kind are removed and their sources
	/// count as not exported again.
	/// </summary>
	public class DatevResetTests : IClassFixture<MandantFixture>
	{
		private readonly MandantFixture mandant;

		public DatevResetTests(MandantFixture mandant)
		{
			this.mandant = mandant;
		}

		private static int Zahl(DB_Connection db, string sql, params Parameter[] p)
		{
			return Convert.ToInt32(db.getScalar(sql, p));
		}

		// Resetting the customer/supplier master data leaves the account labels staged.
		[Fact]
		public void MasterDataResetKeepsTheOtherKind()
		{
			DB_Connection db = mandant.Anmelden().Datenbankverbindung;
			int kunde = db.InsertValues_ID("kunden", new Parameter("bDatevAusgelagert", true));
			int konto = db.InsertValues_ID("sachkonto", new Parameter("bDatevAusgelagert", true));
			db.InsertValues("datevstammdaten", new Parameter("eDatenTyp", Datev.DatevSchema.StammDebKred.ID), new Parameter("aWert", "10000"));
			db.InsertValues("datevstammdaten", new Parameter("eDatenTyp", Datev.DatevSchema.StammKonten.ID), new Parameter("aWert", "8400"));

			new Datev.Datev(Datev.DatevSchema.StammDebKred).Reset(Datev.DatevSchema.StammDebKred);

			Assert.Equal(0, Zahl(db, "SELECT COUNT(*) FROM datevstammdaten WHERE eDatenTyp=@T", new Parameter("T", Datev.DatevSchema.StammDebKred.ID)));
			Assert.Equal(1, Zahl(db, "SELECT COUNT(*) FROM datevstammdaten WHERE eDatenTyp=@T", new Parameter("T", Datev.DatevSchema.StammKonten.ID)));
			Assert.Equal(0, Zahl(db, "SELECT bDatevAusgelagert FROM kunden WHERE KundenID=@ID", new Parameter("ID", kunde)));
			Assert.Equal(1, Zahl(db, "SELECT bDatevAusgelagert FROM sachkonto WHERE SachKontoID=@ID", new Parameter("ID", konto)));
		}

		// Resetting the postings empties the staged postings and frees the exported posting.
		[Fact]
		public void PostingResetFreesTheExportedPosting()
		{
			DB_Connection db = mandant.Anmelden().Datenbankverbindung;
			int buchung = db.InsertValues_ID("buchung", new Parameter("bDatevAusgelagert", true));
			db.InsertValues("datevbewegungsdaten", new Parameter("BuchungID", buchung), new Parameter("bAusgelagert", true));

			new Datev.Datev(Datev.DatevSchema.Bewegungsdaten).Reset(Datev.DatevSchema.Bewegungsdaten);

			Assert.Equal(0, Zahl(db, "SELECT COUNT(*) FROM datevbewegungsdaten"));
			Assert.Equal(0, Zahl(db, "SELECT bDatevAusgelagert FROM buchung WHERE BuchungID=@ID", new Parameter("ID", buchung)));
		}
	}
}
