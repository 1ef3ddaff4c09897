using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client (no licence): Vertreter's steps of the commission run, Fremdpersonal's Reaktivieren
	/// and Artikel's "Archivstatus umschalten" store nothing where the mask's right to edit is off; with the right given by hand
	/// they work as before.
	/// </summary>
	public class LizenzVertreterArtikelTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;
		private readonly DB_Connection db;

		public LizenzVertreterArtikelTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			db = mandant.User.Datenbankverbindung;
		}

		private static T Feld<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		private static object Aufrufen(object o, string name, params object[] argumente)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argumente.Length);
				if (m != null)
					return m.Invoke(o, argumente);
			}
			throw new MissingMethodException(name);
		}

		/// <summary>Every box is noted and answered Yes (OK), every other modal window noted and cancelled.</summary>
		private static Timer Wache(List<string> Geöffnet)
		{
			Timer wache = new Timer { Interval = 100 };
			wache.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
				{
					bool box = f.GetType().Name == "MessageBoxForm";
					Geöffnet.Add(box ? Meldungen.Text(f) : f.GetType().Name);
					f.DialogResult = box ? DialogResult.Yes : DialogResult.Cancel;
				}
			};
			wache.Start();
			return wache;
		}

		private string Zeilen(string Tabelle, string Spalten)
		{
			return string.Join(";", db.getSingleColumn("SELECT CONCAT_WS(',', " + Spalten + ") FROM " + Tabelle + " ORDER BY 1"));
		}

		// Verkauf > Vertreter without the licence: Belege importieren, Provision berechnen, Umbuchen (tool bar and the Belege
		// list's menu), Periodenabschluss and Reset are grey and, called, ask, open and store nothing; with the right given by hand
		// they are lit and Reset (both questions Yes) deletes the documents and commissions as before.
		[Fact]
		public void RepresentativesCommissionStepsNeedTheEditRight()
		{
			int vogel = db.InsertValues_ID("vertreter", new Parameter("aName", "Vogel"), new Parameter("Nummer", 901), new Parameter("bAktiv", true), new Parameter("eVertreterTyp", 2));
			db.InsertValues("vertreterbelege", new Parameter("vertreterID", vogel), new Parameter("fpUmsatz", 100m), new Parameter("Anteil", 100),
				new Parameter("eHerkunft", 3), new Parameter("datebuchung", DateTime.Today));
			db.InsertValues("vertreterprovision", new Parameter("vertreterID", vogel), new Parameter("fpProvision", 5m), new Parameter("dateBuchung", DateTime.Today));
			Func<string> stand = () => Zeilen("vertreterbelege", "vertreterID, fpUmsatz") + "|" + Zeilen("vertreterprovision", "vertreterID, fpProvision") + "|" +
				Zeilen("wawieinrichtung", "WaWiEinrichtungID, IFNULL(AktPeriodeID, 0), VersionHash");
			string vorher = stand();
			List<string> geöffnet = new List<string>();
			using (Timer wache = Wache(geöffnet))
			using (WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular form = new WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular(mandant.User, false, null))
			{
				form.Show();
				Feld<ProvisionsgruppenModul.VertreterSuchPanel>(form, "ucSuchPanel").VertreterListView.FindByTag(vogel).Selected = true;
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabPageBelege");
				Feld<ListView>(form, "lvBelege").Items.Cast<ListViewItem>().First(i => i.Tag != null).Selected = true;
				string[] knöpfe = { "tsImport", "tsBerechnen", "tsUmbuchen", "tsAbschluss", "tsReset" };
				Assert.All(knöpfe, k => Assert.False(Feld<ToolStripItem>(form, k).Enabled, k));
				Assert.False(Feld<MenuItem>(form, "miUmbuchen").Enabled);

				Aufrufen(form, "miUmbuchen_Click", null, EventArgs.Empty);
				foreach (string k in new[] { "tsUmbuchen", "tsBerechnen", "tsAbschluss", "tsReset", "tsImport" })
					Aufrufen(form, "OnToolstripItemClick", new ToolStripItemClickedEventArgs(Feld<ToolStripItem>(form, k)));
				Assert.Null(Feld<System.Threading.Thread>(form, "importthread"));
				Application.DoEvents();
				Assert.Empty(geöffnet);
				Assert.Equal(vorher, stand());

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				Assert.All(knöpfe, k => Assert.True(Feld<ToolStripItem>(form, k).Enabled, k));
				Assert.True(Feld<MenuItem>(form, "miUmbuchen").Enabled);
				Aufrufen(form, "Reset");
			}
			Assert.Equal(3, geöffnet.Count);
			Assert.Equal(0L, Convert.ToInt64(db.getScalar("SELECT COUNT(*) FROM vertreterbelege")));
			Assert.Equal(0L, Convert.ToInt64(db.getScalar("SELECT COUNT(*) FROM vertreterprovision")));
		}

		// Personal > Fremdpersonal, "nur ausgeschiedenes Fremdpersonal", a former worker, without the licence: Reaktivieren (tool
		// bar and menu) is grey and asks, locks and stores nothing; with the right given by hand a history entry as applicant without
		// an end, which the reactivation reads, no longer stops it: after the one question the worker is active and the lock is free.
		[Fact]
		public void ReactivatingATemporaryWorkerNeedsTheEditRightAndFreesTheLock()
		{
			int leih = db.InsertValues_ID("leiharbeiter", new Parameter("Nummer", 9101), new Parameter("aName", "Ehemals"), new Parameter("bNochaktiv", false),
				new Parameter("dateEintritt", DateTime.Today.AddYears(-1)), new Parameter("dateAustritt", DateTime.Today.AddMonths(-1)),
				new Parameter("AnschriftID", db.InsertValues_ID("anschrift", new Parameter("aOrt", "Passau"))), new Parameter("SchichtModellSetID", db.InsertValues_ID("schichtmodellset")));
			db.InsertValues("arbeitshistorie", new Parameter("LeihArbID", leih), new Parameter("eArt", 1), new Parameter("dateEintritt", DateTime.Today.AddYears(-2)));
			string zeile = "SELECT CONCAT_WS(',', bNochaktiv, IFNULL(dateAustritt, '-'), VersionHash) FROM leiharbeiter WHERE LeihArbID=" + leih;
			string vorher = Convert.ToString(db.getScalar(zeile));
			List<string> geöffnet = new List<string>();
			using (Timer wache = Wache(geöffnet))
			using (PersonalModul.Leiharbeiter.LeiharbeiterFormular form = new PersonalModul.Leiharbeiter.LeiharbeiterFormular())
			{
				form.Show();
				form.ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked = true;
				Aufrufen(form, "LeiharbeiterAusgewählt", leih);
				Assert.False(Feld<ToolStripItem>(form, "tsVerschieben").Enabled);
				Assert.False(Feld<MenuItem>(form, "miVerschieben").Enabled);
				form.Verschieben();
				Application.DoEvents();
				Assert.Empty(geöffnet);
				Assert.Equal(vorher, Convert.ToString(db.getScalar(zeile)));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				form.Verschieben();
			}
			Assert.Single(geöffnet);
			Assert.Equal(1L, Convert.ToInt64(db.getScalar("SELECT bNochaktiv FROM leiharbeiter WHERE LeihArbID=" + leih)));
			Assert.Equal(0L, Convert.ToInt64(db.getScalar("SELECT VersionHash >> 32 FROM leiharbeiter WHERE LeihArbID=" + leih)));
		}

		// Lager > Artikel without the licence: the search list's "Archivstatus umschalten" archives nothing and takes no lock;
		// with the right given by hand it archives the article.
		[Fact]
		public void ArchiveStatusTogglesOnlyWithTheEditRight()
		{
			int basis = db.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", 1), new Parameter("fpVKMenge", 1m), new Parameter("VkEinheitID", 32),
				new Parameter("PPSEinheitID", 32), new Parameter("fpFaktorVKzuPPS", 1m), new Parameter("dateAngelegt", DateTime.Now));
			db.InsertValues("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "AL-" + basis), new Parameter("aBez", "Lizenzartikel"));
			string zeile = "SELECT CONCAT_WS(',', bArchiv, VersionHash) FROM basisartikel WHERE BasisArtikelID=" + basis;
			using (ArtikelFormular form = new ArtikelFormular(false, "", "", false, false, basis))
			{
				form.Show();
				MethodInfo archivieren = typeof(ArtikelSuchPanel).GetMethod("miArchivieren_Click", BindingFlags.Instance | BindingFlags.NonPublic);
				archivieren.Invoke(form.Suchpanel, new object[] { null, EventArgs.Empty });
				Assert.Equal("0,0", Convert.ToString(db.getScalar(zeile)));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				archivieren.Invoke(form.Suchpanel, new object[] { null, EventArgs.Empty });
			}
			Assert.StartsWith("1,", Convert.ToString(db.getScalar(zeile)));
		}
	}
}
