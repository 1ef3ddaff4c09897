using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.BaseControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The date-and-time fields (ZephirDateTimePicker) take a date and time typed with their dots and colon,
	/// and a production order keeps the times of its dates, on the production tests' client database.
	/// </summary>
	[Collection("Produktion")]
	public class DatumZeitTests
	{
		private readonly ProduktionFixture mandant;
		private readonly FertigungsauftragTests auftragTests;

		public DatumZeitTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			// the order mask's client set-up (units, stock, book-keeping settings), as FertigungsauftragTests make it
			auftragTests = new FertigungsauftragTests(Mandant);
		}

		private static T Feld<T>(object Ziel, string Name)
		{
			for (Type t = Ziel.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Ziel);
			}
			throw new MissingFieldException(Name);
		}

		private static object Aufrufen(object Ziel, Type Typ, string Methode, params object[] Argumente)
		{
			foreach (MethodInfo m in Typ.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
				if (m.Name == Methode && m.GetParameters().Length == Argumente.Length)
					return m.Invoke(Ziel, Argumente);
			throw new MissingMethodException(Methode);
		}

		/// <summary>A stored order in status Erstellt of a routing of its own (FertigungsauftragTests' rows), opened as the list opens it.</summary>
		private Fertigungsauftrag Auftrag()
		{
			string nummer = "DZ-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int techID = (int)Aufrufen(auftragTests, typeof(FertigungsauftragTests), "TechnologieAnlegen", nummer);
			return new Fertigungsauftrag((int)Aufrufen(auftragTests, typeof(FertigungsauftragTests), "AuftragAnlegen", techID, nummer, 5m));
		}

		// Produktion > Fertigungsauftrag, Wunschstart: "17.12.2026 10:30" typed is 17.12.2026 10:30, not 30.12.2026 12:30, and "..."
		// opens the calendar
		[Fact]
		public void DateAndTimeTypedWithTheirSeparatorsAreTakenAsTyped()
		{
			using (FertigungsauftragEditForm edit = new FertigungsauftragEditForm(Auftrag()))
			{
				edit.Show();
				ZephirDateTimePicker wunschstart = Feld<ZephirDateTimePicker>(edit, "dtWunschstart");
				wunschstart.Value = new DateTime(2026, 12, 15, 8, 0, 0);
				Application.DoEvents();
				// a click into the day of the field's picker, which then takes the keys (a ':' is Shift and the ';' key of the US layout)
				Control feld = Feld<DateTimePicker>(wunschstart, "picker");
				Aufrufen(feld, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 8, feld.Height / 2, 0));
				Aufrufen(feld, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 8, feld.Height / 2, 0));
				foreach (char c in "17.12.2026 10:30")
				{
					KeyEventArgs taste = new KeyEventArgs(c == '.' ? Keys.OemPeriod : c == ':' ? Keys.Oem1 | Keys.Shift : c == ' ' ? Keys.Space : Keys.D0 + (c - '0'));
					Aufrufen(feld, typeof(Control), "OnKeyDown", taste);
					if (!taste.SuppressKeyPress)
						Aufrufen(feld, typeof(Control), "OnKeyPress", new KeyPressEventArgs(c));
				}

				Assert.Equal(new DateTime(2026, 12, 17, 10, 30, 0), wunschstart.Value);
				// its "..." opens the calendar
				wunschstart.ButtonSuche.PerformClick();
				Assert.True(Feld<MonthCalendar>(feld, "month_calendar").Visible);
			}
		}

		// Produktion > Fertigungsauftrag, Wunschstart 17.12.2026 10:30, Wunschende 18.12.2026 15:45, Speichern: the order is stored
		// with these times (not 00:00) and, read again, has them
		[Fact]
		public void OrderKeepsTheTimesOfItsDesiredStartAndEnd()
		{
			Fertigungsauftrag auftrag = Auftrag();
			DateTime start = new DateTime(2026, 12, 17, 10, 30, 0), ende = new DateTime(2026, 12, 18, 15, 45, 0);
			using (FertigungsauftragEditForm edit = new FertigungsauftragEditForm(auftrag))
			{
				edit.Show();
				Feld<ZephirDateTimePicker>(edit, "dtWunschstart").Value = start;
				Feld<ZephirDateTimePicker>(edit, "dtWunschFertig").Value = ende;
				Aufrufen(edit, edit.GetType(), "DatenUebernehmen");
				auftrag.SetModified();
				Assert.True((bool)Aufrufen(edit, edit.GetType(), "Speichern"));
			}
			auftrag.LeaveEditmode();

			Parameter id = new Parameter("id", auftrag.ID);
			Assert.Equal(start, Convert.ToDateTime(mandant.Db.getScalar("SELECT dateWunschStart FROM fertigungsauftrag WHERE AuftragID=@id", id)));
			Assert.Equal(ende, Convert.ToDateTime(mandant.Db.getScalar("SELECT dateWunschFertig FROM fertigungsauftrag WHERE AuftragID=@id", id)));
			Assert.Equal(start, new Fertigungsauftrag(auftrag.ID).WunschStart.Date);
		}
	}
}
