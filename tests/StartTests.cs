using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the main window's entries that came in with it, made from the shipped schema,
	/// with the test account as its one user, logged in (User.Current).
	/// </summary>
	public sealed class StartFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_starttest");

		public StartFixture()
		{
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Startmandant"), new Parameter("SprachID", 1));
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class StartTests : IClassFixture<StartFixture>
	{
		private readonly StartFixture mandant;

		public StartTests(StartFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		private static object Aufrufen(object Objekt, string Methode)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(Methode, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(Objekt, null);
			}
			throw new MissingMethodException(Objekt.GetType().Name, Methode);
		}

		// Personal > Kontakte: a new contact with an employee is saved as a contact of type PersonalBewerber with the
		// employee's ID and name, and read back.
		[Fact]
		public void PersonalContactIsSavedWithTheEmployee()
		{
			mandant.Db.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 1), new Parameter("Jahr", DateTime.Today.Year));
			mandant.Db.InsertValues("kontaktart", new Parameter("aKontaktart", "Gespräch"));
			// PersID 1 is the template of new employees, which the picker refuses.
			mandant.Db.InsertValues("personal", new Parameter("PersID", 1), new Parameter("aName", "Vorlage"), new Parameter("UJahresabschlussID", 1));
			int persID = mandant.Db.InsertValues_ID("personal", new Parameter("Nummer", 4711), new Parameter("aVName", "Erika"), new Parameter("aName", "Muster"),
				new Parameter("UJahresabschlussID", 1));
			using (WaWi.Geschäftspartner.MarketingModul.PersonalKontaktForm form = new WaWi.Geschäftspartner.MarketingModul.PersonalKontaktForm(mandant.User))
			{
				Aufrufen(form, "NeuAusführen");
				WaWi.Geschäftspartner.MarketingModul.Kontakt neu = form.GewählterKontakt;
				Assert.True(neu.IsNew);
				Feld<ZephirTextBox>(form, "tbKontaktart").Text = "Gespräch";
				Feld<ZephirTextBox>(form, "tbBetreff").Text = "Urlaubsplanung";
				Feld<PersonalModul.PersonalPicker>(form, "ucMitarbeiter").PersID = persID;
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));

				WaWi.Geschäftspartner.MarketingModul.Kontakt gelesen = new WaWi.Geschäftspartner.MarketingModul.Kontakt(mandant.User, neu.ID);
				Assert.Equal("Urlaubsplanung", gelesen.Betreff);
				Assert.Same(TeilnehmerTyp.PersonalBewerber, gelesen.TeilnehmerTyp);
				Assert.Equal(persID, gelesen.TeilnehmerID);
				Assert.Contains("Muster", gelesen.Firma);
			}
		}

		// Rechnungswesen > Anlagenbuchhaltung > Verschrottungsprotokoll: the dialog offers the designations of the
		// scrapped assets only.
		[Fact]
		public void ScrapProtocolDialogOffersScrappedAssetsOnly()
		{
			int verschrottet = mandant.Db.InsertValues_ID("anlagegut", new Parameter("aInventarNr", "A-1"), new Parameter("aBezeichnung", "Drehbank alt"));
			mandant.Db.InsertValues("abzuschreibung", new Parameter("AnlageGutID", verschrottet),
				new Parameter("AbZuschrArtID", AnlagenBuchhaltung.AnlagenGüter.AbZuschreibungsArt.Verschrottung.ID), new Parameter("dateAbZuschreibung", DateTime.Today));
			int abgeschrieben = mandant.Db.InsertValues_ID("anlagegut", new Parameter("aInventarNr", "A-2"), new Parameter("aBezeichnung", "Fräse"));
			mandant.Db.InsertValues("abzuschreibung", new Parameter("AnlageGutID", abgeschrieben),
				new Parameter("AbZuschrArtID", AnlagenBuchhaltung.AnlagenGüter.AbZuschreibungsArt.Verschrottung.ID + 1), new Parameter("dateAbZuschreibung", DateTime.Today));

			using (AnlagenBuchhaltung.Berichte.VerschrottungsprotokollDruckDialog dlg = new AnlagenBuchhaltung.Berichte.VerschrottungsprotokollDruckDialog())
			{
				ComboBox auswahl = Feld<ComboBox>(dlg, "cobBezeichnung");
				Assert.Contains("Drehbank alt", auswahl.Items.Cast<object>());
				Assert.DoesNotContain("Fräse", auswahl.Items.Cast<object>());
				Assert.Equal("Drehbank alt", dlg.Bezeichnung);
			}
		}

		// The main window's text-key repair (TXTMD) loads the text module by its ID; an ID without a row is refused.
		[Fact]
		public void TextModuleIsLoadedAndAMissingOneRefused()
		{
			int id = mandant.Db.InsertValues_ID("textmodul", new Parameter("ATEXTNR", "10"), new Parameter("ACODE", "GRUSS"),
				new Parameter("ABEZEICHNUNG", "Grußformel"), new Parameter("TexteID", 77));
			Textmodul.TextBaustein tb = new Textmodul.TextBaustein(mandant.User, id);
			Assert.Equal("GRUSS", tb.Code);
			Assert.Equal("Grußformel", tb.Bezeichnung);
			Assert.Equal(77, tb.TexteID);
			Assert.Throws<ArgumentException>(() => new Textmodul.TextBaustein(mandant.User, id + 1000));
		}

		// Datei > Dienste > Lagerumbuchung: the check before the transfer lets it go when the articles at the places
		// stand only in booked inventories (an open one stops it with a message).
		[Fact]
		public void StockTransferCheckIgnoresBookedInventories()
		{
			int variante = mandant.Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "U-100"));
			int platz = mandant.Db.InsertValues_ID("lagerplatz", new Parameter("aBez", "Regal 1"),
				new Parameter("LagerbereichID", mandant.Db.InsertValues_ID("lagerbereich", new Parameter("LagerOrtID", mandant.Db.InsertValues_ID("lagerort")))));
			int inventur = mandant.Db.InsertValues_ID("inventur", new Parameter("aNummer", "INV-1"), new Parameter("eStatus", (int)InventurModul.StatusTyp.Fertig));
			mandant.Db.InsertValues("inventurvariante", new Parameter("InventurID", inventur), new Parameter("VariantenID", variante), new Parameter("LagerplatzID", platz));

			Assert.True(InventurModul.InventurAuswahl.ArtikelbereitsInInventurVorhanden("", "", false, "", "",
				" AND v.aArtikelNummer BETWEEN 'U-100' AND 'U-100'", " AND lp.LagerplatzID IN(" + platz + ")", false, "U-100", "U-100"));
		}
	}
}
