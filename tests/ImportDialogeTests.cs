using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database with the test account, one client row and the FiBu set-up the imports read (account number ranges).
	/// </summary>
	public sealed class ImportDialogeFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_importdialoge");

		public ImportDialogeFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", new DateTime(2026, 1, 1)));
			datenbank.Conn.InsertValues("land", new Parameter("LandID", 1), new Parameter("aLandname", "Deutschland"), new Parameter("aKrzZeichen", "D"));
			datenbank.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"),
				new Parameter("csvDefaultCultureNames", "de-DE"));
			int anschrift = datenbank.Conn.InsertValues_ID("anschrift", new Parameter("aOrt", "Ulm"), new Parameter("LandID", 1));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Import-Test"), new Parameter("SprachID", 1),
				new Parameter("WaehrungID", 1), new Parameter("AnschriftID", anschrift));
			// the preset customer (ID 1) a new customer starts from
			datenbank.Conn.InsertValues("kunden", new Parameter("KundenID", 1), new Parameter("Nummer", 1), new Parameter("aFirm1", "Vorlage"),
				new Parameter("eTyp", FiBuModul.Base.GeschäftspartnerTyp.Kunde.ID), new Parameter("AnschriftID", anschrift), new Parameter("WaehrungID", 1));
			int jahrID = datenbank.Conn.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			datenbank.Conn.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2));
			// a four-digit ledger account: personal accounts (customers 10000 to 69999) have five digits
			datenbank.Conn.InsertValues("sachkonto", new Parameter("Nummer", 1200), new Parameter("aBezeichnung", "Bank"),
				new Parameter("SKRNummer", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID));
			User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			Zurücksetzen();
		}

		public User User { get; private set; }

		public void Anmelden()
		{
			if (User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		/// <summary>
		/// The FiBu parameters are cached statically with the connection of the class that loaded them first.
		/// </summary>
		public static void Zurücksetzen()
		{
			foreach (FieldInfo f in typeof(FiBuModul.FiBuEinrichtung.FiBuParameter).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			Zurücksetzen();
		}
	}

	/// <summary>
	/// Datei > Import: the screens the menu opens (ZEPHIR project import, ASCII import), each created under Xvfb as its
	/// handler creates it, and its import run on a small file into the client database.
	/// </summary>
	public class ImportDialogeTests : IClassFixture<ImportDialogeFixture>, IDisposable
	{
		private readonly ImportDialogeFixture mandant;
		private readonly string ordner = Path.Combine(Path.GetTempPath(), "importdialoge_" + Guid.NewGuid().ToString("N"));
		// the project import keeps its old-to-new key lists in C:\Importtemp (Mono: below the working folder)
		private readonly string importtemp = Path.Combine(Directory.GetCurrentDirectory(), "C:", "Importtemp");

		public ImportDialogeTests(ImportDialogeFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			Directory.CreateDirectory(ordner);
			Directory.CreateDirectory(importtemp);
		}

		public void Dispose()
		{
			Directory.Delete(ordner, true);
			foreach (string f in Directory.GetFiles(importtemp, "Kosten*_07.txt"))
				File.Delete(f);
		}

		private static void Feld(object o, string name, object wert)
		{
			o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, wert);
		}

		private static string Quelle(string pfad)
		{
			for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, pfad)))
					return Path.Combine(d.FullName, pfad);
			throw new FileNotFoundException(pfad);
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
				using (Import.ImportFromular form = new Import.ImportFromular(mandant.User))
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

			DB_Connection db = mandant.User.Datenbankverbindung;
			Assert.Equal(0, Convert.ToInt32(db.getScalar("SELECT eTyp FROM kostenstelle WHERE aName=@B", new Parameter("B", "Werkstatt"))));
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT eTyp FROM kostenstelle WHERE aName=@B", new Parameter("B", "Auftrag 4711"))));
			Assert.Equal(0, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM kostenstelle WHERE aName=@B", new Parameter("B", "Fremd"))));
		}

		// The import reads each target table's definition as the server writes it (SHOW CREATE TABLE): a key over a
		// column prefix keeps its column name, and a named foreign key, dropped and added again by the scripts the
		// definitions make, keeps its name, so a later drop by that name still finds it.
		[Fact]
		public void KeyAndForeignKeyDefinitionsKeepTheirNames()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			db.nonquery("CREATE TABLE schluessel_kopf (KopfID INT NOT NULL PRIMARY KEY) ENGINE=InnoDB");
			db.nonquery("CREATE TABLE schluessel_pos (PosID INT NOT NULL PRIMARY KEY, KopfID INT NULL, aName VARCHAR(50) NULL,"
				+ " KEY ix_name (aName(10)), CONSTRAINT fk_pos_kopf FOREIGN KEY (KopfID) REFERENCES schluessel_kopf (KopfID)) ENGINE=InnoDB");
			try
			{
				DatabaseUpdate.DatabaseDef def = new DatabaseUpdate.DatabaseDef(mandant.User, new[] { "schluessel_pos" });
				def.Load_NewDB_Ex();
				DatabaseUpdate.TableDef tabelle = def.tblDefN[0];
				Assert.Equal(new[] { "aName" }, tabelle.Keys.Single(k => k.Name == "ix_name").Columns);

				DatabaseUpdate.ConstraintDef fk = tabelle.Constraints.Single();
				db.nonquery("ALTER TABLE schluessel_pos " + fk.Drop_Script().TrimEnd(',', '\r', '\n'));
				db.nonquery("ALTER TABLE schluessel_pos " + fk.Add_Script().TrimEnd(',', '\r', '\n'));
				Assert.Equal("fk_pos_kopf", new DatabaseUpdate.TableDef(db, "schluessel_pos").Constraints.Single().Name);
			}
			finally
			{
				db.nonquery("DROP TABLE schluessel_pos");
				db.nonquery("DROP TABLE schluessel_kopf");
			}
		}

		// Datei > Import > ASCII: Neu > Profil, its name, then at once Neu > Skript over a file, Speichern: the profile is
		// stored with its name and date, the script under its ID.
		[Fact]
		public void NewProfileIsStoredBeforeTheScriptMadeAtOnce()
		{
			string datei = Path.Combine(ordner, "kontakte.csv");
			File.WriteAllText(datei, "Nr;Name\n1;Brandt\n");
			BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
			using (Benutzerimport.Dialoge.Importdialog dialog = new Benutzerimport.Dialoge.Importdialog(mandant.User, WindowsControlLibrary.Interfaces.ImportModus.Benutzeranden))
			using (Timer timer = new Timer { Interval = 100 })
			{
				// the script's question (no separator chosen, save anyway?) answered Yes
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				timer.Start();
				dialog.Show();
				dialog.GetType().GetMethod("menuItem1_Click", flags).Invoke(dialog, new object[] { null, EventArgs.Empty });
				((Control)dialog.GetType().GetField("tbName", flags).GetValue(dialog)).Text = "Kontakte CSV";
				dialog.GetType().GetMethod("menuItem2_Click", flags).Invoke(dialog, new object[] { null, EventArgs.Empty });
				((Control)dialog.GetType().GetField("tbTransferpfad", flags).GetValue(dialog)).Text = datei;
				dialog.GetType().GetMethod("tbTransferpfad_Leave", flags).Invoke(dialog, new object[] { null, EventArgs.Empty });
				Assert.True((bool)typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("SpeichernAusführen", flags).Invoke(dialog, null));
			}
			DB_Connection db = mandant.User.Datenbankverbindung;
			Assert.Equal("Kontakte CSV " + DateTime.Today.ToString("yyyy-MM-dd"), db.gettext("SELECT CONCAT(p.ANAME, ' ', DATE(p.DATEDATUM)) FROM skripte s JOIN profile p ON p.PROFILID=s.PROFILID WHERE s.ATRANSFERPFAD=@d",
				new Parameter("d", datei)));
		}

		// Datei > Import > ASCII in the bill-of-materials mode: Löschen on a profile is refused with a message, and the
		// dialog is then no longer deleting, so leaving a changed profile asks again whether to save it.
		[Fact]
		public void RefusedProfileDeleteEndsTheDeletion()
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
			System.Collections.Generic.List<string> meldungen = new System.Collections.Generic.List<string>();
			using (Benutzerimport.Dialoge.Importdialog dialog = new Benutzerimport.Dialoge.Importdialog(mandant.User, WindowsControlLibrary.Interfaces.ImportModus.Stücklisten))
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						meldungen.Add((string)box.GetType().GetField("msgbox_text", flags).GetValue(box));
						box.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				dialog.Show();
				((Benutzerimport.Dialoge.ImportSuchPanel)dialog.GetType().GetField("ucImportSuchPanel", flags).GetValue(dialog)).ProfilListView.Focus();
				dialog.GetType().GetMethod("Löschen", flags).Invoke(dialog, null);
				Assert.Equal(new[] { "Im Stücklistenimport-Modus können keine Profile gelöscht werden." }, meldungen);
				Assert.False((bool)dialog.GetType().GetField("deleting", flags).GetValue(dialog));
			}
		}

		// Datei > Import > ASCII: a rule set (profile with one customer script: ';'-separated ANSI file, four field
		// assignments) is saved, loaded again as the dialog loads it, and its import creates one customer a line.
		[Fact]
		public void AsciiRuleSetImportsCustomerRows()
		{
			Benutzerimport.Base.ZephirSpalten.GetZephirFelderUndTypen(Benutzerimport.Base.ImportTyp.Kunden);
			System.Collections.ArrayList felder = Benutzerimport.Base.ZephirSpalten.Felder;

			Benutzerimport.Base.Profil profil = new Benutzerimport.Base.Profil();
			profil.QueryEditmode();
			profil.Name = "Kundenstamm";
			profil.Speichern();
			profil.NeuesSkript();
			Benutzerimport.Base.ImportSkript skript = profil.AktuellesSkript;
			skript.QueryEditmode();
			skript.Importtyp = Benutzerimport.Base.ImportTyp.Kunden;
			skript.TransferdateiPfad = Quelle("tests/Data/Import/kunden_ascii.txt");
			skript.Dateiformat = Benutzerimport.Base.Dateityp.Textdatei;
			skript.Codierung = Benutzerimport.Base.Codierung.ANSI;
			skript.Trennzeichen = ';';
			skript.Speichern();
			string[] ziel = { "Nummer", "Firma_1", "Straße", "Ort" };
			for (int i = 0; i < ziel.Length; i++)
				skript.NeueFeldzuordnung(i, "Spalte " + (i + 1), felder.IndexOf(ziel[i]), ziel[i]);
			skript.FeldZuordnungSpeichern();

			Benutzerimport.Base.Profil geladen = new Benutzerimport.Base.Profil(profil.ID, WindowsControlLibrary.Interfaces.ImportModus.Normal);
			geladen.EinzelSkriptLaden_(0);
			Assert.Equal(4, geladen.AktuellesSkript.Feldzuordnung.Count);
			Benutzerimport.Importklassen.KundenImport import = new Benutzerimport.Importklassen.KundenImport(geladen);
			import.fortgeschritten += (max, erfolg, fehl, schritt, aktion) => { };
			// as the dialog's start does: a log entry for the run, then read and import
			geladen.LogEintragAnlegen();
			import.LogMeldungEintragen(import.Scanner(false));
			import.StarteImport();

			Assert.Empty(geladen.AktuellerLogEintrag.LogMeldung);
			Assert.Equal(2, geladen.AnzahlErfolgreich);
			DB_Connection db = mandant.User.Datenbankverbindung;
			Assert.Equal("Müller Maschinenbau", db.getScalar("SELECT aFirm1 FROM kunden WHERE Nummer=10500"));
			Assert.Equal("Aalen", db.getScalar("SELECT a.aOrt FROM kunden k JOIN anschrift a ON a.AnschriftID=k.AnschriftID WHERE k.Nummer=10501"));
		}
	}
}
