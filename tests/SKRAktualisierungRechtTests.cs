using System;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using Xunit;
using static Tests.LizenzMaskenTests;

namespace Tests
{
	/// <summary>
	/// Datei > Dienste > Sachkontenrahmen aktualisieren on a client without licence: Bezeichnung, Jahr and
	/// "Aktualisierung durchführen" are grey and nothing is recorded; with the right given by hand the fields take typing and
	/// the button records the update and lists it.
	/// </summary>
	public class SKRAktualisierungRechtTests : IClassFixture<FinanzRestFixture>
	{
		private readonly FinanzRestFixture fx;

		public SKRAktualisierungRechtTests(FinanzRestFixture Fixture)
		{
			fx = Fixture;
			fx.Anmelden();
			fx.M.Db.Conn.nonquery("DELETE FROM skraktualisierung");
		}

		[Fact]
		public void FieldsTakeTypingAndTheUpdateIsRecordedOnlyWithTheRight()
		{
			string aktualisierungen = "SELECT CONCAT(COUNT(*), '/', IFNULL(GROUP_CONCAT(Bezeichnung, ' ', Jahr), '')) FROM skraktualisierung";
			foreach (bool recht in new[] { false, true })
				using (SKRAktualisierungFormular form = new SKRAktualisierungFormular(fx.User))
				{
					if (recht)
						RechtGeben(form);
					form.Show();
					ZephirTextBox bezeichnung = Feld<ZephirTextBox>(form, "tbBezeichnung");
					IntegerTextBox jahr = Feld<IntegerTextBox>(form, "tbJahr");
					ZephirButton durchführen = Feld<ZephirButton>(form, "buDurchführen");
					Assert.Equal(recht, !bezeichnung.ReadOnly && !jahr.ReadOnly && durchführen.Enabled);
					bezeichnung.Text = "Kontenrahmen 2027";
					jahr.Text = "2027";
					// the missing tax keys' dialog that follows the update is cancelled
					Geöffnet(() => durchführen.PerformClick());
					if (!recht)
					{
						Geöffnet(() => Aufrufen(form, "DurchführenKlick"));
						Assert.Equal("0/", Convert.ToString(fx.M.Db.Conn.getScalar(aktualisierungen)));
						Assert.Empty(form.AktualisierungenListView.Items);
					}
					else
					{
						Assert.Equal("1/Kontenrahmen 2027 2027", Convert.ToString(fx.M.Db.Conn.getScalar(aktualisierungen)));
						Assert.Equal("Kontenrahmen 2027", form.AktualisierungenListView.Items[0].Text);
					}
				}
		}
	}
}
