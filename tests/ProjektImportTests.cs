using System;
using System.IO;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;


namespace Tests
{
	/// <summary>
	/// Datei > Import > ZEPHIR Projekt: the project import reads a structure file (one field a line,
	/// 75 characters, the field name in columns 41 to 64) and a transfer file (one record a line,
	/// comma-separated, in that field order) and writes the records of its own client number.
	/// </summary>
	public class ProjektImportTests : IClassFixture<MandantFixture>, IDisposable
	{
		private readonly MandantFixture mandant;
		private readonly string ordner = Path.Combine(Path.GetTempPath(), "projektimport_" + Guid.NewGuid().ToString("N"));
		private readonly string importtemp = Path.Combine(Directory.GetCurrentDirectory(), "C:", "Importtemp");

		public ProjektImportTests(MandantFixture mandant)
		{
			this.mandant = mandant;
			Directory.CreateDirectory(ordner);
			// The import keeps its old-to-new key list in C:\Importtemp (IdZuordnung); Mono maps that
			// path to C:/Importtemp below the working folder.
			Directory.CreateDirectory(importtemp);
		}

		public void Dispose()
		{
			Directory.Delete(ordner, true);
			File.Delete(Path.Combine(importtemp, "Zahlungsbedingung_01.txt"));
		}

		private string Struktur(params string[] felder)
		{
			string pfad = Path.Combine(ordner, "struktur.txt");
			File.WriteAllLines(pfad, felder.Select(f => new string(' ', 41) + f.PadRight(24) + new string(' ', 10)).ToArray(), Encoding.GetEncoding(1252));
			return pfad;
		}

		private string Transfer(params string[] zeilen)
		{
			string pfad = Path.Combine(ordner, "transfer.txt");
			File.WriteAllLines(pfad, zeilen, Encoding.GetEncoding(850));
			return pfad;
		}

		// The payment terms of client 01 are imported; a term that stands already (same text, days
		// and rate) is not entered twice, the row of client 02 is left out.
		[Fact]
		public void PaymentTermsOfTheClientAreImportedOnce()
		{
			User user = mandant.Anmelden();
			DB_Connection db = user.Datenbankverbindung;
			string struk = Struktur("ZBNR", "BEZEICHNUNG", "SKONTOTAGE", "SKONTOSATZ", "NETTOTAGE", "F6", "F7", "F8", "MANDANT", "ENDE");
			string trans = Transfer(
				"1,14 Tage 2%,14,2,30,,,,01,",
				"2,14 Tage 2%,14,2,30,,,,01,",
				"3,sofort netto,0,0,0,,,,02,");

			Import.Zahlungsbedinungimport import = new Import.Zahlungsbedinungimport(user, trans, "01", struk);
			import.Hashtabelleanlegen();

			Assert.Equal(2, import.anzahl);
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM zahlungsbedingungen WHERE aBezeichnung=@B", new Parameter("B", "14 Tage 2%"))));
			Assert.Equal(30, Convert.ToInt32(db.getScalar("SELECT NettoTage FROM zahlungsbedingungen WHERE aBezeichnung=@B", new Parameter("B", "14 Tage 2%"))));
			Assert.Equal(0, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM zahlungsbedingungen WHERE aBezeichnung=@B", new Parameter("B", "sofort netto"))));
		}

		// The last field of a record that ends without a comma is read too: here it is the client
		// number, so the record is imported.
		[Fact]
		public void LastFieldOfARecordIsRead()
		{
			User user = mandant.Anmelden();
			DB_Connection db = user.Datenbankverbindung;
			string struk = Struktur("ZBNR", "BEZEICHNUNG", "SKONTOTAGE", "SKONTOSATZ", "NETTOTAGE", "F6", "F7", "F8", "MANDANT");
			string trans = Transfer("7,30 Tage netto,0,0,30,,,,01");

			Import.Zahlungsbedinungimport import = new Import.Zahlungsbedinungimport(user, trans, "01", struk);
			import.Hashtabelleanlegen();

			Assert.Equal(1, import.anzahl);
			Assert.Equal(30, Convert.ToInt32(db.getScalar("SELECT NettoTage FROM zahlungsbedingungen WHERE aBezeichnung=@B", new Parameter("B", "30 Tage netto"))));
		}

		// After a category import the root's interval (IDs up to 10 are roots) encloses every
		// child's, also when the children's IDs leave a gap after the roots.
		[Fact]
		public void RootIntervalEnclosesEveryImportedCategory()
		{
			User user = mandant.Anmelden();
			DB_Connection db = user.Datenbankverbindung;
			db.nonquery("DELETE FROM kategorien");
			foreach (int id in new[] { 1, 11, 12, 13 })
				db.InsertValues("kategorien", new Parameter("KategorienID", id), new Parameter("aBez", "Gruppe " + id), new Parameter("root", 2));

			Import.ImportNachbearbeitung.KategorienUpdate(WindowsControlLibrary.KategorienControls.KategorienTyp.KundenKategorien);

			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT lft FROM kategorien WHERE KategorienID=1")));
			int rootRgt = Convert.ToInt32(db.getScalar("SELECT rgt FROM kategorien WHERE KategorienID=1"));
			int kinderRgt = Convert.ToInt32(db.getScalar("SELECT MAX(rgt) FROM kategorien WHERE KategorienID>10 AND root=@R", new Parameter("R", 2)));
			Assert.True(rootRgt > kinderRgt, "root rgt " + rootRgt + ", largest child rgt " + kinderRgt);
		}
	}
	/// <summary>
	/// Datei > Import > Technologie-Import: the reader splits the records of the export files
	/// (D600 heads, D601 positions; a text field stands between characters 127 and may hold commas)
	/// and the import's data set takes a position only under the head of its technology number.
	/// </summary>
	public class TechnologieImportTests : IDisposable
	{
		private readonly string ordner = Path.Combine(Path.GetTempPath(), "techimport_" + Guid.NewGuid().ToString("N"));

		public TechnologieImportTests()
		{
			Directory.CreateDirectory(ordner);
		}

		public void Dispose()
		{
			Directory.Delete(ordner, true);
		}

		private void Datei(string name, params string[] zeilen)
		{
			File.WriteAllText(Path.Combine(ordner, name), string.Join("\n", zeilen) + "\n", Encoding.GetEncoding(850));
		}

		[Fact]
		public void HeadsAndPositionsAreReadAndAPositionNeedsItsHead()
		{
			char t = (char)127;
			Datei("D600.ASC", "01,T100,WELLE," + t + "Welle, gedreht" + t + ",1,Stk,0,E");
			Datei("D601.ASC", "01,T100,1,5,2.5,AG10,Drehen,E", "01,T999,1,5,1,AG20,Fräsen,E");
			Import.ZephirProjektTechnologieImport.TechnologieReader reader = new Import.ZephirProjektTechnologieImport.TechnologieReader(ordner);
			Import.DataSetKlassen.PPS.TechnologieDataSet ds = new Import.DataSetKlassen.PPS.TechnologieDataSet();

			reader.Init("D600.ASC");
			var kopf = reader.DateiReader("D600.ASC", 0);
			Assert.Equal(new[] { "01", "T100", "WELLE", "Welle, gedreht", "1", "Stk", "0" }, kopf.ToArray());
			var techRow = ds.Technologie.NewTechnologieRow();
			techRow.Nummer = kopf[1];
			techRow.Matchcode = kopf[2];
			techRow.Bezeichnung = kopf[3];
			techRow.Losgröße_Einheit = kopf[5];
			ds.Technologie.Rows.Add(techRow);

			reader.Init("D601.ASC");
			int abgewiesen = 0;
			for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
			{
				var s = reader.DateiReader("D601.ASC", i);
				var pos = ds.TechnologiePosition.NewTechnologiePositionRow();
				pos.Technologienummer = s[1];
				pos.Menge = Convert.ToDecimal(s[4], System.Globalization.CultureInfo.InvariantCulture);
				pos.Nummer = s[5];
				pos.Bezeichnung = s[6];
				try { ds.TechnologiePosition.Rows.Add(pos); }
				catch (System.Data.InvalidConstraintException) { abgewiesen++; }
			}

			Assert.Equal(1, abgewiesen);
			var positionen = ds.Technologie[0].GetChildRows("Technologie_TechnologiePosition");
			Assert.Single(positionen);
			Assert.Equal("AG10", ((Import.DataSetKlassen.PPS.TechnologieDataSet.TechnologiePositionRow)positionen[0]).Nummer);
			Assert.Equal(2.5M, ds.TechnologiePosition[0].Menge);
		}

		// The selection dialog hands back the list it got from the range: assigning the same list
		// again must keep the excluded clients and dates.
		[Fact]
		public void ExcludedClientsAndDatesSurviveAssigningTheSameListAgain()
		{
			var bereich = new Import.ZephirProjektTechnologieImport.MandantenDatenBereich();
			bereich.MandantenBereichFestlegen(1, 10);
			bereich.Mandanten = new System.Collections.Generic.List<string> { "5" };
			bereich.Daten = new System.Collections.Generic.List<string> { "2024-01-01" };

			bereich.Mandanten = bereich.Mandanten;
			bereich.Daten = bereich.Daten;

			Assert.True(bereich.IstMandantAusgeschlossen(5));
			Assert.False(bereich.IstMandantAusgeschlossen(6));
			Assert.Equal(new[] { "2024-01-01" }, bereich.Daten.ToArray());
		}
	}
}

