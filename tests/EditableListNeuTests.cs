using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// An unprotected editable list shows its "Neu" row as soon as it is filled or unprotected (a protected one
	/// has none), and a list refilled by a new search takes the items of the dropped selection from its menu.
	/// </summary>
	public class EditableListNeuTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public EditableListNeuTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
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

		private static void Warten(Func<bool> Bedingung)
		{
			for (int i = 0; i < 50 && !Bedingung(); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
		}

		// Verkauf > Vertreter, tab Belege: the list refilled for the chosen representative has its "Neu" row first, before
		// any click, so a click acts on the row under the mouse; protected it has none, unprotected again it has it.
		[Fact]
		public void FilledListShowsItsNeuRowBeforeTheFirstClick()
		{
			int vertreter = mandant.Db.InsertValues_ID("vertreter", new Parameter("aName", "Vogel"), new Parameter("Nummer", 1),
				new Parameter("bAktiv", true), new Parameter("eVertreterTyp", 2));
			mandant.Db.InsertValues("vertreterbelege", new Parameter("vertreterID", vertreter), new Parameter("fpUmsatz", 100m),
				new Parameter("Anteil", 100), new Parameter("eHerkunft", 3), new Parameter("datebuchung", DateTime.Today));
			using (WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular form = new WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular(mandant.User, false, null))
			{
				form.Show();
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabPageBelege");
				Feld<ProvisionsgruppenModul.VertreterSuchPanel>(form, "ucSuchPanel").VertreterListView.FindByTag(vertreter).Selected = true;
				Application.DoEvents();
				EditableListView belege = Feld<EditableListView>(form, "lvBelege");
				Assert.False(belege.Protected);
				Assert.Equal(2, belege.Items.Count);
				Assert.Same(belege.NeuItem, belege.Items[0]);
				Assert.NotNull(belege.Items[1].Tag);
				belege.Protected = true;
				Assert.DoesNotContain(belege.NeuItem, belege.Items.Cast<ListViewItem>());
				belege.Protected = false;
				Assert.Same(belege.NeuItem, belege.Items[0]);
			}
		}

		// Einkauf > Einkaufsbelege, tab Belege: a row clicked puts "Beleg abschließen" and "Belegstruktur anzeigen" into the
		// list's menu; a new search (Wareneingänge, none found) drops the selection and takes them out again.
		[Fact]
		public void NewSearchTakesTheDocumentItemsFromTheMenu()
		{
			int lieferant = mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 2), new Parameter("Nummer", 70901), new Parameter("aFirm1", "Holz Nord"), new Parameter("AnschriftID", 1),
				new Parameter("BoniID", mandant.Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))), new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
			BelegBase bestellung = Belege.BelegErzeugen(BelegTyp.Bestellung);
			bestellung.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(lieferant);
			bestellung.Bearbeiter = mandant.User;
			bestellung.Save();
			// the list joins the document's address
			mandant.Db.nonquery("UPDATE einkaufbeleg SET AnschriftID=1 WHERE BelegID=@b", new Parameter("b", bestellung.ID));
			using (WaWi.Belege.Einkauf.EinkaufsBelegeFormular liste = new WaWi.Belege.Einkauf.EinkaufsBelegeFormular())
			{
				liste.Show();
				WaWi.Belege.BaseGUI.BelegeSuchPanelBase suche = Feld<WaWi.Belege.Einkauf.EinkaufsBelegeSuchPanel>(liste, "ucSuchPanel");
				suche.tabControl.SelectedIndex = suche.tabControl.TabPages.IndexOfKey("tabPageBelege");
				ComboBox typ = Feld<ComboBox>(suche, "cobBelegTyp");
				typ.SelectedItem = BelegTypenEnum.AlleBelege;
				// Suchen: the order was saved before the mask opened
				suche.BelegeLaden();
				WaWi.Belege.BaseGUI.BelegeListView belege = suche.BelegeListView;
				Warten(() => belege.FindByTag(bestellung.ID) != null);
				belege.FindByTag(bestellung.ID).Selected = true;
				// the click on the row puts the document's entries into the menu (lvBelege_Click)
				typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(belege, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 25, 0) });
				Func<string[]> menü = () => belege.contextMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray();
				Assert.Contains("Belegstruktur anzeigen", menü());
				try
				{
					typ.SelectedItem = BelegTypenEnum.Wareneingang;
					Warten(() => belege.ItemCount == 0);
					Assert.Equal(0, belege.ItemCount);
					Assert.DoesNotContain("Beleg abschließen", menü());
					Assert.DoesNotContain("Belegstruktur anzeigen", menü());
				}
				finally
				{
					// the list keeps the last filter for the user: back to the one it starts with
					typ.SelectedItem = BelegTypenEnum.Bestellung;
				}
			}
		}
	}
}
