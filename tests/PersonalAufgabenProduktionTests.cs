using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Management > Aufgaben and Produktion > Soll-Ist-Vergleich, each form created as its menu handler
	/// creates it (client set up as for ScreensOpenTests).
	/// </summary>
	public class PersonalAufgabenProduktionTests : IClassFixture<ScreensOpenFixture>
	{
		private readonly ScreensOpenFixture mandant;

		public PersonalAufgabenProduktionTests(ScreensOpenFixture Mandant)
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

		// Management > Aufgaben, Neu, Start ticked, Abschluss not, Speichern: the task is saved with its start and no end
		// (the missing end was compared as 0001-01-01); a start after a given end is still refused.
		[Fact]
		public void TaskWithAStartAndNoEndIsSaved()
		{
			mandant.Db.InsertValues("kategorien", new Parameter("KategorienID", 7), new Parameter("aBez", "Aufgaben"), new Parameter("lft", 1),
				new Parameter("rgt", 2), new Parameter("root", 7));
			mandant.Db.InsertValues("personal", new Parameter("PersID", 1), new Parameter("aName", "Bearbeiter"), new Parameter("bMitarbeiternochaktiv", 1));
			using (ProjektModul.Aufgaben.AufgabenFormular form = new ProjektModul.Aufgaben.AufgabenFormular())
			{
				form.Show();
				Feld<TextBox>(form, "tbBezeichnung").Text = "Messe planen";
				DateTimePicker start = Feld<DateTimePicker>(form, "dtStart");
				start.Value = new DateTime(2026, 3, 2);
				start.Checked = true;
				Feld<DateTimePicker>(form, "dtAbschluss").Checked = false;
				form.Speichern();
				Assert.Equal("2026-03-02 -", Convert.ToString(mandant.Db.getScalar("SELECT CONCAT(DATE(dateStart), ' ', IFNULL(dateAbschluss, '-')) FROM aufgaben WHERE aBezeichnung='Messe planen'")));
			}
			ProjektModul.Aufgaben.Aufgabe aufgabe = new ProjektModul.Aufgaben.Aufgabe { Bezeichnung = "verkehrt", Start = new ZephirDate(2026, 3, 2), Abschluss = new ZephirDate(2026, 3, 1) };
			Assert.Throws<DatabaseLibrary.Base.ZephirIllegalOperationException>(() => aufgabe.Save());
		}

		// Produktion > Fertigung > Soll-Ist-Vergleich: the work step's times are shown in minutes whatever unit they are
		// stored in (Sollzeit 3000 s and set-up 10 min: 60), and the head row, which holds its work steps' sum, is not
		// added to the sums again: Sollzeit 60, Istzeit 25, Abweichung -35.
		[Fact]
		public void TargetActualComparisonAddsTheWorkStepsInMinutes()
		{
			if (mandant.Db.getmore("SELECT EinheitID FROM ppseinheit WHERE EinheitID=11").Count == 0)
				mandant.Db.nonquery("INSERT INTO ppseinheit (EinheitID, KategorieID, fpFaktor, aBez) VALUES (11, 2, 1, 'Sekunde'), (12, 2, 60, 'Minute')");
			int auftrag = mandant.Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", "FA-M1"), new Parameter("fpSollmenge", 1m));
			int kopf = mandant.Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("aPositionsNummer", "0"),
				new Parameter("eTyp", 2), new Parameter("fpSollzeit", 60m), new Parameter("fpSollzeitWE", 12));
			mandant.Db.InsertValues("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("aPositionsNummer", "10"),
				new Parameter("OberPositionID", kopf), new Parameter("eTyp", 1), new Parameter("fpSollzeit", 3000m), new Parameter("fpSollzeitWE", 11),
				new Parameter("fpRuestzeitSoll", 10m), new Parameter("fpRuestzeitSollWE", 12), new Parameter("fpIstzeit", 25m), new Parameter("fpIstzeitWE", 12));

			using (SollIstVergleichFormular form = new SollIstVergleichFormular())
			{
				Assert.True(form.Laden("FA-M1"));
				Assert.Equal("60", form.Positionen.Items[1].SubItems[6].Text);
				Assert.Equal(60m, form.SummeSollzeit);
				Assert.Equal(25m, form.SummeIstzeit);
			}
		}
	}
}
