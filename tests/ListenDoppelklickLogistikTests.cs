using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A double-click (or Enter) on a list row, or on a sub-list's grey "Neu" row, edits or stores only where the
	/// mask's Bearbeiten would, on a client database of its own without a licence.
	/// </summary>
	public class ListenDoppelklickLogistikTests : IClassFixture<LagerFixture>
	{
		private readonly LagerFixture mandant;

		public ListenDoppelklickLogistikTests(LagerFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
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

		private static void Aktivieren(ListView liste, ListViewItem zeile)
		{
			zeile.Selected = true;
			Application.DoEvents();
			typeof(ListView).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(liste, new object[] { EventArgs.Empty });
		}

		// Logistik > Fuhrpark, without the licence that Bearbeiten asks: a double-click on a vehicle leaves the mask out of the
		// edit mode (it entered it), and the grey "Neu" row of Erinnerungen opens no dialog (whose OK wrote fahrzeugerinnerung).
		[Fact]
		public void FleetDoubleClicksEditNothingWhereBearbeitenIsOff()
		{
			Logistik.Fuhrpark.Fahrzeug fz = new Logistik.Fuhrpark.Fahrzeug(mandant.User);
			fz.Fahrzeugnr = "F-1";
			fz.Save();
			List<string> geöffnet = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			using (Logistik.Fuhrpark.FuhrparkFormular form = new Logistik.Fuhrpark.FuhrparkFormular())
			{
				wache.Tick += delegate
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.GetType().Name.Contains("MessageBox")).ToList())
					{
						geöffnet.Add(dialog.GetType().Name);
						dialog.DialogResult = DialogResult.Cancel;
					}
				};
				wache.Start();
				form.Show();
				WindowsControlLibrary.SuchPanel panel = Feld<WindowsControlLibrary.SuchPanel>(form, "fahrzeugSuchPanel1");
				panel.SucheBeginnen();
				ListView fahrzeuge = panel.ActiveListView;
				Aktivieren(fahrzeuge, fahrzeuge.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == fz.ID));
				Assert.False(Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
				Assert.False(form.IstImEditiermodus);
				Feld<TabControl>(form, "tcfuhrpark").SelectedTab = Feld<TabPage>(form, "tpereignisse");
				WindowsControlLibrary.SpecialControls.EditableListView erinnerungen = Feld<WindowsControlLibrary.SpecialControls.EditableListView>(form, "lvErinnerung");
				Assert.Same(erinnerungen, erinnerungen.NeuItem.ListView);
				Aktivieren(erinnerungen, erinnerungen.NeuItem);
			}
			Assert.Empty(geöffnet);
		}
	}
}
