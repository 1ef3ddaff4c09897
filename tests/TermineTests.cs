using System;
using System.Reflection;
using System.Windows.Forms;
using PIMModul;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Marketing > Termine and My Avenue > Kalender (TerminDialog) on the first client.
	/// </summary>
	public class TermineTests : IClassFixture<MenueFixture>
	{
		public TermineTests(MenueFixture Mandant)
		{
			Mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		// Job Neu: the appointment dialog fills its time fields with short time texts ("" for no reminder) although
		// their format is "HH:mm 'Uhr'" (issue 42, A4); the times entered are saved and shown again when it is opened.
		[Fact]
		public void NewAppointmentIsSavedAndOpensWithItsTimes()
		{
			Termin termin = new Termin(User.Current);
			using (TerminDialog dialog = new TerminDialog(termin))
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					timer.Stop();
					Feld<Control>(dialog, "tbBetreff").Text = "Besprechung Meier";
					Feld<CheckBox>(dialog, "cbUhrzeit").Checked = true;
					Feld<DateTimePicker>(dialog, "dateAnfangsuhrzeit").Value = DateTime.Today.AddHours(10);
					Feld<DateTimePicker>(dialog, "dateEndeuhrzeit").Value = DateTime.Today.AddHours(11).AddMinutes(30);
					dialog.DialogResult = DialogResult.OK;
				};
				timer.Start();
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			}

			Assert.Equal("Besprechung Meier", User.Current.Datenbankverbindung.gettext("SELECT aBetreff FROM termine WHERE TerminID=" + termin.ID));
			using (TerminDialog dialog = new TerminDialog(new Termin(User.Current, termin.ID)))
			{
				Assert.Equal(new TimeSpan(10, 0, 0), Feld<DateTimePicker>(dialog, "dateAnfangsuhrzeit").Value.TimeOfDay);
				Assert.Equal(new TimeSpan(11, 30, 0), Feld<DateTimePicker>(dialog, "dateEndeuhrzeit").Value.TimeOfDay);
			}
		}
	}
}
