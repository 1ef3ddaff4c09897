using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.GlobaleOptionen;
using WaWi.Artikel.Staffeldefinitionen;
using WaWi.Geschäftspartner;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Lager > Lieferantenkatalog, Artikeloptionen, Staffeldefinitionen and Hilfe > Info Benutzer / Lizenzen on the first
	/// client: the masks and dialogs entered and saved as a user does, behind the licence check of their buttons.
	/// </summary>
	public class LagerStammTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public LagerStammTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object form, string name)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(form);
			}
			throw new MissingFieldException(name);
		}

		private static object Aufrufen(object form, string name, params object[] argumente)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argumente.Length)
						return m.Invoke(form, argumente);
			throw new MissingMethodException(name);
		}

		private int Lieferant(int Nummer)
		{
			return Db.InsertValues_ID("kunden", new Parameter("Nummer", Nummer), new Parameter("eTyp", 2), new Parameter("aFirm1", "Kabelwerk Süd"), new Parameter("DatevNr", 0));
		}

		// Lager > Lieferantenkatalog: an entry typed into the mask (order number, supplier, list price) is saved in the
		// currency the mask offers (the client's).
		[Fact]
		public void CatalogueEntryEnteredIsSavedWithItsCurrency()
		{
			int lieferant = Lieferant(70010);
			string nummer = "B-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (WaWi.Artikel.Lieferantenkatalog.LieferantenkatalogFormular form = new WaWi.Artikel.Lieferantenkatalog.LieferantenkatalogFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbBestellnummer").Text = nummer;
				Feld<LieferantenPicker>(form, "ucLieferant").Lieferant = new Lieferant(lieferant);
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbListenpreis").Value = 48.5m;
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
			}
			Assert.Equal(48.5m, Convert.ToDecimal(Db.getScalar("SELECT fpEVP FROM lieferantenartikelstamm WHERE aBestellnummer=@n", new Parameter("n", nummer))));
			Assert.Equal(mandant.User.Mandant.WährungID, Convert.ToInt32(Db.getScalar("SELECT WaehrungID FROM lieferantenartikelstamm WHERE aBestellnummer=@n", new Parameter("n", nummer))));
		}

		// Lager > Lieferantenkatalog: after Speichern the saved entry is offered for Bearbeiten again.
		[Fact]
		public void SavedCatalogueEntryIsOfferedForEditingAgain()
		{
			using (WaWi.Artikel.Lieferantenkatalog.LieferantenkatalogFormular form = new WaWi.Artikel.Lieferantenkatalog.LieferantenkatalogFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbBestellnummer").Text = "B-" + Guid.NewGuid().ToString("N").Substring(0, 6);
				Feld<LieferantenPicker>(form, "ucLieferant").Lieferant = new Lieferant(Lieferant(70012));
				Assert.False(Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.True(Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
			}
		}

		// Rule: the supplier presets (default partner) are refused by the supplier field, which keeps the supplier it had.
		[Fact]
		public void DefaultSupplierIsRefusedAndNotKept()
		{
			int lieferant = Lieferant(70011);
			using (LieferantenPicker picker = new LieferantenPicker())
			{
				picker.Lieferant = new Lieferant(lieferant);
				Assert.Throws<InvalidOperationException>(() => picker.Lieferant = new Lieferant(2));
				Assert.Equal(lieferant, picker.Lieferant.ID);
			}
		}

		// Lager > Artikeloptionen: a new option value opens its dialog with the surcharges of the six price lists; the
		// value entered there (name, add-on, surcharge of price list 1) is saved.
		[Fact]
		public void OptionValueEnteredInItsDialogIsSavedWithItsSurcharge()
		{
			GlobaleOption farbe = new GlobaleOption(mandant.User);
			farbe.Bezeichnung = "Farbe";
			farbe.Stellen = 2;
			farbe.Save();
			GlobalerWert rot = new GlobalerWert(mandant.User, farbe);
			using (OptionsWertDialog dialog = new OptionsWertDialog(rot))
			{
				dialog.Show();
				OptionswahlModul.OWZuschlägeControl zuschläge = Feld<OptionswahlModul.OWZuschlägeControl>(dialog, "ucZuschläge");
				WindowsControlLibrary.BaseControls.ZephirDataGrid grid = Feld<WindowsControlLibrary.BaseControls.ZephirDataGrid>(zuschläge, "dgZuschläge");
				Assert.Equal(6, grid.Table.Rows.Count);
				grid.Table.Rows[0]["Wert"] = 2.5m;
				Aufrufen(zuschläge, "dgZuschläge_Leave", grid, EventArgs.Empty);
				Feld<Control>(dialog, "tbBezeichung").Text = "Rot";
				Feld<Control>(dialog, "tbKürzel").Text = "RT";
				dialog.DialogResult = DialogResult.OK;
				dialog.Close();
			}
			Assert.Equal("RT", Db.getScalar("SELECT aKuerzel FROM globalewerte WHERE WerteID=" + rot.ID));
			Assert.Equal(2.5m, Convert.ToDecimal(Db.getScalar("SELECT fpPL1 FROM globalewerte WHERE WerteID=" + rot.ID)));
		}

		// Lager > Artikeloptionen, a value's surcharges in percent: a surcharge typed into the open cell of price list 2 is
		// kept when the grid is left for OK right after typing.
		[Fact]
		public void SurchargeTypedIntoTheOpenCellIsKept()
		{
			GlobaleOption farbe = new GlobaleOption(mandant.User);
			farbe.Bezeichnung = "Größe";
			farbe.Stellen = 2;
			farbe.Save();
			GlobalerWert wert = new GlobalerWert(mandant.User, farbe);
			using (OptionsWertDialog dialog = new OptionsWertDialog(wert))
			{
				dialog.Show();
				OptionswahlModul.OWZuschlägeControl zuschläge = Feld<OptionswahlModul.OWZuschlägeControl>(dialog, "ucZuschläge");
				WindowsControlLibrary.BaseControls.ZephirDataGrid grid = Feld<WindowsControlLibrary.BaseControls.ZephirDataGrid>(zuschläge, "dgZuschläge");
				Feld<RadioButton>(zuschläge, "rbProzent").Checked = true;
				grid.CurrentCell = new DataGridCell(1, 1);
				TextBox zelle = Feld<DataGridTextBoxColumn>(zuschläge, "dgtbcWert").TextBox;
				MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
				zelle.SelectAll();
				wndProc.Invoke(zelle, new object[] { Message.Create(zelle.Handle, 0x0102, (IntPtr)'5', IntPtr.Zero) }); // WM_CHAR
				Aufrufen(zuschläge, "dgZuschläge_Leave", grid, EventArgs.Empty);
				Feld<Control>(dialog, "tbBezeichung").Text = "XL";
				Feld<Control>(dialog, "tbKürzel").Text = "XL";
				dialog.DialogResult = DialogResult.OK;
				dialog.Close();
			}
			Assert.Equal(5m, Convert.ToDecimal(Db.getScalar("SELECT fpPL2 FROM globalewerte WHERE WerteID=" + wert.ID)));
		}

		// Lager > Staffeldefinitionen: a new tier opens its dialog (from 0 pieces, no discounts); the quantity and discount
		// entered there are saved with the definition.
		[Fact]
		public void PriceTierEnteredInItsDialogIsSaved()
		{
			Staffeldefinition staffel = new Staffeldefinition();
			staffel.Bezeichnung = "Mengenstaffel";
			staffel.GetEnumerator();
			StaffeldefinitionenEintrag eintrag = new StaffeldefinitionenEintrag(staffel);
			using (StaffeldefinitionDlg dialog = new StaffeldefinitionDlg(eintrag))
			{
				dialog.Show();
				WindowsControlLibrary.SpecialControls.DecimalTextBox menge = Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(dialog, "tbabMenge");
				Assert.Equal(0m, menge.Value);
				menge.Value = 100m;
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(dialog, "tbRabattVK1").Value = 5m;
				dialog.DialogResult = DialogResult.OK;
				dialog.Close();
			}
			staffel.Save();
			staffel.LeaveEditmode();
			Assert.Equal(5m, Convert.ToDecimal(Db.getScalar("SELECT fpVK1 FROM staffeldefinitioneneintrag WHERE fpAbMenge=100 AND StaffeldefinitionID=" + staffel.ID)));
		}

		// Lager > Staffeldefinitionen: a saved tier, listed again, gives the ID it is stored under.
		[Fact]
		public void SavedPriceTierGivesItsStoredID()
		{
			Staffeldefinition staffel = new Staffeldefinition();
			staffel.Bezeichnung = "H6 Staffel";
			staffel.GetEnumerator();
			new StaffeldefinitionenEintrag(staffel).Menge = 10m;
			staffel.Save();
			staffel.LeaveEditmode();
			StaffeldefinitionenEintrag eintrag = Assert.Single(new Staffeldefinition(staffel.ID).Cast<StaffeldefinitionenEintrag>());
			Assert.Equal(Convert.ToInt32(Db.getScalar("SELECT StaffeldefinitioneneintragID FROM staffeldefinitioneneintrag WHERE StaffeldefinitionID=" + staffel.ID)), eintrag.ID);
		}

		// Lager > Staffeldefinitionen: a new definition saved before its tiers were ever listed is stored with its Bezeichnung.
		[Fact]
		public void NewPriceTierDefinitionSavesWithoutListingItsTiers()
		{
			Staffeldefinition staffel = new Staffeldefinition();
			staffel.Bezeichnung = "Ohne Staffeln";
			staffel.Save();
			staffel.LeaveEditmode();
			Assert.Equal("Ohne Staffeln", Convert.ToString(Db.getScalar("SELECT aBezeichnung FROM staffeldefinition WHERE StaffeldefinitionID=" + staffel.ID)));
		}

		// Lager > Lager: Löschen of a place that holds stock, of its area and of its store is refused (the place by the
		// database, area and store with the program's message); the stock and the area's empty place stay, the store is not
		// left locked, and the empty place is deleted on its own.
		[Fact]
		public void PlaceAreaAndStoreWithStockAreNotDeleted()
		{
			Db.InsertValues("lagerort", new Parameter("LagerOrtID", 7), new Parameter("AnschriftID", Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Ulm"))),
				new Parameter("aNummer", "7"), new Parameter("aBez", "Außenlager"), new Parameter("eTyp", 1));
			Db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 70), new Parameter("LagerOrtID", 7), new Parameter("aNummer", "1"), new Parameter("aBez", "Halle"));
			foreach (int platz in new[] { 70, 71 })
				Db.InsertValues("lagerplatz", new Parameter("LagerplatzID", platz), new Parameter("LagerbereichID", 70), new Parameter("LagerortID", 7), new Parameter("Nummer", platz));
			Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", 701), new Parameter("LagerplatzID", 71), new Parameter("fpMenge", 4m));
			using (WaWi.Artikel.Lagerverwaltung.LagerFormular form = new WaWi.Artikel.Lagerverwaltung.LagerFormular())
			{
				form.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				TreeView baum = Feld<TreeView>(form, "tvLager");
				TreeNode lager = baum.Nodes[baum.Nodes.Count - 1];
				Assert.Contains("Außenlager", lager.Text);
				foreach (TreeNode knoten in new[] { lager.Nodes[0].Nodes[1], lager.Nodes[0], lager })
				{
					baum.SelectedNode = knoten;
					Assert.Contains("noch Objekte", Assert.Throws<ApplicationException>(() => form.Löschen()).Message);
				}
				Assert.Equal(4m, Convert.ToDecimal(Db.getScalar("SELECT SUM(o.fpMenge) FROM lagereinzelobjekte o JOIN lagerplatz p ON p.LagerplatzID=o.LagerplatzID"
					+ " JOIN lagerbereich b ON b.LagerbereichID=p.LagerbereichID JOIN lagerort l ON l.LagerOrtID=b.LagerOrtID WHERE o.VariantenID=701")));
				Assert.Equal(1L, Convert.ToInt64(Db.getScalar("SELECT COUNT(*) FROM lagerplatz WHERE LagerplatzID=70")));
				Assert.Equal(0L, Convert.ToInt64(Db.getScalar("SELECT VersionHash >> 32 FROM lagerort WHERE LagerOrtID=7")));
				baum.SelectedNode = lager.Nodes[0].Nodes[0];
				form.Löschen();
			}
			Assert.Equal(0L, Convert.ToInt64(Db.getScalar("SELECT COUNT(*) FROM lagerplatz WHERE LagerplatzID=70")));
		}

		// Hilfe > Info Benutzer / Lizenzen: without the licence manager the dialog refreshes with no user and no licence.
		[Fact]
		public void UserInfoRefreshesWithoutLicenceManager()
		{
			using (Form hauptfenster = new Form())
			{
				WindowsControlLibrary.ZephirBaseForm.MainWindow = hauptfenster;
				try
				{
					using (WindowsControlLibrary.Benutzerverwaltung.UserDialog dialog = new WindowsControlLibrary.Benutzerverwaltung.UserDialog(mandant.User))
					{
						dialog.Aktualisieren();
						Assert.Empty(dialog.listView1.Items);
					}
				}
				finally
				{
					WindowsControlLibrary.ZephirBaseForm.MainWindow = null;
				}
			}
		}
	}
}
