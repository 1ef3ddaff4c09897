using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JallaNix.Clipboard;
using Xunit;

namespace Tests
{
	/// <summary>My Avenue > Notizbuch on the first client: the tool bar's print steps of the chosen note.</summary>
	public class NotizbuchDruckTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic;

		public NotizbuchDruckTests(MenueFixture Mandant)
		{
			Mandant.Anmelden();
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
