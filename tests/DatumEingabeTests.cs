using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A date typed after a click on a separator or the blank part of a date field, and the moments the
	/// program stamps, on the production tests' client database.
	/// </summary>
	[Collection("Produktion")]
	public class DatumEingabeTests
	{
		private readonly ProduktionFixture mandant;

		public DatumEingabeTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static object Aufrufen(object Ziel, string Methode, object Argument)
		{
			return typeof(Control).GetMethod(Methode, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { Argument.GetType() }, null).Invoke(Ziel, new[] { Argument });
		}

		/// <summary>A click at x into the field, then the text typed as the keyboard gives it (a ':' is Shift and the ';' key).</summary>
		private static void Tippen(Control Feld, int X, string Text)
		{
			Aufrufen(Feld, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, X, Feld.Height / 2, 0));
			Aufrufen(Feld, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, X, Feld.Height / 2, 0));
			foreach (char c in Text)
			{
				KeyEventArgs taste = new KeyEventArgs(c == '.' ? Keys.OemPeriod : c == ':' ? Keys.Oem1 | Keys.Shift : c == ' ' ? Keys.Space : Keys.D0 + (c - '0'));
				Aufrufen(Feld, "OnKeyDown", taste);
				if (!taste.SuppressKeyPress)
					Aufrufen(Feld, "OnKeyPress", new KeyPressEventArgs(c));
			}
		}

		// Produktion > Fertigungsauftrag, Wunschstart (filled at 08:00:30) clicked on the dot after the day, "17.12.2026 10:30" typed:
		// 17.12.2026 10:30:00, not 12.12.2010 10:30 (nor 10:30:30); clicked on the blank part after the text, "20.12.2026 09:15" typed:
		// 20.12.2026 09:15
		[Fact]
		public void DateTypedAfterAClickOnADotOrTheBlankPartIsTakenAsTyped()
		{
			using (Form form = new Form())
			{
				ZephirDateTimePicker wunschstart = new ZephirDateTimePicker { Width = 200, Value = new DateTime(2026, 12, 15, 8, 0, 30) };
				form.Controls.Add(wunschstart);
				form.Show();
				DateTimePicker feld = (DateTimePicker)typeof(ZephirDateTimePicker).GetField("picker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wunschstart);
				feld.Refresh();
				// Mono's parts of "dd.MM.yyyy HH:mm": the second is the dot after the day
				object punkt = ((Array)typeof(DateTimePicker).GetField("part_data", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(feld)).GetValue(1);
				RectangleF fläche = (RectangleF)punkt.GetType().GetField("drawing_rectangle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(punkt);

				Tippen(feld, (int)(fläche.X + fläche.Width / 2), "17.12.2026 10:30");
				Assert.Equal(new DateTime(2026, 12, 17, 10, 30, 0), wunschstart.Value);
				Tippen(feld, feld.Width - 30, "20.12.2026 09:15");
				Assert.Equal(new DateTime(2026, 12, 20, 9, 15, 0), wunschstart.Value);
			}
		}

		// Produktion > Betriebsdatenerfassung, a booking: arbeitsgangstatus.dateEintrag holds the moment it was booked (which the order's
		// BDE tab shows and orders by), not 00:00 of its day
		[Fact]
		public void BdeBookingKeepsItsTimeOfDay()
		{
			FertigungsauftragHistory buchung = new FertigungsauftragHistory(987112, 0, 0, ArbeitsgangStatus.Zurückgemeldet, new WertEinheit(40m, null), 1, true);
			buchung.Save();

			DateTime gespeichert = Convert.ToDateTime(mandant.Db.getScalar("SELECT dateEintrag FROM arbeitsgangstatus WHERE ArbeitsgangstatusID=?", new Parameter("id", buchung.ID)));
			Assert.True(Math.Abs((gespeichert - buchung.EingetragenAm.Date).TotalSeconds) < 1, gespeichert + " / " + buchung.EingetragenAm.Date);
		}
	}
}
