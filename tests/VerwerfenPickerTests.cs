using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Verwerfen of a new session in the session dialog, and the EDIFACT frame picker after Neu.
	/// </summary>
	public class VerwerfenPickerTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public VerwerfenPickerTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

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

		// Rechnungswesen > Standardbuchung, the session dialog: Neu, a name, Verwerfen removes the new session without the
		// save question (the discard under way is its answer) and leaves the edit mode; Beenden then closes the dialog
		[Fact]
		public void VerwerfenOfANewSessionRemovesItWithoutAQuestion()
		{
			using (BuchungTests.Buchhaltung b = new BuchungTests.Buchhaltung())
			using (ReWeModul.Sitzung.SitzungFormular form = new ReWeModul.Sitzung.SitzungFormular(b.User))
			using (Timer timer = new Timer { Interval = 100 })
			{
				List<string> boxen = new List<string>();
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						boxen.Add(Meldungen.Text(box));
						box.DialogResult = DialogResult.No;
					}
				};
				timer.Start();
				form.Show();
				Assert.True(Drücken(form, "Neu"));
				Feld<Control>(form, "tbSitzungBez").Text = "Test";
				ListView liste = Feld<WindowsControlLibrary.SitzungSuchPanel>(form, "ucSuchPanel").SitzungListView;
				Assert.Equal(1, liste.Items.Count);
				Assert.True(Drücken(form, "Verwerfen"));
				Assert.Empty(boxen);
				Assert.Equal(0, liste.Items.Count);
				Assert.False(form.IstImEditiermodus);
				Assert.Equal(0L, Convert.ToInt64(b.M.Db.Conn.getScalar("SELECT COUNT(*) FROM sitzung")));
				form.Close();
				Assert.False(form.Visible);
			}
		}

		// Datei > Export > EDIFACT > Transaktionen: after a transaction on frame A was shown, Neu empties Profil-Rahmen,
		// leaving it (for "..." or Speichern) holds nothing, and frame B chosen by "..." is stored with the new transaction
		[Fact]
		public void FramePickerAfterAShownTransactionTakesTheChosenFrame()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			byte[] profil = System.Text.Encoding.UTF8.GetBytes("<rahmen><name>Rahmen</name><structure><segment tag=\"UNB\">"
				+ "<composite id=\"S001\"><field id=\"0001\"><mapping>UNOC</mapping></field><field id=\"0002\"><mapping>3</mapping></field><field id=\"0080\"><mapping></mapping></field></composite>"
				+ "<composite id=\"S002\"><field id=\"0004\"><mapping></mapping></field></composite>"
				+ "<composite id=\"S003\"><field id=\"0010\"><mapping></mapping></field><field id=\"0007\"><mapping></mapping></field></composite></segment></structure></rahmen>");
			int a = db.InsertValues_ID("edifactprofil", new Parameter("ANAME", "Rahmen A"), new Parameter("ATYP", "rahmen"), new Parameter("BLOBPROFIL", profil));
			int b = db.InsertValues_ID("edifactprofil", new Parameter("ANAME", "Rahmen B"), new Parameter("ATYP", "rahmen"), new Parameter("BLOBPROFIL", profil));
			using (EDIFACT.EdifactExportDialog form = new EDIFACT.EdifactExportDialog(mandant.User))
			using (Timer timer = new Timer { Interval = 100 })
			{
				int wahl = a;
				timer.Tick += delegate
				{
					foreach (EDIFACT.Dialoge.EdifactProfilDialog liste in Application.OpenForms.OfType<EDIFACT.Dialoge.EdifactProfilDialog>().ToList())
					{
						ListViewItem zeile = Feld<EDIFACT.EdifactProfilSuchPanel>(liste, "edifactProfilSuchPanel1").ActiveListView.Items.Cast<ListViewItem>()
							.Single(i => i.Text == wahl.ToString());
						zeile.Focused = true;
						zeile.Selected = true;
						liste.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				form.Show();
				EDIFACT.ProfilPicker picker = Feld<EDIFACT.ProfilPicker>(form, "profilPicker1");
				Assert.True(Drücken(form, "Neu"));
				Feld<Button>(picker, "buSuchen").PerformClick();
				Assert.True(Drücken(form, "Speichern"));
				Assert.Equal(a.ToString(), db.gettext("SELECT PROFIL FROM edifacttransaktionen"));
				Assert.True(Drücken(form, "Neu"));
				Assert.Equal("", picker.Nummer);
				// as the focus leaves the emptied field for "..." (and as Speichern checks it)
				Assert.True(picker.ValidateAndAcceptChanges());
				wahl = b;
				Feld<Button>(picker, "buSuchen").PerformClick();
				Assert.Equal(b.ToString(), picker.Nummer);
				Assert.True(Drücken(form, "Speichern"));
				Assert.Equal(b.ToString(), db.gettext("SELECT PROFIL FROM edifacttransaktionen ORDER BY EDIFACTTRANSAKTIONENID DESC LIMIT 1"));
			}
		}

		// The document form's Stückliste dialog, a chosen number emptied: the picker's own notice stands (the
		// empty field's pass above took it, and the dialog's OK threw on the missing Stückliste)
		[Fact]
		public void EmptiedStuecklisteKeepsThePickersNotice()
		{
			using (WaWi.Stückliste.StücklistenPicker picker = new WaWi.Stückliste.StücklistenPicker())
			{
				picker.Nummer = "1";
				Control feld = Feld<Control>(picker, "tbNummer");
				feld.Text = "";
				Assert.False(picker.ValidateAndAcceptChanges());
				Assert.Equal("Es muss eine Stückliste ausgewählt werden.", Feld<ErrorProvider>(picker, "error").GetError(picker));
			}
		}

		// Beenden (OnClosing) of a mask whose save throws (EDIFACT Transaktionen, Neu, no frame, Beenden, Yes): the program's
		// error box, the mask stays open in its edit mode and is closed by the next Beenden, which asks again (No)
		[Fact]
		public void BeendenWhoseSaveThrowsKeepsTheMaskOpen()
		{
			List<Exception> fehler = new List<Exception>();
			System.Threading.ThreadExceptionEventHandler merken = (s, e) => fehler.Add(e.Exception);
			Application.ThreadException += merken;
			try
			{
				using (EDIFACT.EdifactExportDialog form = new EDIFACT.EdifactExportDialog(mandant.User))
				using (Timer timer = new Timer { Interval = 100 })
				{
					DialogResult antwort = DialogResult.Yes;
					int fragen = 0;
					timer.Tick += delegate
					{
						foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						{
							fragen++;
							box.DialogResult = antwort;
						}
					};
					timer.Start();
					form.Show();
					Assert.True(Drücken(form, "Neu"));
					Control bezeichnung = Feld<Control>(form, "tbTaBezeichnung");
					bezeichnung.Focus();
					bezeichnung.Text = "Lieferung Mai";
					form.Close();
					Assert.IsType<FormatException>(Assert.Single(fehler));
					Assert.False(form.IsDisposed);
					Assert.True(form.IstImEditiermodus);
					antwort = DialogResult.No;
					form.Close();
					Assert.Equal(2, fragen);
					Assert.True(form.IsDisposed);
				}
			}
			finally
			{
				Application.ThreadException -= merken;
			}
		}
	}
}
