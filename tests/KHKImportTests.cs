using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database with the test account, one client row and the FiBu set-up the KHK import dialog reads when it is made.
	/// </summary>
	public sealed class KHKImportFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_khkimport");

		public KHKImportFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", new DateTime(2026, 1, 1)));
			datenbank.Conn.InsertValues("land", new Parameter("LandID", 1), new Parameter("aLandname", "Deutschland"), new Parameter("aKrzZeichen", "D"));
			datenbank.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"),
				new Parameter("csvDefaultCultureNames", "de-DE"));
			int anschrift = datenbank.Conn.InsertValues_ID("anschrift", new Parameter("aOrt", "Ulm"), new Parameter("LandID", 1));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "KHK-Test"), new Parameter("SprachID", 1),
				new Parameter("WaehrungID", 1), new Parameter("AnschriftID", anschrift));
			int jahrID = datenbank.Conn.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			datenbank.Conn.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2));
			Zurücksetzen();
			User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public User User { get; }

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
	/// Datei > Import > KHK Sage: the dialog reads another product's SQL Server, which cannot be had here; the dialog is
	/// opened under Xvfb and its login step ("1. Anmeldung") is run against a source that refuses the connection.
	/// </summary>
	public class KHKImportTests : IClassFixture<KHKImportFixture>
	{
		private readonly KHKImportFixture mandant;

		public KHKImportTests(KHKImportFixture Mandant)
		{
			mandant = Mandant;
			KHKImportFixture.Zurücksetzen();
		}

		private static T Feld<T>(object Objekt, string Name) =>
			(T)Objekt.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Objekt);

		[Fact]
		public void AnmeldungOhneQuelleMeldetDenFehlerUndLässtDenImportGesperrt()
		{
			TextWriter fehlerAusgabe = Console.Error;
			var meldungen = new StringWriter();
			using (var dialog = new Import.KHK_Sage.KHKImportDialog(mandant.User.Datenbankverbindung))
			{
				dialog.Show();
				Application.DoEvents();
				// nothing listens on port 1 of this machine: the login is refused at once
				Feld<TextBox>(dialog, "tbAnmeldung").Text = "Data Source=127.0.0.1,1;Initial Catalog=KHK;User ID=khk;Password=khk;Connect Timeout=3";
				Console.SetError(meldungen);
				try
				{
					dialog.GetType().GetMethod("button9_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { dialog, EventArgs.Empty });
				}
				finally
				{
					Console.SetError(fehlerAusgabe);
				}
				Assert.Contains("MS-SQL", meldungen.ToString());
				Assert.True(Feld<Button>(dialog, "button9").Enabled);
				Assert.False(Feld<Button>(dialog, "button1").Enabled);
				Assert.False(Feld<Button>(dialog, "buGpImport").Enabled);
				dialog.Close();
			}
		}
	}
}
