using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using JallaNix.Clipboard;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>My Avenue > Notizbuch on the first client: the notes each list holds, and the tool bar's print steps of the chosen note.</summary>
	public class NotizbuchDruckTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic;

		public NotizbuchDruckTests(MenueFixture Mandant)
		{
			Mandant.Anmelden();
		}

		// The private notes are one's own: another user's private note is not among them.
		[Fact]
		public void PrivateNotesOfAnotherUserAreNotListed()
		{
			MyClipboard notiz = new MyClipboard();
			notiz.Betreff = "eigene Notiz";
			notiz.Privat = true;
			notiz.Save();
			notiz.LeaveEditmode();
			User.Current.Datenbankverbindung.InsertValues("clipboard", new Parameter("Nummer", notiz.Nummer + 1), new Parameter("dateDatum", DateTime.Today),
				new Parameter("BearbeiterID", User.Current.ID + 1), new Parameter("aBetreff", "fremde Notiz"), new Parameter("bPrivat", 1));

			List<MyClipboard> liste = new MyClipboard(0).Load(true);

			Assert.Contains(liste, n => n.ID == notiz.ID);
			Assert.DoesNotContain(liste, n => n.Betreff == "fremde Notiz");
		}

		// The notes of a day: one's own private note saved today is among them, whatever its time of day, another user's
		// private note of that day is not.
		[Fact]
		public void NotesOfTheDayShowNoPrivateNoteOfAnotherUser()
		{
			MyClipboard notiz = new MyClipboard();
			notiz.Betreff = "heute eigene";
			notiz.Privat = true;
			notiz.Save();
			notiz.LeaveEditmode();
			User.Current.Datenbankverbindung.InsertValues("clipboard", new Parameter("Nummer", notiz.Nummer + 1), new Parameter("dateDatum", DateTime.Today),
				new Parameter("BearbeiterID", User.Current.ID + 1), new Parameter("aBetreff", "heute fremde"), new Parameter("bPrivat", 1));

			List<MyClipboard> liste = new MyClipboard(0).Load(DateTime.Today);

			Assert.Contains(liste, n => n.ID == notiz.ID);
			Assert.DoesNotContain(liste, n => n.Betreff == "heute fremde");
		}

		// Drucken and Schnelldruck print the chosen note through ClipboardDruck up to the form kernel, which refuses a program
		// without the vendor's signature (before: nothing happened); Kopieren, which has no job here, is off.
		[Fact]
		public void ChosenNoteGoesToPrintAndKopierenIsOff()
		{
			MyClipboard notiz = new MyClipboard();
			notiz.Betreff = "Rückruf";
			notiz.Save();
			notiz.LeaveEditmode();
			using (ClipboardFormular form = new ClipboardFormular())
			{
				form.Show();
				ListView liste = (ListView)typeof(ClipboardFormular).GetField("lvNotizen", Flags).GetValue(form);
				liste.Items.Cast<ListViewItem>().First(i => (int)i.Tag == notiz.ID).Selected = true;
				MethodInfo schaltfläche = typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("Schaltfläche", Flags);
				foreach (string name in new[] { "buDrucken", "buSchnelldrucken" })
				{
					ToolBarButton knopf = (ToolBarButton)typeof(WindowsControlLibrary.ZephirBaseForm).GetField(name, Flags).GetValue(form);
					Assert.True(knopf.Enabled, name);
					TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => schaltfläche.Invoke(form, new object[] { knopf }));
					Assert.IsType<BadImageFormatException>(e.InnerException.InnerException);
				}
				Assert.False(((ToolBarButton)typeof(WindowsControlLibrary.ZephirBaseForm).GetField("buKopieren", Flags).GetValue(form)).Enabled);
			}
		}
	}
}
