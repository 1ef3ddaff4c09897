using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul;
using PersonalModul.Arbeitszeiterfassung;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Bearbeiten and F4 of a mask in edit mode that enables its Bearbeiten for a chosen row, and the
	/// "Neu" row of an editable list in every sorting; a list clicked after a dialog closed has the focus;
	/// a new entry typed into a drop-down list is stored with its ID; the focus after a dialog.
	/// </summary>
	public class LibraryEditListTests : IClassFixture<ZeitMandant>
	{
		private readonly ZeitMandant mandant;

		public LibraryEditListTests(ZeitMandant Mandant)
		{
			mandant = Mandant;
		}

		private static T Feld<T>(object ziel, string name)
		{
			for (Type t = ziel.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(ziel);
			}
			throw new MissingFieldException(ziel.GetType().Name, name);
		}

		private static void Aufrufen(object ziel, Type typ, string name, params object[] args)
		{
			typ.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(ziel, args);
		}

		/// <summary>Cancels each dialog of that type that opens and hands it to Gesehen first.</summary>
		private static Timer Abbrechen<T>(Action<T> Gesehen) where T : Form
		{
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (T f in Application.OpenForms.OfType<T>().ToList())
				{
					Gesehen(f);
					f.DialogResult = DialogResult.Cancel;
				}
			};
			timer.Start();
			return timer;
		}

		// Personal > Einrichtung: Bearbeiten, tab Urlaubseinrichtung, a leave type selected (Bearbeiten lit), F4: the
		// leave type's dialog opens.
		[Fact]
		public void F4InEditModeOpensTheSelectedLeaveType()
		{
			PersonalModul.PersonalEinrichtung.Urlaubsart.Urlaubsart art = new PersonalModul.PersonalEinrichtung.Urlaubsart.Urlaubsart(mandant.User);
			art.uArt = "Sonderurlaub";
			art.Save();
			typeof(PersonalModul.PersonalEinrichtung.PersonalEinrichtung).GetField("personaleinrichtung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			string geöffnet = null;
			using (Timer timer = Abbrechen<PersonalModul.PersonalEinrichtung.Urlaubsart.UrlaubsartDialog>(d => geöffnet = Feld<TextBox>(d, "tbUArtName").Text))
			using (PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog dialog = new PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog(mandant.User, true))
			{
				dialog.Show();
				Feld<TabControl>(dialog, "tcFormular").SelectedTab = Feld<TabPage>(dialog, "tpUArt");
				EditableListView liste = Feld<EditableListView>(dialog, "lvUrlaubsarten");
				liste.Focus();
				Application.DoEvents();
				liste.Items.Cast<ListViewItem>().First(i => i.Tag is PersonalModul.PersonalEinrichtung.Urlaubsart.Urlaubsart && ((PersonalModul.PersonalEinrichtung.Urlaubsart.Urlaubsart)i.Tag).UArtID == art.UArtID).Selected = true;
				Assert.True(dialog.IstImEditiermodus);
				Assert.True(Feld<ToolStripButton>(dialog, "tsBearbeiten").Enabled);
				object[] taste = { new Message(), Keys.F4 };
				Assert.True((bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, taste));
			}
			Assert.Equal("Sonderurlaub", geöffnet);
		}

		// Personal > Einrichtung, Bearbeiten, Urlaubseinrichtung: the dialog of the "Neu" row closed, a click on a
		// row: the list has the focus, so F4, F2 and the arrow keys work there.
		[Fact]
		public void AListClickedAfterADialogClosedHasTheFocus()
		{
			typeof(PersonalModul.PersonalEinrichtung.PersonalEinrichtung).GetField("personaleinrichtung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			using (Timer timer = Abbrechen<PersonalModul.PersonalEinrichtung.Urlaubsart.UrlaubsartDialog>(d => { }))
			using (PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog dialog = new PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog(mandant.User, true))
			{
				dialog.Show();
				Feld<TabControl>(dialog, "tcFormular").SelectedTab = Feld<TabPage>(dialog, "tpUArt");
				EditableListView liste = Feld<EditableListView>(dialog, "lvUrlaubsarten");
				liste.Focus();
				Application.DoEvents();
				liste.NeuItem.Selected = true;
				Aufrufen(liste, typeof(ListView), "OnItemActivate", EventArgs.Empty);
				Application.DoEvents();
				// the user's click reaches the list's rows (Mono's item control) as a button-down message
				Control zeilen = Feld<Control>(liste, "item_control");
				typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(zeilen, new object[] { Message.Create(zeilen.Handle, 0x201, (IntPtr)1, (IntPtr)((5 << 16) | 20)) });
				Assert.True(liste.Focused);
				Aufrufen(dialog, typeof(WindowsControlLibrary.ZephirBaseForm), "VerwerfenAusführen");
			}
		}

		// Personal > Zeitwirtschaft, a worker, Krankmeldungen, Neu: Art "Erstbescheinigung" typed, Tab, Yes: the type is
		// stored with the next free ID (krankmeldungsart counts none up itself) and chosen.
		[Fact]
		public void NewEntryTypedIntoAListIsStoredWithItsIdAndChosen()
		{
			ZeitwirtschaftTests zeit = new ZeitwirtschaftTests(mandant);
			int id = (int)typeof(ZeitwirtschaftTests).GetMethod("MitarbeiterMitSchichtmodell", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(zeit, new object[] { "Kranz" });
			zeit.Dispose();
			Personal personal = new Personal(id);
			using (Timer ja = new Timer { Interval = 100 })
			using (KrankmeldungDialog dialog = new KrankmeldungDialog(new Krankmeldung(personal), personal))
			{
				ja.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				ja.Start();
				dialog.Show();
				EditableComboBox art = Feld<EditableComboBox>(dialog, "cobKrankmeldungsart");
				art.Text = "Erstbescheinigung";
				Aufrufen(art, typeof(Control), "OnValidating", new CancelEventArgs());
				object neu = mandant.Db.Conn.getScalar("SELECT KrankmeldungsartID FROM krankmeldungsart WHERE Krankmeldungsart='Erstbescheinigung'");
				Assert.NotNull(neu);
				Assert.Equal(Convert.ToInt64(neu), art.SelectedID);
			}
		}

		// Personal > Zeitwirtschaft, tab Fehlzeiten, the list's Neu row: after the absence's dialog closed the mask's control
		// that had the focus has it again, so F2 and the arrow keys work at once; the internal password's dialog opens with the
		// focus in its field.
		[Fact]
		public void TheFocusIsBackAfterADialogAndThePasswordDialogOpensInItsField()
		{
			ZeitwirtschaftTests zeit = new ZeitwirtschaftTests(mandant);
			MethodInfo mitarbeiter = typeof(ZeitwirtschaftTests).GetMethod("MitarbeiterMitSchichtmodell", BindingFlags.NonPublic | BindingFlags.Instance);
			// the search lists no PersID 1 (the first client's own row)
			mitarbeiter.Invoke(zeit, new object[] { "Arndt" });
			int id = (int)mitarbeiter.Invoke(zeit, new object[] { "Fokus" });
			zeit.Dispose();
			bool geöffnet = false;
			using (Timer timer = Abbrechen<FehlzeitDialog>(d => geöffnet = true))
			using (ArbeitszeitFormular form = new ArbeitszeitFormular())
			{
				form.Show();
				PersonalModul.Arbeitszeiterfassung.ArbeitszeitSuchPanel panel = Feld<PersonalModul.Arbeitszeiterfassung.ArbeitszeitSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				panel.ArbeitszeitListView.Items.Cast<ListViewItem>().First(i => i.Tag is int && (int)i.Tag == id).Selected = true;
				// the list adds in the edit mode, entered with Bearbeiten lit by hand (the licence's part)
				Feld<ToolStripItem>(form, "tsBearbeiten").Enabled = true;
				Aufrufen(form, typeof(WindowsControlLibrary.ZephirBaseForm), "SchaltflächeDrücken", "Bearbeiten");
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tpFehlzeiten");
				EditableListView liste = Feld<EditableListView>(form, "lvFehlzeiten");
				liste.Focus();
				Application.DoEvents();
				liste.NeuItem.Selected = true;
				Aufrufen(liste, typeof(ListView), "OnItemActivate", EventArgs.Empty);
				Assert.True(geöffnet);
				Assert.True(form.ContainsFocus);
			}
			bool imFeld = false;
			// the control the dialog focuses once it is active (Mono: when the pointer brings it X's focus)
			using (Timer timer = Abbrechen<Fenvito.PasswortDialog>(d => imFeld = d.ActiveControl == Feld<TextBox>(d, "tbPasswort")))
			using (Fenvito.PasswortDialog dialog = new Fenvito.PasswortDialog("<INTERNES_PASSWORT>"))
				dialog.ShowDialog();
			Assert.True(imFeld);
		}

		// Personal > Zeitwirtschaft, an employee with two absences, tab Fehlzeiten, sorted by Bis: a double-click
		// on the "Neu" row opens the dialog of a new absence, not of an absence listed.
		[Fact]
		public void DoubleClickOnTheNewRowOfASortedListAddsAnEntry()
		{
			ZeitwirtschaftTests zeit = new ZeitwirtschaftTests(mandant);
			MethodInfo mitarbeiter = typeof(ZeitwirtschaftTests).GetMethod("MitarbeiterMitSchichtmodell", BindingFlags.NonPublic | BindingFlags.Instance);
			// the search lists no PersID 1 (the first client's own row)
			mitarbeiter.Invoke(zeit, new object[] { "Arndt" });
			int id = (int)mitarbeiter.Invoke(zeit, new object[] { "Berger" });
			zeit.Dispose();
			PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart art = new PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart(mandant.User);
			art.Name = "Arzt";
			art.Save();
			Personal personal = new Personal(id);
			foreach (int tag in new[] { 10, 11 })
			{
				Fehlzeit fehlzeit = new Fehlzeit(personal);
				fehlzeit.DateVon = new ZephirDate(mandant.Buchungsmonat.AddDays(tag));
				fehlzeit.DateBis = fehlzeit.DateVon;
				fehlzeit.FArt = new PersonalModul.Fehlzeitart(mandant.User, art.ID);
				fehlzeit.Save();
			}
			int geöffnet = -1;
			using (Timer timer = Abbrechen<FehlzeitDialog>(d => geöffnet = Feld<Fehlzeit>(d, "fehlzeit").FehlzeitID))
			using (ArbeitszeitFormular form = new ArbeitszeitFormular())
			{
				form.Show();
				PersonalModul.Arbeitszeiterfassung.ArbeitszeitSuchPanel panel = Feld<PersonalModul.Arbeitszeiterfassung.ArbeitszeitSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				panel.ArbeitszeitListView.Items.Cast<ListViewItem>().First(i => i.Tag is int && (int)i.Tag == id).Selected = true;
				// the list adds in the edit mode, entered with Bearbeiten lit by hand (the licence's part)
				Feld<ToolStripItem>(form, "tsBearbeiten").Enabled = true;
				Aufrufen(form, typeof(WindowsControlLibrary.ZephirBaseForm), "SchaltflächeDrücken", "Bearbeiten");
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tpFehlzeiten");
				EditableListView liste = Feld<EditableListView>(form, "lvFehlzeiten");
				Assert.Equal(2, liste.Items.Cast<ListViewItem>().Count(i => i.Tag is Fehlzeit));
				Aufrufen(liste, typeof(ListView), "OnColumnClick", new ColumnClickEventArgs(Feld<ColumnHeader>(form, "chFehlzeitBis").Index));
				// the row where "Neu" shows is clicked twice
				int zeile = liste.NeuItem.Index;
				Aufrufen(liste, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
				liste.Items[zeile].Selected = true;
				Aufrufen(liste, typeof(ListView), "OnItemActivate", EventArgs.Empty);
			}
			Assert.Equal(0, geöffnet);
		}

		// Personal > Einrichtung without the licence (Bearbeiten not pressed), Urlaubseinrichtung, the "Neu" row
		// activated: no dialog, no edit mode, no lock (it took the setup's lock and entered the edit mode); with the right the
		// first commit's path runs.
		[Fact]
		public void LeaveTypeRowTakesNoLockWithoutTheRight()
		{
			typeof(PersonalModul.PersonalEinrichtung.PersonalEinrichtung).GetField("personaleinrichtung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			// the lock the tests before left
			mandant.Db.Conn.nonquery("UPDATE personaleinrichtung SET VersionHash=0");
			int geöffnet = 0;
			using (Timer timer = Abbrechen<PersonalModul.PersonalEinrichtung.Urlaubsart.UrlaubsartDialog>(d => geöffnet++))
			using (PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog dialog = new PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog(mandant.User))
			{
				dialog.Show();
				Feld<TabControl>(dialog, "tcFormular").SelectedTab = Feld<TabPage>(dialog, "tpUArt");
				EditableListView liste = Feld<EditableListView>(dialog, "lvUrlaubsarten");
				liste.NeuItem.Selected = true;
				Aufrufen(liste, typeof(ListView), "OnItemActivate", EventArgs.Empty);
				Assert.Equal(0, geöffnet);
				Assert.False(dialog.IstImEditiermodus);
				Assert.Equal(0L, Convert.ToInt64(mandant.Db.Conn.getScalar("SELECT VersionHash FROM personaleinrichtung")));
				// the right by hand: a set of rights of no licence type
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, dialog);
				liste.NeuItem.Selected = true;
				Aufrufen(liste, typeof(ListView), "OnItemActivate", EventArgs.Empty);
				Assert.Equal(1, geöffnet);
				Assert.True(dialog.IstImEditiermodus);
				Aufrufen(dialog, typeof(WindowsControlLibrary.ZephirBaseForm), "VerwerfenAusführen");
			}
		}
	}
}
