using System;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Sachkonto;
using Xunit;
using static Tests.LizenzMaskenTests;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence: Datei > Dienste > Sachkontenrahmen aktualisieren's "Fehlende
	/// Steuerschlüssel" (whose dialog stores its notices on closing) and Lager > Berichte > ABC-Analyse Artikel nach Kosten's
	/// "Neu laden" (which keeps the limits) store only with the mask's right; the notices' button and the listing stay open.
	/// </summary>
	public class SteuerschluesselAbcRechtTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public SteuerschluesselAbcRechtTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		[Fact]
		public void MissingTaxKeysNoticesAndCostAbcLimitsAreStoredOnlyWithTheRight()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			// a tax rate without keys in the client's chart: 5;M and 5;V are missing
			db.InsertValues("steuersatz", new Parameter("fpSatz", 5m));
			string grenzen = "SELECT CONCAT(CAST(fpObergrenzeA_zuletztVerw AS SIGNED), '/', CAST(fpUntergrenzeC_zuletztVerw AS SIGNED)) FROM lagereinrichtung WHERE LagerEinrichtungID=1";
			foreach (bool recht in new[] { false, true })
			{
				using (SKRAktualisierungFormular form = new SKRAktualisierungFormular(mandant.User))
				{
					if (recht)
						RechtGeben(form);
					form.Show();
					Assert.Equal(new[] { recht, true }, new[] { Feld<Button>(form, "buSteuerschlüssel").Enabled, Feld<Button>(form, "buHinweise").Enabled });
					Assert.Equal(recht ? new[] { "SKRSteuerschlüsselEinfügeDlg" } : new string[0], Geöffnet(() => Aufrufen(form, "SteuerschlüsselPrüfen")));
					Assert.Equal(recht ? 2 : 0, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM skraktualisierung_hinweise")));
				}
				using (ArtikelModul.Auswertung.ABCAnalyseFormular form = new ArtikelModul.Auswertung.ABCAnalyseFormular())
				{
					if (recht)
						RechtGeben(form);
					form.Show();
					Feld<Control>(form, "tbGrenzeA").Text = "100";
					Feld<Control>(form, "tbGrenzeC").Text = "10";
					Aufrufen(form, "Neuladen");
					Assert.Equal(recht ? "100/10" : "0/0", Convert.ToString(db.getScalar(grenzen)));
				}
			}
		}
	}
}
