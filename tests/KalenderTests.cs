using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PIMModul;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// My Avenue > Kalender and Marketing > Termine (TermineFormular, TerminDialog) on the first client.
	/// </summary>
	public class KalenderTests : IClassFixture<MenueFixture>
	{
		public KalenderTests(MenueFixture Mandant)
		{
			Mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		// Neu, "Besuch Brandt" 10:30 to 11:30 beside an appointment 10:00 to 11:00 of that day, OK, No to "…überschneidet
		// sich… Möchten Sie trotzdem fortfahren?": the dialog stays open; Abbrechen: nothing is stored, no empty appointment is left.
		[Fact]
		public void NoToTheClashQuestionLeavesNoAppointment()
		{
			Termin vorhanden = new Termin(User.Current);
			vorhanden.Betreff = "Besprechung";
			vorhanden.OhneUhrzeit = false;
			vorhanden.TerminBeginn = DateTime.Today.AddHours(10);
			vorhanden.TerminEnde = DateTime.Today.AddHours(11);
			vorhanden.Save();
			using (Timer timer = new Timer { Interval = 200 })
			using (Timer antwort = new Timer { Interval = 200 })
			{
				bool ok = false;
				timer.Tick += delegate
				{
					foreach (TerminDialog dialog in Application.OpenForms.OfType<TerminDialog>().Where(d => d.DialogResult == DialogResult.None).ToList())
					{
						if (ok)
						{
							dialog.DialogResult = DialogResult.Cancel;
							continue;
						}
						ok = true;
						Feld<Control>(dialog, "tbBetreff").Text = "Besuch Brandt";
						Feld<CheckBox>(dialog, "cbUhrzeit").Checked = true;
						Feld<DateTimePicker>(dialog, "dateAnfangsuhrzeit").Value = DateTime.Today.AddHours(10).AddMinutes(30);
						Feld<DateTimePicker>(dialog, "dateEndeuhrzeit").Value = DateTime.Today.AddHours(11).AddMinutes(30);
						dialog.DialogResult = DialogResult.OK;
					}
				};
				// the question comes while the dialog's OK runs (inside the first timer's tick)
				antwort.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.No;
				};
				timer.Start();
				antwort.Start();
				TermineFormular.TerminHinzufügen(0, WindowsControlLibrary.TeilnehmerTyp.Kein, 0, 0);
			}
			Assert.Equal(new object[] { "Besprechung" }, User.Current.Datenbankverbindung.getSingleColumn("SELECT aBetreff FROM termine WHERE UserID=" + User.Current.ID).Cast<object>());
		}
	}
}
