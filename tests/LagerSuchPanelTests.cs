using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>Lager > Lager: the form's search panel (LagerSuchPanel) and the tree.</summary>
	public class LagerSuchPanelTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public LagerSuchPanelTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object ziel, string name)
		{
			return (T)ziel.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ziel);
		}

		// a place number finds its store (not the helper store's default place of the same number); the picked hit
		// selects the place in the tree; a number no place has finds nothing
		[Fact]
		public void PlatzsucheWähltDenPlatzImBaum()
		{
			DB_Connection db = mandant.Db;
			int bereich = db.InsertValues_ID("lagerbereich", new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Regal A"), new Parameter("eTyp", LagerTyp.Normal.ID));
			int platz = db.InsertValues_ID("lagerplatz", new Parameter("LagerbereichID", bereich), new Parameter("LagerortID", 1), new Parameter("Nummer", 7), new Parameter("aBez", "Fach 7"));
			mandant.Anmelden();
			using (LagerFormular form = new LagerFormular())
			{
				form.Show();
				LagerSuchPanel suche = form.LagerSuchpanel;
				Feld<ComboBox>(suche, "cobSuchFelder").SelectedItem = "Lagerplatz";
				Feld<TextBox>(suche, "tbSuchText").Text = "7";
				suche.SucheBeginnen();
				Assert.Equal(1, (int)((ListViewItem)Assert.Single(suche.LagerListView.Items)).Tag);
				suche.LagerListView.Items[0].Selected = true;
				Assert.Equal(platz, ((LagerPlatz)Feld<TreeView>(form, "tvLager").SelectedNode.Tag).ID);

				Feld<TextBox>(suche, "tbSuchText").Text = "99";
				suche.SucheBeginnen();
				Assert.Empty(suche.LagerListView.Items);
			}
		}
	}
}
