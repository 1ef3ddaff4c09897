using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence (the masks' Neu/Bearbeiten grey): Versenden, Ausstehende
	/// Belege, Einlagern and the invoice books' Buchen/Alle/Bezahlen (with Auftragsliste and Belegbuchung) are grey and
	/// their handlers, keys and menus store, lock and ask nothing; with the right given by hand they are lit again.
	/// </summary>
	public class LizenzVersandBuecherTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public LizenzVersandBuecherTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, Flags | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		private static object Aufrufen(object Objekt, string Name, params object[] Argumente)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == Name && x.GetParameters().Length == Argumente.Length);
				if (m != null)
					return m.Invoke(Objekt, Argumente);
			}
			throw new MissingMethodException(Objekt.GetType().Name, Name);
		}

		/// <summary>The boxes and dialogs the step opens (each answered Yes, or cancelled).</summary>
		private static List<string> Geöffnet(Action Schritt)
		{
			List<string> geöffnet = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			{
				wache.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						geöffnet.Add(f.GetType().Name + " " + f.Text);
						f.DialogResult = f.GetType().Name == "MessageBoxForm" ? DialogResult.Yes : DialogResult.Cancel;
					}
				};
				wache.Start();
				Schritt();
			}
			return geöffnet;
		}

		private static void Klicken(Form Maske, ToolStripItem Knopf)
		{
			Aufrufen(Maske, "OnToolstripItemClick", new ToolStripItemClickedEventArgs(Knopf));
		}

		private static void Taste(Form Maske, Keys Taste)
		{
			Aufrufen(Maske, "ProcessCmdKey", Message.Create(Maske.Handle, 0x100, IntPtr.Zero, IntPtr.Zero), Taste);
		}

		// Logistik > Versand, an open parcel chosen: Versenden is grey and sends nothing (no sendung, bVersendet 0); with the
		// right to edit (the licence check taken out by hand) it is lit and sends.
		[Fact]
		public void ParcelIsSentOnlyWithTheRight()
		{
			int paket = Db.InsertValues_ID("pakete", new Parameter("BelegID", 9134), new Parameter("aPaketNummer", "BO1"), new Parameter("bVersendet", false));
			using (WaWi.Pakete.PaketeFormular form = new WaWi.Pakete.PaketeFormular())
			{
				form.Show();
				ListView liste = Feld<ListView>(form, "lvPakete");
				liste.Items.Cast<ListViewItem>().Single(i => ((WaWi.Pakete.Paket)i.Tag).ID == paket).Selected = true;
				Application.DoEvents();
				ToolStripItem versenden = Feld<ToolStripItem>(form, "tsVersenden");
				Assert.False(versenden.Enabled);
				Klicken(form, versenden);
				Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT bVersendet FROM pakete WHERE PaketID=?", new Parameter("p", paket))));
				Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM sendung")));

				typeof(WindowsControlLibrary.ZephirBaseForm).GetField("lizenzTypen", Flags).SetValue(form, new CallaTia.LizenzTyp[0]);
				Aufrufen(form, "UpdateButtons");
				Assert.True(versenden.Enabled);
				Klicken(form, versenden);
			}
			Assert.Equal(1, Convert.ToInt32(Db.getScalar("SELECT bVersendet FROM pakete WHERE PaketID=?", new Parameter("p", paket))));
		}

		// Verkauf > Verträge and Einkauf > Verträge: "Ausstehende Belege" is grey and opens no dialog (whose Erstellen
		// makes the documents); with the right given by hand it is lit and opens it.
		[Fact]
		public void PendingContractDocumentsOpenOnlyWithTheRight()
		{
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (FiBuModul.Base.WaWiBereich bereich in new[] { FiBuModul.Base.WaWiBereich.Verkauf, FiBuModul.Base.WaWiBereich.Einkauf })
				using (WaWi.Belege.Verträge.VerträgeFormular form = new WaWi.Belege.Verträge.VerträgeFormular(bereich))
				{
					form.Show();
					ToolStripItem ausstehend = Feld<ToolStripItem>(form, "tsAusstehendeBelege");
					Assert.False(ausstehend.Enabled);
					Assert.Empty(Geöffnet(() => Klicken(form, ausstehend)));

					new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
					Aufrufen(form, "UpdateButtons");
					Assert.True(ausstehend.Enabled);
					Assert.Contains(Geöffnet(() => Klicken(form, ausstehend)), d => d.StartsWith("WiederkehrendeBelegeDlg"));
				}
		}

		// Produktion > Einlagerungsverwaltung, a released order chosen: Einlagern (F12) is grey and neither locks the order nor
		// books; with the right given by hand it is lit.
		[Fact]
		public void StockingInIsLitOnlyWithTheRight()
		{
			int technologie = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "BO3"), new Parameter("aBezeichnung", "Gehäuse BO3"),
				new Parameter("KopieNummer", 1), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1));
			int auftrag = Db.InsertValues_ID("fertigungsauftrag", new Parameter("TechnologieID", technologie), new Parameter("aAuftragnummer", 9134),
				new Parameter("fpSollmenge", 2m), new Parameter("fpSollmengeWE", 1), new Parameter("fpZusatzmengeWE", 1), new Parameter("fpMinSollmengeWE", 1), new Parameter("fpAusschussWE", 1),
				new Parameter("eStatus", WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert.ID), new Parameter("eArt", WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.ID),
				new Parameter("Bearbeiter", mandant.User.ID), new Parameter("ErstelltVon", mandant.User.ID), new Parameter("dateAngelegt", DateTime.Now));
			// stock is booked only for a released order (eingesteuert), which has its main position
			Db.InsertValues("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("OberPositionID", DBNull.Value), new Parameter("KomponentenID", technologie),
				new Parameter("eTyp", WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie.ID), new Parameter("aPositionsNummer", "1"), new Parameter("fpSollmenge", 2m),
				new Parameter("fpSollmengeWE", 1), new Parameter("fpIstmengeWE", 1), new Parameter("fpMehrarbeitWE", 1), new Parameter("fpNacharbeitWE", 1), new Parameter("fpAusschussWE", 1),
				new Parameter("fpEingelagertWE", 1), new Parameter("fpEntnahmeWE", 1), new Parameter("fpMengeEFWE", 1), new Parameter("fpMengeFFWE", 1), new Parameter("fpMengeLagerWE", 1),
				new Parameter("fpSeriennrMengeWE", 1), new Parameter("fpSollmengeOhneAusschussWE", 1), new Parameter("fpRuestzeitIstWE", 11), new Parameter("fpRuestzeitSollWE", 11),
				new Parameter("fpSollzeitWE", 11), new Parameter("fpIstzeitWE", 11), new Parameter("fpSollzeitMaschineWE", 11), new Parameter("fpIstzeitMaschineWE", 11));
			string vorher = Db.gettext("SELECT CONCAT(VersionHash, ' ', eStatus) FROM fertigungsauftrag WHERE AuftragID=" + auftrag);
			using (PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular form = new PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular())
			{
				form.Show();
				Feld<PPS.Fertigungsaufträge.FertigungsauftragPicker>(form, "ucAuftrag").Fertigungsauftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag(auftrag);
				Aufrufen(form, "UpdateButtons");
				ToolStripItem einlagern = Feld<ToolStripItem>(form, "tsEinlagern");
				Assert.False(einlagern.Enabled);
				Assert.Empty(Geöffnet(() => Klicken(form, einlagern)));
				Assert.Equal(vorher, Db.gettext("SELECT CONCAT(VersionHash, ' ', eStatus) FROM fertigungsauftrag WHERE AuftragID=" + auftrag));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				Assert.True(einlagern.Enabled);
			}
		}

		// Verkauf > Rechnungsausgangsbuch (Einkauf > Rechnungseingangsbuch is the same mask), Verkauf > Berichte >
		// Auftragsliste and Rechnungswesen > Belegbuchung, a closed invoice (and its order) chosen: Buchen, Alle and Bezahlen
		// are grey, also in the context menu; their handlers, F2, Ctrl+F2, F4, Enter and the double-click ask and store
		// nothing (bGebucht stays 1, bVerbucht 0); with the right given by hand the buttons are lit.
		[Fact]
		public void InvoiceBooksOrderListAndPostingStoreOnlyWithTheRight()
		{
			BelegBase rechnung = BelegbuchungTests.RechnungAbschließen(mandant);
			int auftrag = Convert.ToInt32(Db.getScalar("SELECT MAX(BelegID) FROM einkaufbeleg WHERE BelegTyp=?", new Parameter("t", (int)WindowsControlLibrary.Belege.BelegTyp.Auftrag)));
			Db.nonquery("UPDATE einkaufbeleg SET bGebucht=1 WHERE BelegID=?", new Parameter("a", auftrag));
			string Stand() => Db.gettext("SELECT GROUP_CONCAT(CONCAT(bGebucht, bVerbucht, bBezahlt, ' ', fpBezahlt) ORDER BY BelegID) FROM einkaufbeleg WHERE BelegID IN (" + rechnung.ID + "," + auftrag + ")");
			string vorher = Stand();

			using (WaWiVerbuchen.RechnungsbuchFormular form = new WaWiVerbuchen.RechnungsbuchFormular(mandant.User, WaWi.Rechnungsbücher.VerbuchungsTyp.REAusgang))
			{
				form.Show();
				WaWiVerbuchen.RechnungsSuchPanel panel = Feld<WaWiVerbuchen.RechnungsSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				panel.RechnungsListView.FindByTag(rechnung.ID).Selected = true;
				Application.DoEvents();
				string[] knöpfe = { "buVerbuchen", "buAlleVerbuchen", "buBezahlen" };
				Assert.All(knöpfe, k => Assert.False(Feld<ToolBarButton>(form, k).Enabled));
				Aufrufen(form, "OnContextMenuAnpassen", panel.RechnungsListView);
				Assert.All(new[] { "miVerbuchen", "miAlleVerbuchen", "miBezahlen" }, m => Assert.False(Feld<MenuItem>(form, m).Enabled));
				Assert.Empty(Geöffnet(() =>
				{
					foreach (string k in knöpfe)
						Aufrufen(form, "OnToolbarButtonClick", new ToolBarButtonClickEventArgs(Feld<ToolBarButton>(form, k)));
					foreach (string m in new[] { "miVerbuchen_Click", "miAlleVerbuchen_Click", "miBezahlen_Click" })
						Aufrufen(form, m, null, EventArgs.Empty);
					foreach (Keys k in new[] { Keys.F2, Keys.Control | Keys.F2, Keys.F4 })
						Taste(form, k);
					Aufrufen(panel.RechnungsListView, "OnItemActivate", EventArgs.Empty);
				}));
				Assert.Equal(vorher, Stand());

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				Assert.True(Feld<ToolBarButton>(form, "buBezahlen").Enabled);
				Assert.True(Feld<ToolBarButton>(form, "buAlleVerbuchen").Enabled);
			}

			using (WaWiVerbuchen.AuftragslistenFormular form = new WaWiVerbuchen.AuftragslistenFormular(mandant.User, false))
			{
				form.Show();
				typeof(WaWiVerbuchen.AuftragslistenFormular).GetField("aktAuftrag", Flags).SetValue(form, BelegController.BelegLaden(auftrag));
				Aufrufen(form, "UpdateButtons");
				Assert.False(Feld<ToolBarButton>(form, "buVerbuchen").Enabled);
				Assert.Empty(Geöffnet(() =>
				{
					foreach (string k in new[] { "buVerbuchen", "buAlleVerbuchen" })
						Aufrufen(form, "OnToolbarButtonClick", new ToolBarButtonClickEventArgs(Feld<ToolBarButton>(form, k)));
					foreach (Keys k in new[] { Keys.F2, Keys.Control | Keys.F2 })
						Taste(form, k);
				}));
				Assert.Equal(vorher, Stand());

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				Assert.True(Feld<ToolBarButton>(form, "buVerbuchen").Enabled);
			}

			using (BelegVerbuchen.BelegBuchenFormular form = new BelegVerbuchen.BelegBuchenFormular(mandant.User, FiBuModul.Base.WaWiBereich.Verkauf))
			{
				form.Show();
				Aufrufen(form, "BelegAusgewählt", rechnung.ID);
				Aufrufen(form, "UpdateButtons");
				Assert.False(Feld<ToolStripItem>(form, "tsVerbuchen").Enabled);
				Assert.False(Feld<ToolStripItem>(form, "tsAlleBuchen").Enabled);
				Assert.Empty(Geöffnet(() =>
				{
					form.Verbuchen();
					form.AlleVerbuchen();
					foreach (Keys k in new[] { Keys.F2, Keys.Control | Keys.F2 })
						Taste(form, k);
				}));
				Assert.Equal(vorher, Stand());

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				Assert.True(Feld<ToolStripItem>(form, "tsVerbuchen").Enabled);
			}
		}
	}
}
