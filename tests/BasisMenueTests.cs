using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>The right-click menu of the lists and the buttons of the document forms, in their base classes.</summary>
	public class BasisMenueTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public BasisMenueTests(WaWiJobsFixture Mandant)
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

		// Lager > Lager: Escape while the list's right-click menu is open closes the menu alone; the mask stays open
		// (Mono's menu loop hands the key to the list, whose mask took it for its Abbrechen).
		[Fact]
		public void EscapeImKontextmenüLässtDieMaskeOffen()
		{
			using (LagerFormular form = new LagerFormular())
			{
				form.Show();
				Application.DoEvents();
				Control liste = form.LagerSuchpanel.LagerListView;
				// while the menu is open, its loop passes a key to the focused list as Mono's loop does
				liste.BeginInvoke((MethodInvoker)delegate
				{
					Message m = Message.Create(liste.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero); // WM_KEYDOWN
					liste.PreProcessMessage(ref m);
				});
				// the right-click: WM_CONTEXTMENU shows the list's menu and returns when it closed
				Message rechts = Message.Create(liste.Handle, 0x7B, liste.Handle, (IntPtr)(-1));
				liste.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(liste, new object[] { rechts });
				Application.DoEvents();
				Assert.False(form.IsDisposed);
				Assert.True(form.Visible);
			}
		}

		// Verkauf > Verkaufsbelege: the document form, whose UpdateButtons leaves the base's Neu alone, does not offer
		// Neu without the licence (the lists' Neu is off too); the test account has every right of its role.
		[Fact]
		public void BelegformularBietetNeuNichtOhneLizenz()
		{
			BelegBase beleg = Belege.BelegErzeugen(BelegTyp.Angebot);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(beleg))
			{
				form.Show();
				Application.DoEvents();
				Assert.False(Feld<ToolStripButton>(form, "tsNeu").Enabled);
			}
		}

		// Verkauf > Verkaufsbelege: the right-click menu of a document's lines shows captions ("Zeile einfügen", "Belegstruktur
		// anzeigen"), not member names ("ZeileEinfügen", "VorbelegeKontextmenü", "VerschiebenAn").
		[Fact]
		public void ZeilenmenüZeigtLesbareTexte()
		{
			BelegBase beleg = Belege.BelegErzeugen(BelegTyp.Angebot);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(beleg))
			{
				form.Show();
				Application.DoEvents();
				string[] texte = Feld<Control>(form, "lvPositionen").ContextMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray();
				Assert.Contains("Zeile einfügen", texte);
				Assert.Contains("Belegstruktur anzeigen", texte);
				Assert.DoesNotContain(texte, t => Regex.IsMatch(t, @"\p{Ll}\p{Lu}|^menuItem"));
			}
		}
	}
}
