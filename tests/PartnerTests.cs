using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul.PersonalEinrichtung;
using ProjektModul;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using Xunit;
using Ansprechpartner = WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner;

namespace Tests
{
	/// <summary>
	/// A client database made from schema.sql: the client (address in Munich, Bundesland 2), two languages,
	/// two countries, one user (the test account, all rights) logged in as User.Current.
	/// </summary>
	public sealed class PartnerMandant : IDisposable
	{
		public readonly Datenbank Db = new Datenbank("zephir_partner");
		public readonly User User;

		public PartnerMandant()
		{
			int anschrift = Db.Conn.InsertValues_ID("anschrift", new Parameter("BundeslandID", 2), new Parameter("aOrt", "München"), new Parameter("LandID", 1));
			Db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1));
			Db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testfirma"), new Parameter("AnschriftID", anschrift), new Parameter("WaehrungID", 1));
			Db.Conn.InsertValues("land", new Parameter("LandID", 1), new Parameter("aLandname", "Deutschland"), new Parameter("aKrzZeichen", "D"));
			Db.Conn.InsertValues("land", new Parameter("LandID", 2), new Parameter("aLandname", "Österreich"), new Parameter("aKrzZeichen", "A"));
			Db.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"),
				new Parameter("csvDefaultCultureNames", "de-DE"));
			Db.Conn.InsertValues("sprache", new Parameter("glSprachID", 2), new Parameter("aSprache", "Englisch"), new Parameter("ISO639_2B", "eng"),
				new Parameter("csvDefaultCultureNames", "en-GB,en-US"));
			// The first month and year closings (rows 0) of the staff records are set.
			Db.Conn.InsertValues("pmonatsabschluss", new Parameter("PMonatsabschlussID", 0), new Parameter("Jahr", 2024), new Parameter("Monat", "12"));
			Db.Conn.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 0), new Parameter("Jahr", 2024));
			// The template employee (PersID 1) new employees take their pay, leave and shift model from.
			Db.Conn.InsertValues("schichtmodell", new Parameter("SchichtModellID", 4), new Parameter("aBezeichnung", "Mo-Fr"), new Parameter("WoAnzahl", 1));
			int set = Db.Conn.InsertValues_ID("schichtmodellset");
			Db.Conn.InsertValues("schichtmodellhistoryset", new Parameter("SchichtModellSetID", set), new Parameter("SchichtModellID", 4),
				new Parameter("Eintrittsdatum", new DateTime(2025, 1, 1)), new Parameter("AnfangsSchichtID", 3));
			Db.Conn.InsertValues("personal", new Parameter("PersID", 1), new Parameter("aName", "Vorlage"), new Parameter("SchichtModellSetID", set),
				new Parameter("SchichtModellID", 4), new Parameter("stundenlohn", 18.5m), new Parameter("fpAnzUtage", 30));
			// The template of temporary workers (LeihArbID 1): their agency and shift model.
			int leihSet = Db.Conn.InsertValues_ID("schichtmodellset");
			Db.Conn.InsertValues("schichtmodellhistoryset", new Parameter("SchichtModellSetID", leihSet), new Parameter("SchichtModellID", 4),
				new Parameter("Eintrittsdatum", new DateTime(2025, 1, 1)), new Parameter("AnfangsSchichtID", 3));
			Db.Conn.InsertValues("leiharbeiter", new Parameter("LeihArbID", 1), new Parameter("aName", "Vorlage"), new Parameter("SchichtModellSetID", leihSet),
				new Parameter("SchichtModellID", 4), new Parameter("LieferantID", 7));
			byte[] rechte = new byte[0x100];
			for (int i = 0; i < rechte.Length; i++)
				rechte[i] = (byte)RoleAccess.FullAccess;
			Db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", rechte));
			User = new User(Db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			Db.Dispose();
		}
	}

	public class PartnerTests : IClassFixture<PartnerMandant>
	{
		private readonly PartnerMandant mandant;

		public PartnerTests(PartnerMandant Mandant)
		{
			mandant = Mandant;
		}

		// Job Personal > Einrichtung: the setup dialog opens on the stored settings, and what is entered is saved
		// (leftover leave expires at a date, records are kept 7 years, leavers are not released by themselves).
		[Fact]
		public void StaffSetupIsSavedFromItsDialog()
		{
			DB_Connection c = mandant.Db.Conn;
			c.InsertValues("personaleinrichtung", new Parameter("EinrichtungID", 1), new Parameter("bRest", 1), new Parameter("bautoloeschen", 0),
				new Parameter("alterdaten", "5"));
			// The setup is kept once per program run; this client's row is read afresh.
			typeof(PersonalEinrichtung).GetField("personaleinrichtung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			DateTime verfall = DateTime.Today.AddMonths(3);

			ZephirEvents.BeginCacheEvents();
			try
			{
				using (PersonalEinrichtungDialog dlg = new PersonalEinrichtungDialog(mandant.User, true))
				{
					Feld<RadioButton>(dlg, "raVerfall").Checked = true;
					Feld<ZephirDatePicker>(dlg, "ucdateVerfallen").ZephirValue = new ZephirDate(verfall);
					Feld<ComboBox>(dlg, "cobAlter").SelectedItem = 7;
					Feld<CheckBox>(dlg, "cbAusscheiden").Checked = false;
					Assert.True((bool)typeof(PersonalEinrichtungDialog).GetMethod("Speichern", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, null));
				}
				Assert.Equal("", ZephirEvents.Messages);
			}
			finally
			{
				ZephirEvents.EndCacheEvents(null, false);
			}

			using (IDataReaderEx dr = c.getResultReaderEx("SELECT * FROM personaleinrichtung WHERE EinrichtungID=1"))
			{
				Assert.True(dr.Read());
				Assert.True(dr.GetBoolean("bVerfallRest"));
				Assert.False(dr.GetBoolean("bRest"));
				Assert.Equal(verfall, dr.GetZephirDate("dateVerfall").Date);
				Assert.Equal("7", dr.GetString("alterdaten"));
				Assert.Equal(2, dr.GetInt32("bautoloeschen"));
			}
		}

		// Job Personal > Mitarbeiter: a new employee gets the next staff number and the template's pay, leave and
		// shift model (a history of his own from the template's); his name and address are saved with him.
		[Fact]
		public void NewEmployeeTakesTheTemplatesPayLeaveAndShiftModel()
		{
			PersonalModul.Personal neu = new PersonalModul.Personal();
			neu.Name = "Muster";
			neu.Vorname = "Erika";
			neu.Anschrift.Ort = "Regensburg";
			neu.Save();

			PersonalModul.Personal gelesen = new PersonalModul.Personal(neu.PersID);
			DB_Connection c = mandant.Db.Conn;
			object set = c.getScalar("SELECT SchichtModellSetID FROM personal WHERE PersID=" + neu.PersID);

			Assert.Equal("Muster", gelesen.Name);
			Assert.Equal("Erika", gelesen.Vorname);
			Assert.Equal("Regensburg", gelesen.Anschrift.Ort);
			Assert.True(gelesen.Nummer > 0);
			Assert.Equal(18.5m, gelesen.StundenLohn);
			Assert.Equal(30m, gelesen.AnzUtage);
			Assert.Equal(4, Convert.ToInt32(c.getScalar("SELECT SchichtModellID FROM schichtmodellhistoryset WHERE SchichtModellSetID=" + set)));
		}

		// Job Personal > Fremdpersonal: a new temporary worker gets the next number and the template's agency and
		// shift model; his name and address are saved with him.
		[Fact]
		public void NewTemporaryWorkerTakesTheTemplatesAgencyAndShiftModel()
		{
			PersonalModul.Leiharbeiter.Leiharbeiter neu = new PersonalModul.Leiharbeiter.Leiharbeiter();
			neu.Name = "Leih";
			neu.Vorname = "Karl";
			neu.Anschrift.Ort = "Passau";
			neu.Save();

			PersonalModul.Leiharbeiter.Leiharbeiter gelesen = new PersonalModul.Leiharbeiter.Leiharbeiter(neu.LeihArbID);
			DB_Connection c = mandant.Db.Conn;
			object set = c.getScalar("SELECT SchichtModellSetID FROM leiharbeiter WHERE LeihArbID=" + neu.LeihArbID);

			Assert.Equal("Leih", gelesen.Name);
			Assert.Equal("Karl", gelesen.Vorname);
			Assert.Equal("Passau", gelesen.Anschrift.Ort);
			Assert.True(gelesen.Nummer > 0);
			Assert.Equal(7, gelesen.LieferantID);
			Assert.Equal(4, Convert.ToInt32(c.getScalar("SELECT SchichtModellID FROM schichtmodellhistoryset WHERE SchichtModellSetID=" + set)));
		}

		// Job Personal > Fremdpersonal > Bearbeiten, Speichern: the mask on the tool-strip base saves the changed name of
		// the chosen worker (its save step asks the strip's Speichern button under the tool bar's name); Speichern and
		// Verwerfen give the record's lock back, so it can be edited again.
		[Fact]
		public void TemporaryWorkerChangedInTheMaskIsSaved()
		{
			DB_Connection c = mandant.Db.Conn;
			int id = c.InsertValues_ID("leiharbeiter", new Parameter("Nummer", 9001), new Parameter("aName", "Leih"), new Parameter("bNochaktiv", true),
				new Parameter("AnschriftID", c.InsertValues_ID("anschrift", new Parameter("aOrt", "Passau"))), new Parameter("SchichtModellSetID", c.InsertValues_ID("schichtmodellset")));
			Func<long> sperre = () => Convert.ToInt64(c.getScalar("SELECT VersionHash >> 32 FROM leiharbeiter WHERE LeihArbID=" + id));
			using (PersonalModul.Leiharbeiter.LeiharbeiterFormular form = new PersonalModul.Leiharbeiter.LeiharbeiterFormular())
			{
				form.Show();
				Aufrufen(form, "LeiharbeiterAusgewählt", id);
				Aufrufen(form, "BearbeitenAusführen");
				Feld<TextBox>(form, "tbNachname").Text = "Leihmann";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.Equal(0L, sperre());
				Aufrufen(form, "BearbeitenAusführen");
				Assert.NotEqual(0L, sperre());
				Aufrufen(form, "VerwerfenAusführen");
				Assert.Equal(0L, sperre());
			}
			Assert.Equal("Leihmann", c.getScalar("SELECT aName FROM leiharbeiter WHERE LeihArbID=" + id));
		}

		// Contact persons: the flag "responsible for supplies" is read and saved with the contact, and the
		// codes of his language (ISO 639-2 and culture names) choose the texts of documents.
		[Fact]
		public void ContactPersonKeepsItsSupplyFlagAndLanguageCodes()
		{
			DB_Connection c = mandant.Db.Conn;
			c.InsertValues("anrede", new Parameter("AnredeID", 1), new Parameter("aAnrede", "Herr"));
			c.InsertValues("titel", new Parameter("TitelID", 1), new Parameter("aTitel", ""));
			int id = c.InsertValues_ID("ansprechpartner", new Parameter("AnredeID", 1), new Parameter("TitelID", 1), new Parameter("SprachID", 2),
				new Parameter("aVName", "John"), new Parameter("aName", "Smith"), new Parameter("bBeistellung", 1), new Parameter("Nummer", 1));

			Ansprechpartner ansp = new Ansprechpartner(mandant.User, id);
			Assert.True(ansp.Beistellung);
			Assert.Equal("eng", ansp.Sprachkürzeliso);
			Assert.Equal("en-GB,en-US", ansp.Sprachkürzelcsv);

			ansp.Beistellung = false;
			ansp.Save();
			Assert.False(new Ansprechpartner(mandant.User, id).Beistellung);
			Assert.Equal(0, Convert.ToInt32(c.getScalar("SELECT bBeistellung FROM ansprechpartner WHERE AnspID=" + id)));
		}

		// Job Verkauf > Kunden: a customer with a contact person is loaded with his address and contacts, the
		// contact is found by name within the customer, a new contact is saved with the customer's address, and a
		// changed name is saved.
		[Fact]
		public void CustomerWithAContactIsSavedAndFound()
		{
			DB_Connection c = mandant.Db.Conn;
			c.InsertValues("anrede", new Parameter("AnredeID", 2), new Parameter("aAnrede", "Frau"));
			c.InsertValues("titel", new Parameter("TitelID", 2), new Parameter("aTitel", "Dr."));
			// The default customer (1) and supplier (2) whose contacts new contacts take their settings from.
			c.InsertValues("kunden", new Parameter("KundenID", 1), new Parameter("eTyp", 1), new Parameter("aFirm1", "Kundenvorgabe"));
			c.InsertValues("kunden", new Parameter("KundenID", 2), new Parameter("eTyp", 2), new Parameter("aFirm1", "Lieferantenvorgabe"));
			c.InsertValues("ansprechpartner", new Parameter("KundenID", 1), new Parameter("AnredeID", 2), new Parameter("TitelID", 2), new Parameter("bRechnung", 1));
			int anschrift = c.InsertValues_ID("anschrift", new Parameter("aOrt", "Augsburg"), new Parameter("LandID", 1));
			// Offer, confirmation and delivery times not set (day entry -1).
			int id = c.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", 10001), new Parameter("aFirm1", "Muster GmbH"),
				new Parameter("AnschriftID", anschrift), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1),
				new Parameter("Lieferzeit", -1));
			c.InsertValues("ansprechpartner", new Parameter("KundenID", id), new Parameter("AnredeID", 2), new Parameter("TitelID", 2),
				new Parameter("aVName", "Eva"), new Parameter("aName", "Berg"), new Parameter("Nummer", 1));

			WaWi.Geschäftspartner.Kunden kunde = new WaWi.Geschäftspartner.Kunden(id);
			Ansprechpartner gefunden = Ansprechpartner.Finde("Eva", "Berg", kunde, 2, 2);

			Assert.Equal("Muster GmbH", kunde.Firmenname);
			Assert.Equal("Augsburg", kunde.Anschrift.Ort);
			Assert.Equal(1, kunde.Ansprechpartner.Count);
			Assert.NotNull(gefunden);
			Assert.Null(Ansprechpartner.Finde("Eva", "Stein", kunde, 2, 2));

			// A new contact of the customer takes the default contact's settings and the customer's address.
			Ansprechpartner neu = new Ansprechpartner(kunde);
			neu.AnredeID = 2;
			neu.TitelID = 2;
			neu.Vorname = "Tom";
			neu.Nachname = "Klee";
			neu.Save();
			Ansprechpartner neuGefunden = Ansprechpartner.Finde("Tom", "Klee", kunde, 2, 2);
			Assert.NotNull(neuGefunden);
			Assert.True(neuGefunden.Rechnung);
			Assert.Equal("Augsburg", neuGefunden.Anschrift.Ort);

			kunde.QueryEditmode();
			kunde.FirmBez1 = "Muster AG";
			kunde.Save();
			Assert.Equal("Muster AG", c.gettext("SELECT aFirm1 FROM kunden WHERE KundenID=" + id));
		}

		// Addresses: the country is set and compared by its name, and a copy is a new address with the same
		// fields (delivery addresses are compared that way).
		[Fact]
		public void AddressCountryGoesByNameAndACopyIsANewAddress()
		{
			Anschrift a = new Anschrift(mandant.User);
			a.Straße = "Hauptplatz 1";
			a.Plz = "4020";
			a.Ort = "Linz";
			a.Land = "Österreich";
			a.Save();

			Anschrift gelesen = new Anschrift(a.ID);
			Anschrift kopie = new Anschrift(gelesen);

			Assert.Equal(2, gelesen.LandID);
			Assert.Equal("Österreich", gelesen.Land);
			Assert.True(kopie.IsNew);
			Assert.True(kopie.IstGleich(gelesen));
			Assert.Equal(gelesen.Land, kopie.Land);
		}

		// The branch of the user that withholding tax goes by: the address of the branch above his staff
		// record's department; without a staff record, his own address (here the client's).
		[Fact]
		public void UsersBranchAddressIsThatOfTheBranchAboveHisDepartment()
		{
			DB_Connection c = mandant.Db.Conn;
			int filiale = c.InsertValues_ID("anschrift", new Parameter("aOrt", "Nürnberg"));
			c.InsertValues("bereiche", new Parameter("aBez", "Niederlassung Nürnberg"), new Parameter("lft", 1), new Parameter("rgt", 4),
				new Parameter("AnschriftID", filiale), new Parameter("eNiederlassungstyp", 1));
			int abteilung = c.InsertValues_ID("bereiche", new Parameter("aBez", "Einkauf"), new Parameter("lft", 2), new Parameter("rgt", 3));
			int pers = c.InsertValues_ID("personal", new Parameter("aName", "Muster"), new Parameter("BereichID", abteilung));
			// The user's staff record as the login reads it (user.PersID).
			FieldInfo persID = typeof(User).GetField("persID", BindingFlags.NonPublic | BindingFlags.Instance);

			Assert.Equal("München", mandant.User.Niederlassunganschrift.Ort);
			persID.SetValue(mandant.User, pers);
			try
			{
				Assert.Equal("Nürnberg", mandant.User.Niederlassunganschrift.Ort);
			}
			finally
			{
				persID.SetValue(mandant.User, 0);
			}
		}

		// Projects: the translations of a project's name (documents show the one in the contact's language);
		// a project without them has none.
		[Fact]
		public void ProjectNameTranslationsAreReadWithTheProject()
		{
			DB_Connection c = mandant.Db.Conn;
			int text = c.InsertValues_ID("textzuordnung");
			c.InsertValues("sprachtext", new Parameter("TexteID", text), new Parameter("SprachID", 1), new Parameter("aText", "Umbau Halle 2"));
			c.InsertValues("sprachtext", new Parameter("TexteID", text), new Parameter("SprachID", 2), new Parameter("aText", "Conversion of hall 2"));
			int mit = c.InsertValues_ID("projekte", new Parameter("Nummer", 7), new Parameter("aBezeichnung", "Umbau Halle 2"), new Parameter("aBezeichnungID", text.ToString()));
			int ohne = c.InsertValues_ID("projekte", new Parameter("Nummer", 8), new Parameter("aBezeichnung", "Ohne"));

			Projekt projekt = new Projekt(mit);

			Assert.Equal(2, projekt.BezeichnungSprachText.Texte.Count);
			Assert.Contains(projekt.BezeichnungSprachText.Texte, t => t.SprachID == 2 && t.Text == "Conversion of hall 2");
			Assert.Null(new Projekt(ohne).BezeichnungSprachText);
		}

		// Personal > Mitarbeiter and Fremdpersonal: on every tab each field stands in a row behind its caption (a label or
		// link with text); groups, check boxes and buttons carry their own.
		[Fact]
		public void StaffMasksShowEveryFieldWithItsCaption()
		{
			foreach (Func<Form> neu in new Func<Form>[] { () => new PersonalModul.PersonalFormular(), () => new PersonalModul.Leiharbeiter.LeiharbeiterFormular() })
				using (Form form = neu())
				{
					form.Show();
					foreach (TabPage seite in Feld<TabControl>(form, "tcFormular").TabPages)
						foreach (Control c in seite.Controls[0].Controls)
						{
							Control b = c is FlowLayoutPanel ? c.Controls[0] : c;
							string text = b is WindowsControlLibrary.Interfaces.IZephirLinkControl ? (string)b.GetType().GetProperty("LabelText").GetValue(b) : b.Text;
							bool beschriftet = b is Label || b is WindowsControlLibrary.Interfaces.IZephirLinkControl || b is GroupBox || b is ButtonBase;
							Assert.True(b is WindowsControlLibrary.SpecialControls.PictureHolder || b is AnschriftsFeld || beschriftet && text != "",
								form.GetType().Name + " " + seite.Text + ": " + b.GetType().Name + " " + b.Name);
						}
				}
		}

		private static T Feld<T>(object form, string name) where T : class
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static object Aufrufen(object form, string name, params object[] args)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}
	}
}
