using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using InventurModul;
using WindowsControlLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// What a mask's own Editiermodus frees outside the edit mode is free after the mask loads; the base's load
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

		// Lager > Inventur, a Lagerbuchung chosen (its transfer list not made yet), "Chargennummern" of the group
		// Lagerbuchung ticked without Bearbeiten: the transfer list is made and shows the batch number (a NullReferenceException)
		[Fact]
		public void LagerbuchungBoxMakesTheTransferListItShows()
		{
			WaWi.Artikel.Inventur.Inventur inventur = new WaWi.Artikel.Inventur.Inventur(mandant.User);
			inventur.Bezeichnung = "Lagerbuchung";
			inventur.BearbeiterID = mandant.User.UserID;
			inventur.Art = WaWi.Artikel.Inventur.Art.Lagerbuchung;
			inventur.Save();
			mandant.Db.InsertValues("inventurlagerbuchung", new Parameter("InventurID", inventur.InventurID), new Parameter("AusgangsLOBereichID", 1),
				new Parameter("ZielLOBereichID", 4), new Parameter("VariantenID", 1), new Parameter("aChargennummer", "CH-1"), new Parameter("dateAusgang", DateTime.Today));
			using (InventurFormular form = new InventurFormular(mandant.User))
			{
				form.Show();
				Feld<InventurSuchPanel>(form, "inventurSuchPanel").InventurListView.FindByTag(inventur.InventurID).Selected = true;
				Application.DoEvents();
				Feld<CheckBox>(form, "cbChargenLagerbuchung").Checked = true;
				Assert.Equal("CH-1", Feld<ListView>(form, "lvUmlagerungsListe").Items[0].SubItems[Feld<ColumnHeader>(form, "chULChargennummer").Index].Text);
			}
		}

		// Lager > Inventur, a Lagerbuchung of an article kept without batch or drawing numbers, "Chargennummern" and
		// "Zeichnungsnummern" of the count lists ticked, then "Chargennummern" of the group Lagerbuchung: the transfer list
		// shows the booking (the combined mode built no position, so the booking vanished from the list)
		[Fact]
		public void TransferListInBatchAndDrawingModeKeepsAnUntrackedBooking()
		{
			WaWi.Artikel.Inventur.Inventur inventur = new WaWi.Artikel.Inventur.Inventur(mandant.User);
			inventur.Bezeichnung = "Lagerbuchung ohne Nummern";
			inventur.BearbeiterID = mandant.User.UserID;
			inventur.Art = WaWi.Artikel.Inventur.Art.Lagerbuchung;
			inventur.Save();
			mandant.Db.InsertValues("inventurlagerbuchung", new Parameter("InventurID", inventur.InventurID), new Parameter("AusgangsLOBereichID", 1),
				new Parameter("ZielLOBereichID", 4), new Parameter("VariantenID", 1), new Parameter("dateAusgang", DateTime.Today));
			using (InventurFormular form = new InventurFormular(mandant.User))
			{
				form.Show();
				Feld<InventurSuchPanel>(form, "inventurSuchPanel").InventurListView.FindByTag(inventur.InventurID).Selected = true;
				Application.DoEvents();
				Feld<CheckBox>(form, "cbChargennummern").Checked = true;
				Feld<CheckBox>(form, "cbZeichnungsnummern").Checked = true;
				Feld<CheckBox>(form, "cbChargenLagerbuchung").Checked = true;
				Assert.Equal(1, Feld<ListView>(form, "lvUmlagerungsListe").Items.Count);
			}
		}
	}
}
