using System;
using System.Collections;
using System.Collections.Generic;
using Betriebskalender.EinsatzPlanung;
using Betriebskalender.SchichtModell;
using DatabaseLibrary;
using PersonalModul.Arbeitsplatz;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Shift planning (Produktion/Personal > Schichtplanung > Einsatzplanung) and workplaces (Personal >
	/// Arbeitsplätze), on a client database of their own (PersonalMandant: the test user logged in).
	/// </summary>
	public class EinsatzplanungTests : IClassFixture<PersonalMandant>
	{
		private readonly PersonalMandant mandant;

		public EinsatzplanungTests(PersonalMandant Mandant)
		{
			mandant = Mandant;
		}

		/// <summary>
		/// An employee on a one-week model from Monday 6 January 2025: early shift Monday to Friday, no
		/// entry for the weekend. Returns the shift model history set.
		/// </summary>
		private int MitarbeiterMitFrühschicht(string Name, out int PersID)
		{
			DB_Connection c = mandant.Db.Conn;
			// Shift 1 is the free shift (shown as "0").
			if (Convert.ToInt32(c.getScalar("SELECT COUNT(*) FROM betriebskalender")) == 0)
				c.InsertValues("betriebskalender", new Parameter("aBezeichnung", "Frei"));
			int schicht = c.InsertValues_ID("betriebskalender", new Parameter("aBezeichnung", "Frühschicht"), new Parameter("ARBEITFEIERTAG", "0"),
				new Parameter("DATEERSTELLT", new DateTime(2025, 1, 1)));
			int modell = c.InsertValues_ID("schichtmodell", new Parameter("aBezeichnung", "Mo-Fr " + Name), new Parameter("WoAnzahl", 1));
			for (int tag = 1; tag <= 5; tag++)
				c.InsertValues("modellaufbau", new Parameter("SCHICHTMODELLID", modell), new Parameter("WOCHENNUMMER", 1),
					new Parameter("WOCHENTAG", tag), new Parameter("SCHICHTID", schicht));
			int set = c.InsertValues_ID("schichtmodellset");
			// The plan lists staff from PersID 2 on (0 and 1 are kept free).
			if (Convert.ToInt32(c.getScalar("SELECT COUNT(*) FROM personal")) == 0)
				c.InsertValues("personal", new Parameter("aName", "Platzhalter"));
			int history = c.InsertValues_ID("schichtmodellhistoryset", new Parameter("SchichtModellSetID", set), new Parameter("SchichtModellID", modell),
				new Parameter("Eintrittsdatum", new DateTime(2025, 1, 6)), new Parameter("AnfangsSchichtID", schicht));
			PersID = c.InsertValues_ID("personal", new Parameter("aName", Name), new Parameter("aVName", "Erika"),
				new Parameter("SchichtModellSetID", set), new Parameter("bMitarbeiternochaktiv", 1));
			return history;
		}

		/// <summary>
		/// The print rows of the plan for the week from Monday 10 March 2025, as the "current week" print of
		/// EinsatzPlanungFormular makes them (the Sunday before is handed over).
		/// </summary>
		private static List<string[,]> Wochenplan(string Name, out string[,] Kopf)
		{
			EinsatzplanungListe liste = new EinsatzplanungListe();
			ArrayList obj = liste.AbfrageBeginnen(Name, EinsatzplanungListe.Mitarbeiter, 0, "asc", 0, false, false);
			using (TimeTableControl plan = new TimeTableControl())
			{
				DateTime sonntag = new DateTime(2025, 3, 9);
				Kopf = plan.TagHeadDruck(new string[2, 9], sonntag, false);
				return plan.TagAusfuellungDruck(obj, liste.ArrHilfsEinsatzObj, sonntag, new List<string[,]>());
			}
		}

		// Job Schichtplanung > Einsatzplanung: the plan of an employee shows the early shift on the model's
		// working days and nothing on the weekend; the week's header runs Monday to Sunday.
		[Fact]
		public void DeploymentPlanShowsTheShiftOfTheModelOnEachDay()
		{
			int pers;
			MitarbeiterMitFrühschicht("Planmann", out pers);

			string[,] kopf;
			List<string[,]> zeilen = Wochenplan("Planmann", out kopf);

			Assert.Equal(new DateTime(2025, 3, 10).ToShortDateString(), kopf[1, 1]);
			Assert.Equal(new DateTime(2025, 3, 16).ToShortDateString(), kopf[1, 7]);
			Assert.Null(kopf[1, 8]);
			string[,] zeile = zeilen.Find(z => z[0, 0].Trim() == "Erika Planmann");
			Assert.NotNull(zeile);
			for (int tag = 1; tag <= 5; tag++)
				Assert.Equal("F", zeile[0, tag]);
			Assert.Equal("", zeile[0, 6]);
			Assert.Equal("", zeile[0, 7]);
		}

		// Einsatzplanung: a holiday of the employee replaces the shift on its days; a colour chosen for the
		// shift model is stored and comes back with the next search.
		[Fact]
		public void HolidayReplacesTheShiftAndTheChosenColourIsKept()
		{
			int pers;
			MitarbeiterMitFrühschicht("Urlauber", out pers);
			mandant.Db.Conn.InsertValues("urlaub", new Parameter("PersID", pers), new Parameter("dateVon", new DateTime(2025, 3, 11)),
				new Parameter("dateBis", new DateTime(2025, 3, 12)));

			string[,] kopf;
			string[,] zeile = Wochenplan("Urlauber", out kopf).Find(z => z[0, 0].Trim() == "Erika Urlauber");

			Assert.Equal("F", zeile[0, 1]);
			Assert.Equal(AbwesenheitsTyp.Urlaub.ToString(), zeile[0, 2]);
			Assert.Equal(AbwesenheitsTyp.Urlaub.ToString(), zeile[0, 3]);
			Assert.Equal("F", zeile[0, 4]);

			int set = Convert.ToInt32(mandant.Db.Conn.getScalar("SELECT SchichtModellSetID FROM personal WHERE PersID=" + pers));
			EinsatzplanungListe.SetAuftragColor(set.ToString(), System.Drawing.Color.Teal);
			zeile = Wochenplan("Urlauber", out kopf).Find(z => z[0, 0].Trim() == "Erika Urlauber");
			Assert.Equal(System.Drawing.Color.Teal.ToArgb().ToString(), zeile[0, 9]);
		}

		// Job Schichtplanung > Schichtpläne: the mask opens; a two-week model is saved with its week days and
		// read back with its layout.
		[Fact]
		public void ShiftModelIsSavedWithItsWeekDays()
		{
			using (SchichtModellFormular maske = new SchichtModellFormular(mandant.User))
				maske.Show();
			int schicht = mandant.Db.Conn.InsertValues_ID("betriebskalender", new Parameter("aBezeichnung", "Spätschicht"));
			SchichtModell modell = new SchichtModell();
			modell.Bezeichnung = "Wechsel";
			modell.WoAnzahl = 2;
			ArrayList tage = new ArrayList();
			foreach (int woche in new[] { 1, 2 })
			{
				SchichtWoche tag = new SchichtWoche();
				tag.woNummer = woche;
				tag.woTag = woche == 1 ? 1 : 3;
				tag.schichtID = schicht;
				tage.Add(tag);
			}
			modell.ArrInsert = tage;
			modell.Save();

			SchichtModell gelesen = new SchichtModell(modell.ID);
			Assert.Equal("Wechsel", gelesen.Bezeichnung);
			Assert.Equal(2, gelesen.WoAnzahl);
			ArrayList aufbau = gelesen.ModellAufbauAfterLoad(modell.ID);
			Assert.Equal(2, aufbau.Count);
			Assert.Contains(aufbau.ToArray(), t => ((SchichtWoche)t).woNummer == 2 && ((SchichtWoche)t).woTag == 3 && ((SchichtWoche)t).Bezeichnung == "Spätschicht");
		}

		// Job Personal > Arbeitsplätze: the mask opens; a new workplace takes the next number, is saved with
		// its fields and read back.
		[Fact]
		public void WorkplaceIsSavedAndReadBackWithTheNextNumber()
		{
			using (ArbeitsplatzFormular maske = new ArbeitsplatzFormular(mandant.User))
				maske.Show();
			Arbeitsplatz erster = new Arbeitsplatz();
			erster.Bezeichnung = "Drehbank 1";
			erster.Raum = "Halle A";
			erster.Save();
			Arbeitsplatz zweiter = new Arbeitsplatz();
			zweiter.Bezeichnung = "Fräse 2";
			zweiter.Save();

			Arbeitsplatz gelesen = new Arbeitsplatz(erster.ID);
			Assert.Equal("Drehbank 1", gelesen.Bezeichnung);
			Assert.Equal("Halle A", gelesen.Raum);
			Assert.Equal(erster.Nummer + 1, new Arbeitsplatz(zweiter.ID).Nummer);
		}

		// Arbeitsplätze: a workplace held by an employee in March is not free for a period overlapping March,
		// but free from April on.
		[Fact]
		public void WorkplaceHeldInAPeriodIsNotFreeForAnOverlappingOne()
		{
			int pers;
			int history = MitarbeiterMitFrühschicht("Dreher", out pers);
			Arbeitsplatz platz = new Arbeitsplatz();
			platz.Bezeichnung = "Drehbank 3";
			platz.Save();
			mandant.Db.Conn.nonquery("UPDATE schichtmodellhistoryset SET ArbeitsplatzID=?, Eintrittsdatum=?, Austrittsdatum=? WHERE SchichtModellHistorySetID=?",
				new Parameter("ap", platz.ID), new Parameter("von", new DateTime(2025, 3, 1)), new Parameter("bis", new DateTime(2025, 3, 31)),
				new Parameter("id", history));

			Assert.False(Arbeitsplatz.Verfügbar(new ZephirDate(2025, 3, 15), new ZephirDate(2025, 4, 10), platz, null));
			Assert.True(Arbeitsplatz.Verfügbar(new ZephirDate(2025, 4, 1), new ZephirDate(2025, 4, 30), platz, null));
		}

		// Job Personal > Arbeitsplätze: a workplace whose only assignment ended in March is listed as free and
		// without its former holder.
		[Fact]
		public void WorkplaceWhoseAssignmentEndedIsListedAsFree()
		{
			int pers;
			int history = MitarbeiterMitFrühschicht("Vormann", out pers);
			Arbeitsplatz platz = new Arbeitsplatz();
			platz.Bezeichnung = "Drehbank 4";
			platz.Save();
			mandant.Db.Conn.nonquery("UPDATE schichtmodellhistoryset SET ArbeitsplatzID=?, Eintrittsdatum=?, Austrittsdatum=? WHERE SchichtModellHistorySetID=?",
				new Parameter("ap", platz.ID), new Parameter("von", new DateTime(2025, 3, 1)), new Parameter("bis", new DateTime(2025, 3, 31)),
				new Parameter("id", history));

			using (ArbeitsplatzSuchPanel panel = new ArbeitsplatzSuchPanel())
			{
				panel.VorauswahlSetzen(null);
				panel.SucheBeginnen();
				System.Windows.Forms.ListViewItem zeile = null;
				foreach (System.Windows.Forms.ListViewItem item in panel.ArbeitsplatzListView.Items)
					if ((int)item.Tag == platz.ID)
						zeile = item;
				Assert.NotNull(zeile);
				foreach (System.Windows.Forms.ListViewItem.ListViewSubItem spalte in zeile.SubItems)
				{
					Assert.NotEqual(ArbeitsplatzStatus.Belegt.Bezeichnung, spalte.Text);
					Assert.DoesNotContain("Vormann", spalte.Text ?? "");
				}
			}
		}
	}
}
