using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Verkauf;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A document form opened where Bearbeiten is grey (no licence) shows the document without locking it,
	/// and neither its lines nor its header are stored from it. Closing and archiving
	/// from the lists, and a form opened with the token taken over, store only with the right. The Übernehmen drop-down.
	/// </summary>
	public class LizenzBelegeTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public LizenzBelegeTests(WaWiJobsFixture Mandant)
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

		private static void Auslösen(Control ziel, string methode)
		{
			ziel.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null).Invoke(ziel, new object[] { EventArgs.Empty });
		}

		private long VersionHash(int BelegID)
		{
			return Convert.ToInt64(mandant.Db.getScalar("SELECT VersionHash FROM einkaufbeleg WHERE BelegID=?", new Parameter("id", BelegID)));
		}

		// Verkauf > Verkaufsbelege without the licence (Bearbeiten grey): a double-click on AU 1 opens its form out of the edit
		// mode and unlocked; a double-click on its line opens no line dialog; Beenden stores nothing.
		[Fact]
		public void DoubleClickedDocumentIsShownUnlockedAndStoresNothing()
		{
			BelegBase auftrag = Belege.BelegErzeugen(BelegTyp.Auftrag);
			auftrag.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			auftrag.Bearbeiter = mandant.User;
			auftrag.Save();
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			int ba = mandant.Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "BF1-1"), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1m));
			BasisArtikelPosition pos = new BasisArtikelPosition(auftrag, PositionsTyp.Artikel);
			pos.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", "BF1-1"), new Parameter("aBez", "Latten")));
			pos.Menge = 5m;
			pos.EinzelPreis = 2m;
			auftrag.Positionen.Add(pos);
			pos.Save();
			auftrag.Save();
			auftrag.LeaveEditmode();
			long version = VersionHash(auftrag.ID);

			bool? editiermodus = null;
			long gesperrt = -1;
			List<string> dialoge = new List<string>();
			using (VerkaufsBelegeFormular liste = new VerkaufsBelegeFormular())
			using (Timer timer = new Timer { Interval = 100 })
			using (Timer schließer = new Timer { Interval = 100 })
			{
				// the list opens the form modally (no main window): looked at, its line double-clicked, closed
				timer.Tick += delegate
				{
					VerkaufsBelegEditFormular form = Application.OpenForms.OfType<VerkaufsBelegEditFormular>().FirstOrDefault();
					if (form == null || editiermodus != null)
						return;
					editiermodus = Feld<bool>(form, "editiermodus");
					gesperrt = VersionHash(auftrag.ID) >> 32;
					ListView positionen = Feld<ListView>(form, "lvPositionen");
					positionen.Items[0].Selected = true;
					Auslösen(positionen, "OnItemActivate");
					form.Close();
				};
				// a line dialog opened meanwhile (a timer does not tick again while its own tick waits)
				schließer.Tick += delegate
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is VerkaufsBelegEditFormular)).ToList())
					{
						dialoge.Add(dialog.GetType().Name);
						dialog.Close();
					}
				};
				liste.Show();
				WaWi.Belege.BaseGUI.BelegeSuchPanelBase suche = Feld<VerkaufBelegeSuchPanel>(liste, "ucSuchPanel");
				suche.tabControl.SelectedIndex = suche.tabControl.TabPages.IndexOfKey("tabPageBestellungen");
				for (int i = 0; i < 50 && suche.BestellungsListView.FindByTag(auftrag.ID) == null; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(100);
				}
				suche.BestellungsListView.FindByTag(auftrag.ID).Selected = true;
				Application.DoEvents();
				timer.Start();
				schließer.Start();
				Auslösen(suche.BestellungsListView, "OnDoubleClick");
			}
			Assert.False(editiermodus);
			Assert.Equal(0L, gesperrt);
			Assert.Empty(dialoge);
			Assert.Equal(version, VersionHash(auftrag.ID));
		}

		/// <summary>A document of the customer, stored and unlocked.</summary>
		private BelegBase Beleg(BelegTyp Typ)
		{
			BelegBase beleg = Belege.BelegErzeugen(Typ);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			beleg.LeaveEditmode();
			// the lists join the document's address; one without lines made so keeps none (the customer's is put in)
			mandant.Db.nonquery("UPDATE einkaufbeleg SET AnschriftID=1 WHERE BelegID=?", new Parameter("id", beleg.ID));
			return beleg;
		}

		/// <summary>Verkauf > Verkaufsbelege shown, the document chosen in its list (Angebote, or Aufträge).</summary>
		private static void Wählen(VerkaufsBelegeFormular liste, BelegBase beleg)
		{
			liste.Show();
			BelegeSuchPanelBase suche = Feld<VerkaufBelegeSuchPanel>(liste, "ucSuchPanel");
			BelegeListView lv = beleg.BelegTyp == BelegTyp.Angebot ? suche.PreisanfrageListView : suche.BestellungsListView;
			// the first tab, Angebote, is listed once it is chosen again
			suche.tabControl.SelectedIndex = suche.tabControl.TabPages.IndexOfKey("tabPageBestellungen");
			if (beleg.BelegTyp == BelegTyp.Angebot)
				suche.tabControl.SelectedIndex = suche.tabControl.TabPages.IndexOfKey("tabPagePreisanfragen");
			for (int i = 0; i < 50 && lv.FindByTag(beleg.ID) == null; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
			lv.FindByTag(beleg.ID).Selected = true;
			Application.DoEvents();
		}

		private string Spalten(int BelegID)
		{
			return mandant.Db.gettext("SELECT CONCAT(bGebucht, ' ', bArchiv, ' ', VersionHash) FROM einkaufbeleg WHERE BelegID=?", new Parameter("id", BelegID));
		}

		// Verkaufsbelege without the licence: Funktionen > Beleg abschließen (the list's right-click item and F2 take the
		// same way) is grey and closes nothing; with the right given by hand it closes the Auftrag.
		[Fact]
		public void ClosingFromTheListStoresOnlyWithTheRight()
		{
			BelegBase auftrag = Beleg(BelegTyp.Auftrag);
			string vorher = Spalten(auftrag.ID);
			using (VerkaufsBelegeFormular liste = new VerkaufsBelegeFormular())
			{
				Wählen(liste, auftrag);
				ToolStripMenuItem abschließen = Feld<ToolStripMenuItem>(liste, "miAbschließen");
				Assert.False(abschließen.Enabled);
				abschließen.PerformClick();
				Assert.Equal(vorher, Spalten(auftrag.ID));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, liste);
				typeof(VerkaufsBelegeFormular).GetMethod("UpdateButtons", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(liste, null);
				abschließen.PerformClick();
			}
			Assert.StartsWith("1 0 ", Spalten(auftrag.ID));
		}

		// Verkaufsbelege without the licence: Funktionen > Archivieren archives nothing and asks nothing; with the right
		// given by hand its two questions (OK, then No: this document alone) archive the Angebot.
		[Fact]
		public void ArchivingFromTheListStoresOnlyWithTheRight()
		{
			BelegBase angebot = Beleg(BelegTyp.Angebot);
			string vorher = Spalten(angebot.ID);
			int fragen = 0;
			using (VerkaufsBelegeFormular liste = new VerkaufsBelegeFormular())
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						fragen++;
						box.DialogResult = (MessageBoxButtons)box.GetType().GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box) == MessageBoxButtons.OKCancel ? DialogResult.OK : DialogResult.No;
					}
				};
				timer.Start();
				Wählen(liste, angebot);
				liste.miLVArchivieren_Click(null, EventArgs.Empty);
				Assert.Equal(0, fragen);
				Assert.Equal(vorher, Spalten(angebot.ID));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, liste);
				liste.miLVArchivieren_Click(null, EventArgs.Empty);
			}
			Assert.Equal(2, fragen);
			Assert.StartsWith("0 1 ", Spalten(angebot.ID));
		}

		// Verkaufsbelege > Archivieren of an Angebot, OK and then Yes (with its linked documents): none is found, the
		// mask says so and the Angebot stays unarchived, as the Einkauf list does.
		[Fact]
		public void ArchivingWithItsChainArchivesNothingWhenNoLinkedDocumentIsFound()
		{
			BelegBase angebot = Beleg(BelegTyp.Angebot);
			List<string> fragen = new List<string>();
			using (VerkaufsBelegeFormular liste = new VerkaufsBelegeFormular())
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						MessageBoxButtons knöpfe = (MessageBoxButtons)box.GetType().GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
						fragen.Add(knöpfe.ToString());
						box.DialogResult = knöpfe == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
					}
				};
				timer.Start();
				Wählen(liste, angebot);
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, liste);
				liste.miLVArchivieren_Click(null, EventArgs.Empty);
			}
			Assert.Equal(new[] { "OKCancel", "YesNoCancel", "OK" }, fragen);
			Assert.StartsWith("0 0 ", Spalten(angebot.ID));
			// left archived, as the other cases of this class leave their Angebote: with an open one in the list the next
			// case's Wählen does not find its Auftrag in time
			mandant.Db.nonquery("UPDATE einkaufbeleg SET bArchiv=1 WHERE BelegID=?", new Parameter("id", angebot.ID));
		}

		// Einkauf > Bedarfsliste > Bestellen without the licence: the new order, locked under the Bedarfsliste's token,
		// opens in its form (token taken over) read-only and unlocked; Belegnummer 2 typed is not stored.
		[Fact]
		public void OrderOpenedWithItsTokenIsShownUnlockedAndStoresNothing()
		{
			int lieferant = mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 2), new Parameter("Nummer", 70126), new Parameter("aFirm1", "Holz BI2"), new Parameter("AnschriftID", 1),
				new Parameter("BoniID", mandant.Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))), new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
			// as EinkaufslisteBelegFactory.BelegErzeugen makes and opens it
			BelegBase bestellung = BelegController.CreateBelegControllerStrong().Erzeuge_Beleg(BelegTyp.Bestellung, new Token(), TypSchlüssel.NurStandardWert);
			bestellung.Geschäftspartner = new WaWi.Geschäftspartner.Lieferant(lieferant);
			bestellung.Save();
			using (EinkaufsBelegEditFormular form = new EinkaufsBelegEditFormular(bestellung, null, bestellung.RowLockerToken != null))
			{
				form.Show();
				Assert.False(Feld<bool>(form, "editiermodus"));
				Assert.Equal(0L, VersionHash(bestellung.ID) >> 32);
				Feld<TextBox>(form, "tbBelegnummer2").Text = "BL1";
				form.Close();
			}
			Assert.Equal("", mandant.Db.gettext("SELECT BelegNummer2 FROM einkaufbeleg WHERE BelegID=?", new Parameter("id", bestellung.ID)));
			Assert.Equal(0L, VersionHash(bestellung.ID) >> 32);
		}

		// A document form of an ordinary document: its Übernehmen drop-down holds no GAEBpreiseZuordnung.
		[Fact]
		public void OrdinaryDocumentOffersNoGaebPriceAssignment()
		{
			using (VerkaufsBelegEditFormular form = new VerkaufsBelegEditFormular(Beleg(BelegTyp.Auftrag)))
			{
				form.Show();
				Assert.DoesNotContain(Feld<ToolStripMenuItem>(form, "miGAEBpreiseZuordnung"), Feld<ToolStripDropDownItem>(form, "tsÜbernehmenDropDown").DropDownItems.Cast<ToolStripItem>());
				form.Close();
			}
		}
	}
}
