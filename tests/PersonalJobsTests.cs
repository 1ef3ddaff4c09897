using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Änderungsverfolgung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Menu jobs of Marketing, Management and Personal not tested elsewhere, each form created as its menu handler
	/// creates it (client set up as for ScreensOpenTests).
	/// </summary>
	public class PersonalJobsTests : IClassFixture<ScreensOpenFixture>
	{
		private readonly ScreensOpenFixture mandant;

		public PersonalJobsTests(ScreensOpenFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Form, string Name)
		{
			for (Type t = Form.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return (T)f.GetValue(Form);
			}
			throw new MissingFieldException(Form.GetType().Name, Name);
		}

		// Job Marketing > Termine / My Avenue > Kalender: the user's appointment on the calendar is listed, one
		// deleted or of another user is not.
		[Fact]
		public void CalendarListsTheUsersAppointments()
		{
			DB_Connection c = mandant.Db;
			c.InsertValues("termine", new Parameter("UserID", mandant.User.ID), new Parameter("aBetreff", "Kundenbesuch"),
				new Parameter("dateDatum", new DateTime(2026, 3, 2)), new Parameter("dateUhrzeit", new DateTime(2026, 3, 2, 9, 0, 0)));
			c.InsertValues("termine", new Parameter("UserID", mandant.User.ID), new Parameter("aBetreff", "gelöscht"), new Parameter("bDeleted", 1),
				new Parameter("dateDatum", new DateTime(2026, 3, 3)));
			c.InsertValues("termine", new Parameter("UserID", mandant.User.ID + 1), new Parameter("aBetreff", "fremd"),
				new Parameter("dateDatum", new DateTime(2026, 3, 4)));

			using (PIMModul.TermineFormular form = new PIMModul.TermineFormular(mandant.User))
			{
				form.Show();
				string[] betreffe = Feld<ListView>(form, "lvTermine").Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text).ToArray();
				Assert.Equal(new[] { "Kundenbesuch" }, betreffe);
			}
		}

		// Job Management > Aufgaben: a task entered in the form is saved, listed, and read back by its data class,
		// then given to a project (the client has the root of the task categories, 7, and employee 1, whom
		// a new task is always assigned to).
		[Fact]
		public void TaskIsSavedThroughItsForm()
		{
			if (mandant.Db.getmore("SELECT KategorienID FROM kategorien WHERE KategorienID=7").Count == 0)
				mandant.Db.InsertValues("kategorien", new Parameter("KategorienID", 7), new Parameter("aBez", "Aufgaben"), new Parameter("lft", 1),
					new Parameter("rgt", 2), new Parameter("root", 7));
			if (mandant.Db.getmore("SELECT PersID FROM personal WHERE PersID=1").Count == 0)
				mandant.Db.InsertValues("personal", new Parameter("PersID", 1), new Parameter("aName", "Bearbeiter"), new Parameter("bMitarbeiternochaktiv", 1));
			using (ProjektModul.Aufgaben.AufgabenFormular form = new ProjektModul.Aufgaben.AufgabenFormular())
			{
				form.Show();
				Feld<TextBox>(form, "tbBezeichnung").Text = "Angebot prüfen";
				Feld<NumericUpDown>(form, "numFortschritt").Value = 40;
				form.Speichern();

				ProjektModul.Aufgaben.Aufgabe gelesen = new ProjektModul.Aufgaben.Aufgabe(form.AktuelleID);
				Assert.Equal("Angebot prüfen", gelesen.Bezeichnung);
				Assert.Equal(40, gelesen.Fortschritt);
				Assert.Contains(form.Liste.Items.Cast<ListViewItem>(), i => (int)i.Tag == form.AktuelleID);

				ProjektModul.Projekt projekt = new ProjektModul.Projekt();
				projekt.Nummer = "20";
				projekt.Bezeichnung = "Messe";
				projekt.Save();
				gelesen.QueryEditmode();
				gelesen.Projekt = projekt;
				gelesen.Save();
				gelesen.LeaveEditmode();
				Assert.Equal(projekt.ID, new ProjektModul.Aufgaben.Aufgabe(form.AktuelleID).Projekt.ID);
			}
		}

		// Job Management > Änderungsübersicht: a change of a module in the period is shown with module, record,
		// field and value; one before the period is not.
		[Fact]
		public void ChangeOverviewShowsTheChangesOfThePeriod()
		{
			DB_Connection c = mandant.Db;
			int neu = c.InsertValues_ID("history", new Parameter("UserID", mandant.User.ID), new Parameter("dateZeit", DateTime.Now),
				new Parameter("eStatus", 0), new Parameter("aFeld", "fpKurs"), new Parameter("aWert", "1,1"));
			int alt = c.InsertValues_ID("history", new Parameter("UserID", mandant.User.ID), new Parameter("dateZeit", DateTime.Today.AddDays(-60)),
				new Parameter("aFeld", "alt"));
			c.InsertValues("waehrunghistoryzuordnung", new Parameter("HistoryID", neu), new Parameter("WaehrungID", 1));
			c.InsertValues("waehrunghistoryzuordnung", new Parameter("HistoryID", alt), new Parameter("WaehrungID", 1));

			using (ÄnderungsübersichtFormular form = new ÄnderungsübersichtFormular((HistoryModul)null))
			{
				form.Show();
				ListViewItem[] zeilen = Feld<ListView>(form, "lvÄnderungen").Items.Cast<ListViewItem>().ToArray();
				ListViewItem zeile = Assert.Single(zeilen);
				Assert.Equal("Währung", zeile.SubItems[1].Text);
				Assert.Equal("1", zeile.SubItems[2].Text);
				Assert.Equal("fpKurs", zeile.SubItems[5].Text);
				Assert.Equal("1,1", zeile.SubItems[6].Text);
			}
		}

		// Job Personal > Bewerber: the applicant form lists the applicants (personal.bBewerber = 1), not the employees.
		[Fact]
		public void ApplicantFormListsTheApplicants()
		{
			int bewerber = mandant.Db.InsertValues_ID("personal", new Parameter("aName", "Bewerbmann"), new Parameter("aVName", "Max"), new Parameter("bBewerber", 1),
				new Parameter("bMitarbeiternochaktiv", 1));
			int mitarbeiter = mandant.Db.InsertValues_ID("personal", new Parameter("aName", "Angestellt"), new Parameter("aVName", "Eva"),
				new Parameter("bMitarbeiternochaktiv", 1));

			using (PersonalModul.BewerberFormular form = new PersonalModul.BewerberFormular())
			{
				form.Show();
				int[] gelistet = Feld<PersonalModul.PersonalSuchPanel>(form, "ucSuchPanel").PersonalListView.Items.Cast<ListViewItem>()
					.Select(i => Convert.ToInt32(i.Tag)).ToArray();
				Assert.Contains(bewerber, gelistet);
				Assert.DoesNotContain(mitarbeiter, gelistet);
			}
		}

		// Job Personal > Bewerber > Einstellen: the chosen applicant is hired once (one question, one history entry) and
		// gives its lock back; the applicant the list selects next stays an applicant.
		[Fact]
		public void ApplicantIsHiredOnce()
		{
			int bewerber = mandant.Db.InsertValues_ID("personal", new Parameter("aName", "Einstellmann"), new Parameter("bBewerber", 1), new Parameter("bMitarbeiternochaktiv", 1),
				new Parameter("AnschriftID", mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Köln"))));
			int nächster = mandant.Db.InsertValues_ID("personal", new Parameter("aName", "Wartemann"), new Parameter("bBewerber", 1), new Parameter("bMitarbeiternochaktiv", 1));
			int fragen = 0;
			using (PersonalModul.BewerberFormular form = new PersonalModul.BewerberFormular())
			using (Timer timer = new Timer { Interval = 200 })
			{
				form.Show();
				// the edit right given by hand (no licence here)
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Feld<PersonalModul.PersonalSuchPanel>(form, "ucSuchPanel").PersonalListView.Items.Cast<ListViewItem>().First(i => Convert.ToInt32(i.Tag) == bewerber).Selected = true;
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						fragen++;
						box.Controls.OfType<Button>().First().PerformClick();
					}
				};
				timer.Start();
				// clicked as the mouse clicks it: the strip reports the item (ItemClicked), then the item its Click
				ToolStripButton einstellen = Feld<ToolStripButton>(form, "tsVerschieben");
				typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(einstellen.Owner, new object[] { new ToolStripItemClickedEventArgs(einstellen) });
				einstellen.PerformClick();
				timer.Stop();
			}
			Assert.Equal(1, fragen);
			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT bBewerber FROM personal WHERE PersID=" + bewerber)));
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT bBewerber FROM personal WHERE PersID=" + nächster)));
			Assert.Equal(0L, Convert.ToInt64(mandant.Db.getScalar("SELECT MAX(VersionHash >> 32) FROM personal")));
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM arbeitshistorie WHERE PersID=" + bewerber)));
		}

		// Personal > Bewerber without the licence: "Einstellen" (and "Reaktivieren", the same Verschieben) is grey,
		// F12 asks and locks nothing; with the edit right given by hand an error on the way (an applicant put in without an
		// address, whose Save finds no Anschrift) frees the lock (it asked, wrote, locked, and kept the lock after its error).
		[Fact]
		public void HiringNeedsTheEditRightAndAnErrorFreesTheLock()
		{
			int bewerber = mandant.Db.InsertValues_ID("personal", new Parameter("aName", "Ohneadresse"), new Parameter("bBewerber", 1), new Parameter("bMitarbeiternochaktiv", 1));
			string sperre = "SELECT VersionHash FROM personal WHERE PersID=" + bewerber;
			List<string> boxen = new List<string>();
			using (PersonalModul.BewerberFormular form = new PersonalModul.BewerberFormular())
			using (Timer timer = new Timer { Interval = 200 })
			{
				form.Show();
				Feld<PersonalModul.PersonalSuchPanel>(form, "ucSuchPanel").PersonalListView.Items.Cast<ListViewItem>().First(i => Convert.ToInt32(i.Tag) == bewerber).Selected = true;
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						boxen.Add(Meldungen.Text(box));
						box.Controls.OfType<Button>().First().PerformClick();
					}
				};
				timer.Start();
				Assert.False(Feld<ToolStripButton>(form, "tsVerschieben").Enabled);
				form.Verschieben();
				Assert.Empty(boxen);
				Assert.Equal(0L, Convert.ToInt64(mandant.Db.getScalar(sperre)));
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				form.Verschieben();
				timer.Stop();
			}
			Assert.Equal(2, boxen.Count);
			Assert.Equal(0L, Convert.ToInt64(mandant.Db.getScalar(sperre)));
		}
	}
}
