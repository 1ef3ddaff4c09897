using System;
using DatabaseLibrary;
using PPS.Planung.Technologien;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Produktion > Arbeitsvorbereitung > Technologien: the routing data class (Technologie), on the production
	/// tests' client database.
	/// </summary>
	[Collection("Produktion")]
	public class TechnologieFormTests
	{
		private readonly ProduktionFixture mandant;

		public TechnologieFormTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			// the client the routing's texts are kept for (as in FertigungsauftragTests)
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM mandant")) == 0)
			{
				mandant.Db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"));
				mandant.Db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Produktion-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			}
		}

		// An order taken out of the archive takes its routing, loaded by its ID, out with it (Fertigungsauftrag.Save:
		// IstArchiviert, SaveArchiviertFlag); the routing stayed archived, as its flag was not read.
		[Fact]
		public void ArchivedRoutingLoadedByIdIsTakenOutOfTheArchive()
		{
			int id = mandant.Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "TF-" + Guid.NewGuid().ToString("N").Substring(0, 8)),
				new Parameter("aBezeichnung", "Archiviert"), new Parameter("fpLosgroesse", 1), new Parameter("bArchiv", 1));
			Technologie tech = new Technologie(id);
			tech.IstArchiviert = false;
			tech.SaveArchiviertFlag();
			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT bArchiv FROM technologie WHERE TechnologieID=" + id)));
		}
	}
}
