using System.Reflection;
using System.Windows.Forms;
using InventurModul;
using WindowsControlLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Issue 158 CA2: what a mask's own Editiermodus frees outside the edit mode is free after the mask loads; the base's load
	/// protection protected it again.
	/// </summary>
	public class EditiermodusFreigabeTests : IClassFixture<InventurFixture>
	{
		private readonly InventurFixture mandant;

		public EditiermodusFreigabeTests(InventurFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(InventurFormular form, string name)
		{
			return (T)typeof(InventurFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// Lager > Inventur opened: "ohne Nulldifferenzen" of the Differenzliste and the option check boxes can be ticked, the
		// Bezeichnung stays protected outside the edit mode; Sollvorgabe ticked before an Inventur is chosen
		[Fact]
		public void OptionsTheMaskFreesAreFreeAfterItsLoad()
		{
			using (InventurFormular form = new InventurFormular(mandant.User))
			{
				form.Show();
				foreach (string option in new[] { "cbNulldiffernz", "cbSollVorgabe", "cbWertDruck", "cbSeriennummern", "cbChargennummern", "cbZeichnungsnummern" })
					Assert.False(Feld<IProtectableControl>(form, option).Protected, option);
				Assert.True(Feld<IProtectableControl>(form, "tbBezeichnung").Protected);
				Feld<CheckBox>(form, "cbSollVorgabe").Checked = true;
			}
		}
	}
}
