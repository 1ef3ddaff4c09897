using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Datei > Import: the screens the menu opens (ZEPHIR project import, ASCII import), each created under Xvfb as its
	/// handler creates it and its import run on a small file into the client database.
	/// </summary>
	public class ImportDialogeTests : IClassFixture<MandantFixture>, IDisposable
	{
		private readonly MandantFixture mandant;
		private readonly User user;
		private readonly string ordner = Path.Combine(Path.GetTempPath(), "importdialoge_" + Guid.NewGuid().ToString("N"));
		// the project import keeps its old-to-new key lists in C:\Importtemp (Mono: below the working folder)
		private readonly string importtemp = Path.Combine(Directory.GetCurrentDirectory(), "C:", "Importtemp");

		public ImportDialogeTests(MandantFixture Mandant)
		{
			mandant = Mandant;
			user = mandant.Anmelden();
			Directory.CreateDirectory(ordner);
			Directory.CreateDirectory(importtemp);
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			Directory.Delete(ordner, true);
			foreach (string f in Directory.GetFiles(importtemp, "Kosten*_07.txt"))
				File.Delete(f);
		}

		private static void Feld(object o, string name, object wert)
		{
			o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, wert);
		}

		// Datei > Import > ZEPHIR Projekt: the screen opens on the client, and its cost centre step reads the structure and
		// transfer files of client 07: a cost centre and a cost unit are created, the row of client 08 is left out.
		[Fact]
		public void ProjectImportScreenImportsCostCentres()
		{
			string struk = Path.Combine(ordner, "kst_struktur.txt");
			string[] felder = { "MANDANT", "F2", "UMSATZ", "F4", "F5", "F6", "BEZEICHNUNG", "F8", "TYP", "KSTNR", "F11", "SALDO", "ENDE" };
			File.WriteAllLines(struk, felder.Select(f => new string(' ', 41) + f.PadRight(24) + new string(' ', 10)).ToArray(), Encoding.GetEncoding(1252));
			string trans = Path.Combine(ordner, "kst.txt");
			File.WriteAllLines(trans, new[] {
				"07,,11,,,,Werkstatt,,0,100,,0,",
				"07,,12,,,,Auftrag 4711,,1,200,,0,",
				"08,,13,,,,Fremd,,0,300,,0," }, Encoding.GetEncoding(850));

			// the screen reads its set-up (transfer, structure and mapping file of each step) from Stammdaten\ConfigFile.iza
			// beside the program; without it it warns and imports nothing
			string config = Path.Combine(System.Windows.Forms.Application.StartupPath, "Stammdaten", "ConfigFile.iza");
			bool angelegt = !File.Exists(config);
			if (angelegt)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(config));
				File.WriteAllText(config, trans + "=Kostenstelle=" + struk + "=Benötigt Keine\r\n", Encoding.GetEncoding(1252));
			}
			try
			{
			using (Import.ImportFromular form = new Import.ImportFromular(user))
			{
				form.Show();
				Feld(form, "MDNr", "07");
				Feld(form, "logfile", new Import.LogFile());
				form.Kostenstellenimport(trans, struk);
			}
			}
			finally
			{
				if (angelegt)
					File.Delete(config);
			}

			DB_Connection db = user.Datenbankverbindung;
			Assert.Equal(0, Convert.ToInt32(db.getScalar("SELECT eTyp FROM kostenstelle WHERE aName=@B", new Parameter("B", "Werkstatt"))));
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT eTyp FROM kostenstelle WHERE aName=@B", new Parameter("B", "Auftrag 4711"))));
			Assert.Equal(0, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM kostenstelle WHERE aName=@B", new Parameter("B", "Fremd"))));
		}
	}
}
