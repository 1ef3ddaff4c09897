using System;
using System.Reflection;
using System.Windows.Forms;
using InventurModul;
using Xunit;
using Inventur = WaWi.Artikel.Inventur.Inventur;

namespace Tests
{
	/// <summary>
	/// Issue 117 BD1: a double-click (or Enter) on a list row edits only where the mask's own Bearbeiten is on.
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
	}
}
