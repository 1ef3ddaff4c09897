using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Betriebskalender.SchichtModell;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>A client database of its own, made from the shipped schema, with the test account logged in.</summary>
	public sealed class ProduktionLogistikFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_prodlog");

		public ProduktionLogistikFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Produktion-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class ProduktionLogistikTests : IClassFixture<ProduktionLogistikFixture>
	{
		private readonly ProduktionLogistikFixture mandant;

		public ProduktionLogistikTests(ProduktionLogistikFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			return (T)Objekt.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Objekt);
		}

		private long Anzahl(string Sql, params Parameter[] Werte)
		{
			return Convert.ToInt64(mandant.Db.getScalar(Sql, Werte));
		}

		// E12 Arbeitsgänge: the material list's "Neu: Stückliste" is the mask's own entry (miStückliste_Click),
		// once; without a step in edit mode it opens nothing.
		[Fact]
		public void WorkStepMaterialMenuImportsThroughTheMask()
		{
			using (PPS.Planung.Arbeitsgänge.ArbeitsgangFormular form = new PPS.Planung.Arbeitsgänge.ArbeitsgangFormular())
			{
				MenuItem eintrag = Feld<MenuItem>(form, "miStückliste");
				ContextMenu menü = Feld<Control>(form, "lvMaterial").ContextMenu;
				Assert.Same(menü, eintrag.Parent);
				Assert.Single(menü.MenuItems.Cast<MenuItem>().Where(m => m.Text == eintrag.Text));
				eintrag.PerformClick();
				Assert.Empty(Application.OpenForms.Cast<Form>().Where(f => f.Modal));
			}
		}

		// E1 Schichtpläne: a model made with Neu, its week filled in the shift list and saved; Kopieren gives a
		// second model with the same shifts; a model without assignments is deleted with its layout.
		[Fact]
		public void ShiftModelIsMadeCopiedAndDeletedInTheMask()
		{
			// Shift 1 is the standard shift (shown as '0'); the model uses the next one.
			mandant.Db.InsertValues("betriebskalender", new Parameter("BetriebskalendarID", 1), new Parameter("aBezeichnung", "Standard"));
			int früh = mandant.Db.InsertValues_ID("betriebskalender", new Parameter("aBezeichnung", "Früh"), new Parameter("1_Arbeitstag", 1), new Parameter("2_Arbeitstag", 1));
			using (SchichtModellFormular maske = new SchichtModellFormular(mandant.User))
			{
				maske.Show();
				Feld<Button>(maske, "buNeu").PerformClick();
				Feld<TextBox>(maske, "tbBezeichnung").Text = "Tagdienst";
				ListView schichten = Feld<ListView>(maske, "lvSchichten");
				schichten.Items[0].Tag = new[] { früh, früh, 0, 0, 0, 0, 0 };
				Feld<Button>(maske, "buSpeichern").PerformClick();
				SchichtModell modell = maske.GewaehlterSchichtModell;
				Assert.Equal("Tagdienst", new SchichtModell(modell.ID).Bezeichnung);
				Assert.Equal(2, Anzahl("SELECT COUNT(*) FROM modellaufbau WHERE SchichtModellID=? AND SchichtID=?", new Parameter("m", modell.ID), new Parameter("s", früh)));

				Feld<Button>(maske, "buKopieren").PerformClick();
				SchichtModell kopie = maske.GewaehlterSchichtModell;
				Assert.NotEqual(modell.ID, kopie.ID);
				Assert.Equal("Tagdienst", new SchichtModell(kopie.ID).Bezeichnung);
				Assert.Equal(2, Anzahl("SELECT COUNT(*) FROM modellaufbau WHERE SchichtModellID=? AND WochenNummer=1 AND WochenTag IN (1,2)", new Parameter("m", kopie.ID)));
				Assert.Equal("F", schichten.Items[0].SubItems[1].Text);

				// A day cleared in the list (right click: -1) is deleted from the copy's layout on save.
				((int[])schichten.Items[0].Tag)[1] = -1;
				kopie.SetModified();
				Feld<Button>(maske, "buSpeichern").PerformClick();
				Assert.Equal(1, Anzahl("SELECT COUNT(*) FROM modellaufbau WHERE SchichtModellID=?", new Parameter("m", kopie.ID)));
				Assert.Equal(2, Anzahl("SELECT COUNT(*) FROM modellaufbau WHERE SchichtModellID=?", new Parameter("m", modell.ID)));

				kopie.Delete();
				Assert.Equal(0, Anzahl("SELECT COUNT(*) FROM schichtmodell WHERE SchichtModellID=?", new Parameter("m", kopie.ID)));
				Assert.Equal(0, Anzahl("SELECT COUNT(*) FROM modellaufbau WHERE SchichtModellID=?", new Parameter("m", kopie.ID)));
				maske.Close();
			}
		}
	
		// E13 Hilfe > Lizenzdatei: without a key the stand-in gives no C2V and takes no licence file; the screen
		// says so and writes no file.
		[Fact]
		public void LicenceFileScreenReportsTheKeyRefusingC2VAndLicenceFile()
		{
			string datei = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".c2v");
			using (CallaTia.LizenzForm form = new CallaTia.LizenzForm(null))
			{
				Assert.Contains("keine Schlüsselinformation (C2V)", form.C2VSpeichern(datei));
				Assert.False(System.IO.File.Exists(datei));
				Assert.Contains("nicht eingespielt", form.LizenzdateiEinspielen(datei));
			}
		}
	
		// E10 Logistik > Einrichtung: the newer mask; without the VDA licence its VDA tab is gone, and its save
		// writes the delivery-call archive path the VDA import reads (GetLieferabrufArchivPfad).
		[Fact]
		public void LogisticsSetupMaskSavesTheDeliveryCallArchivePath()
		{
			DB_Connection db = mandant.Db;
			int dienst = db.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "Spedition Süd"));
			int art = db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Paket"));
			db.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 7), new Parameter("Jahr", DateTime.Today.Year));
			int packer = db.InsertValues_ID("personal", new Parameter("aName", "Packer"), new Parameter("UJahresabschlussID", 7));
			db.nonquery("DELETE FROM logistikeinrichtung");
			db.InsertValues("logistikeinrichtung", new Parameter("TransportDienstID", dienst), new Parameter("TransportArtID", art), new Parameter("PackerID", packer));
			using (Logistik.LogistikEinrichtungFormular form = new Logistik.LogistikEinrichtungFormular())
			{
				Assert.DoesNotContain(Feld<TabPage>(form, "tpVDA"), Feld<TabControl>(form, "tcLogistikeinrichtung").TabPages.Cast<TabPage>());
				MethodInfo schritt(string Name) => typeof(Logistik.LogistikEinrichtungFormular).GetMethod(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
				schritt("Bearbeiten").Invoke(form, null);
				Feld<TextBox>(form, "tbLieferabrufArchivPfad").Text = "L:\\abrufe\\";
				schritt("DatensatzWurdeVerändert").Invoke(form, null);
				Assert.True((bool)schritt("Speichern").Invoke(form, null));
			}
			Assert.Equal("L:\\abrufe\\", Logistik.LogistikEinrichtung.GetLieferabrufArchivPfad());
			Assert.Equal(packer, Logistik.LogistikEinrichtung.StandardPacker().ID);
		}
	}
}
