using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.Auschussgruende;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Produktion > Fertigung > Ausschussgründe on the first client: the search field of a mask that
	/// protects itself before InitZephirBaseClass, and a save refused for an empty Bezeichnung.
	/// </summary>
	public class AusschussgruendeSucheSpeichernTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public AusschussgruendeSucheSpeichernTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static AusschussgruendeSuchPanel Suche(AGFormular Form) =>
			(AusschussgruendeSuchPanel)typeof(AGFormular).GetField("AGSuchPanel", Flags).GetValue(Form);

		private static object Aufrufen(Form Form, string Name) =>
			typeof(ZephirBaseForm).GetMethod(Name, Flags, null, Type.EmptyTypes, null).Invoke(Form, null);

		/// <summary>Runs Aktion while a timer answers each message box with OK; gives the boxes' texts.</summary>
		private static List<string> Beantworten(Action Aktion)
		{
			List<string> texte = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						texte.Add(Meldungen.Text(f));
						f.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				Aktion();
			}
			return texte;
		}

		// The mask protects its fields before InitZephirBaseClass: its search field and field choice are open from the
		// opening, and "KRATZ" typed finds that reason alone.
		[Fact]
		public void SearchFieldOfAMaskProtectedBeforeItsInitTakesTypingAndFinds()
		{
			new Ausschussgrund(mandant.User) { Code = "KRATZ", Bezeichnung = "Kratzer" }.Save();
			new Ausschussgrund(mandant.User) { Code = "RISS", Bezeichnung = "Riss im Lack" }.Save();
			using (AGFormular form = new AGFormular(mandant.User))
			{
				form.Show();
				Application.DoEvents();
				AusschussgruendeSuchPanel suche = Suche(form);
				Assert.False(suche.tbSuchText.ReadOnly);
				Assert.True(suche.cobSuchFelder.Enabled);

				suche.tbSuchText.Text = "KRATZ";
				for (DateTime bis = DateTime.Now.AddSeconds(5); suche.AuschussgrundeListView.Items.Count != 1 && DateTime.Now < bis; )
					Application.DoEvents();
				Assert.Equal(new[] { "KRATZ" }, suche.AuschussgrundeListView.Items.Cast<ListViewItem>().Select(i => i.Text));
			}
		}

		// A client without reasons: Neu, Code "XY", no Bezeichnung, Speichern refused with its box; the new row stays in
		// the list, Verwerfen empties the mask and a Speichern after it stores nothing. Again refused, then "Riss" typed and
		// saved: exactly that one reason is stored.
		[Fact]
		public void AfterARefusedSaveTheReasonIsCorrectedOrDiscarded()
		{
			Db.nonquery("DELETE FROM ausschussgrund");
			using (AGFormular form = new AGFormular(mandant.User))
			{
				form.Show();
				Application.DoEvents();
				ListView liste = Suche(form).AuschussgrundeListView;
				Control code = form.Controls.Find("tbCode", true)[0];
				MehrsprachenTextTab name = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAG", true)[0];
				Action ohneBezeichnung = () => Assert.Equal(new[] { "Bitte geben Sie eine Bezeichnung ein." }, Beantworten(delegate
				{
					Aufrufen(form, "NeuAusführen");
					code.Text = "XY";
					Assert.False((bool)Aufrufen(form, "SpeichernAusführen"));
				}));

				ohneBezeichnung();
				Assert.Single(liste.Items);
				Aufrufen(form, "VerwerfenAusführen");
				Assert.Null(form.aktAusschussgrund);
				Assert.Equal("", code.Text);
				Aufrufen(form, "SpeichernAusführen");
				Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM ausschussgrund")));

				ohneBezeichnung();
				name.SelectedTab.Controls[0].Text = "Riss";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.Equal("XY Riss", string.Join("|", Db.getmore("SELECT aCode, aBez FROM ausschussgrund").Cast<System.Collections.IList>().Select(r => r[0] + " " + r[1])));
			}
		}
	}
}
