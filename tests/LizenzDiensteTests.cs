using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence (the masks' Neu/Bearbeiten grey): buttons, tool-bar items
	/// and keys of Intrastat, Ausstattung, Briefdokumente, Lageranalyse, Mehrwertsteuerumstellung and Postbücher store,
	/// make and lock nothing without the right their mask's Bearbeiten asks. Records the licence keeps Neu from making are
	/// put in by SQL; where a test shows that the path still works, the right is given by hand.
	/// </summary>
	public class LizenzDiensteTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public LizenzDiensteTests(MenueFixture Mandant)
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

		/// <summary>The modal forms and boxes the step opens, each answered by Antwort (Cancel where it gives none).</summary>
		private static List<string> Geöffnet(Action Schritt, Func<Form, DialogResult> Antwort = null)
		{
			List<string> geöffnet = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			{
				wache.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
					{
						geöffnet.Add(f.GetType().Name);
						f.DialogResult = Antwort?.Invoke(f) ?? DialogResult.Cancel;
					}
				};
				wache.Start();
				Schritt();
			}
			return geöffnet;
		}

		// Logistik > Intrastat, a saved report chosen, "Positionen erzeugen" outside the edit mode: no report line, the
		// goods-receipt line stays unreported (it stored both); with the right given by hand it makes the line as before.
		[Fact]
		public void IntrastatPositionsAreMadeOnlyWithTheRight()
		{
			int land = Db.InsertValues_ID("land", new Parameter("aLandname", "Frankreich"), new Parameter("aIntrastatKrzZeichen", "FR"));
			int anschrift = Db.InsertValues_ID("anschrift", new Parameter("LandID", land));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", Db.InsertValues_ID("basisartikel", new Parameter("aWarenNr", "84433210"))));
			int beleg = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.Wareneingang),
				new Parameter("AnschriftID", anschrift), new Parameter("dateErstellung", DateTime.Today));
			int pos = Db.InsertValues_ID("einkaufartikelpositionen", new Parameter("BelegID", beleg),
				new Parameter("BestellungArtikelPositionenID", Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("ArtikelID", variante))),
				new Parameter("fpMenge", 3), new Parameter("fpGesamtpreis", 120), new Parameter("aArtikelbezeichnungSprache", "Drucker"));
			int meldung = Db.InsertValues_ID("intrastatmeldungen", new Parameter("dateMeldungVon", DateTime.Today.AddDays(-1)), new Parameter("dateMeldungBis", DateTime.Today));
			string stand = "SELECT CONCAT((SELECT COUNT(*) FROM intrastatmeldungspositionen WHERE IntraMeldungsID=" + meldung + "), '/', bIntraGemeldet) FROM einkaufartikelpositionen WHERE EinkaufArtikelPositionenID=" + pos;
			using (Logistik.Intrastat.IntrastatFormular form = new Logistik.Intrastat.IntrastatFormular(mandant.User))
			{
				form.Show();
				Feld<ListView>(form, "lvMeldungen").Items.Cast<ListViewItem>().Single(z => Equals(z.Tag, meldung)).Selected = true;
				Assert.Empty(Geöffnet(() => Aufrufen(form, "btPositionen_Click", null, EventArgs.Empty)));
				Assert.Equal("0/0", Convert.ToString(Db.getScalar(stand)));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "btPositionen_Click", null, EventArgs.Empty);
			}
			Assert.Equal("1/1", Convert.ToString(Db.getScalar(stand)));
		}

		// Personal > Ausstattung, a loan of 3 chosen (Bearbeiten grey): "Ausbuchen" and "Rückgabe" store nothing, also in
		// the edit mode that the role alone lets Bearbeiten() enter (they wrote the loan's rest 3 -> 0 and the item's total
		// 10 -> 7); with the right given by hand Ausbuchen books as before.
		[Fact]
		public void LoanIsWrittenOffOrReturnedOnlyWithTheRight()
		{
			int id = 9100 + new Random().Next(800);
			Db.InsertValues("ausstattung", new Parameter("AusstattungID", id), new Parameter("aInventarnummer", "INV-" + id), new Parameter("aBezeichnung", "Bohrmaschine"),
				new Parameter("fpGesamtmenge", 10m));
			Db.InsertValues("ausleihe", new Parameter("AusleiheID", id), new Parameter("AusstattungsID", id), new Parameter("PersID", 1), new Parameter("aNachname", "Leiher"),
				new Parameter("dateAusleihe", DateTime.Today), new Parameter("fpGesamtmenge", 3m), new Parameter("fpRestmenge", 3m));
			string stand = "SELECT CONCAT(CAST(l.fpRestmenge AS SIGNED), '/', CAST(l.fpAusgebucht AS SIGNED), '/', CAST(a.fpGesamtmenge AS SIGNED)) FROM ausleihe l JOIN ausstattung a ON a.AusstattungID=l.AusstattungsID WHERE l.AusleiheID=" + id;
			using (PersonalModul.Ausstattung.AusstattungsFormular form = new PersonalModul.Ausstattung.AusstattungsFormular(mandant.User))
			{
				form.Show();
				PersonalModul.Ausstattung.AusstattungsSuchPanel panel = Feld<PersonalModul.Ausstattung.AusstattungsSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen(id);
				panel.AusstattungListView.Items.Cast<ListViewItem>().Single(z => Equals(z.Tag, id)).Selected = true;
				panel.AusleiheListView.Items.Cast<ListViewItem>().Single(z => ((PersonalModul.Ausstattung.Ausleihe)z.Tag).AusleiheID == id).Selected = true;
				Application.DoEvents();
				Assert.False(Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbMenge").Value = 3;
				Action buchen = () =>
				{
					Aufrufen(form, "buAusbuchen_Click", null, EventArgs.Empty);
					Aufrufen(form, "buRückgabe_Click", null, EventArgs.Empty);
				};
				Assert.Empty(Geöffnet(buchen));
				// the edit mode that the constructor with a loan's ID (Personal's loan list) enters by the role alone
				Aufrufen(form, "Bearbeiten");
				Assert.Empty(Geöffnet(buchen));
				Aufrufen(form, "Editiermodus", false);
				Assert.Equal("3/0/10", Convert.ToString(Db.getScalar(stand)));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbMenge").Value = 1;
				Aufrufen(form, "buAusbuchen_Click", null, EventArgs.Empty);
			}
			Assert.Equal("2/1/9", Convert.ToString(Db.getScalar(stand)));
		}

		// Post > Briefdokumente, a stored letter chosen: "Dokument erstellen" makes no document, no mail entry and
		// stores nothing (it made and stored them outside the edit mode).
		[Fact]
		public void LetterDocumentIsMadeOnlyWithTheRight()
		{
			int brief = Db.InsertValues_ID("briefdokumente", new Parameter("Nummer", 7), new Parameter("aBetreff", "Angebot"), new Parameter("eAdresstyp", 0),
				new Parameter("BearbeiterID", mandant.User.ID), new Parameter("dateErstellt", DateTime.Now));
			string stand = "SELECT CONCAT(PosteintragID, '/', VersionHash, '/', (SELECT COUNT(*) FROM posteintraege)) FROM briefdokumente WHERE BriefdokumentID=" + brief;
			string vorher = Convert.ToString(Db.getScalar(stand));
			using (PostbuchModul.BriefeFormular form = new PostbuchModul.BriefeFormular(mandant.User))
			{
				form.Show();
				typeof(PostbuchModul.BriefeFormular).GetField("aktBrief", Flags).SetValue(form, new WaWi.Postbuch.Briefdokument(mandant.User, brief));
				Assert.Empty(Geöffnet(() => Aufrufen(form, "btDokument_Click", null, EventArgs.Empty)));
			}
			Assert.Equal(vorher, Convert.ToString(Db.getScalar(stand)));
		}

		// Datei > Dienste > Lageranalyse: after a tool-bar click with rows in the Bestellt/Verfügt list, "Bestellt/Verfügt
		// reparieren" stays grey without the right (it was lit again from the list count alone); with the right given by
		// hand it is lit as before.
		[Fact]
		public void OrderedReservedRepairIsLitOnlyWithTheRight()
		{
			using (LagerModul.Konsistenzcheck.LagerKonsistenzForm form = new LagerModul.Konsistenzcheck.LagerKonsistenzForm(mandant.User))
			{
				form.Show();
				Feld<ListView>(form, "lvVerfuegtBestellt").Items.Add(new ListViewItem("A-100"));
				ToolBarButton reparieren = Feld<ToolBarButton>(form, "buBVReparieren");
				Aufrufen(form, "SperreButtons", false);
				Assert.False(reparieren.Enabled);

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "SperreButtons", false);
				Assert.True(reparieren.Enabled);
			}
		}

		// Datei > Dienste > Mehrwertsteuerumstellung: "Ausführen" (tool strip and F2) and the Funktionen items check,
		// ask and store nothing without the right (they ran the switch and its checks, and wrote mwstumstellung).
		[Fact]
		public void TaxSwitchRunsOnlyWithTheRight()
		{
			string stand = "SELECT CONCAT(COUNT(*), '/', IFNULL(SUM(fpSteuersatzAltBeleg), 0), '/', IFNULL(MAX(dateUmstellung), '')) FROM mwstumstellung";
			string vorher = Convert.ToString(Db.getScalar(stand));
			using (WaWi.MehrwertsteuerUmstellung.FakturaTransferFormular form = new WaWi.MehrwertsteuerUmstellung.FakturaTransferFormular(mandant.User))
			{
				form.Show();
				Assert.Empty(Geöffnet(() =>
				{
					Aufrufen(form, "OnToolstripItemClick", new ToolStripItemClickedEventArgs(Feld<ToolStripItem>(form, "tsAusführen")));
					Message taste = new Message();
					Aufrufen(form, "ProcessCmdKey", taste, Keys.F2);
					Aufrufen(form, "miBelegAktivieren_Click", null, EventArgs.Empty);
					Aufrufen(form, "miBelegDeAktivieren_Click", null, EventArgs.Empty);
				}));
			}
			Assert.Equal(vorher, Convert.ToString(Db.getScalar(stand)));
		}

		// Post > Postbücher, an entry of the standard book: without the role 70 right that Bearbeiten asks, Weiterleiten
		// and Verschieben are grey and F5/F12 open no choice (they asked the book's write right alone); with it, Verschieben
		// gives the entry's lock back on Cancel and on "same book" (it kept the entry locked).
		[Fact]
		public void PostbookMoveAndForwardFollowTheRoleAndGiveTheLockBack()
		{
			WaWi.Postbuch.Postbucheintrag eintrag = new WaWi.Postbuch.Postbucheintrag(mandant.User);
			eintrag.Dokumenttyp = Db.InsertValues_ID("postdokumenttyp", new Parameter("aBezeichnung", "Brief"));
			eintrag.Firma = "Kern AG";
			eintrag.Save();
			eintrag.LeaveEditmode();
			string sperre = "SELECT CONCAT(PostbuchID, '/', VersionHash >> 32) FROM posteintraege WHERE PosteintragID=" + eintrag.ID;
			FieldInfo rechteFeld = typeof(User).GetField("rollenRechte", Flags);
			byte[] rechte = (byte[])rechteFeld.GetValue(mandant.User) ?? Enumerable.Repeat((byte)0x3F, 256).ToArray();
			byte[] ohne70 = (byte[])rechte.Clone();
			ohne70[0x70] = (byte)(RoleAccess.List | RoleAccess.Read);
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				form.Show();
				WaWi.Postbuch.PostSuchPanel panel = Feld<WaWi.Postbuch.PostSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				panel.PostbuchListView.SetFocusSelection(panel.PostbuchListView.FindByTag(eintrag.ID), true);
				Application.DoEvents();
				rechteFeld.SetValue(mandant.User, ohne70);
				try
				{
					Aufrufen(form, "UpdateButtons");
					Assert.False(Feld<ToolBarButton>(form, "buWeiterleiten").Enabled);
					Assert.False(Feld<ToolBarButton>(form, "buVerschieben").Enabled);
					Message taste = new Message();
					Assert.Empty(Geöffnet(() =>
					{
						Aufrufen(form, "ProcessCmdKey", taste, Keys.F5);
						Aufrufen(form, "ProcessCmdKey", taste, Keys.F12);
					}));
				}
				finally
				{
					rechteFeld.SetValue(mandant.User, rechte);
				}
				Assert.Equal("1/0", Convert.ToString(Db.getScalar(sperre)));

				// with the right: Cancel in the choice, then the current book chosen ("nicht in das aktuelle Postbuch")
				Assert.Equal(new[] { "PostEinrichtungFormular" }, Geöffnet(() => form.Verschieben()));
				Assert.Equal("1/0", Convert.ToString(Db.getScalar(sperre)));
				List<string> offen = Geöffnet(() => form.Verschieben(), f =>
				{
					if (!(f is PostbuchModul.PostEinrichtungFormular wahl))
						return DialogResult.OK;
					WaWi.Postbuch.PostEinrichtungSuchPanel bücher = Feld<WaWi.Postbuch.PostEinrichtungSuchPanel>(wahl, "ucSuchPanel");
					bücher.SucheBeginnen();
					bücher.PostbücherListView.FindByTag(1).Selected = true;
					return DialogResult.OK;
				});
				Assert.Equal(2, offen.Count);
				Assert.Equal("1/0", Convert.ToString(Db.getScalar(sperre)));
			}
		}
	}
}
