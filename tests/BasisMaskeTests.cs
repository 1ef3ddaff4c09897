using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.TreeListView;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Speichern and Verwerfen of the library's masks on the first client: a lit Speichern saves, a discard leaves nothing to
	/// save, a discarded new record is gone without an error.
	/// </summary>
	public class BasisMaskeTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public BasisMaskeTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		private static bool Drücken(Form Maske, string Knopf)
		{
			return (bool)typeof(ZephirBaseForm).GetMethod("SchaltflächeDrücken", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Maske, new object[] { Knopf });
		}

		// Datei > Export > EDIFACT > Profile > Neu: in the mapping editor (no record, never in the edit mode) UNB's 0020 gets
		// a function, Speichern lights, and Speichern asks for the name and stores the profile
		[Fact]
		public void LitSpeichernOfTheMappingEditorStoresTheProfile()
		{
			using (EDIFACT.Dialoge.EdifactMappingEditor editor = new EDIFACT.Dialoge.EdifactMappingEditor(mandant.User, EDIFACT.EdifactEnums.Bearbeitungstyp.rahmen))
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				editor.Show();
				TreeListView struktur = Feld<TreeListView>(editor, "tlvEdifactStruktur");
				struktur.ExpandAll();
				struktur.FocusedItem = struktur.Items[0].Items[1].Items.Cast<TreeListViewItem>().First(i => i.Text == "0020");
				struktur.FocusedItem.Selected = true;
				timer.Tick += delegate
				{
					foreach (EDIFACT.FunktionDialog f in Application.OpenForms.OfType<EDIFACT.FunktionDialog>().Where(f => f.Visible).ToList())
					{
						Feld<ComboBox>(f, "cbFuntionenAuswahl").SelectedItem = "InterchangeReferenzNummer";
						f.DialogResult = DialogResult.OK;
					}
					foreach (EDIFACT.Dialoge.SpeichernDialog s in Application.OpenForms.OfType<EDIFACT.Dialoge.SpeichernDialog>().Where(f => f.Visible).ToList())
					{
						Feld<TextBox>(s, "tbProfilName").Text = "Rahmen Sued";
						s.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				Assert.True(Drücken(editor, "Neu"));
				Assert.True(Drücken(editor, "Speichern"));
			}
			Assert.Equal("rahmen", Db.gettext("SELECT ATYP FROM edifactprofil WHERE ANAME = @n", new Parameter("n", "Rahmen Sued")));
		}

		// Logistik > Einrichtung: Bearbeiten, a changed path, Verwerfen: the stored path is shown again and Speichern is off,
		// so nothing can be saved over the lock another user takes next
		[Fact]
		public void VerwerfenOfTheLogisticsSetupLeavesNothingToSave()
		{
			int dienst = Db.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "Spedition Sued"));
			int art = Db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Paket"));
			Db.nonquery("DELETE FROM logistikeinrichtung");
			Db.InsertValues("logistikeinrichtung", new Parameter("TransportDienstID", dienst), new Parameter("TransportArtID", art), new Parameter("aDatenbank", "dbSTART"));
			using (Logistik.LogistikEinrichtungFormular form = new Logistik.LogistikEinrichtungFormular())
			{
				form.Show();
				Assert.True(Drücken(form, "Bearbeiten"));
				TextBox pfad = Feld<TextBox>(form, "tbDatenbankPfad");
				pfad.Focus();
				pfad.Text = "dbLENA";
				Assert.True(Drücken(form, "Verwerfen"));
				Assert.Equal("dbSTART", pfad.Text);
				Assert.False(Drücken(form, "Speichern"));
			}
		}

		// Datei > Export > EDIFACT > Transaktionen: Neu, Verwerfen, Neu and Neu again in the edit mode discard the new
		// transaction without an error box
		[Fact]
		public void DiscardedNewTransactionGoesWithoutError()
		{
			Exception fehler = null;
			ThreadExceptionEventHandler merken = (s, e) => fehler = fehler ?? e.Exception;
			Application.ThreadException += merken;
			try
			{
				using (EDIFACT.EdifactExportDialog form = new EDIFACT.EdifactExportDialog(mandant.User))
				{
					form.Show();
					Assert.True(Drücken(form, "Neu"));
					Assert.True(Drücken(form, "Verwerfen"));
					Assert.Null(fehler);
					Assert.Null(form.TA);
					Assert.True(Drücken(form, "Neu"));
					Assert.True(Drücken(form, "Neu"));
					Assert.Null(fehler);
					Assert.True(form.TA.IsNew && form.IstImEditiermodus);
				}
			}
			finally
			{
				Application.ThreadException -= merken;
			}
		}
	}
}
