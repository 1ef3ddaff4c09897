using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client of its own for the single-part planning board: one machine of the board (lefmaschine 1, machine M-1) holding the
	/// first work step (Sägen) of production order FA-LEF-1 for two days from 2030-03-04 08:00 UTC.
	/// </summary>
	public sealed class LeitstandEFFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_lefboard");

		public static readonly DateTime StartUTC = new DateTime(2030, 3, 4, 8, 0, 0);
		public static readonly DateTime EndeUTC = StartUTC.AddDays(2);

		public LeitstandEFFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Leitstand-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			db.nonquery("INSERT INTO basisartikel (BasisArtikelID) VALUES (1)");
			db.nonquery("INSERT INTO varianten (VariantenID, BasisArtikelID, aArtikelNummer, aBez) VALUES (1, 1, 'ART-LEF', 'Welle')");
			db.nonquery("INSERT INTO fertigungsauftrag (AuftragID, aAuftragNummer, bFertigungsauftragTyp, fpSollmenge) VALUES (1, 'FA-LEF-1', 1, 10)");
			db.nonquery("INSERT INTO fertigungsauftragsposition (PositionID, AuftragID, aPositionsNummer, fpSollmenge) VALUES (1, 1, '10', 10)");
			db.nonquery("INSERT INTO arbeitsgang (ARBEITSGANGID, AARBEITSGANGNUMMER, KopieNummer, ABEZEICHNUNG) VALUES (1, 'AG-10', 0, 'Sägen')");
			db.nonquery("INSERT INTO ressourcenheader (RessourcenHeaderID, aBezeichnung, aNummer) VALUES (1, 'Säge', 'M-1')");
			db.nonquery("INSERT INTO maschine (MASCHINENID, RessourcenHeaderID) VALUES (1, 1)");
			db.nonquery("INSERT INTO lefmaschine (LEFmaschineID, MaschineID, Position) VALUES (1, 1, 1)");
			db.nonquery("INSERT INTO lefzuordnung (VariantenID, FAID, FAPagID, ArbeitsgangID, LEFmaschineID, abezeichnung, bEigenleistung, aPositionAGinFA, dateStartUTC, dateEndeUTC, tsMaschNettoRatioWerktag) " +
				"VALUES (1, 1, 1, 1, 1, 'Sägen', 1, '10', @s, @e, 1)", new Parameter("s", StartUTC), new Parameter("e", EndeUTC));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account User.Current again and drops the board's cached settings of an earlier client.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			LeitstandEFNutzereinstellungen.Reset();
			LeitstandEFGlobaleEinstellungen.Reset();
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			LeitstandEFNutzereinstellungen.Reset();
			LeitstandEFGlobaleEinstellungen.Reset();
		}
	}

	/// <summary>
	/// Produktion > Leitstand Einzelfertigung (LeitstandEinzelfertigungFormular): behind its licence check (which answers
	/// with a message box here) the board shows a machine's assignments and moves them as a block.
	/// </summary>
	public class LeitstandEFTests : IClassFixture<LeitstandEFFixture>
	{
		private readonly LeitstandEFFixture mandant;

		public LeitstandEFTests(LeitstandEFFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static IList<LEFzuordnung> MaschineLaden()
		{
			return LEFzuordnung.LadeEinträge(new DateTime(2030, 3, 1), new DateTime(2030, 3, 31), new int[] { 1 }, null, false, null,
				LeitstandEFNutzereinstellungen.GetNutzereinstellungen(User.Current.ID));
		}

		[Fact]
		public void MachineShowsTheAssignedWorkStepOfTheOrder()
		{
			IList<LEFzuordnung> zuordnungen = MaschineLaden();

			LEFzuordnung z = Assert.Single(zuordnungen);
			Assert.Equal(1, z.LefMaschineID);
			Assert.Equal(1, z.FertigungsauftragID);
			Assert.EndsWith("FA-LEF-1", z.FertigungsauftragVolleNummer);
			Assert.Equal(LeitstandEFFixture.StartUTC, z.StartZeitUTC);
			Assert.Equal(LeitstandEFFixture.EndeUTC, z.EndeZeitUTC);
		}

		[Fact]
		public void MachineFilterLeavesOutTheSubcontractorStepOfTheOrder()
		{
			// A second step of FA-LEF-1 at a subcontractor, after the machine step.
			mandant.Db.nonquery("INSERT INTO fertigungsauftragsposition (PositionID, AuftragID, aPositionsNummer, fpSollmenge) VALUES (2, 1, '20', 10)");
			mandant.Db.nonquery("INSERT INTO lefablage (LEFablageID, aBezeichnung, eTyp) VALUES (1, 'Härterei', @t)", new Parameter("t", (int)LEFablageTyp.FREMDLEISTER));
			mandant.Db.nonquery("INSERT INTO lefzuordnung (VariantenID, FAID, FAPagID, ArbeitsgangID, LEFablageID, abezeichnung, aPositionAGinFA, dateStartUTC, dateEndeUTC, tsMaschNettoRatioWerktag) " +
				"VALUES (1, 1, 2, 1, 1, 'Härten', '20', @s, @e, 1)", new Parameter("s", LeitstandEFFixture.EndeUTC), new Parameter("e", LeitstandEFFixture.EndeUTC.AddDays(1)));
			try
			{
				DateTime von = new DateTime(2030, 3, 1), bis = new DateTime(2030, 3, 31);
				var einstellungen = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(User.Current.ID);
				var fas = new SortedList<int, LEFlightWeightFertigungsauftrag> { { 1, new LEFlightWeightFertigungsauftrag { ID = 1, SollmengePlusMehrarbeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit() } } };
				AuswertungFA fa = AuswertungFA.Init(fas, LEFzuordnung.AufFertigungsaufträgeAufteilen(LEFzuordnung.ZurAuswertungLaden(fas.Keys, null, einstellungen, true, true)),
					LEFmaschZeiterfassung.NachFertigungsaaufträgenSortiertLaden(fas.Keys), von, bis, 0, 1, null)[1];

				AuswertungAG härten = fa.Values.Single(ag => ag.FapAGid == 2);
				// The machine filter's totals hold the machine step only.
				Assert.True(härten.PlanNettoSekunden > 0);
				Assert.Equal(fa.PlanNettoSekunden - härten.PlanNettoSekunden, fa.PlanNettoSekunden_Filter);
			}
			finally
			{
				mandant.Db.nonquery("DELETE FROM lefzuordnung WHERE LEFablageID = 1");
				mandant.Db.nonquery("DELETE FROM lefablage");
				mandant.Db.nonquery("DELETE FROM fertigungsauftragsposition WHERE PositionID = 2");
			}
		}

		// An evaluation from March to April counts the April part of a step that runs into April within the period too.
		[Fact]
		public void EvaluationOfTwoMonthsCountsTheLaterMonthInThePeriod()
		{
			mandant.Db.nonquery("UPDATE lefzuordnung SET dateStartUTC=@s, dateEndeUTC=@e", new Parameter("s", new DateTime(2030, 3, 29, 8, 0, 0)), new Parameter("e", new DateTime(2030, 4, 3, 8, 0, 0)));
			try
			{
				var fas = new SortedList<int, LEFlightWeightFertigungsauftrag> { { 1, new LEFlightWeightFertigungsauftrag { ID = 1, SollmengePlusMehrarbeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit() } } };
				AuswertungFA fa = AuswertungFA.Init(fas, LEFzuordnung.AufFertigungsaufträgeAufteilen(LEFzuordnung.ZurAuswertungLaden(fas.Keys, null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(User.Current.ID), true, true)),
					LEFmaschZeiterfassung.NachFertigungsaaufträgenSortiertLaden(fas.Keys), new DateTime(2030, 3, 1), new DateTime(2030, 4, 30, 23, 59, 0), 0, 0, null)[1];

				Assert.Equal(2, fa.Values.Single().Count);
				Assert.True(fa.Values.Single().Values[1].PlanNettoSekunden > 0);
				Assert.Equal(fa.PlanNettoSekunden, fa.PlanNettoSekunden_Zeitraum);
			}
			finally
			{
				mandant.Db.nonquery("UPDATE lefzuordnung SET dateStartUTC=@s, dateEndeUTC=@e", new Parameter("s", LeitstandEFFixture.StartUTC), new Parameter("e", LeitstandEFFixture.EndeUTC));
			}
		}

		[Fact]
		public void ProcessingBeforeItsSetupIsWarnedAndSetupThenProcessingIsNot()
		{
			// The fixture's step is a setup bar (bBearbTyp 0); its processing bar follows it.
			mandant.Db.nonquery("INSERT INTO lefzuordnung (VariantenID, FAID, FAPagID, ArbeitsgangID, LEFmaschineID, abezeichnung, bBearbTyp, bEigenleistung, aPositionAGinFA, dateStartUTC, dateEndeUTC, tsMaschNettoRatioWerktag) " +
				"VALUES (1, 1, 1, 1, 1, 'Sägen', 1, 1, '10', @s, @e, 1)", new Parameter("s", LeitstandEFFixture.EndeUTC), new Parameter("e", LeitstandEFFixture.EndeUTC.AddDays(1)));
			try
			{
				Assert.DoesNotContain(Maschinenmeldungen(), m => m.Typ == LEFagMeldungTyp.RÜSTZEIT);
				mandant.Db.nonquery("UPDATE lefzuordnung SET dateStartUTC = @s, dateEndeUTC = @e WHERE bBearbTyp = 1",
					new Parameter("s", LeitstandEFFixture.StartUTC.AddDays(-1)), new Parameter("e", LeitstandEFFixture.StartUTC));
				Assert.Contains(Maschinenmeldungen(), m => m.Typ == LEFagMeldungTyp.RÜSTZEIT);
			}
			finally
			{
				mandant.Db.nonquery("DELETE FROM lefzuordnung WHERE bBearbTyp = 1");
			}
		}

		private static List<LEFagMeldung> Maschinenmeldungen()
		{
			// The board's machine row (an internal class) as the board builds it.
			using (ZeichenPanel panel = new ZeichenPanel())
				return ((ZeichenObjekt)Activator.CreateInstance(typeof(ZeichenPanel).Assembly.GetType("PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.MaschinenObjekt"),
					new LEFmaschine(1), MaschineLaden().OrderBy(z => z.StartZeitUTC).ToList(), new List<LEFmaschZeiterfassung>(), System.Drawing.Color.White, panel, false)).Meldungen;
		}

		[Fact]
		public void BlockShiftMovesTheAssignmentAndKeepsItsNetTime()
		{
			DateTime vonLokal = LeitstandEFFixture.StartUTC.AddHours(-1).ToLocalTime();
			DateTime nachLokal = LeitstandEFFixture.StartUTC.AddDays(3).ToLocalTime();

			int nettoMinuten = Assert.Single(MaschineLaden()).NettoMinuten;
			Assert.True(nettoMinuten > 0);
			try
			{
				SchnellspeicherListeLEFzuordnung block = LEFzuordnung.BlockVerschieben(vonLokal, nachLokal, new List<int> { 1 }, new List<int>(), null, false, false);
				block.Schnellspeichern();

				LEFzuordnung z = Assert.Single(MaschineLaden());
				Assert.Equal(nachLokal.ToUniversalTime(), z.StartZeitUTC);
				Assert.True(z.EndeZeitUTC > z.StartZeitUTC);
				Assert.Equal(nettoMinuten, z.NettoMinuten);
			}
			finally
			{
				mandant.Db.nonquery("UPDATE lefzuordnung SET dateStartUTC=@s, dateEndeUTC=@e", new Parameter("s", LeitstandEFFixture.StartUTC), new Parameter("e", LeitstandEFFixture.EndeUTC));
			}
		}

		// The machine's time recording keeps one net actual time per month: saving April's beside March's keeps both.
		[Fact]
		public void NetActualTimesOfTwoMonthsAreBothKept()
		{
			MethodInfo speichern = typeof(LEFnettoIstZeit).GetMethod("Save", BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				foreach (int monat in new[] { 3, 4 })
					Assert.True((bool)speichern.Invoke(new LEFnettoIstZeit(new DateTime(2030, monat, 1), 3600, 1, 1, 1, Bearbeitungstyp.Durchlauf), null));
				Assert.Equal(2L, Convert.ToInt64(mandant.Db.getScalar("SELECT COUNT(*) FROM lefistnettozeiten WHERE FAPagID=1 AND MaschineID=1")));
			}
			finally
			{
				mandant.Db.nonquery("DELETE FROM lefistnettozeiten");
			}
		}
	}
}
