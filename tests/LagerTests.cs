using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Logistik.Fahrtenbücher;
using Logistik.Fuhrpark;
using Logistik.Intrastat;
using Logistik.Lieferbedingungen;
using Logistik.Reisen;
using Logistik.Tools;
using Logistik.Transportdienste;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;


namespace Tests
{
	/// <summary>
	/// A client database of its own for the stock and logistics tests, made from the shipped schema, with the
	/// test account as its one user, logged in (User.Current).
	/// </summary>
	public sealed class LagerFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_lagertest");

		public LagerFixture()
		{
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

	[CollectionDefinition("Lager")]
	public class LagerCollection : ICollectionFixture<LagerFixture>
	{
	}

	[Collection("Lager")]
	public class LagerTests
	{
		private readonly LagerFixture mandant;

		public LagerTests(LagerFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private Fahrzeug NeuesFahrzeug(string nr, decimal anfangsKm)
		{
			Fahrzeug fz = new Fahrzeug(mandant.User);
			fz.Fahrzeugnr = nr;
			fz.Marke = "Opel";
			fz.Kennzeichen = "KA-" + nr;
			fz.AnfangsKm = anfangsKm;
			fz.Save();
			return fz;
		}

		private Fahrtenbuch Fahrt(Fahrzeug fz, DateTime ab, DateTime an, decimal kmAnfang, decimal km)
		{
			Fahrtenbuch fahrt = new Fahrtenbuch(mandant.User);
			fahrt.Fahrzeugid = fz.ID;
			fahrt.Abfahrt = ab;
			fahrt.Ankunft = an;
			fahrt.AnschriftVon.Plz = "76131";
			fahrt.AnschriftVon.Ort = "Karlsruhe";
			fahrt.AnschriftNach.Plz = "70173";
			fahrt.AnschriftNach.Ort = "Stuttgart";
			fahrt.Nutzungsid = 1;
			fahrt.Fahrername = "Maier";
			fahrt.Fahrervorname = "Eva";
			fahrt.Entfernung = km;
			fahrt.KmStandAnfang = kmAnfang;
			fahrt.KmStandEnde = kmAnfang + km;
			fahrt.Save();
			return fahrt;
		}

		// Logistik > Fuhrpark / Fahrtenbuch: a vehicle with its holder's address, and a trip in its log book.
		[Fact]
		public void VehicleWithLogbookTripIsSavedAndRead()
		{
			Fahrzeug fz = new Fahrzeug(mandant.User);
			fz.Fahrzeugnr = "F-1";
			fz.Marke = "VW";
			fz.Typ = "Caddy";
			fz.Kennzeichen = "KA-XY 12";
			fz.AnfangsKm = 12000m;
			fz.IsLeasing = true;
			fz.Personalid = -1;
			fz.AnschriftHalter.Ort = "Karlsruhe";
			fz.Image.ImageData = new byte[] { 1, 2, 3 };
			fz.Save();

			Fahrtenbuch fahrt = Fahrt(fz, new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 3, 2, 9, 30, 0), 12000m, 84.5m);

			Fahrzeug gelesen = new Fahrzeug(mandant.User, fz.ID);
			Assert.Equal("VW", gelesen.Marke);
			Assert.Equal("KA-XY 12", gelesen.Kennzeichen);
			Assert.True(gelesen.IsLeasing);
			Assert.Equal(-1, gelesen.Personalid);
			Assert.Equal("Karlsruhe", gelesen.AnschriftHalter.Ort);
			Assert.Equal(new byte[] { 1, 2, 3 }, gelesen.Image.ImageData);
			Fahrtenbuch fahrtGelesen = new Fahrtenbuch(mandant.User, fahrt.ID);
			Assert.Equal(fz.ID, fahrtGelesen.Fahrzeugid);
			Assert.Equal("Stuttgart", fahrtGelesen.AnschriftNach.Ort);
			Assert.Equal(84.5m, fahrtGelesen.Entfernung);
			Assert.Equal(1, FBToolkit.AnzahlDerFahrten(fz.ID));
			Assert.Equal(12084.5m, gelesen.KmStandAkt);
		}

		[Fact]
		public void OdometerStartsAtInitialReadingAndIgnoresCancelledTrips()
		{
			Fahrzeug fz = NeuesFahrzeug("F-2", 500m);
			Assert.Equal(500m, FBToolkit.GetAktuellenKmStand(fz.ID));

			Fahrtenbuch fahrt = Fahrt(fz, new DateTime(2026, 4, 1, 8, 0, 0), new DateTime(2026, 4, 1, 10, 0, 0), 500m, 100m);
			Assert.Equal(600m, FBToolkit.GetAktuellenKmStand(fz.ID));

			fahrt.Storniert = true;
			fahrt.Save();
			Assert.Equal(500m, FBToolkit.GetAktuellenKmStand(fz.ID));
		}

		[Fact]
		public void TripOverlappingAnotherTripOfTheVehicleIsDetected()
		{
			Fahrzeug fz = NeuesFahrzeug("F-3", 0m);
			Fahrzeug anderes = NeuesFahrzeug("F-4", 0m);
			DateTime ab = new DateTime(2026, 5, 4, 8, 0, 0), an = new DateTime(2026, 5, 4, 12, 0, 0);
			Fahrt(fz, ab, an, 0m, 200m);

			Assert.True(FBToolkit.CheckFahrtzeit(fz.ID, ab.AddHours(3), an.AddHours(3)));
			Assert.False(FBToolkit.CheckFahrtzeit(fz.ID, an, an.AddHours(1)));
			Assert.False(FBToolkit.CheckFahrtzeit(fz.ID, ab, an));
			Assert.False(FBToolkit.CheckFahrtzeit(anderes.ID, ab.AddHours(1), an));
		}

		[Fact]
		public void ReminderIsDueByMileageAndDoneRemindersGoAway()
		{
			Fahrzeug fz = NeuesFahrzeug("F-5", 29000m);
			DB_Connection db = mandant.Db;
			int km = db.InsertValues_ID("fahrzeugerinnerung", new Parameter("FahrzeugID", fz.ID), new Parameter("aErinnerung", "Inspektion"),
				new Parameter("fpKmStand", 30000m), new Parameter("eArt", 1), new Parameter("eAnzeigen", 1));
			int datum = db.InsertValues_ID("fahrzeugerinnerung", new Parameter("FahrzeugID", fz.ID), new Parameter("aErinnerung", "TÜV"),
				new Parameter("dateErinnerungsdatum", new DateTime(2000, 1, 1)), new Parameter("eArt", 0), new Parameter("eAnzeigen", 1));
			Assert.Equal(new List<int> { datum }, FBToolkit.CheckErinnerung(fz.ID));

			Fahrt(fz, new DateTime(2026, 6, 1, 8, 0, 0), new DateTime(2026, 6, 1, 20, 0, 0), 29000m, 1200m);
			Assert.Equal(new List<int> { km, datum }, FBToolkit.CheckErinnerung(fz.ID));

			FBToolkit.ErinnerungenUpdaten(new List<int> { km }, new List<int> { datum });
			Assert.Empty(FBToolkit.CheckErinnerung(fz.ID));
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM fahrzeugerinnerung WHERE FahrzeugID=" + fz.ID)));
		}

		// Logistik > Transportdienste: a carrier with a second shipping method, found again by its matchcode.
		[Fact]
		public void CarrierWithShippingMethodsIsSavedAndFoundByMatchcode()
		{
			Transportdienst td = new Transportdienst();
			td.MatchCode = "DHL";
			td.Bezeichnung = "DHL Paket";
			td.Tel = "0228 1234";
			Transportart express = new Transportart(td);
			express.Bezeichnung = "Express";
			express.MatchCode = "EXP";
			td.Save();

			Transportdienst gelesen = Transportdienst.LadenFromMatchcode(mandant.User, "DHL");
			Assert.Equal(td.ID, gelesen.ID);
			Assert.Equal("DHL Paket", gelesen.Bezeichnung);
			Assert.Equal("0228 1234", gelesen.Tel);
			Assert.Equal(new[] { "Standard", "Express" }, gelesen.Transportarten.ConvertAll(a => a.Bezeichnung).ToArray());
			Assert.Same(gelesen, gelesen.Transportarten[1].Transportdienst);
			Assert.Null(Transportdienst.LadenFromMatchcode(mandant.User, "UPS"));
		}

		// Logistik > Fahrtenbuch: a saved trip whose edits are rejected holds its stored values again.
		[Fact]
		public void RejectedTripEditsAreDiscarded()
		{
			Fahrzeug fz = NeuesFahrzeug("F-V", 3000m);
			Fahrtenbuch fahrt = Fahrt(fz, new DateTime(2026, 5, 4, 8, 0, 0), new DateTime(2026, 5, 4, 9, 0, 0), 3000m, 40m);
			fahrt.Fahrername = "Schulz";
			fahrt.Reject();
			Assert.Equal("Maier", fahrt.Fahrername);
		}

		// Logistik > Transportdienste: a shipping method is found in the database by its own ID.
		[Fact]
		public void ShippingMethodIsConfirmedByItsID()
		{
			int dienst = mandant.Db.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "Kurier Nord"));
			mandant.Db.InsertValues("transportarten", new Parameter("glTransportartenID", 987654), new Parameter("glTransportdienstID", dienst),
				new Parameter("aBezeichnung", "Express"));
			Assert.True(Transportart.ConfirmInDB(987654));
		}

		private static T Feld<T>(object Form, string Name) =>
			(T)Form.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

		private static object Aufruf(object Form, string Name) =>
			Form.GetType().GetMethod(Name, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(Form, null);

		// Logistik > Fahrtenbuch: the screen lists the vehicle's trips, and a new trip starts at the last one's
		// destination and odometer reading and is saved into the log book.
		[Fact]
		public void LogbookScreenListsTripsAndSavesNewTripFromLastOne()
		{
			Fahrzeug fz = NeuesFahrzeug("A-0", 1000m);
			Fahrt(fz, new DateTime(2026, 2, 2, 8, 0, 0), new DateTime(2026, 2, 2, 9, 0, 0), 1000m, 50m);
			using (FahrtenbuchFormular form = new FahrtenbuchFormular())
			{
				Assert.Equal(fz.ID, Feld<int>(form, "fahrzeugID"));
				ListView fahrten = Feld<ListView>(form, "lvFahrten");
				Assert.Single(fahrten.Items);

				Aufruf(form, "Neu");
				Assert.Equal("Stuttgart", Feld<TextBox>(form, "tbVonOrt").Text);
				Assert.Equal(1050m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbKmAnfang").Value);
				Feld<TextBox>(form, "tbNachPLZ").Text = "80331";
				Feld<TextBox>(form, "tbNachOrt").Text = "München";
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbKmEnde").Value = 1280m;
				Feld<ComboBox>(form, "cobNutzung").SelectedItem = NutzungsArt.Geschäftlich;
				Assert.True((bool)Aufruf(form, "Speichern"));

				Assert.Equal(2, fahrten.Items.Count);
			}
			Assert.Equal(2, FBToolkit.AnzahlDerFahrten(fz.ID));
			Assert.Equal(1280m, FBToolkit.GetAktuellenKmStand(fz.ID));
		}

		// Logistik > Reisen: a journey entered on the screen is saved and listed; one without a number is refused.
		[Fact]
		public void JourneyEnteredOnScreenIsSavedAndListed()
		{
			using (ReiseFormular form = new ReiseFormular())
			{
				ListView reisen = Feld<ListView>(form, "lvReisen");
				int vorher = reisen.Items.Count;
				Aufruf(form, "Neu");
				Feld<TextBox>(form, "tbNummer").Text = "R-7";
				Feld<TextBox>(form, "tbName").Text = "Messe Hannover";
				Assert.True((bool)Aufruf(form, "Speichern"));
				Assert.Equal(vorher + 1, reisen.Items.Count);
				ListViewItem zeile = null;
				foreach (ListViewItem z in reisen.Items)
					if (z.Text == "R-7")
						zeile = z;
				Assert.Equal("Messe Hannover", new Reise(mandant.User, (int)zeile.Tag).ReiseName);
			}
			Assert.Throws<ArgumentException>(() => new Reise(mandant.User).Nummer = "");
		}

		// Logistik > Lieferbedingungen: a delivery term entered on the screen is saved and found by its code;
		// a second term with the same code is refused.
		[Fact]
		public void DeliveryTermEnteredOnScreenIsSavedAndCodeStaysUnique()
		{
			using (LieferbedingungsFormular form = new LieferbedingungsFormular(mandant.User, false, null))
			{
				Aufruf(form, "Neu");
				Feld<TextBox>(form, "tbCode").Text = "FH";
				Feld<TextBox>(form, "tbBeschreibung").Text = "frei Haus";
				Assert.True((bool)Aufruf(form, "Speichern"));
			}
			Lieferbedingung gelesen = Lieferbedingung.LadenFromMatchcode(mandant.User, "FH");
			Assert.Equal("frei Haus", gelesen.Beschreibung);

			Lieferbedingung doppelt = new Lieferbedingung(mandant.User) { Code = "FH", Beschreibung = "ab Werk" };
			Assert.Throws<ArgumentException>(() => doppelt.Save());
			gelesen.Beschreibung = "frei Haus, versichert";
			gelesen.Save();
			Assert.Equal("frei Haus, versichert", new Lieferbedingung(mandant.User, gelesen.ID).Beschreibung);
		}

		// A trip keeps the stored route it was driven on; a route name is taken only once.
		[Fact]
		public void TripKeepsItsStoredRoute()
		{
			Route route = new Route(mandant.User) { aRoute = "KA-S", VonOrt = "Karlsruhe", VonPLZ = "76131", NachOrt = "Stuttgart", NachPLZ = "70173", Entfernung = 84m };
			route.Save();
			Assert.True(Route.RouteVorhanden("KA-S"));
			Assert.False(Route.RouteVorhanden("KA-M"));

			Fahrzeug fz = NeuesFahrzeug("F-6", 0m);
			Fahrtenbuch gespeichert = Fahrt(fz, new DateTime(2026, 7, 1, 8, 0, 0), new DateTime(2026, 7, 1, 9, 0, 0), 0m, 84m);
			gespeichert.RoutenID = route.ID;
			gespeichert.Save();
			Assert.Equal("Stuttgart", new Fahrtenbuch(mandant.User, gespeichert.ID).Route.NachOrt);
		}

		// Logistik > Intrastat: a declaration for a month entered on the screen is saved and listed; once closed it
		// cannot be changed any more.
		[Fact]
		public void IntrastatDeclarationEnteredOnScreenIsSavedAndClosedOneStaysAsItIs()
		{
			int id;
			using (IntrastatFormular form = new IntrastatFormular(mandant.User))
			{
				ListView meldungen = Feld<ListView>(form, "lvMeldungen");
				int vorher = meldungen.Items.Count;
				Aufruf(form, "Neu");
				Feld<DateTimePicker>(form, "dtVon").Value = new DateTime(2026, 10, 1);
				Feld<DateTimePicker>(form, "dtBis").Value = new DateTime(2026, 10, 31);
				Feld<TextBox>(form, "tbBemerkungen").Text = "Oktober";
				Feld<CheckBox>(form, "cbAbgeschlossen").Checked = true;
				Assert.True((bool)Aufruf(form, "Speichern"));
				Assert.Equal(vorher + 1, meldungen.Items.Count);
				id = Feld<IntraMeldung>(form, "aktMeldung").ID;
			}
			IntraMeldung gelesen = new IntraMeldung(id);
			Assert.Equal(new DateTime(2026, 10, 31), gelesen.MeldungBis.Date);
			Assert.True(gelesen.Abgeschlossen);
			gelesen.QueryEditmode();
			gelesen.Bemerkungen = "geändert";
			Assert.Throws<ArgumentException>(() => gelesen.Save());
			Assert.Equal("Oktober", new IntraMeldung(id).Bemerkungen);
		}
	}
}
