using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Lager > Lager and Verkauf > Kunden on the first client: the masks made under Xvfb and their steps
	/// run behind the licence check of their buttons; the LagerPicker's boxes.
	/// </summary>
	public class KundenLagerTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public KundenLagerTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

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

		/// <summary>The caption of a field: the label that stands first in the field's row of the tab.</summary>
		private static string Beschriftung(Control Feld)
		{
			for (Control c = Feld; c.Parent != null && !(c.Parent is TabPage); c = c.Parent)
				if (c.Parent.Controls.Count > 1 && c.Parent.Controls[0] is Label la && la != Feld)
					return la.Text;
			return null;
		}

		// Verkauf > Kunden, tab Geschäftspartner: the status, the second company line, phone, fax and mobile with their
		// call buttons have captions, the check box and the picture their texts; the contact's check boxes stand with their
		// texts on the contact tab, and the currency labels beside amounts.
		[Fact]
		public void CustomerTabFieldsHaveCaptions()
		{
			using (Form form = new WaWi.Geschäftspartner.KundenFormular())
			{
				form.Show();
				Application.DoEvents();
				TabPage kunde = Feld<TabPage>(form, "tabPageKunde"), ansprech = Feld<TabPage>(form, "tabPageAnsprech");
				foreach (var (feld, text) in new[] { ("cobStatus", "Status"), ("tbKuFirm2", "Firma 2"), ("tbTelefon", "Telefon"), ("buFestnetz", "Telefon"),
					("tbFax", "Fax"), ("tbMobil", "Mobil"), ("buMobil", "Mobil") })
				{
					Control c = Feld<Control>(form, feld);
					Assert.True(kunde.Contains(c), feld);
					Assert.Equal(text, Beschriftung(c));
				}
				Assert.Equal("Archiv", Feld<Control>(form, "cbArchiv").Text);
				Assert.Equal("Bild", Feld<WindowsControlLibrary.SpecialControls.PictureHolder>(form, "KUPassbild").Title);
				foreach (string feld in new[] { "cbArchiviert", "cbEigeneAnschrift", "cbPost" })
					Assert.True(ansprech.Contains(Feld<Control>(form, feld)) && Feld<Control>(form, feld).Text.Length > 0, feld);
				Assert.False(kunde.Contains(Feld<Control>(form, "cbKuNeu")));
				foreach (string feld in new[] { "laWährung1", "laWährung2", "laWährung3", "laWährung4" })
				{
					Control la = Feld<Control>(form, feld);
					Assert.True(la.Parent.Controls.IndexOf(la) > 0 && !(la.Parent.Controls[0] is Label), feld);
				}
			}
		}

		// Lager > Lager > Neues Lager: the new store keeps the name Lager() gives it ("Lager #" and its number) and is
		// the chosen node afterwards.
		[Fact]
		public void NewStoreKeepsItsOwnNameAndIsChosen()
		{
			using (LagerFormular form = new LagerFormular())
			{
				form.Show();
				form.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				form.Neu(typeof(Lager));
				int lager = Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT MAX(LagerOrtID) FROM lagerort"));
				string nummer = Convert.ToString(mandant.User.Datenbankverbindung.getScalar("SELECT aNummer FROM lagerort WHERE LagerOrtID=" + lager));
				Assert.Equal("Lager #" + nummer, mandant.User.Datenbankverbindung.getScalar("SELECT aBez FROM lagerort WHERE LagerOrtID=" + lager));
				TreeNode gewählt = Feld<TreeView>(form, "tvLager").SelectedNode;
				Assert.True(gewählt != null && gewählt.Tag is Lager l && l.ID == lager, gewählt == null ? "nichts gewählt" : gewählt.Text);
				Assert.Equal("Lager #" + nummer, Feld<Control>(form, "tbBezeichnung").Text);
			}
		}

		// Datei > Dienste > Lagerumbuchung mit Belegkorrektur: a store chosen by the Ausgangslager's "..."
		// shows its number, its default area's number and its name, each box beside the other.
		[Fact]
		public void StoreChosenInTheLagerPickerShowsItsNumberAndName()
		{
			using (LagerFormular lager = new LagerFormular())
			{
				lager.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(lager, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				lager.Neu(typeof(Lager));
			}
			int id = Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT MAX(LagerOrtID) FROM lagerort"));
			string nummer = Convert.ToString(mandant.User.Datenbankverbindung.getScalar("SELECT aNummer FROM lagerort WHERE LagerOrtID=" + id));
			using (WaWi.Artikel.Inventur.LagerumbuchungFormular form = new WaWi.Artikel.Inventur.LagerumbuchungFormular())
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (LagerFormular suche in Application.OpenForms.OfType<LagerFormular>().ToList())
					{
						TreeView baum = Feld<TreeView>(suche, "tvLager");
						baum.SelectedNode = baum.Nodes.Cast<TreeNode>().Single(n => ((Lager)n.Tag).ID == id);
						suche.DialogResult = DialogResult.OK;
					}
				};
				form.Show();
				timer.Start();
				LagerPicker picker = Feld<LagerPicker>(form, "ucLagerpickerAusgang");
				picker.SuchenButton.PerformClick();
				Control[] boxen = { Feld<Control>(picker, "tbNummer"), Feld<Control>(picker, "tbBereich"), picker.SuchenButton, Feld<Control>(picker, "tbBezeichnung") };
				Assert.Equal(nummer + " 0 Lager #" + nummer, boxen[0].Text + " " + boxen[1].Text + " " + boxen[3].Text);
				for (int i = 1; i < boxen.Length; i++)
					Assert.True(boxen[i - 1].Right <= boxen[i].Left, boxen[i - 1].Name + " " + boxen[i].Name);
			}
		}

		// Datei > Dienste > Lagerumbuchung mit Belegkorrektur, the Ausgangslager's place holds the articles numbered
		// 988 and 1880, and 1880 stands in a count not yet booked: the check before Umlagern names that count and stops the
		// transfer (the range was taken in text order, 1880 to 988, and so found nothing).
		[Fact]
		public void TransferCheckFindsNumericArticleOfThePlaceInAnOpenCount()
		{
			DatabaseLibrary.DB_Connection db = mandant.User.Datenbankverbindung;
			int platz = db.InsertValues_ID("lagerplatz", new DatabaseLibrary.Parameter("LagerbereichID", 2), new DatabaseLibrary.Parameter("LagerortID", 1),
				new DatabaseLibrary.Parameter("Nummer", 188));
			foreach (var (id, nummer) in new[] { (18801, "988"), (18802, "1880") })
			{
				db.InsertValues("basisartikel", new DatabaseLibrary.Parameter("BasisArtikelID", id), new DatabaseLibrary.Parameter("EKFaktorID", 1), new DatabaseLibrary.Parameter("fpVKMenge", 1m));
				db.InsertValues("varianten", new DatabaseLibrary.Parameter("VariantenID", id), new DatabaseLibrary.Parameter("BasisArtikelID", id), new DatabaseLibrary.Parameter("aArtikelNummer", nummer));
				db.InsertValues("lagereinzelobjekte", new DatabaseLibrary.Parameter("VariantenID", id), new DatabaseLibrary.Parameter("LagerplatzID", platz), new DatabaseLibrary.Parameter("fpMenge", 2m));
			}
			WaWi.Artikel.Inventur.Inventur inventur = new WaWi.Artikel.Inventur.Inventur(mandant.User);
			inventur.Bezeichnung = "Zaehlung 1880";
			inventur.BearbeiterID = mandant.User.UserID;
			inventur.Save();
			db.InsertValues("inventurvariante", new DatabaseLibrary.Parameter("InventurID", inventur.InventurID), new DatabaseLibrary.Parameter("VariantenID", 18802),
				new DatabaseLibrary.Parameter("LagerplatzID", platz));
			string meldung = null;
			using (WaWi.Artikel.Inventur.LagerumbuchungFormular form = new WaWi.Artikel.Inventur.LagerumbuchungFormular())
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						meldung = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
						box.DialogResult = DialogResult.OK;
					}
				};
				form.Show();
				timer.Start();
				Feld<LagerPicker>(form, "ucLagerpickerAusgang").Lagerplatz = LagerManager.GetLagerPlatz(platz);
				Feld<LagerPicker>(form, "ucLagerpickerZiel").Lagerplatz = LagerManager.GetLagerPlatz(1);
				Assert.False((bool)form.GetType().GetMethod("Validierung", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}
			Assert.Contains("Zaehlung 1880", meldung);
		}

		// Verkauf > Kunden, tab Konditionen: the customer's price list is one of the store's (the combo was never
		// filled, so loading the tab threw), and the general condition stands right below the list's "Neu" row.
		[Fact]
		public void CustomersConditionsShowTheirPriceListAndGeneralRow()
		{
			DatabaseLibrary.DB_Connection db = mandant.User.Datenbankverbindung;
			db.InsertValues("kunden", new DatabaseLibrary.Parameter("KundenID", 127), new DatabaseLibrary.Parameter("eTyp", 1), new DatabaseLibrary.Parameter("aFirm1", "Konditionen AG"),
				new DatabaseLibrary.Parameter("Nummer", 10127), new DatabaseLibrary.Parameter("BoniID", db.InsertValues_ID("bonitaet")));
			db.InsertValues("kundenkonditionen", new DatabaseLibrary.Parameter("KundenID", 127), new DatabaseLibrary.Parameter("fpVKRabatt", 2m));
			using (WaWi.Geschäftspartner.KundenFormular form = new WaWi.Geschäftspartner.KundenFormular())
			{
				// the right to read given by hand (the role's, without the licence type): without it the mask loads no tab
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(form.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, form);
				form.Show();
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabPageKonditionen");
				typeof(WaWi.Geschäftspartner.GeschäftspartnerFormular).GetMethod("GeschäftspartnerAusgewählt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { 127 });
				Assert.Equal("Preisliste 1", Feld<ComboBox>(form, "cobPreisliste").Text);
				var liste = Feld<WindowsControlLibrary.SpecialControls.EditableListView>(form, "elvKonditionen");
				Assert.Equal(liste.Items.IndexOf(liste.NeuItem) + 1, liste.Items.Cast<ListViewItem>().ToList().FindIndex(i => i.Tag != null));
			}
		}
	}
}
