using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A key that no action has starts no action; a document made by a document type's key asks what Neu asks.
	/// </summary>
	public class TastenBelegungTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public TastenBelegungTests(MenueFixture Mandant)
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

		// Verkauf > Rechnungsausgangsbuch, an invoice chosen, the Windows key pressed after the program's start: Mono gives it no
		// key code (Keys.None, what GetKey gives Bezahlen, which has no key); its message, taken as Mono's loop takes it (the
		// application's filters, then the form), opens no Bezahlen dialog.
		[Fact]
		public void KeyWithoutCodeStartsNoAction()
		{
			ZephirTastenBelegung.TastenOhneCodeVerwerfen();
			int periode = Db.InsertValues_ID("wawiauswertungsperiode", new Parameter("aBezeichnung", "BF4"), new Parameter("JahrAnfang", DateTime.Today.Year),
				new Parameter("MonatAnfang", 1), new Parameter("JahrEnde", DateTime.Today.Year), new Parameter("MonatEnde", 12));
			Db.nonquery("UPDATE wawieinrichtung SET WaWiAuswertungsPeriodeID=@p", new Parameter("p", periode));
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			int kunde = Db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", 10041), new Parameter("aFirm1", "Tasten GmbH"), new Parameter("ZBedID", 1),
				new Parameter("AnschriftID", Db.InsertValues_ID("anschrift", new Parameter("LandID", 1))),
				new Parameter("BoniID", Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))));
			WaWi.Belege.Base.BelegBase rechnung = WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.Rechnung);
			rechnung.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(kunde);
			rechnung.Bearbeiter = mandant.User;
			rechnung.Save();
			rechnung.LeaveEditmode();
			bool bezahlen = false;
			using (Timer schließer = new Timer { Interval = 100 })
			using (WaWiVerbuchen.RechnungsbuchFormular form = new WaWiVerbuchen.RechnungsbuchFormular(mandant.User, WaWi.Rechnungsbücher.VerbuchungsTyp.REAusgang))
			{
				schließer.Tick += delegate
				{
					foreach (Form dialog in Application.OpenForms.OfType<WaWiVerbuchen.BezahlenDialog>().ToList())
					{
						bezahlen = true;
						dialog.DialogResult = DialogResult.Cancel;
					}
				};
				schließer.Start();
				// the right to pay given by hand (no licence: Bezahlen stays grey)
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				form.Show();
				WaWiVerbuchen.RechnungsSuchPanel panel = Feld<WaWiVerbuchen.RechnungsSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				panel.RechnungsListView.FindByTag(rechnung.ID).Selected = true;
				Application.DoEvents();
				Assert.True(Feld<ToolBarButton>(form, "buBezahlen").Enabled);
				Message taste = Message.Create(form.Handle, 0x100, IntPtr.Zero, IntPtr.Zero);
				if (!Application.FilterMessage(ref taste))
					form.PreProcessControlMessage(ref taste);
			}
			Assert.False(bezahlen);
		}

		// A list's right-click menu open, the Windows key pressed: Mono's menu runs its own loop, which hands the key (no code) to the
		// focused list past the application's filters; the menu took it for its first item without an underlined letter ("Spalten
		// anpassen"). It chooses nothing; Escape after it closes the menu.
		[Fact]
		public void KeyWithoutCodeChoosesNothingInAListsMenu()
		{
			bool gewählt = false;
			using (Form form = new Form())
			using (WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView liste = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView { Dock = DockStyle.Fill })
			using (ContextMenu menü = new ContextMenu())
			{
				menü.MenuItems.Add("Spalten anpassen", delegate { gewählt = true; });
				liste.ContextMenu = menü;
				form.Controls.Add(liste);
				form.Show();
				liste.Focus();
				MethodInfo senden = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
					BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(Control).Assembly.GetType("System.Windows.Forms.Msg"), typeof(IntPtr), typeof(IntPtr) }, null);
				// WM_KEYDOWN without a code, then Escape: the menu's loop takes them from the queue
				senden.Invoke(null, new object[] { liste.Handle, 0x100, IntPtr.Zero, IntPtr.Zero });
				senden.Invoke(null, new object[] { liste.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero });
				menü.Show(liste, new System.Drawing.Point(10, 10));
			}
			Assert.False(gewählt);
		}

		// Verkauf > Verkaufsbelege without the licence (Neu grey), a key given to "Angebot erstellen": no Angebot is made or opened.
		[Fact]
		public void DocumentTypeKeyMakesNoDocumentWhereNeuIsOff()
		{
			Keys taste = Keys.Control | Keys.Alt | Keys.A;
			int vorher = Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM einkaufbeleg"));
			ZephirTastenBelegung.SetKey(ZephirKeyActions.Verk_Angebot_erstellen, taste);
			try
			{
				using (Form hauptfenster = new Form { IsMdiContainer = true })
				{
					WaWi.Belege.Verkauf.VerkaufsBelegeFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegeFormular();
					form.MdiParent = hauptfenster;
					hauptfenster.Show();
					form.Show();
					Assert.False(Feld<ToolStripItem>(form, "tsNeuDropDown").Enabled);
					object[] argumente = { new Message(), taste };
					typeof(Control).GetMethod("ProcessCmdKey", Flags).Invoke(form, argumente);
					Assert.Single(hauptfenster.MdiChildren);
				}
			}
			finally
			{
				ZephirTastenBelegung.SetKey(ZephirKeyActions.Verk_Angebot_erstellen, Keys.None);
			}
			Assert.Equal(vorher, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM einkaufbeleg")));
		}
	}
}
