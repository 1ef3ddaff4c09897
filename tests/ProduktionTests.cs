using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge.Auschussgruende;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the production tests, made from the shipped schema, with the
	/// test account as its one user, logged in (User.Current).
	/// </summary>
	public sealed class ProduktionFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_ppstest");

		public ProduktionFixture()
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

	[CollectionDefinition("Produktion")]
	public class ProduktionCollection : ICollectionFixture<ProduktionFixture>
	{
	}

	[Collection("Produktion")]
	public class ProduktionTests
	{
		private readonly ProduktionFixture mandant;

		public ProduktionTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		/// <summary>The production order position a terminal booking belongs to (only its ID is read).</summary>
		private sealed class Position : IDatensatz
		{
			public Position(int id) { ID = id; }
			public int ID { get; }
			public bool IsNew => false;
			public bool Modified => false;
			public void Save() { }
			public void Delete() { }
			public void Reject() { }
			public void SetModified() { }
		}

		// Produktion > Fertigung > Ausschussgründe: a scrap reason with its code is saved and read back.
		[Fact]
		public void ScrapReasonIsSavedAndReadBack()
		{
			Ausschussgrund grund = new Ausschussgrund(mandant.User);
			grund.Code = "K12";
			grund.Bezeichnung = "Kratzer im Lack";
			grund.Save();

			Assert.False(grund.IsNew);
			Ausschussgrund gelesen = new Ausschussgrund(mandant.User, grund.AusschussgrundID);
			Assert.Equal("K12", gelesen.Code);
			Assert.Equal("Kratzer im Lack", gelesen.Bezeichnung);
		}

		// Produktion > Terminal: a worker's setup time on an order position is started and stopped on the
		// terminal; the booking is stored and read back with its running state and its position.
		[Fact]
		public void TerminalBookingStartsAndStopsSetupTime()
		{
			Terminal.Zeiterfassung buchung = new Terminal.Zeiterfassung(mandant.User, new Position(501), 7);
			buchung.StarteTA();

			Terminal.Zeiterfassung laufend = new Terminal.Zeiterfassung(mandant.User, buchung.ID);
			Assert.True(laufend.TARunning);
			Assert.False(laufend.TSLohnRunning);
			Assert.Equal(501, laufend.FertigungsAuftragPosition);
			Assert.Equal(buchung.ID, Terminal.Zeiterfassung.getID(501, 7));

			laufend.StoppeTA();
			Terminal.Zeiterfassung gestoppt = new Terminal.Zeiterfassung(mandant.User, buchung.ID);
			Assert.False(gestoppt.TARunning);
			Assert.True(gestoppt.TAAktuellint >= 0);
		}

		// Rule: one measurement per order position and worker; a second one is refused.
		[Fact]
		public void SecondBookingOfTheSameWorkerOnAPositionIsRefused()
		{
			new Terminal.Zeiterfassung(mandant.User, new Position(502), 8).StarteTSLohn();

			Terminal.Zeiterfassung zweite = new Terminal.Zeiterfassung(mandant.User, new Position(502), 8);
			Assert.Throws<InvalidOperationException>(() => zweite.StarteTSLohn());
			mandant.Db.Rollback();
		}

		// Rule: a watch that runs cannot be started again, one that stands cannot be stopped.
		[Fact]
		public void RunningWatchCannotStartAgainAndStoppedWatchCannotStop()
		{
			Terminal.Zeiterfassung buchung = new Terminal.Zeiterfassung(mandant.User, new Position(503), 9);
			Assert.Throws<InvalidOperationException>(() => buchung.StoppeTSMaschine());
			buchung.StarteTSMaschine();
			Assert.Throws<InvalidOperationException>(() => buchung.StarteTSMaschine());
			buchung.StoppeTSMaschine();
			Assert.False(new Terminal.Zeiterfassung(mandant.User, buchung.ID).TSMaschineRunning);
		}

		// QMS: a measured value of a sample (variable, with its result) is saved, corrected and read back.
		[Fact]
		public void MeasuredValueOfASampleIsSavedCorrectedAndReadBack()
		{
			QMModul.QDE.Messwert wert = new QMModul.QDE.Messwert(3, 12.5m);
			wert.StichprobenID = 40;
			wert.Ergebnis = QMModul.QDE.StichprobenErgebnis.OK;
			wert.Save();
			Assert.False(wert.IsNew);

			wert.IstWertVariabel = 12.75m;
			wert.Ergebnis = QMModul.QDE.StichprobenErgebnis.Fehler;
			wert.Save();

			QMModul.QDE.Messwert gelesen = new QMModul.QDE.Messwert(wert.ID);
			Assert.Equal(3, gelesen.Nummer);
			Assert.Equal(12.75m, gelesen.IstWertVariabel);
			Assert.Equal(QMModul.QDE.StichprobenErgebnis.Fehler, gelesen.Ergebnis);
			Assert.Equal(40, gelesen.StichprobenID);
		}

		// QMS: a measured value entered as an attribute ("i.O.") is read back as an attribute value, a variable one as variable.
		[Fact]
		public void AttributiveMeasuredValueIsReadBackAsAttributive()
		{
			QMModul.QDE.Messwert attributiv = new QMModul.QDE.Messwert(1, "i.O.");
			attributiv.StichprobenID = 41;
			attributiv.Save();
			QMModul.QDE.Messwert variabel = new QMModul.QDE.Messwert(2, 7.5m);
			variabel.StichprobenID = 41;
			variabel.Save();

			QMModul.QDE.Messwert gelesen = new QMModul.QDE.Messwert(attributiv.ID);
			Assert.True(gelesen.Attributiv);
			Assert.Equal("i.O.", gelesen.IstWertAttributiv);
			Assert.False(new QMModul.QDE.Messwert(variabel.ID).Attributiv);
		}

		// QMS: the cumulative normal distribution (distribution plot of a sample) at the mean is the mass from three standard
		// deviations below the mean up to it, 0.5 - 0.00135.
		[Fact]
		public void CumulativeNormalDistributionAtTheMeanIsTheMassFromThreeSigmaBelow()
		{
			double wert = QMModul.QDE.StatistikToolKit.NormDist(10.0, 10.0, 2.0, true);
			Assert.InRange(wert, 0.4986501 - 1e-6, 0.4986501 + 1e-6);
		}

		/// <summary>The terminal's worker search, with its two lists open to the test.</summary>
		private sealed class MitarbeiterSuche : Terminal.Steuerelemente.MitarbeiterSuchDlg
		{
			public MitarbeiterSuche(string suchtext) : base(suchtext) { }
			public int Treffer => vlv.VirtualListSize;
			public int LaufendeBuchungen(int arbeitskraftID)
			{
				LaufendeZeiterfassungenLaden(0, 0, arbeitskraftID);
				return lvArbeitsgänge.Items.Count;
			}
		}

		// Produktion > Terminal: the worker search finds a worker by number and lists the bookings that
		// run for him.
		[Fact]
		public void TerminalWorkerSearchFindsTheWorkerAndHisRunningBooking()
		{
			int header = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-17"),
				new Parameter("aMatchCode", "Huber"), new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft));
			int arbeitskraft = mandant.Db.InsertValues_ID("arbeitskraft", new Parameter("RessourcenHeaderID", header));
			new Terminal.Zeiterfassung(mandant.User, new Position(504), arbeitskraft).StarteTA();

			using (MitarbeiterSuche suche = new MitarbeiterSuche("AK-17"))
			{
				Assert.Equal(1, suche.Treffer);
				Assert.Equal(1, suche.LaufendeBuchungen(arbeitskraft));
				Assert.Equal(0, suche.LaufendeBuchungen(arbeitskraft + 1));
			}
		}
	}
}
