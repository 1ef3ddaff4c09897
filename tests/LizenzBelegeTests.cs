using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WaWi.Belege.Verkauf;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Issue 121 BF1: a document form opened where Bearbeiten is grey (no licence) shows the document without locking it,
	/// and neither its lines nor its header are stored from it.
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
	}
}
