using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using InventurModul;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Postbuch;
using WindowsControlLibrary.BaseControls;
using Xunit;
using Inventur = WaWi.Artikel.Inventur.Inventur;

namespace Tests
{
	/// <summary>Dates and date searches on the first client, in the German form the program runs in.</summary>
	public class DatumSucheTests : IClassFixture<MenueFixture>, IDisposable
	{
		private readonly MenueFixture mandant;
		private readonly CultureInfo kultur = Thread.CurrentThread.CurrentCulture;

		public DatumSucheTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			Thread.CurrentThread.CurrentCulture = DbTools.CI_de_DE;
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentCulture = kultur;
		}

		private static T Feld<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		private static object Aufrufen(object o, Type typ, string name, params object[] argumente)
		{
			return typ.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, argumente.Select(a => a.GetType()).ToArray(), null).Invoke(o, argumente);
		}

		/// <summary>An article with stock kept, stocked in on the default place at the given time.</summary>
		private void Eingelagert(int id, DateTime zeit)
		{
			mandant.User.Datenbankverbindung.InsertValues("basisartikel", new Parameter("BasisArtikelID", id), new Parameter("bBestandfuehrung", true),
				new Parameter("EKFaktorID", 1), new Parameter("fpVKMenge", 1m));
			mandant.User.Datenbankverbindung.InsertValues("varianten", new Parameter("VariantenID", id), new Parameter("BasisArtikelID", id),
				new Parameter("aArtikelNummer", "AL-" + id), new Parameter("aBez", "Einlagerung " + id));
			Lagerverwaltung.Ein_lagern(WaWi.Artikel.Artikelstamm.Artikel.Load(id), LagerManager.GetLagerPlatz(1), null, WindowsControlLibrary.Belege.PositionsTyp.Artikel,
				new EinkaufDaten(2m, 0), new Bewegungsobjekt("Zugang", "1", 1, 0, Bewegungsbereich.Lagerkorrektur), 3m, null, Option.Normal, LEOTyp.Bestand);
			mandant.User.Datenbankverbindung.nonquery("UPDATE lagerbewegung SET dateBewegDatum=? WHERE VariantenID=" + id, new Parameter("dateBewegDatum", zeit));
		}

		// Lager > Inventur > Selektion "Letzte Einlagerung" 16.12.2026 to 17.12.2026, chosen at 14:37, then Starten: the article
		// stocked in on the 16th at 09:00 is counted, the one stocked in at the start of the 18th is not; the filter keeps the
		// days.
		[Fact]
		public void LastStockInSelectionTakesTheDaysShownAfterNoon()
		{
			Eingelagert(9101, new DateTime(2026, 12, 16, 9, 0, 0));
			Eingelagert(9102, new DateTime(2026, 12, 18));
			Inventur inventur = new Inventur(mandant.User);
			inventur.Bezeichnung = "Einlagerung";
			inventur.BearbeiterID = mandant.User.UserID;
			inventur.Save();
			WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe filter;
			using (InventurFormular form = new InventurFormular(mandant.User))
			{
				form.Show();
				form.InventurLaden(inventur.InventurID);
				using (Selektion selektion = new Selektion(form))
				{
					selektion.Show();
					Feld<ComboBox>(selektion, "cobAuswahl").SelectedItem = "Letzte Einlagerung";
					Feld<ZephirDateTimePicker>(selektion, "ucDateTimeVon").Value = new DateTime(2026, 12, 16, 14, 37, 0);
					Feld<ZephirDateTimePicker>(selektion, "ucDateTimeBis").Value = new DateTime(2026, 12, 17, 14, 37, 0);
					selektion.DialogResult = DialogResult.OK;
					selektion.Close();
				}
				filter = (WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe)Feld<ListView>(form, "lvZusammenfassung").Items[1].Tag;
				form.GetType().GetMethod("Starten", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
			}
			Assert.Equal(new[] { 9101 }, mandant.User.Datenbankverbindung.getSingleColumn("SELECT VariantenID FROM inventurvariante WHERE InventurID=" + inventur.InventurID)
				.Cast<object>().Select(Convert.ToInt32));
			Assert.Equal(new[] { new DateTime(2026, 12, 16), new DateTime(2026, 12, 17) }, new[] { DateTime.Parse(filter.VonString), DateTime.Parse(filter.BisString) });
		}

		// Management > Aufgaben, Neu, Start ticked, its day clicked and "21.03.2027" typed, Abschluss left unticked, Speichern: the task starts on
		// 21 March 2027 and has no end.
		[Fact]
		public void TaskDateTypedWithItsDotsIsSavedAsTyped()
		{
			using (ProjektModul.Aufgaben.AufgabenFormular form = new ProjektModul.Aufgaben.AufgabenFormular())
			{
				form.Show();
				Feld<TextBox>(form, "tbBezeichnung").Text = "Jahresabschluss vorbereiten";
				DateTimePicker start = Feld<DateTimePicker>(form, "dtStart");
				start.Checked = true;
				start.Focus();
				Application.DoEvents();
				// a click into the day (beside the tick box)
				Aufrufen(start, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 28, start.Height / 2, 0));
				Aufrufen(start, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 28, start.Height / 2, 0));
				foreach (char c in "21.03.2027")
				{
					Aufrufen(start, typeof(Control), "OnKeyDown", new KeyEventArgs(c == '.' ? Keys.OemPeriod : Keys.D0 + (c - '0')));
					Aufrufen(start, typeof(Control), "OnKeyPress", new KeyPressEventArgs(c));
				}
				form.Speichern();
			}
			Assert.Equal("2027-03-21 -", Convert.ToString(mandant.User.Datenbankverbindung.getScalar(
				"SELECT CONCAT(DATE(dateStart), ' ', IFNULL(dateAbschluss, '-')) FROM aufgaben WHERE aBezeichnung='Jahresabschluss vorbereiten'")));
		}

		// Post > Postbücher: "16.12.2026", as the list shows the date, finds the entry of that day under "Alle Felder" (not the
		// one of the 17th); a word that is no date is searched as before.
		[Fact]
		public void PostEntryIsFoundByItsDateAsTheListShowsIt()
		{
			int[] ids = new int[2];
			int i = 0;
			foreach (DateTime datum in new[] { new DateTime(2026, 12, 16), new DateTime(2026, 12, 17) })
			{
				Postbucheintrag eintrag = new Postbucheintrag(mandant.User);
				eintrag.Dokumenttyp = mandant.User.Datenbankverbindung.InsertValues_ID("postdokumenttyp", new Parameter("aBezeichnung", "Brief"));
				eintrag.Firma = "Datum AG";
				eintrag.Posttyp = Posttyp.Posteingang;
				eintrag.Datum = new ZephirDate(datum);
				eintrag.Save();
				eintrag.LeaveEditmode();
				ids[i++] = eintrag.ID;
			}
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				form.Show();
				PostSuchPanel panel = Feld<PostSuchPanel>(form, "ucSuchPanel");
				Feld<Control>(panel, "tbSuchText").Text = "16.12.2026";
				panel.SucheBeginnen();
				Assert.Equal(new object[] { ids[0] }, panel.PostbuchListView.Items.Cast<ListViewItem>().Select(z => z.Tag));
				Assert.Equal("16.12.2026", panel.PostbuchListView.Items[0].SubItems[panel.chDatum.Index].Text);
				Feld<Control>(panel, "tbSuchText").Text = "Datum";
				panel.SucheBeginnen();
				Assert.Equal(2, panel.PostbuchListView.ItemCount);
			}
		}
	}
}
