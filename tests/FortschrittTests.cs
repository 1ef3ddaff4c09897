using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Kommissionierlisten;
using WaWi.JALRONO;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The library's progress dialogs on the first client: a dialog whose work (on a pool thread) closes it before it is
	/// shown.
	/// </summary>
	public class FortschrittTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public FortschrittTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Verkauf > Belegautomation > Kommissionierliste, F5 with an open customer order and again after it is delivered: the
		// read closes its progress dialog, often before the dialog is shown; the mask stays and lists the order's position,
		// then none (the program ended with "Cannot access a disposed object ... TimeProgressDialog"); each read ends the
		// block in which it held back its messages (after it, the program's messages were held back and never shown)
		[Fact]
		public void PickingListIsReadWithAndWithoutOpenOrders()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			int basis = db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "Schraube M6"), new Parameter("VkEinheitID", 6));
			int artikel = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "KL-100"));
			int beleg = db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.Auftrag),
				new Parameter("GeschaeftspartnerID", 1), new Parameter("BelegNummer", 4711));
			int anschrift = db.InsertValues_ID("bestellunglieferanschriften", new Parameter("BelegID", beleg), new Parameter("KundenID", 1));
			int position = db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("LieferanschriftID", anschrift),
				new Parameter("ArtikelID", artikel), new Parameter("aArtikelNummer", "KL-100"), new Parameter("aBez1", "Schraube M6"),
				new Parameter("fpMenge", 5m), new Parameter("dateLieferfrist", DateTime.Today));
			using (KommissionierlisteFormular form = new KommissionierlisteFormular())
			{
				form.Show();
				ListView liste = (ListView)typeof(KommissionierlisteFormular).GetField("lvKommissionierliste", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				MethodInfo taste = typeof(TermineTests).GetMethod("Taste", BindingFlags.Static | BindingFlags.NonPublic);
				taste.Invoke(null, new object[] { liste, Keys.F5 });
				Assert.True(form.Visible);
				ListViewItem zeile = (ListViewItem)Assert.Single(liste.Items);
				Assert.Contains(zeile.SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "KL-100");
				Assert.False(WindowsControlLibrary.Misc.ZephirEvents.IsCacheEventsActive);
				db.nonquery("UPDATE bestellungartikelpositionen SET fpAbgerufeneMenge = fpMenge WHERE BestellungArtikelPositionenID = @id", new Parameter("id", position));
				taste.Invoke(null, new object[] { liste, Keys.F5 });
				Assert.True(form.Visible);
				Assert.Empty(liste.Items);
				form.Close();
			}
		}
		// The Kommissionierliste's read, handed to its progress dialog from a pool thread before the dialog is shown, runs in
		// the dialog's thread once it is shown (it ran on the pool thread, with Application.DoEvents there: Mono crashed)
		[Fact]
		public void WorkHandedToTheDialogBeforeItIsShownRunsInItsThread()
		{
			Thread gelaufenIn = null;
			using (TimeProgressDialog dlg = new TimeProgressDialog(true, true, true))
			{
				ThreadPool.QueueUserWorkItem(delegate
				{
					Multithreading.InvokeIfRequired(dlg, new MethodInvoker(() => gelaufenIn = Thread.CurrentThread));
					dlg.CloseProgressDialog();
				});
				Thread.Sleep(500);
				dlg.ShowDialog();
			}
			Assert.Same(Thread.CurrentThread, gelaufenIn);
		}
	}
}
