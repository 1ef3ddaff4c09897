using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PersonalModul.Arbeitszeiterfassung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Issue 121 BF2: a sub-list's "Neu" row, Einfg and context menu add nothing outside the mask's edit mode (Bearbeiten grey
	/// for want of the licence); in the edit mode, which the tests reach with Bearbeiten lit by hand, they add as before.
	/// </summary>
	public class LizenzUnterlistenTests : IClassFixture<ZeitMandant>
	{
		private readonly ZeitMandant mandant;

		public LizenzUnterlistenTests(ZeitMandant Mandant)
		{
			mandant = Mandant;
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

		/// <summary>Every modal window that opens is noted and cancelled.</summary>
		private static Timer Wache(List<string> Geöffnet)
		{
			Timer wache = new Timer { Interval = 100 };
			wache.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.GetType().Name.Contains("MessageBox")).ToList())
				{
					Geöffnet.Add(dialog.GetType().Name);
					dialog.DialogResult = DialogResult.Cancel;
				}
			};
			wache.Start();
			return wache;
		}

		/// <summary>The "Neu" row double-clicked, Einfg pressed and the context menu's Neu chosen.</summary>
		private static void Hinzufügen(EditableListView Liste)
		{
			Liste.NeuItem.Selected = true;
			typeof(ListView).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Liste, new object[] { EventArgs.Empty });
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Liste, new object[] { new KeyEventArgs(Keys.Insert) });
			Liste.MiNeu.PerformClick();
		}

		private static void Bearbeiten(ZephirBaseForm Maske, string Knopf)
		{
			object b = Feld<object>(Maske, Knopf);
			if (b is ToolBarButton)
				((ToolBarButton)b).Enabled = true;
			else
				((ToolStripItem)b).Enabled = true;
			Assert.True((bool)typeof(ZephirBaseForm).GetMethod("SchaltflächeDrücken", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Maske, new object[] { "Bearbeiten" }));
			Assert.True(Maske.IstImEditiermodus);
		}

		// Personal > Schichtplanung > Schichtmodell, a calendar chosen, tab Abweichungen: outside the edit mode the list's
		// "Neu" row, Einfg and menu open no dialog (its OK stored an abweichung); in the edit mode they open it.
		[Fact]
		public void SubListAddsNothingOutsideTheEditMode()
		{
			// the calendars' node (the first client has it)
			mandant.Db.Conn.InsertValues("strukturtyp", new DatabaseLibrary.Parameter("StrukturTypID", 9), new DatabaseLibrary.Parameter("aBezeichnung", "Betriebskalender"),
				new DatabaseLibrary.Parameter("lft", 1), new DatabaseLibrary.Parameter("rgt", 2), new DatabaseLibrary.Parameter("root", 9));
			Betriebskalender.Betriebskalendar.Betriebskalendar kalender = new Betriebskalender.Betriebskalendar.Betriebskalendar { Bezeichnung = "Spaet" };
			kalender.Save();
			kalender.LeaveEditmode();
			List<string> geöffnet = new List<string>();
			using (Timer wache = Wache(geöffnet))
			using (Betriebskalender.Betriebskalendar.BetriebskalendarFormular form = new Betriebskalender.Betriebskalendar.BetriebskalendarFormular(mandant.User))
			{
				form.Show();
				Betriebskalender.Betriebskalendar.BetriebskalendarlSuchPanel panel = Feld<Betriebskalender.Betriebskalendar.BetriebskalendarlSuchPanel>(form, "betriebskalendarSuchPanel1");
				panel.SucheBeginnen();
				panel.BetriebskalendarListView.Items.Cast<ListViewItem>().First(i => (int)i.Tag == kalender.ID).Selected = true;
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabPageAbweichungen");
				Application.DoEvents();
				EditableListView abweichungen = Feld<EditableListView>(form, "lvAbweichungen");
				Hinzufügen(abweichungen);
				Application.DoEvents();
				Assert.Empty(geöffnet);
				Bearbeiten(form, "buBearbeiten");
				Hinzufügen(abweichungen);
				Assert.Contains("AbweichungZuordnungDialog", geöffnet);
			}
		}

		// Personal > Zeitwirtschaft, an employee, tab Projektstunden: the lists of the control are protected with it outside the
		// edit mode (their "Neu" row opened the resource dialog); in the edit mode the row opens it.
		[Fact]
		public void ProjectHoursAddNothingOutsideTheEditMode()
		{
			ZeitwirtschaftTests zeit = new ZeitwirtschaftTests(mandant);
			MethodInfo mitarbeiter = typeof(ZeitwirtschaftTests).GetMethod("MitarbeiterMitSchichtmodell", BindingFlags.NonPublic | BindingFlags.Instance);
			// the search lists no PersID 1 (the first client's own row)
			mitarbeiter.Invoke(zeit, new object[] { "Arndt" });
			int id = (int)mitarbeiter.Invoke(zeit, new object[] { "Projekt" });
			zeit.Dispose();
			List<string> geöffnet = new List<string>();
			using (Timer wache = Wache(geöffnet))
			using (ArbeitszeitFormular form = new ArbeitszeitFormular())
			{
				form.Show();
				ArbeitszeitSuchPanel panel = Feld<ArbeitszeitSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				panel.ArbeitszeitListView.Items.Cast<ListViewItem>().First(i => i.Tag is int && (int)i.Tag == id).Selected = true;
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tpProjektstunden");
				Application.DoEvents();
				EditableListView ressourcen = Feld<PersonalModul.Projektstunden.MitarbeiterRessourcenListView>(form, "ucMitarbeiterRessourcen").lvRessourcen;
				Hinzufügen(ressourcen);
				Application.DoEvents();
				Assert.Empty(geöffnet);
				Bearbeiten(form, "tsBearbeiten");
				Hinzufügen(ressourcen);
				Assert.Contains("RessourcenDialog", geöffnet);
			}
		}
	}
}
