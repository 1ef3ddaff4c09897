using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The screens of the menus Lager, Einkauf (Bedarfsliste, Disposition) and Logistik, each created as its menu
	/// handler creates it, for the logged-in test user on the client database of the stock tests.
	/// </summary>
	[Collection("Lager")]
	public class LagerScreensTests
	{
		private readonly LagerFixture mandant;

		public LagerScreensTests(LagerFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM mandant")) == 0)
				mandant.Db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Lager-Test"), new Parameter("SprachID", 1));
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private static object Aufrufen(object form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		// Lager > Artikeloptionen: an option entered in the mask is saved with its name, number and digits.
		[Fact]
		public void ArticleOptionEnteredIsSaved()
		{
			string nr = "OP" + new Random().Next(10000, 99999);
			// a new option lies in the article categories' root (Kategorie 1), which every client has
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM kategorien WHERE KategorienID=1")) == 0)
				mandant.Db.InsertValues("kategorien", new Parameter("KategorienID", 1), new Parameter("aBez", "Artikel"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 1));
			using (WaWi.Artikel.GlobaleOptionen.OptionenFormular2 form = new WaWi.Artikel.GlobaleOptionen.OptionenFormular2(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbBezeichnung").Text = "Farbe";
				Feld<Control>(form, "tbNummer").Text = nr;
				Feld<Control>(form, "tbStellen").Text = "2";
				Feld<Control>(form, "tbPosition").Text = "1";
				Aufrufen(form, "UpdateButtons");
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal("Farbe", mandant.Db.getScalar("SELECT aBez FROM globaleoptionen WHERE aNummer=?", new Parameter("nr", nr)));
		}

		// Lager > Artikeloptionen: Bearbeiten, then Verwerfen on an option saved in the mask keeps the option.
		[Fact]
		public void RejectedEditKeepsSavedOption()
		{
			string nr = "OP" + new Random().Next(10000, 99999);
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM kategorien WHERE KategorienID=1")) == 0)
				mandant.Db.InsertValues("kategorien", new Parameter("KategorienID", 1), new Parameter("aBez", "Artikel"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 1));
			using (WaWi.Artikel.GlobaleOptionen.OptionenFormular2 form = new WaWi.Artikel.GlobaleOptionen.OptionenFormular2(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbBezeichnung").Text = "Material";
				Feld<Control>(form, "tbNummer").Text = nr;
				Feld<Control>(form, "tbStellen").Text = "2";
				Feld<Control>(form, "tbPosition").Text = "1";
				Aufrufen(form, "UpdateButtons");
				Assert.True((bool)Aufrufen(form, "Speichern"));
				Aufrufen(form, "Bearbeiten");
				Feld<Control>(form, "tbBezeichnung").Text = "Stoff";
				Aufrufen(form, "Verwerfen");
			}
			Assert.Equal("Material", mandant.Db.getScalar("SELECT aBez FROM globaleoptionen WHERE aNummer=?", new Parameter("nr", nr)));
		}

		// Logistik > Fuhrpark: a vehicle saved is listed in the fleet mask's search.
		[Fact]
		public void VehicleIsListedAndShownInFleetMask()
		{
			string nr = "FP-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Logistik.Fuhrpark.Fahrzeug fz = new Logistik.Fuhrpark.Fahrzeug(mandant.User);
			fz.Fahrzeugnr = nr;
			fz.Marke = "Opel";
			fz.AnfangsKm = 1200m;
			fz.Save();
			using (Logistik.Fuhrpark.FuhrparkFormular form = new Logistik.Fuhrpark.FuhrparkFormular())
			{
				form.Show();
				WindowsControlLibrary.SuchPanel panel = Feld<WindowsControlLibrary.SuchPanel>(form, "fahrzeugSuchPanel1");
				panel.SucheBeginnen();
				ListView liste = (ListView)panel.GetType().GetProperty("ActiveListView").GetValue(panel);
				Assert.Contains(liste.Items.Cast<ListViewItem>(), i => (int)i.Tag == fz.ID);
			}
		}

		// Logistik > Fuhrpark, tab Daten of a vehicle without Lieferant and Versicherer (NULL, as the mask stores them): both
		// pickers show none (-1); they were handed 0 and boxed "Der Lieferant konnte nicht gefunden werden".
		[Fact]
		public void VehicleWithoutSupplierShowsItsDataTab()
		{
			Logistik.Fuhrpark.Fahrzeug fz = new Logistik.Fuhrpark.Fahrzeug(mandant.User);
			fz.Fahrzeugnr = "FP-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			fz.Save();
			using (Logistik.Fuhrpark.FuhrparkFormular form = new Logistik.Fuhrpark.FuhrparkFormular())
			{
				form.Show();
				WindowsControlLibrary.SuchPanel panel = Feld<WindowsControlLibrary.SuchPanel>(form, "fahrzeugSuchPanel1");
				panel.SucheBeginnen();
				panel.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == fz.ID).Selected = true;
				Application.DoEvents();
				Feld<TabControl>(form, "tcfuhrpark").SelectedTab = Feld<TabPage>(form, "tpdaten");
				Assert.Equal(-1, ((WindowsControlLibrary.Interfaces.ILieferantenPicker)Feld<object>(form, "ucLieferant")).LieferantID);
				Assert.Equal(-1, ((WindowsControlLibrary.Interfaces.ILieferantenPicker)Feld<object>(form, "ucVersicherer")).VersichererID);
			}
		}

		// Logistik > Warennummern: the stored commodity codes are listed in the mask with their description.
		[Fact]
		public void CommodityCodesAreListed()
		{
			string nr = "8471" + new Random().Next(1000, 9999);
			mandant.Db.InsertValues("intrastatwarennummern", new Parameter("aWarenNummer", nr), new Parameter("aBeschreibung", "Datenverarbeitungsmaschinen"));
			using (Logistik.Intrastat.IntraWarenNrFormular form = new Logistik.Intrastat.IntraWarenNrFormular(mandant.User))
			{
				Logistik.Intrastat.IntraWarenNrSuchPanel panel = Feld<Logistik.Intrastat.IntraWarenNrSuchPanel>(form, "intraWarenNrSuchPanel2");
				panel.SucheBeginnen();
				ListViewItem zeile = null;
				foreach (ListViewItem i in panel.WarenNrListView.Items)
					if (i.Text == nr)
						zeile = i;
				Assert.NotNull(zeile);
				Assert.Contains(zeile.SubItems.Cast<ListViewItem.ListViewSubItem>(), t => t.Text == "Datenverarbeitungsmaschinen");
			}
		}

		// Logistik > Einrichtung: the mask shows the stored shipping setup (carrier, method, database path).
		[Fact]
		public void ShippingSetupIsShownInItsMask()
		{
			DB_Connection db = mandant.Db;
			int dienst = db.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "Spedition Nord"));
			int art = db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Stückgut"));
			db.nonquery("DELETE FROM logistikeinrichtung");
			db.InsertValues("logistikeinrichtung", new Parameter("TransportDienstID", dienst), new Parameter("TransportArtID", art),
				new Parameter("aDatenbank", "L:\\versand"), new Parameter("Direktversand", 0));
			using (Logistik.LogistikEinrichtungFromular form = new Logistik.LogistikEinrichtungFromular())
			{
				Assert.Equal("L:\\versand", Feld<Control>(form, "tbPfad").Text);
				Assert.False(Feld<CheckBox>(form, "cbDirektversand").Checked);
			}
		}

		// Logistik > Einrichtung: the stored return method stands chosen in the mask and is kept through the next save
		// of another field.
		[Fact]
		public void StoredReturnMethodIsKeptThroughTheNextSave()
		{
			DB_Connection db = mandant.Db;
			int dienst = db.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "Spedition Süd"));
			int art = db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Paket"));
			int retoure = db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Retoure"));
			db.nonquery("INSERT IGNORE INTO ujahresabschluss (UJahresabschlussID, Jahr) VALUES (8, ?)", new Parameter("Jahr", DateTime.Today.Year));
			int packer = db.InsertValues_ID("personal", new Parameter("aName", "Packer"), new Parameter("UJahresabschlussID", 8));
			db.nonquery("DELETE FROM logistikeinrichtung");
			db.InsertValues("logistikeinrichtung", new Parameter("TransportDienstID", dienst), new Parameter("TransportArtID", art),
				new Parameter("WrTransportArtID", retoure), new Parameter("PackerID", packer));
			using (Logistik.LogistikEinrichtungFromular form = new Logistik.LogistikEinrichtungFromular())
			{
				Aufrufen(form, "Bearbeiten");
				Feld<Control>(form, "tbPfad").Text = "L:\\neu";
				Feld<Logistik.LogistikEinrichtung>(form, "logistikEinrichtung").SetModified();
				Aufrufen(form, "UpdateButtons");
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal(retoure, Convert.ToInt32(db.getScalar("SELECT WrTransportArtID FROM logistikeinrichtung")));
		}
	}
}
