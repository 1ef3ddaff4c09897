using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Berichte;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>Dates typed into the date fields of forms the project wrote, in the German form the program runs in.</summary>
	public class DatumFelderTests : IClassFixture<BerichteJobsFixture>, IDisposable
	{
		private readonly BerichteJobsFixture mandant;
		private readonly CultureInfo kultur = Thread.CurrentThread.CurrentCulture;

		public DatumFelderTests(BerichteJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			Thread.CurrentThread.CurrentCulture = DbTools.CI_de_DE;
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentCulture = kultur;
		}

		private static void Aufrufen(object Ziel, string Methode, object Argument)
		{
			typeof(Control).GetMethod(Methode, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { Argument.GetType() }, null).Invoke(Ziel, new[] { Argument });
		}

		/// <summary>A click at x into the field, then the date typed as the keyboard gives it.</summary>
		private static void Tippen(Control Feld, int X, string Text)
		{
			Aufrufen(Feld, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, X, Feld.Height / 2, 0));
			Aufrufen(Feld, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, X, Feld.Height / 2, 0));
			foreach (char c in Text)
			{
				KeyEventArgs taste = new KeyEventArgs(c == '.' ? Keys.OemPeriod : c == '/' ? Keys.OemQuestion : Keys.D0 + (c - '0'));
				Aufrufen(Feld, "OnKeyDown", taste);
				if (!taste.SuppressKeyPress)
					Aufrufen(Feld, "OnKeyPress", new KeyPressEventArgs(c));
			}
		}

		/// <summary>The middle of Mono's part of the field's text (0 the day, 1 the dot after it); on .NET the field's middle.</summary>
		private static int Teil(DateTimePicker Feld, int Nummer)
		{
			FieldInfo teile = typeof(DateTimePicker).GetField("part_data", BindingFlags.Instance | BindingFlags.NonPublic);
			if (teile == null)
				return Feld.Width / 2;
			object teil = ((Array)teile.GetValue(Feld)).GetValue(Nummer);
			RectangleF fläche = (RectangleF)teil.GetType().GetField("drawing_rectangle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(teil);
			return (int)(fläche.X + fläche.Width / 2);
		}

		// Einkauf > Berichte > Bestellübersicht, Von ticked, "02.12.2026" typed into its day: the field holds 02.12.2026 (not 26.12.2026,
		// all digits into the day) and the list the purchase order of that day; "01.12.2026" typed after a click on the dot after the
		// day: 01.12.2026
		[Fact]
		public void DateTypedIntoBestellübersichtVonIsTaken()
		{
			int bestellung = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Bestellung), new Parameter("BelegNummer", 122401), new Parameter("GeschaeftspartnerID", 3),
				new Parameter("dateErstellung", new DateTime(2026, 12, 2)), new Parameter("AnschriftID", 1), new Parameter("ZahlungsBedID", 1), new Parameter("WaehrungID", 1), new Parameter("DefaultLagerplatzID", 1),
				new Parameter("StSchlID1", mandant.Umsatzsteuer), new Parameter("StSchlID2", mandant.Steuerschlüssel), new Parameter("StSchlID3", mandant.Steuerschlüssel));
			using (BelegBerichtFormular form = new BelegBerichtFormular(mandant.User, BelegBerichtArt.Bestellübersicht))
			{
				form.Show();
				form.Von.Value = new DateTime(2026, 12, 17);
				form.Von.Checked = true;
				form.Von.Refresh();

				Tippen(form.Von, Teil(form.Von, 0), "02.12.2026");
				Assert.Equal(new DateTime(2026, 12, 2), form.Von.Value.Date);
				form.Laden();
				Assert.Contains(form.Liste.Items.Cast<ListViewItem>(), i => ((BelegBerichtZeile)i.Tag).BelegID == bestellung);

				Tippen(form.Von, Teil(form.Von, 1), "01.12.2026");
				Assert.Equal(new DateTime(2026, 12, 1), form.Von.Value.Date);
			}
		}

		// Einkauf > Disposition, "Erster Monat" (MM/yyyy, shown by Mono with a '/'): "06/2025" typed is June 2025, not 06/2026 (the '/'
		// left the year unmarked, its digits went into the month)
		[Fact]
		public void MonthTypedWithSlashIntoDispositionIsTaken()
		{
			using (Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular form = new Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular(mandant.User))
			{
				form.Show();
				DateTimePicker feld = (DateTimePicker)typeof(Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular).GetField("dtpVon", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				feld.Refresh();
				Tippen(feld, Teil(feld, 0), "06/2025");
				Assert.Equal(new DateTime(2025, 6, 1), form.Von);
			}
		}
	}
}
