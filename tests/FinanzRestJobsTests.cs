using System;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using Xunit;
using B = Tests.BuchungTests;

namespace Tests
{
	/// <summary>More of the finance screens: set-up decimals, tasks, projects, payments.</summary>
	public class FinanzRestJobsTests
	{
		// Job: Zephir Einrichtung: the mask saves the production, sales and time decimal places, and the set-up reads them back.
		[Fact]
		public void SetupMaskSavesProductionSalesAndTimeDecimals()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (var form = new WindowsControlLibrary.Mandanten.ZephirEinrichtungFormular())
			{
				B.Feld<NumericUpDown>(form, "nudMengenPPS").Value = 4;
				B.Feld<NumericUpDown>(form, "nudEinzelpreiseVK").Value = 3;
				B.Feld<NumericUpDown>(form, "nudZeit").Value = 1;
				B.Aufrufen(form, "Speichern");
				var e = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung(m.User);
				Assert.Equal(new[] { 4, 3, 1 }, new[] { e.MengenAngabenNKS_PPS, e.EinzelpreiseNKS_VK, e.ZeitangabenNKS });
				Assert.Equal("4/3/1", Convert.ToString(m.Db.Conn.getScalar("SELECT CONCAT(MengenangabenNKS_PPS,'/',EinzelpreiseNKS_VK,'/',ZeitangabenNKS) FROM zephireinrichtung")));
			}
		}

		// Job: Management > Aufgaben: the list is the task search; a term finds its tasks, a completed one is hidden on request
		// (the root of the task categories is made where it is missing).
		[Fact]
		public void TaskSearchFindsByTermAndHidesCompleted()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 1), new Parameter("Jahr", 2026));
				m.Db.Conn.InsertValues("personal", new Parameter("PersID", 1), new Parameter("aName", "Meier"), new Parameter("UJahresabschlussID", 1));
				m.Db.Conn.InsertValues("personal", new Parameter("PersID", 2), new Parameter("aName", "Schulz"), new Parameter("UJahresabschlussID", 1),
					new Parameter("bMitarbeiternochaktiv", true));
				using (var form = new ProjektModul.Aufgaben.AufgabenFormular())
				{
					form.Show();
					foreach (string bez in new[] { "Stand aufbauen", "Stand abbauen", "Katalog drucken" })
					{
						form.Neu();
						B.Feld<TextBox>(form, "tbBezeichnung").Text = bez;
						B.Feld<ComboBox>(form, "cobBearbeiter").SelectedIndex = 1;
						if (bez == "Stand abbauen")
							B.Feld<ComboBox>(form, "cobStatus").SelectedItem = ProjektModul.Aufgaben.AufgabenStatus.Abgeschlossen;
						form.Speichern();
					}
					Assert.Equal(3, form.Liste.Items.Count);
					B.Feld<TextBox>(form, "tbSuche").Text = "Stand";
					B.Feld<CheckBox>(form, "cbAbgeschlossene").Checked = false;
					B.Aufrufen(form, "Laden");
					Assert.Equal(new[] { "Stand aufbauen" }, form.Liste.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
				}
			}
		}

		// Job: Management > Projekte: the chosen project shows its plan steps and resources, and its budget sets the year's
		// planned costs against the booked ones (none: the whole plan is left).
		[Fact]
		public void ProjectShowsPlanResourcesAndBudget()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 1), new Parameter("Jahr", 2026));
				m.Db.Conn.InsertValues("personal", new Parameter("PersID", 1), new Parameter("aName", "Meier"), new Parameter("UJahresabschlussID", 1));
				int id = m.Db.Conn.InsertValues_ID("projekte", new Parameter("Nummer", 20), new Parameter("aBezeichnung", "Messe"),
					new Parameter("dateStart", new DateTime(2026, 3, 1)), new Parameter("dateAbschluss", new DateTime(2026, 6, 30)));
				m.Db.Conn.InsertValues("projektplan", new Parameter("ProjektPlanID", id), new Parameter("Schrittnummer", 1), new Parameter("aBezeichnung", "Aufbau"));
				m.Db.Conn.InsertValues("projektressourcen", new Parameter("PersID", 1), new Parameter("ProjektID", id), new Parameter("fpSollstunden", 8));
				m.Db.Conn.InsertValues("projektplanung", new Parameter("ProjektPlanungID", 1), new Parameter("ProjektID", id),
					new Parameter("fpMaterialkosten", 500), new Parameter("fpPersonalkosten", 300), new Parameter("Jahr", 2026));
				using (var form = new ProjektModul.ProjektFormular())
				{
					form.Show();
					B.Feld<ListView>(form, "lvProjekte").Items[0].Selected = true;
					var plan = (ProjektModul.ProjektPlan.ProjektplanSuchpanel)B.Aufrufen(form, "Projektplan");
					Assert.Equal("Aufbau", plan.ListView.Items[0].SubItems[plan.chBez.Index].Text);
					Assert.Contains(B.Feld<ListView>(B.Aufrufen(form, "Ressourcen"), "lvRessourcen").Items.Cast<ListViewItem>(), i => i.Text == "Meier");
					Assert.Contains(string.Format("{0:N2}", 500m), (string)B.Aufrufen(form, "Budget"));
				}
			}
		}

		// Management > Aufgaben with completed tasks hidden still lists an open task without a parent task (a new task is
		// saved with HauptAufgabenID NULL): the left-joined parent's status was NULL, so the task was dropped.
		[Fact]
		public void TaskSearchHidingCompletedKeepsOpenTaskWithoutParent()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 1), new Parameter("Jahr", 2026));
				m.Db.Conn.InsertValues("personal", new Parameter("PersID", 1), new Parameter("aName", "Meier"), new Parameter("UJahresabschlussID", 1));
				m.Db.Conn.InsertValues("aufgaben", new Parameter("AufgabenNummer", 1), new Parameter("aBezeichnung", "Stand aufbauen"),
					new Parameter("BearbeiterID", 1), new Parameter("HauptAufgabenID", DBNull.Value));
				using (var form = new ProjektModul.Aufgaben.AufgabenFormular())
				{
					form.Show();
					B.Feld<CheckBox>(form, "cbAbgeschlossene").Checked = false;
					B.Aufrufen(form, "Laden");
					Assert.Equal(new[] { "Stand aufbauen" }, form.Liste.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
				}
			}
		}

		// The project search by the published search type Status gives valid SQL and finds the project (no condition
		// followed the WHERE clause's trailing AND).
		[Fact]
		public void ProjectSearchByStatusFindsTheProject()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int id = m.Db.Conn.InsertValues_ID("projekte", new Parameter("Nummer", 20), new Parameter("aBezeichnung", "Messe"));
				string sql = ProjektModul.ProjektSuche.Suchen("", ProjektModul.ProjektSuche.Status, true, true, true, null, null, null);
				Assert.Equal(id, Convert.ToInt32(m.Db.Conn.getScalar(sql)));
			}
		}
	}
}
