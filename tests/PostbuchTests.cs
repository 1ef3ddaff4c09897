using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Postbuch;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>Post > Postbücher on the first client as the README makes it.</summary>
	public class PostbuchTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public PostbuchTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static object Aufrufen(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(o, null);
			}
			throw new MissingMethodException(o.GetType().Name, name);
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

		// Post > Postbücher: an entry saved in the mask (with a document type as the mask adds one typed in;
		// the question whether it goes into the contacts answered No) is found by the list's search after the screen is
		// opened again.
		[Fact]
		public void SavedPostEntryIsListedAfterReopening()
		{
			int id;
			int brief = mandant.User.Datenbankverbindung.InsertValues_ID("postdokumenttyp", new Parameter("aBezeichnung", "Brief"));
			using (Timer nein = new Timer { Interval = 100 })
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				nein.Tick += delegate
				{
					foreach (Form frage in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
						if (frage.Controls.Cast<Control>().Any(c => c is Button && (c.Text == "Nein" || c.Text == "No")))
							frage.DialogResult = DialogResult.No;
				};
				nein.Start();
				form.Show();
				Aufrufen(form, "Neu");
				id = Feld<Postbucheintrag>(form, "aktEintrag").ID;
				Feld<ComboBox>(form, "cobAdresstyp").SelectedItem = PostAdresstyp.Sonstige;
				Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobDokumenttyp").SetSelectedValueDBKey(brief);
				Feld<Control>(form, "tbFirma").Text = "Meier GmbH";
				Feld<Control>(form, "tbBetreff").Text = "Anfrage Lieferung";
				Aufrufen(form, "DatensatzWurdeVerändert");
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
			}
			using (PostbuchModul.PostbuchFormular wieder = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				wieder.Show();
				PostSuchPanel panel = Feld<PostSuchPanel>(wieder, "ucSuchPanel");
				panel.SucheBeginnen();
				Assert.NotNull(panel.PostbuchListView.FindByTag(id));
			}
		}

		// Post > Postbücher: a new entry of Adresstyp Sonstige saves the address typed in with it (its anschrift
		// row) and shows it again when chosen; after Bearbeiten, typing in the address alone turns Speichern on.
		[Fact]
		public void NewEntryKeepsTheTypedAddress()
		{
			int id;
			int brief = mandant.User.Datenbankverbindung.InsertValues_ID("postdokumenttyp", new Parameter("aBezeichnung", "Brief"));
			using (Timer nein = new Timer { Interval = 100 })
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				nein.Tick += delegate
				{
					foreach (Form frage in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
						if (frage.Controls.Cast<Control>().Any(c => c is Button && (c.Text == "Nein" || c.Text == "No")))
							frage.DialogResult = DialogResult.No;
				};
				nein.Start();
				form.Show();
				Aufrufen(form, "Neu");
				id = Feld<Postbucheintrag>(form, "aktEintrag").ID;
				Feld<ComboBox>(form, "cobAdresstyp").SelectedItem = PostAdresstyp.Sonstige;
				Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobDokumenttyp").SetSelectedValueDBKey(brief);
				Feld<Control>(form, "tbFirma").Text = "Test GmbH";
				AnschriftsFeld anschrift = Feld<AnschriftsFeld>(form, "ucAnschrift");
				anschrift.tbStraße.Text = "Weg 1";
				anschrift.tbPLZ.Text = "12345";
				anschrift.tbOrt.Text = "Testdorf";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));

				Aufrufen(form, "BearbeitenAusführen");
				anschrift.tbOrt.Focus();
				anschrift.tbOrt.Text = "Testhausen";
				Assert.True(Feld<ToolBarButton>(form, "buSpeichern").Enabled);
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
			}
			Assert.Equal("Weg 1 12345 Testhausen", mandant.User.Datenbankverbindung.gettext(
				"SELECT CONCAT(a.aStrasse, ' ', a.aPLZ, ' ', a.aOrt) FROM posteintraege p JOIN anschrift a ON a.AnschriftID = p.AnschriftID WHERE p.PosteintragID = ?",
				new Parameter("id", id)));
			Assert.Equal("Weg 1", new Postbucheintrag(mandant.User, id).Anschrift.Straße);
		}

		// Post > Postbücher: a new entry switched to Kunde/Interessent and back to Sonstige takes the address typed in
		// afterwards and saves it.
		[Fact]
		public void AddressTypedAfterSwitchingBackToSonstigeIsSaved()
		{
			int id;
			int brief = mandant.User.Datenbankverbindung.InsertValues_ID("postdokumenttyp", new Parameter("aBezeichnung", "Brief"));
			using (Timer nein = new Timer { Interval = 100 })
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				nein.Tick += delegate
				{
					foreach (Form frage in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
						if (frage.Controls.Cast<Control>().Any(c => c is Button && (c.Text == "Nein" || c.Text == "No")))
							frage.DialogResult = DialogResult.No;
				};
				nein.Start();
				form.Show();
				Aufrufen(form, "Neu");
				id = Feld<Postbucheintrag>(form, "aktEintrag").ID;
				Feld<ComboBox>(form, "cobAdresstyp").SelectedItem = PostAdresstyp.KundeInteressent;
				Feld<ComboBox>(form, "cobAdresstyp").SelectedItem = PostAdresstyp.Sonstige;
				Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobDokumenttyp").SetSelectedValueDBKey(brief);
				Feld<Control>(form, "tbFirma").Text = "Wechsel GmbH";
				AnschriftsFeld anschrift = Feld<AnschriftsFeld>(form, "ucAnschrift");
				anschrift.tbStraße.Text = "Allee 7";
				anschrift.tbPLZ.Text = "54321";
				anschrift.tbOrt.Text = "Umweg";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
			}
			Assert.Equal("Allee 7 54321 Umweg", mandant.User.Datenbankverbindung.gettext(
				"SELECT CONCAT(a.aStrasse, ' ', a.aPLZ, ' ', a.aOrt) FROM posteintraege p JOIN anschrift a ON a.AnschriftID = p.AnschriftID WHERE p.PosteintragID = ?",
				new Parameter("id", id)));
		}

		// Post > Postbücher > Weiterleiten: the copy that forwarding makes of a saved entry (as Weiterleiten
		// makes and saves it for the other book) keeps the firm, subject, references and address of the entry.
		[Fact]
		public void ForwardedPostEntryKeepsItsFields()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			int bereich = db.InsertValues_ID("bereiche", new Parameter("aBez", "Einkauf"), new Parameter("lft", 3), new Parameter("rgt", 4), new Parameter("root", 3));
			int einkauf = db.InsertValues_ID("postbuecher", new Parameter("BereichID", bereich), new Parameter("aBezeichnung", "Einkauf"), new Parameter("Nummer", 2));
			Postbucheintrag eintrag = new Postbucheintrag(mandant.User);
			eintrag.Firma = "Schulz AG";
			eintrag.Betreff = "Angebot 4711";
			eintrag.IhrZeichen = "XY";
			eintrag.UnserZeichen = "AB";
			eintrag.Anschrift = new Anschrift(mandant.User) { Straße = "Hauptstr. 1", Plz = "76131", Ort = "Karlsruhe" };
			eintrag.Save();
			eintrag.LeaveEditmode();

			Postbucheintrag kopie = new Postbucheintrag(new Postbucheintrag(mandant.User, eintrag.ID));
			kopie.Postbuch = new Postbuch(mandant.User, einkauf);
			kopie.Bestätigt = false;
			kopie.Save();
			kopie.LeaveEditmode();

			Postbucheintrag gelesen = new Postbucheintrag(mandant.User, kopie.ID);
			Assert.NotEqual(eintrag.ID, gelesen.ID);
			Assert.Equal(einkauf, gelesen.Postbuch.ID);
			Assert.Equal(new[] { "Schulz AG", "Angebot 4711", "XY", "AB", "Hauptstr. 1", "76131", "Karlsruhe" },
				new[] { gelesen.Firma, gelesen.Betreff, gelesen.IhrZeichen, gelesen.UnserZeichen, gelesen.Anschrift.Straße, gelesen.Anschrift.Plz, gelesen.Anschrift.Ort });
		}

		/// <summary>A saved entry of the standard book (Adresstyp Sonstige) with the firm, type and date given.</summary>
		private int Eintrag(string firma, Posttyp typ, DateTime datum)
		{
			Postbucheintrag eintrag = new Postbucheintrag(mandant.User);
			eintrag.Dokumenttyp = mandant.User.Datenbankverbindung.InsertValues_ID("postdokumenttyp", new Parameter("aBezeichnung", "Brief"));
			eintrag.Firma = firma;
			eintrag.Posttyp = typ;
			eintrag.Datum = new ZephirDate(datum);
			eintrag.Save();
			eintrag.LeaveEditmode();
			return eintrag.ID;
		}

		/// <summary>A timer that answers No to the mask's questions (whether the entry goes into the contacts).</summary>
		private static Timer Nein()
		{
			Timer nein = new Timer { Interval = 100 };
			nein.Tick += delegate
			{
				foreach (Form frage in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
					if (frage.Controls.Cast<Control>().Any(c => c is Button && (c.Text == "Nein" || c.Text == "No")))
						frage.DialogResult = DialogResult.No;
			};
			nein.Start();
			return nein;
		}

		// Post > Postbücher: a Postausgang entry chosen after a Posteingang entry shows Postausgang
		// alone checked and stays Postausgang through Bearbeiten and Speichern; a file added under Anhänge in edit mode
		// counts as a change of the entry (Verwerfen on).
		[Fact]
		public void PostausgangStaysPostausgangAndAnAddedFileIsAChange()
		{
			int eingang = Eintrag("Kern AG", Posttyp.Posteingang, DateTime.Today);
			int ausgang = Eintrag("Lang GmbH", Posttyp.Postausgang, DateTime.Today);
			string datei = Path.Combine(Path.GetTempPath(), "ab6_anhang.txt");
			File.WriteAllText(datei, "Anhang");
			using (Timer nein = Nein())
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				form.Show();
				PostSuchPanel panel = Feld<PostSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				foreach (int id in new[] { eingang, ausgang })
					panel.PostbuchListView.SetFocusSelection(panel.PostbuchListView.FindByTag(id), true);
				Assert.Equal(new[] { false, true }, new[] { Feld<RadioButton>(form, "raPosteingang").Checked, Feld<RadioButton>(form, "raPostausgang").Checked });
				Aufrufen(form, "BearbeitenAusführen");
				Aufrufen(form, "DatensatzWurdeVerändert");
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));

				Aufrufen(form, "BearbeitenAusführen");
				typeof(DocControl).GetMethod("Hinzufügen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Feld<DocControl>(form, "docControl1"), new object[] { new[] { datei } });
				Assert.True(Feld<ToolBarButton>(form, "buVerwerfen").Enabled);
			}
			Directory.Delete(ausgang.ToString(), true);
			Assert.Equal(Posttyp.Postausgang.ID, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT ePosttyp FROM posteintraege WHERE PosteintragID=" + ausgang)));
		}

		// Post > Postbücher: after Speichern of an edited entry, its own row shows the saved values and stays
		// selected, though the list orders its rows by date (the later entry listed first); the other row keeps its own.
		[Fact]
		public void SavedEntryIsShownInItsOwnRow()
		{
			Eintrag("Zebra Kern AG", Posttyp.Posteingang, new DateTime(2001, 1, 3));
			int zweiter = Eintrag("Zebra Lang GmbH", Posttyp.Postausgang, new DateTime(2001, 1, 2));
			using (Timer nein = Nein())
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				form.Show();
				PostSuchPanel panel = Feld<PostSuchPanel>(form, "ucSuchPanel");
				Feld<Control>(panel, "tbSuchText").Text = "Zebra";
				panel.SucheBeginnen();
				panel.PostbuchListView.SetFocusSelection(panel.PostbuchListView.FindByTag(zweiter), true);
				Aufrufen(form, "BearbeitenAusführen");
				Feld<Control>(form, "tbAnsprechpartner").Text = "Frau Lang";
				Aufrufen(form, "DatensatzWurdeVerändert");
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				ListViewItem zeile = Assert.Single(panel.PostbuchListView.SelectedItems);
				Assert.Equal(zweiter, zeile.Tag);
				Assert.Equal(new[] { "Frau Lang", "" }, panel.PostbuchListView.Items.Cast<ListViewItem>().Select(z => z.SubItems[2].Text));
			}
		}

		// Post > Einrichtung > Postbuch, Zugang: a user added to a book (as the mask's "Neu" row adds one)
		// gets the rights ticked in the boxes for the row chosen, Speichern stores them, and forwarding to that book (its
		// check of the write right) passes for that user.
		[Fact]
		public void RightsTickedForABooksUserAreStored()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			int bereich = db.InsertValues_ID("bereiche", new Parameter("aBez", "Verkauf"), new Parameter("lft", 5), new Parameter("rgt", 6), new Parameter("root", 5));
			int buch = db.InsertValues_ID("postbuecher", new Parameter("BereichID", bereich), new Parameter("aBezeichnung", "Verkauf"), new Parameter("Nummer", 3));
			using (PostbuchModul.PostEinrichtungFormular form = new PostbuchModul.PostEinrichtungFormular(mandant.User))
			{
				form.Show();
				WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView bücher = Feld<PostEinrichtungSuchPanel>(form, "ucSuchPanel").PostbücherListView;
				bücher.FindByTag(buch).Selected = true;
				Aufrufen(form, "Bearbeiten");
				new Postbuchuser(mandant.User, form.aktPostbuch, mandant.User).Save();
				Aufrufen(form, "UpdateUser");
				WindowsControlLibrary.SpecialControls.EditableListView liste = Feld<WindowsControlLibrary.SpecialControls.EditableListView>(form, "lvUser");
				liste.Items.Cast<ListViewItem>().Single(z => z.Tag is Postbuchuser).Selected = true;
				Feld<CheckBox>(form, "cbSchreibrecht").Checked = true;
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.True(Postbuch.PostbuchRechteÜberprüfen(mandant.User, buch, true, true, false));
		}

		// Post > Postbücher: Verwerfen of a new entry leaves the attachment added before to a saved entry in
		// the same window (its postbuchdokumente row).
		[Fact]
		public void DiscardedNewEntryLeavesTheSavedEntrysAttachment()
		{
			int kern = Eintrag("Kern AG", Posttyp.Posteingang, DateTime.Today);
			string datei = Path.Combine(Path.GetTempPath(), "ai2_anhang.txt");
			File.WriteAllText(datei, "Anhang");
			using (Timer nein = Nein())
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				form.Show();
				PostSuchPanel panel = Feld<PostSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				panel.PostbuchListView.SetFocusSelection(panel.PostbuchListView.FindByTag(kern), true);
				Aufrufen(form, "BearbeitenAusführen");
				typeof(DocControl).GetMethod("Hinzufügen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Feld<DocControl>(form, "docControl1"), new object[] { new[] { datei } });
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				Aufrufen(form, "Neu");
				Aufrufen(form, "Verwerfen");
			}
			Directory.Delete(kern.ToString(), true);
			Assert.Equal(1, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM postbuchdokumente WHERE DOKUMENTENID=" + kern)));
		}
	}
}
