using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using PPS.Fertigungsaufträge.Auschussgruende;
using WindowsControlLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// What the user types into a mask stays where it is typed; the base's check of the
	/// fields at each change keeps the typed text, and typing into the search panel changes no record.
	/// </summary>
	public class BasisEingabeTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
		private readonly MenueFixture mandant;

		public BasisEingabeTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Objekt, string Name) => (T)Objekt.GetType().GetField(Name, Flags).GetValue(Objekt);

		private static void Tippen(Control Feld, string Text)
		{
			foreach (char zeichen in Text)
				wndProc.Invoke(Feld, new object[] { Message.Create(Feld.Handle, 0x0102, (IntPtr)zeichen, IntPtr.Zero) }); // WM_CHAR
		}

		// Rechnungswesen > Auswertungen > Betriebswirtschaftliche Auswertung, which checks its fields at each change: the
		// Kostenstelle 1200, emptied with BackSpace and typed again, shows the refusal of "1" beside the picker and stays 1200
		// (the picker's number, set by its code, was selected by the refusal's focus and the next digit replaced it: "200").
		[Fact]
		public void DigitsTypedIntoAPickerTheCheckRefusesStayAsTyped()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("buchungsperiode", new Parameter("JahrID", m.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter")),
					new Parameter("Monat", 3), new Parameter("Jahr", 2026), new Parameter("eStatus", BPStatus.Aktuell.ID));
				m.Db.Conn.InsertValues("kostenstelle", new Parameter("Nummer", 1200), new Parameter("aName", "Vertrieb"),
					new Parameter("eTyp", FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle.ID), new Parameter("bAktiv", true));
				using (AuswertungModul.BWAFormular form = new AuswertungModul.BWAFormular(m.User))
				{
					form.Show();
					FiBuModul.Kostenstelle.KostenstellePicker kostenstelle = Feld<FiBuModul.Kostenstelle.KostenstellePicker>(form, "ucKostenstelle");
					TextBox nummer = Feld<TextBox>(kostenstelle, "tbNummer");
					nummer.Focus();
					Tippen(nummer, "1200\b\b\b\b1");
					Assert.Equal("1", nummer.Text);
					Assert.NotEqual("", Feld<ErrorProvider>(kostenstelle, "error").GetError(kostenstelle));
					Tippen(nummer, "200");
					Assert.Equal("1200", nummer.Text);
					Assert.Equal("Vertrieb", kostenstelle.Kostenstelle.Bezeichnung);
				}
			}
		}

		// Produktion > Fertigung > Ausschussgründe: reason XY in the edit mode, "Bla" typed into the search field leaves
		// Speichern and Verwerfen off, and Beenden closes the mask without asking.
		[Fact]
		public void TypingIntoTheSearchPanelChangesNoRecord()
		{
			new Ausschussgrund(mandant.User) { Code = "XY", Bezeichnung = "Kratzer" }.Save();
			using (AGFormular form = new AGFormular(mandant.User))
			{
				form.Show();
				AusschussgruendeSuchPanel suche = Feld<AusschussgruendeSuchPanel>(form, "AGSuchPanel");
				for (DateTime bis = DateTime.Now.AddSeconds(5); suche.AuschussgrundeListView.Items.Count == 0 && DateTime.Now < bis; )
					Application.DoEvents();
				suche.AuschussgrundeListView.Items.Cast<ListViewItem>().First(i => i.Text == "XY").Selected = true;
				Application.DoEvents();
				typeof(ZephirBaseForm).GetMethod("BearbeitenAusführen", Flags).Invoke(form, null);

				suche.tbSuchText.Focus();
				Tippen(suche.tbSuchText, "Bla");
				Assert.Equal("Bla", suche.tbSuchText.Text);
				Assert.False(Feld<ToolStripButton>(form, "tsSpeichern").Enabled);
				Assert.False(Feld<ToolStripButton>(form, "tsVerwerfen").Enabled);
				form.Close();
				Assert.True(form.IsDisposed);
			}
		}
	}
}
