using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using InventurModul;
using WindowsControlLibrary.SpecialControls;
using Xunit;
using Inventur = WaWi.Artikel.Inventur.Inventur;

namespace Tests
{
	/// <summary>
	/// A double-click (or Enter) on a list row edits only where the mask's own Bearbeiten is on.
	/// </summary>
	public class ListenDoppelklickInventurTests : IClassFixture<InventurFixture>
	{
		private readonly InventurFixture mandant;

		public ListenDoppelklickInventurTests(InventurFixture Mandant)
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

		// Lager > Inventur without the licence (Bearbeiten grey): a double-click on the Inventur leaves the mask out of the edit mode.
		[Fact]
		public void DoubleClickOnStocktakingEditsNothingWhereBearbeitenIsOff()
		{
			Inventur inventur = new Inventur(mandant.User);
			inventur.Bezeichnung = "Doppelklick";
			inventur.BearbeiterID = mandant.User.UserID;
			inventur.Save();
			using (InventurFormular form = new InventurFormular(mandant.User))
			{
				form.Show();
				var liste = Feld<InventurSuchPanel>(form, "inventurSuchPanel").InventurListView;
				liste.FindByTag(inventur.InventurID).Selected = true;
				Application.DoEvents();
				Assert.False(Feld<ToolBarButton>(form, "buBearbeiten").Enabled);
				typeof(ListView).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(liste, new object[] { EventArgs.Empty });
				Assert.False(Feld<bool>(form, "editiermodus"));
			}
		}

		// Without the licence Entf on a selection row of an Inventur in Bearbeitung removes nothing (the row
		// stays, the Inventur is not marked changed).
		[Fact]
		public void DeleteOnASelectionRowRemovesNothingWhereBearbeitenIsOff()
		{
			Inventur inventur = new Inventur(mandant.User);
			inventur.Bezeichnung = "Entf";
			inventur.BearbeiterID = mandant.User.UserID;
			inventur.Status = WaWi.Artikel.Inventur.StatusTyp.Bearbeitung;
			inventur.Save();
			mandant.Db.InsertValues("zuordnungselektionsvorgabe", new Parameter("InventurID", inventur.InventurID), new Parameter("eArt", 0),
				new Parameter("aVon", "1"), new Parameter("aBis", "9"), new Parameter("bAlleLager", true), new Parameter("aLagerVon", "alle"), new Parameter("aLagerBis", "alle"));
			using (InventurFormular form = new InventurFormular(mandant.User))
			{
				form.Show();
				form.InventurLaden(inventur.InventurID);
				EditableListView liste = Feld<EditableListView>(form, "lvZusammenfassung");
				liste.Items[1].Selected = true;
				typeof(EditableListView).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(liste, new object[] { new KeyEventArgs(Keys.Delete) });
				Assert.Equal(2, liste.Items.Count);
				Assert.False(form.aktInventur.Modified);
			}
		}
	}
}
