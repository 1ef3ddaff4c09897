using System;
using System.Linq;
using DatabaseLibrary;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Controls;
using WindowsControlLibrary.SpecialControls.Einheiten;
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
			// the units of quantities and times the routings keep (as in FertigungsauftragTests)
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM ppseinheit")) == 0)
			{
				mandant.Db.InsertValues("ppseinheit", new Parameter("EinheitID", 1), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 1m),
					new Parameter("bDefault", true), new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "Stk"));
				mandant.Db.InsertValues("ppseinheit", new Parameter("EinheitID", 11), new Parameter("KategorieID", 2), new Parameter("fpFaktor", 1m),
					new Parameter("bDefault", true), new Parameter("aBez", "Minute"), new Parameter("aEinheitenzeichen", "min"));
				mandant.Db.InsertValues("ppseinheit", new Parameter("EinheitID", 12), new Parameter("KategorieID", 2), new Parameter("fpFaktor", 60m),
					new Parameter("aBez", "Stunde"), new Parameter("aEinheitenzeichen", "h"));
			}
			EinheitenTabelle.Neuladen();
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

		// The Details tree, a sub-assembly row expanded: its routing's operations are listed in their order 10, 20
		// (they came in reverse, and the renumbering then wrote the reversed numbers back).
		[Fact]
		public void SubAssemblyRowListsItsOperationsInOrder()
		{
			string nummer = "TF-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = mandant.Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", nummer), new Parameter("aBezeichnung", "Baugruppe"),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1));
			foreach (int pos in new[] { 10, 20 })
			{
				int ag = mandant.Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", nummer + "-" + pos), new Parameter("aBezeichnung", "Biegen"),
					new Parameter("bEigenleistbar", 1), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 1), new Parameter("fpDurchschnittDauerWE", 11));
				mandant.Db.InsertValues("techposition", new Parameter("TechnologieID", id), new Parameter("KomponentID", ag), new Parameter("PosNummer", pos), new Parameter("bCanEigen", 1));
			}
			using (TechnologieTreeView baum = new TechnologieTreeView())
			{
				TechnologieTreeListViewItem zeile = new TechnologieTreeListViewItem(new string[baum.Columns.Count]) { Tag = new Technologie(id) };
				baum.Items.Add(zeile);
				baum.UnterpositionAnfügen(zeile, zeile.Tag);
				Assert.Equal(new[] { nummer + "-10", nummer + "-20" }, zeile.Items.Cast<System.Windows.Forms.ListViewItem>().Select(z => z.SubItems[baum.chNummer.Index].Text).ToArray());
			}
		}

		// A work step's sub-assembly edited, its quantity taken per execution of the step, and closed with OK: the
		// reference stays per execution (the dialog set it to the output unit before showing it, and OK kept that).
		[Fact]
		public void SubAssemblyPerExecutionStaysSoAfterOk()
		{
			string nummer = "TF-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = mandant.Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", nummer), new Parameter("aBezeichnung", "Gestell"),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1));
			int bg = mandant.Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", nummer + "-B"), new Parameter("aBezeichnung", "Fuß"),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1), new Parameter("KopieNummer", 1), new Parameter("eStatus", 1));
			int ag = mandant.Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", nummer + "-10"), new Parameter("aBezeichnung", "Schrauben"),
				new Parameter("bEigenleistbar", 1), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 1), new Parameter("fpDurchschnittDauerWE", 11));
			int pos = mandant.Db.InsertValues_ID("techposition", new Parameter("TechnologieID", id), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1));
			mandant.Db.InsertValues("techposmatzuordnung", new Parameter("OberTechnologieID", id), new Parameter("TechnologieID", bg), new Parameter("TechPosID", pos), new Parameter("VariantenID", DBNull.Value),
				new Parameter("fpMengeVar", 2), new Parameter("fpMengeVarWE", 1), new Parameter("fpMengeFixWE", 1), new Parameter("bEigenfertigung", 1), new Parameter("eOptionalSelected", 0),
				new Parameter("eBezug", PPS.Enumerations.MatBgBezug.BezugAufDurchführungen.ID));
			PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos = new Technologie(id).Positioncollection[0];
			PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bgPos = techPos.BaugruppenCollection[0];
			using (TechBaugruppenDialog dlg = new TechBaugruppenDialog(techPos, bgPos, null, false))
			{
				dlg.Show();
				dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
				dlg.Close();
			}
			Assert.Equal(PPS.Enumerations.MatBgBezug.BezugAufDurchführungen, bgPos.MaterialBaugruppenBezug);
		}
	}
}
