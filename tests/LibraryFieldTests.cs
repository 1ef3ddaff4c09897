using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The library's date, number and combo box fields keep what the user entered, on the first client's masks.
	/// </summary>
	public class LibraryFieldTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public LibraryFieldTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Form, string Name)
		{
			for (Type t = Form.GetType(); ; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic);
				if (f != null)
					return (T)f.GetValue(Form);
			}
		}

		private static object Aufrufen(object Ziel, Type Typ, string Methode, params object[] Argumente)
		{
			return Typ.GetMethod(Methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Ziel, Argumente);
		}

		private object Wert(string Sql) => mandant.User.Datenbankverbindung.getScalar(Sql);

		// Rechnungswesen > Einrichtung > Finanzbuchhaltung, set up with "Start der Finanzbuchhaltung" 15.12.2026: Bearbeiten,
		// 10 picked in the calendar, Ctrl+S stores 2026-12-10
		[Fact]
		public void DatePickedInCalendarOfFilledFieldIsSaved()
		{
			using (FiBuModul.FiBuEinrichtungDialog form = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
			{
				form.Show();
				ZephirDatePicker start = Feld<ZephirDatePicker>(form, "dateStartFiBu");
				start.DateValue = new DateTime(2026, 12, 15);
				Assert.True((bool)Aufrufen(form, typeof(ZephirBaseForm), "SchaltflächeDrücken", "Speichern"));
				Assert.True((bool)Aufrufen(form, typeof(ZephirBaseForm), "SchaltflächeDrücken", "Bearbeiten"));
				// Mono's calendar opened, a day clicked: its date is set (DateChanged), then selected (DateSelected)
				DateTime zehnter = new DateTime(2026, 12, 10);
				MonthCalendar kalender = Feld<MonthCalendar>(start, "month_calendar");
				Aufrufen(start, typeof(DateTimePicker), "DropDownMonthCalendar");
				kalender.SetDate(zehnter);
				Aufrufen(kalender, typeof(MonthCalendar), "OnDateSelected", new DateRangeEventArgs(zehnter, zehnter));

				Assert.True((bool)Aufrufen(form, typeof(ZephirBaseForm), "SchaltflächeDrücken", "Speichern"));
				Assert.Equal(zehnter, Convert.ToDateTime(Wert("SELECT dateStartFiBu FROM fibuparameter WHERE bEingerichtet=1")));
			}
		}

		// Lager > Lagerauskunft, "Datum von": "14.12.2026" typed in full is 14.12.2026, not 26.12.
		[Fact]
		public void DateTypedWithItsSeparatorsIsTakenAsTyped()
		{
			using (Form form = new Form())
			{
				ZephirDatePicker datum = new ZephirDatePicker();
				form.Controls.Add(datum);
				form.Show();
				datum.Focus();
				foreach (char c in "14.12.2026")
				{
					Aufrufen(datum, typeof(Control), "OnKeyDown", new KeyEventArgs(c == '.' ? Keys.OemPeriod : Keys.D0 + (c - '0')));
					Aufrufen(datum, typeof(Control), "OnKeyPress", new KeyPressEventArgs(c));
				}

				Assert.Equal(new DateTime(2026, 12, 14), datum.DateValue);
			}
		}

		/// <summary>Types the text into the field as the keyboard does (a ':' is Shift and the ';' key of the US layout).</summary>
		private static void Tippen(Control Feld, string Text)
		{
			foreach (char c in Text)
			{
				KeyEventArgs taste = new KeyEventArgs(c == '.' ? Keys.OemPeriod : c == ':' ? Keys.Oem1 | Keys.Shift : Keys.D0 + (c - '0'));
				Aufrufen(Feld, typeof(Control), "OnKeyDown", taste);
				if (!taste.SuppressKeyPress)
					Aufrufen(Feld, typeof(Control), "OnKeyPress", new KeyPressEventArgs(c));
			}
		}

		// Personal > Zeitwirtschaft > Fehlzeiten, stundenweise: "10:30" typed into "Uhrzeit von" is 10:30, not 10:00
		[Fact]
		public void TimeTypedWithItsColonIsTakenAsTyped()
		{
			using (Form form = new Form())
			{
				WinFormsDateTimePicker uhrzeit = new WinFormsDateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm 'Uhr'", ShowUpDown = true };
				form.Controls.Add(uhrzeit);
				form.Show();
				uhrzeit.Value = DateTime.Today.AddHours(8);
				uhrzeit.Focus();
				Tippen(uhrzeit, "10:30");

				Assert.Equal(new TimeSpan(10, 30, 0), uhrzeit.Value.TimeOfDay);
			}
		}

		// Personal > Einrichtung, "verfallen am" 30.09.2027: "31.10.2027" typed is 31.10.2027, not 30.10.2027
		[Fact]
		public void DateTypedOverAShorterMonthIsTakenAsTyped()
		{
			using (Form form = new Form())
			{
				ZephirDatePicker datum = new ZephirDatePicker();
				form.Controls.Add(datum);
				form.Show();
				datum.DateValue = new DateTime(2027, 9, 30);
				Application.DoEvents();
				// a click into the day
				Aufrufen(datum, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 8, datum.Height / 2, 0));
				Aufrufen(datum, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 8, datum.Height / 2, 0));
				Tippen(datum, "31.10.2027");

				Assert.Equal(new DateTime(2027, 10, 31), datum.DateValue);
			}
		}

		// Verkauf > Rechnungsausgangsbuch > Bezahlen: a payment over the invoice's total is refused, the dialog stays open with
		// the field's message
		[Fact]
		public void PaymentOverTheInvoiceTotalIsRefused()
		{
			using (WaWiVerbuchen.BezahlenDialog dialog = new WaWiVerbuchen.BezahlenDialog(Belege.BelegErzeugen(BelegTyp.Rechnung)))
			{
				dialog.Show();
				DecimalTextBox betrag = Feld<DecimalTextBox>(dialog, "tbZahlungsbetrag");
				betrag.Focus();
				betrag.Text = "200";
				Aufrufen(dialog, typeof(Form), "ProcessDialogKey", Keys.Enter);

				Assert.Equal(DialogResult.None, dialog.DialogResult);
				Assert.True(betrag.Focused);
			}
		}

		// Datei > Administration > Zephir Einrichtung: "Mindestens angezeigte Nachkommastellen Mengen" 0, 2 typed and saved at
		// once is stored as 2
		[Fact]
		public void DigitTypedOverTheStartingValueIsSaved()
		{
			using (WindowsControlLibrary.Mandanten.ZephirEinrichtungFormular form = new WindowsControlLibrary.Mandanten.ZephirEinrichtungFormular())
			{
				form.Show();
				NumericUpDown feld = Feld<NumericUpDown>(form, "nudMengenMin");
				feld.Focus();
				feld.Controls.OfType<TextBox>().Single().Text = "2";
				Feld<Button>(form, "buSpeichern").PerformClick();

				Assert.Equal(2, Convert.ToInt32(Wert("SELECT MengenAnzeigeMinNKS FROM zephireinrichtung")));
			}
		}

		// Produktion > Grobplanung: "Datum" shows today, its preset, though the designer sets CustomFormat = null
		[Fact]
		public void RoughPlanningShowsItsDate()
		{
			using (PPS.Planung.Kapazitätsplanung.Grobplanung form = new PPS.Planung.Kapazitätsplanung.Grobplanung())
			{
				form.Show();
				Assert.StartsWith(DateTime.Today.ToString("dd.MM.yyyy"), Feld<ZephirDateTimePicker>(form, "dtStart").Text);
			}
		}
	}
}
