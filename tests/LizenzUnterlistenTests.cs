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
	/// A sub-list's "Neu" row, Einfg and context menu add nothing outside the mask's edit mode where
	/// the right of its Bearbeiten is off (no licence); in the edit mode, or with Bearbeiten lit by hand, they add as before.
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

		/// <summary>Personal > Zeitwirtschaft with a new employee (made as ZeitwirtschaftTests make one) chosen, on the tab.</summary>
		private ArbeitszeitFormular Zeitwirtschaft(string Name, string Tab)
		{
			ZeitwirtschaftTests zeit = new ZeitwirtschaftTests(mandant);
			MethodInfo mitarbeiter = typeof(ZeitwirtschaftTests).GetMethod("MitarbeiterMitSchichtmodell", BindingFlags.NonPublic | BindingFlags.Instance);
			// the search lists no PersID 1 (the first client's own row)
			mitarbeiter.Invoke(zeit, new object[] { "Arndt" });
			int id = (int)mitarbeiter.Invoke(zeit, new object[] { Name });
			zeit.Dispose();
			ArbeitszeitFormular form = new ArbeitszeitFormular();
			form.Show();
			ArbeitszeitSuchPanel panel = Feld<ArbeitszeitSuchPanel>(form, "ucSuchPanel");
			panel.SucheBeginnen();
			panel.ArbeitszeitListView.Items.Cast<ListViewItem>().First(i => i.Tag is int && (int)i.Tag == id).Selected = true;
			Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, Tab);
			Application.DoEvents();
			return form;
		}

		// Personal > Zeitwirtschaft, an employee, tab Projektstunden: the mask protects the control's lists where Bearbeiten is
		// off outside the edit mode (their "Neu" row opened the resource dialog); in the edit mode the row opens it.
		[Fact]
		public void ProjectHoursAddNothingOutsideTheEditMode()
		{
			List<string> geöffnet = new List<string>();
			using (Timer wache = Wache(geöffnet))
			using (ArbeitszeitFormular form = Zeitwirtschaft("Projekt", "tpProjektstunden"))
			{
				EditableListView ressourcen = Feld<PersonalModul.Projektstunden.MitarbeiterRessourcenListView>(form, "ucMitarbeiterRessourcen").lvRessourcen;
				Hinzufügen(ressourcen);
				Application.DoEvents();
				Assert.Empty(geöffnet);
				Bearbeiten(form, "tsBearbeiten");
				Hinzufügen(ressourcen);
				Assert.Contains("RessourcenDialog", geöffnet);
			}
		}

		// Zeitwirtschaft, tab Fehlzeiten, the Krankmeldungen' "Neu" row enters the edit mode itself (KrankmeldungNeu):
		// with Bearbeiten grey it does nothing; with Bearbeiten lit by hand (the licence's part) it enters it and opens the dialog.
		[Fact]
		public void SickNoteRowEntersTheEditModeOnlyWhereBearbeitenIsOn()
		{
			List<string> geöffnet = new List<string>();
			using (Timer wache = Wache(geöffnet))
			using (ArbeitszeitFormular form = Zeitwirtschaft("Krank", "tpFehlzeiten"))
			{
				EditableListView krankmeldungen = Feld<EditableListView>(form, "lvKrankmeldung");
				Hinzufügen(krankmeldungen);
				Application.DoEvents();
				Assert.Empty(geöffnet);
				Assert.False(form.IstImEditiermodus);
				Feld<ToolStripItem>(form, "tsBearbeiten").Enabled = true;
				Hinzufügen(krankmeldungen);
				Assert.True(form.IstImEditiermodus);
				Assert.Contains("KrankmeldungDialog", geöffnet);
			}
		}

		// Verkauf > Vertreter, Löschen grey: Entf on a row of the Belege or the Provision list deletes nothing; with
		// Löschen lit by hand the commission is deleted after the question, as before.
		[Fact]
		public void RepresentativesRowsAreDeletedOnlyWhereLöschenIsOn()
		{
			DatabaseLibrary.DB_Connection c = mandant.Db.Conn;
			int vertreter = c.InsertValues_ID("vertreter", new DatabaseLibrary.Parameter("aName", "Vogel"), new DatabaseLibrary.Parameter("Nummer", 1),
				new DatabaseLibrary.Parameter("bAktiv", true), new DatabaseLibrary.Parameter("eVertreterTyp", 2));
			c.InsertValues("vertreterbelege", new DatabaseLibrary.Parameter("vertreterID", vertreter), new DatabaseLibrary.Parameter("fpUmsatz", 100m),
				new DatabaseLibrary.Parameter("Anteil", 100), new DatabaseLibrary.Parameter("eHerkunft", 3), new DatabaseLibrary.Parameter("datebuchung", DateTime.Today));
			c.InsertValues("vertreterprovision", new DatabaseLibrary.Parameter("vertreterID", vertreter), new DatabaseLibrary.Parameter("fpProvision", 5m),
				new DatabaseLibrary.Parameter("dateBuchung", DateTime.Today));
			Func<string, long> anzahl = tabelle => Convert.ToInt64(c.getScalar("SELECT COUNT(*) FROM " + tabelle + " WHERE vertreterID=" + vertreter));
			using (Timer ja = new Timer { Interval = 100 })
			using (WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular form = new WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular(mandant.User, false, null))
			{
				ja.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				ja.Start();
				form.Show();
				Feld<ProvisionsgruppenModul.VertreterSuchPanel>(form, "ucSuchPanel").VertreterListView.FindByTag(vertreter).Selected = true;
				EditableListView provision = Feld<EditableListView>(form, "lvProvision");
				foreach (var (tab, liste) in new[] { ("tabPageBelege", Feld<EditableListView>(form, "lvBelege")), ("tabPageAuswertung", provision) })
				{
					Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, tab);
					liste.Items.Cast<ListViewItem>().First(i => i.Tag != null).Selected = true;
					liste.Löschen();
				}
				Assert.Equal(new[] { 1L, 1L }, new[] { anzahl("vertreterbelege"), anzahl("vertreterprovision") });
				Feld<ToolStripItem>(form, "tsLöschen").Enabled = true;
				provision.Löschen();
			}
			Assert.Equal(0L, anzahl("vertreterprovision"));
		}
	}
}
