using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Drop-down lists greyed outside the edit mode, on the first client as the README makes it.
	/// </summary>
	public class GrauesDropDownTests : IClassFixture<MenueFixture>
	{
		public GrauesDropDownTests(MenueFixture Mandant)
		{
			Mandant.Anmelden();
		}

		// Post > Postbücher "Adresstyp" (a protected ZephirComboBox) and Lager > Artikel, Einheit "Stück" (the unit picker greys
		// its list by Enabled, as the address's Land and Bundesland do) outside the edit mode: after the program's start each draws
		// its value grey as .NET draws it; Mono drew it in RGB 216,228,248 on white.
		[Fact]
		public void GreyedDropDownListsShowTheirValueReadably()
		{
			ZephirComboBox.DeaktivierteAuswahlLesbar();
			using (ZephirComboBox adresstyp = new ZephirComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 136 })
			using (EinheitenPicker einheit = new EinheitenPicker { Width = 136 })
			{
				adresstyp.Items.AddRange(new object[] { "Kunde", "Sonstige" });
				adresstyp.SelectedIndex = 1;
				adresstyp.Protected = true;
				einheit.Einheit = EinheitenTabelle.GetEinheitByID(32);
				einheit.Protected = true;
				foreach (Control liste in new Control[] { adresstyp, einheit.Controls[0] })
					using (Bitmap bild = new Bitmap(136, liste.Height))
					{
						liste.DrawToBitmap(bild, new Rectangle(Point.Empty, bild.Size));
						float dunkelste = 1f;
						for (int x = 4; x < 100; x++)
							for (int y = 4; y < bild.Height - 4; y++)
								dunkelste = Math.Min(dunkelste, bild.GetPixel(x, y).GetBrightness());
						Assert.True(dunkelste <= SystemColors.GrayText.GetBrightness() + 0.05f, liste.GetType().Name + ", darkest pixel of the value: " + dunkelste);
					}
			}
		}
	}
}
