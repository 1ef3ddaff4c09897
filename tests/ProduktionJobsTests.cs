using System;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using QMModul.OBRAVO;
using Terminal;
using Terminal.Steuerelemente;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the production screens (terminal, shop-floor data, target/actual
	/// comparison, material slips, quality), made from the shipped schema, with the test account logged in.
	/// </summary>
	public sealed class ProduktionJobsFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_ppsjobs");

		public ProduktionJobsFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "PPS-Test"), new Parameter("SprachID", 1));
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

		/// <summary>A production order with the given status; returns its ID.</summary>
		public int Auftrag(string Nummer, int Status)
		{
			return Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", Nummer), new Parameter("eStatus", Status),
				new Parameter("fpSollmenge", 100m));
		}

		/// <summary>A position of the order (type 1: work step, 6: material) with its target values; returns its ID.</summary>
		public int Position(int AuftragID, string Nummer, int Typ, decimal Soll, decimal RüstzeitSoll, decimal Sollzeit)
		{
			return Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", AuftragID), new Parameter("aPositionsNummer", Nummer),
				new Parameter("eTyp", Typ), new Parameter("fpSollmenge", Soll), new Parameter("fpRuestzeitSoll", RüstzeitSoll),
				new Parameter("fpSollzeit", Sollzeit));
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class ProduktionJobsTests : IClassFixture<ProduktionJobsFixture>
	{
		private const int Eingesteuert = 3;
		private readonly ProduktionJobsFixture mandant;

		public ProduktionJobsTests(ProduktionJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private decimal Wert(int positionID, string spalte)
		{
			return Convert.ToDecimal(mandant.Db.getScalar("SELECT " + spalte + " FROM fertigungsauftragsposition WHERE PositionID=@id", new Parameter("id", positionID)));
		}

		// Produktion > Terminal (Terminal aktivieren): the worker logs in with his number, picks order and work
		// step and starts his setup time; the second press stops it. The booking is stored on the position.
		[Fact]
		public void TerminalStartsAndStopsTheSetupTimeOfAWorker()
		{
			int header = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-T1"),
				new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft));
			int arbeitskraft = mandant.Db.InsertValues_ID("arbeitskraft", new Parameter("RessourcenHeaderID", header));
			int position = mandant.Position(mandant.Auftrag("FA-T1", Eingesteuert), "10", 1, 50m, 0m, 0m);

			using (TerminalOptionenForm form = new TerminalOptionenForm(true))
			{
				form.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				form.Show();
				Assert.True(form.Anmelden("AK-T1"));
				Assert.Equal(arbeitskraft, form.ArbeitskraftID);
				form.AuftragWählen("FA-T1", "10");
				Zeiterfassung gestartet = form.Buchen(Zeitart.TA);
				Assert.NotNull(gestartet);
				Assert.True(new Zeiterfassung(mandant.User, Zeiterfassung.getID(position, arbeitskraft)).TARunning);

				form.Buchen(Zeitart.TA);
				Zeiterfassung gelesen = new Zeiterfassung(mandant.User, gestartet.ID);
				Assert.False(gelesen.TARunning);
				Assert.Equal(position, gelesen.FertigungsAuftragPosition);
			}
		}

		// Rule: an unknown worker number logs nobody in, and nothing is booked.
		[Fact]
		public void TerminalRefusesAnUnknownWorker()
		{
			using (TerminalOptionenForm form = new TerminalOptionenForm())
			{
				form.AuftragWählen("FA-T1", "10");
				Assert.False(form.Anmelden("AK-UNBEKANNT"));
				Assert.Null(form.Buchen(Zeitart.TSLohn));
			}
		}

		// Rule: as on the terminal, data are taken only for released orders and only on work steps.
		[Fact]
		public void ShopFloorBookingIsRefusedForAnOrderNotReleasedOrAMaterialPosition()
		{
			int nichtEingesteuert = mandant.Position(mandant.Auftrag("FA-B2", 1), "10", 1, 100m, 0m, 0m);
			mandant.Position(mandant.Auftrag("FA-B3", Eingesteuert), "20", 6, 5m, 0m, 0m);
			using (Schnellerfassung form = new Schnellerfassung())
			{
				form.Eingeben("FA-B2", "10");
				Assert.False(form.Buchen());
				Assert.Contains("eingesteuert", form.Meldung);
				form.Eingeben("FA-B3", "20");
				Assert.False(form.Buchen());
			}
			Assert.Equal(0m, Wert(nichtEingesteuert, "fpIstmenge"));
		}

		// Produktion > Fertigung > Soll-Ist-Vergleich: each position shows target and actual, the sums add the
		// setup and processing times of all positions.
		[Fact]
		public void TargetActualComparisonListsPositionsAndSumsTheTimes()
		{
			int auftrag = mandant.Auftrag("FA-S1", Eingesteuert);
			int ag1 = mandant.Position(auftrag, "10", 1, 100m, 30m, 120m);
			mandant.Position(auftrag, "20", 1, 100m, 10m, 60m);
			mandant.Db.nonquery("UPDATE fertigungsauftragsposition SET fpIstmenge=95, fpRuestzeitIst=25, fpIstzeit=130 WHERE PositionID=@id", new Parameter("id", ag1));

			using (SollIstVergleichFormular form = new SollIstVergleichFormular())
			{
				Assert.True(form.Laden("FA-S1"));
				Assert.Equal(auftrag, form.AuftragID);
				Assert.Equal(2, form.Positionen.Items.Count);
				Assert.Equal("-5", form.Positionen.Items[0].SubItems[5].Text);
				Assert.Equal(220m, form.SummeSollzeit);
				Assert.Equal(155m, form.SummeIstzeit);
				Assert.False(form.Laden("FA-GIBTESNICHT"));
			}
		}

		// Produktion > Fertigung > Materialscheine: a slip made for an order takes the next number and lists the
		// order's material positions with their open quantity.
		[Fact]
		public void MaterialSlipIsMadeForAnOrderAndShowsItsMaterial()
		{
			int auftrag = mandant.Auftrag("4711", Eingesteuert);
			int material = mandant.Position(auftrag, "30", 6, 12m, 0m, 0m);
			mandant.Position(auftrag, "10", 1, 100m, 0m, 0m);
			mandant.Db.nonquery("UPDATE fertigungsauftragsposition SET fpEntnahme=4 WHERE PositionID=@id", new Parameter("id", material));
			mandant.Db.InsertValues("materialentnahmeschein", new Parameter("aMaterialentnahmescheinnummer", "41"), new Parameter("AuftragID", 0));

			using (MaterialentnahmeFormular form = new MaterialentnahmeFormular())
			{
				form.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Assert.Equal("42", form.NeuerSchein("4711"));
				Assert.Null(form.NeuerSchein("FA-GIBTESNICHT"));
				form.Filtern(auftrag);
				Assert.Equal(1, form.Scheine.Items.Count);
				Assert.Equal("4711", form.Scheine.Items[0].SubItems[1].Text);
				form.MaterialLaden(auftrag);
				Assert.Equal(1, form.Material.Items.Count);
				Assert.Equal("8", form.Material.Items[0].SubItems[4].Text);
			}
		}

		// QMS > Prüfpläne / Prüfaufträge: a test plan is saved, a test order on it is saved and read back with
		// its plan, type and status.
		[Fact]
		public void TestOrderIsSavedWithItsTestPlan()
		{
			Prüfplan plan = new Prüfplan(false);
			plan.Bezeichnung = "Sichtprüfung Gehäuse";
			plan.Save();
			plan.LeaveEditmode();
			Assert.True(plan.ID > 0);

			Prüfauftrag auftrag = new Prüfauftrag();
			auftrag.Bezeichnung = "Prüfung Los 7";
			auftrag.Prüfplan = plan;
			auftrag.Typ = PrüfauftragTyp.Arbeitsgang;
			auftrag.Save();
			auftrag.LeaveEditmode();

			Prüfauftrag gelesen = new Prüfauftrag(auftrag.ID);
			Assert.Equal("Prüfung Los 7", gelesen.Bezeichnung);
			Assert.Equal(PrüfauftragTyp.Arbeitsgang, gelesen.Typ);
			Assert.Equal(PrüfauftragStatus.Neu, gelesen.Status);
			Assert.Equal(plan.ID, gelesen.Prüfplan.ID);
			Assert.Equal("Sichtprüfung Gehäuse", new Prüfplan(plan.ID).Bezeichnung);
		}

		/// <summary>A record a test plan is assigned to (only its plan is read and written).</summary>
		private sealed class Prüfling : WindowsControlLibrary.Misc.IPrüfling
		{
			public int ID => 0;
			public bool Modified => false;
			public int PrüfplanID { get; set; }
			public string Zeichnungsnummer => "";
			public void Save() { }
			public decimal GetMengeInLager(int lagerOrtID) { return 0m; }
		}

		// QMS: a record's stored test plan loaded into the plan picker is assigned again when the record is saved without
		// picking the plan anew.
		[Fact]
		public void StoredTestPlanLoadedIntoThePickerIsKeptOnSave()
		{
			Prüfplan plan = new Prüfplan(false);
			plan.Nummer = "PP-41";
			plan.Bezeichnung = "Maßprüfung Welle";
			plan.Save();
			plan.LeaveEditmode();

			Prüfling prüfling = new Prüfling { PrüfplanID = plan.ID };
			using (PrüfplanPicker picker = new PrüfplanPicker())
			{
				picker.LoadPlanIntoPicker(plan.ID);
				picker.PrüflingPlanZuordnen(prüfling);
			}
			Assert.Equal(plan.ID, prüfling.PrüfplanID);
		}

		// QMS: the inspector of a saved sample is changed and saved; the sample is read back with the new inspector.
		[Fact]
		public void ChangedInspectorOfASavedSampleIsSaved()
		{
			Prüfplan plan = new Prüfplan(false);
			plan.Bezeichnung = "Sichtprüfung Deckel";
			Prüfanweisung anweisung = new Prüfanweisung(plan);
			anweisung.Merkmal = "Kratzer";
			plan.AddAnweisung(anweisung);
			plan.Save();
			plan.LeaveEditmode();
			QMModul.QDE.Stichprobe stichprobe = new QMModul.QDE.Stichprobe(null, anweisung);
			stichprobe.Save();
			mandant.Db.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 41), new Parameter("Jahr", 2025));
			int prüfer = mandant.Db.InsertValues_ID("personal", new Parameter("aName", "Prüfer"), new Parameter("bMitarbeiternochaktiv", 1),
				new Parameter("UJahresabschlussID", 41));

			QMModul.QDE.Stichprobe geladen = new QMModul.QDE.Stichprobe(stichprobe.ID, anweisung);
			geladen.Prüfer = new PersonalModul.Personal(prüfer);
			geladen.Save();

			Assert.Equal(prüfer, new QMModul.QDE.Stichprobe(stichprobe.ID, anweisung).Prüfer.ID);
		}
	}
}
