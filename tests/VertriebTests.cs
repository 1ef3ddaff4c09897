using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the marketing and mail screens, made from the
	/// shipped schema, with the test account as its one user, logged in (User.Current).
	/// </summary>
	public sealed class VertriebFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_vertriebtest");

		public VertriebFixture()
		{
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1));
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	[CollectionDefinition("Vertrieb")]
	public class VertriebCollection : ICollectionFixture<VertriebFixture>
	{
	}

	[Collection("Vertrieb")]
	public class VertriebTests
	{
		private readonly VertriebFixture mandant;

		public VertriebTests(VertriebFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		private static object Aufrufen(object Objekt, string Methode)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(Methode, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(Objekt, null);
			}
			throw new MissingMethodException(Objekt.GetType().Name, Methode);
		}

		// Post > Briefdokumente: a new letter gets its running number, is saved with its subject and found by the search.
		[Fact]
		public void BriefWirdImFormularAngelegtUndGefunden()
		{
			using (PostbuchModul.BriefeFormular form = new PostbuchModul.BriefeFormular(mandant.User))
			{
				Aufrufen(form, "NeuAusführen");
				WaWi.Postbuch.Briefdokument neu = form.GewählterBrief;
				Assert.True(neu.IsNew);
				string nummer = Feld<ZephirTextBox>(form, "tbNummer").Text;
				Assert.NotEqual("", nummer);
				Feld<ZephirTextBox>(form, "tbBetreff").Text = "Ihre Anfrage";
				Feld<ZephirTextBox>(form, "tbIhrZeichen").Text = "AB-12";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));

				WaWi.Postbuch.Briefdokument gelesen = new WaWi.Postbuch.Briefdokument(mandant.User, neu.ID);
				Assert.Equal("Ihre Anfrage", gelesen.Betreff);
				Assert.Equal("AB-12", gelesen.IhrZeichen);
				Assert.Equal(nummer, gelesen.Briefnummer);

				WaWi.Postbuch.BriefeSuchPanel suche = Feld<WaWi.Postbuch.BriefeSuchPanel>(form, "suchPanel");
				Feld<ZephirTextBox>(suche, "tbSuchText").Text = "Anfrage";
				suche.SucheBeginnen();
				Assert.NotNull(((WindowsControlLibrary.SpecialControls.ZephirVirtualListView)suche.BriefeListView).FindByTag(neu.ID));
			}
		}

		// Post > Einrichtung > Vorlagen: a new template with a loaded file is saved with its content and listed by the search.
		[Fact]
		public void BriefvorlageWirdImFormularAngelegtUndGefunden()
		{
			string datei = Path.Combine(Path.GetTempPath(), "Anschreiben_" + Guid.NewGuid().ToString("N") + ".rtf");
			File.WriteAllText(datei, "{\\rtf1 Sehr geehrte Damen und Herren}");
			try
			{
				using (PostbuchModul.BriefeEinrichtungFormular form = new PostbuchModul.BriefeEinrichtungFormular(mandant.User))
				{
					Aufrufen(form, "NeuAusführen");
					WaWi.Postbuch.Vorlage neu = form.GewählteVorlage;
					Assert.True(neu.IsNew);
					Feld<ZephirTextBox>(form, "tbName").Text = "Anschreiben";
					form.DateiLaden(datei);
					Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));

					WaWi.Postbuch.Vorlage gelesen = new WaWi.Postbuch.Vorlage(mandant.User, neu.ID);
					Assert.Equal("Anschreiben", gelesen.Name);
					Assert.Equal(Path.GetFileName(datei), gelesen.Filename);
					Assert.Equal(File.ReadAllBytes(datei), gelesen.Data);

					WaWi.Postbuch.BriefeEinrichtungSuchPanel suche = Feld<WaWi.Postbuch.BriefeEinrichtungSuchPanel>(form, "suchPanel");
					Feld<ZephirTextBox>(suche, "tbSuchText").Text = "Anschreiben";
					suche.SucheBeginnen();
					Assert.Contains(suche.VorlagenListView.Items.Cast<ListViewItem>(), i => (int)i.Tag == neu.ID && i.SubItems[0].Text == "Anschreiben");
				}
			}
			finally
			{
				File.Delete(datei);
			}
		}


		// Marketing > Kontakte: a new contact with its type, partner and subject is saved and found by the search.
		[Fact]
		public void KontaktWirdImFormularAngelegtUndGefunden()
		{
			DB_Connection db = mandant.Db;
			db.InsertValues("kontaktart", new Parameter("aKontaktart", "Telefonat"));
			int kunde = db.InsertValues_ID("kunden", new Parameter("KundenID", 1001), new Parameter("eTyp", 1), new Parameter("Nummer", 10001), new Parameter("aFirm1", "Muster GmbH"));
			using (WaWi.Geschäftspartner.MarketingModul.KontaktForm form = new WaWi.Geschäftspartner.MarketingModul.KontaktForm(mandant.User))
			{
				Aufrufen(form, "NeuAusführen");
				WaWi.Geschäftspartner.MarketingModul.Kontakt neu = form.GewählterKontakt;
				Assert.True(neu.IsNew);
				Feld<ZephirTextBox>(form, "tbKontaktart").Text = "Telefonat";
				Feld<ZephirTextBox>(form, "tbBetreff").Text = "Angebot nachgefragt";
				Feld<WaWi.Geschäftspartner.GeschäftspartnerPicker>(form, "ucGeschäftspartner").Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(kunde);
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));

				WaWi.Geschäftspartner.MarketingModul.Kontakt gelesen = new WaWi.Geschäftspartner.MarketingModul.Kontakt(mandant.User, neu.ID);
				Assert.Equal("Telefonat", gelesen.Kontaktart);
				Assert.Equal("Angebot nachgefragt", gelesen.Betreff);
				Assert.Same(TeilnehmerTyp.KundeInteressent, gelesen.TeilnehmerTyp);
				Assert.Equal(kunde, gelesen.TeilnehmerID);
				Assert.Equal("Muster GmbH", gelesen.Firma);

				MarketingModul.KontaktSuchPanel suche = Feld<MarketingModul.KontaktSuchPanel>(form, "suchPanel");
				suche.tbSuche.Text = "Muster";
				suche.SucheBeginnen();
				Assert.NotNull(suche.MarketingModellListView.FindByTag(neu.ID));
			}
		}

		// Marketing > Kontakte > Kopieren: the copy of a contact with a duration and a project, saved, keeps both.
		[Fact]
		public void KontaktKopieBehältDauerUndProjekt()
		{
			DB_Connection db = mandant.Db;
			int art = db.InsertValues_ID("kontaktart", new Parameter("aKontaktart", "Besuch"));
			int id = db.InsertValues_ID("kontakte", new Parameter("KontaktartID", art), new Parameter("aBetreff", "Messe"),
				new Parameter("dateDatum", DateTime.Today), new Parameter("timeDauer", "01:30"), new Parameter("ProjektID", 7));
			WaWi.Geschäftspartner.MarketingModul.Kontakt kopie = new WaWi.Geschäftspartner.MarketingModul.Kontakt(new WaWi.Geschäftspartner.MarketingModul.Kontakt(mandant.User, id));
			kopie.Save();

			WaWi.Geschäftspartner.MarketingModul.Kontakt gelesen = new WaWi.Geschäftspartner.MarketingModul.Kontakt(mandant.User, kopie.ID);
			Assert.NotEqual(id, gelesen.ID);
			Assert.Equal("01:30", gelesen.Dauer);
			Assert.Equal(7, gelesen.ProjektID);
		}

		// Post > E-Mail senden: the dialog opens with the partner picker for customers (loaded by its type name),
		// switches it to suppliers and, for temporary workers, to the worker picker.
		[Fact]
		public void EmailDialogLädtDenPickerZumTeilnehmertyp()
		{
			using (PostbuchModul.EmailDialog dialog = new PostbuchModul.EmailDialog(mandant.User))
			{
				dialog.Show();
				ZephirComboBox typ = Feld<ZephirComboBox>(dialog, "cobTeilnehmer");
				Assert.Same(TeilnehmerTyp.KundeInteressent, typ.SelectedItem);
				WaWi.Geschäftspartner.GeschäftspartnerPicker gp = Assert.IsType<WaWi.Geschäftspartner.GeschäftspartnerPicker>(Feld<BasePicker>(dialog, "ucTeilnehmer"));
				Assert.Equal(FiBuModul.Base.GeschäftspartnerTyp.Kunde, gp.GeschäftspartnerTyp);
				Assert.True(gp.Visible);

				typ.SelectedItem = TeilnehmerTyp.LieferantHersteller;
				gp = Assert.IsType<WaWi.Geschäftspartner.GeschäftspartnerPicker>(Feld<BasePicker>(dialog, "ucTeilnehmer"));
				Assert.Equal(FiBuModul.Base.GeschäftspartnerTyp.Lieferant, gp.GeschäftspartnerTyp);
				Assert.True(gp.Visible);

				typ.SelectedItem = TeilnehmerTyp.Leiharbeiter;
				Assert.IsType<PersonalModul.Leiharbeiter.LeiharbeiterPicker>(Feld<BasePicker>(dialog, "ucTeilnehmer"));
			}
		}
		// Verkauf > Vertreter, a Vertreter with a Kondition (group 5 % of the turnover) and a document of 100,00 assigned
		// to it: the Konditionen tab lists the Kondition, Provision berechnen stores the commission 5,00.
		[Fact]
		public void VertreterKonditionWirdGelistetUndProvisionBerechnet()
		{
			int periode = mandant.Db.InsertValues_ID("vertreterprovisionberechnungperiode", new Parameter("MonatAnfang", 1), new Parameter("JahrAnfang", 2026),
				new Parameter("MonatEnde", 12), new Parameter("JahrEnde", 2026));
			mandant.Db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("AktPeriodeID", periode));
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			int gruppe = mandant.Db.InsertValues_ID("provisionsgruppen", new Parameter("aBezeichnung", "Standard"), new Parameter("Nummer", 1));
			mandant.Db.InsertValues("provisionsgruppeneintrag", new Parameter("ProvisionsgruppenID", gruppe), new Parameter("fpProvisionSatz", 5m));
			int vertreter = mandant.Db.InsertValues_ID("vertreter", new Parameter("aName", "Vogel"), new Parameter("Nummer", 1), new Parameter("bAktiv", true),
				new Parameter("eVertreterTyp", 2), new Parameter("Direkt_ProvGrID", gruppe));
			int kondition = mandant.Db.InsertValues_ID("vertreterkonditionen", new Parameter("vertreterID", vertreter), new Parameter("provisionsgruppenID", gruppe),
				new Parameter("eVerknuepfung", 2));
			mandant.Db.InsertValues("vertreterbelege", new Parameter("vertreterID", vertreter), new Parameter("vertreterkonditionID", kondition),
				new Parameter("fpUmsatz", 100m), new Parameter("Anteil", 100), new Parameter("eHerkunft", 3));
			using (WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular form = new WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular(mandant.User, false, null))
			{
				form.Show();
				Feld<ProvisionsgruppenModul.VertreterSuchPanel>(form, "ucSuchPanel").VertreterListView.Items[0].Selected = true;
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabPageKonditionen");
				Assert.Contains(Feld<ListView>(form, "lvKonditionen").Items.Cast<ListViewItem>(), i => kondition.Equals(i.Tag));
				// the right to edit given by hand (no licence here)
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "Provision_vorbereiten");
			}
			Assert.Equal(5m, Convert.ToDecimal(mandant.Db.getScalar("SELECT SUM(fpProvision) FROM vertreterprovision WHERE vertreterID=" + vertreter)));
		}

		// Vertreter search: a search finding more representatives than DisplayMax lists only the first DisplayMax, as its
		// message says.
		[Fact]
		public void VertretersucheZeigtHöchstensDisplayMaxZeilen()
		{
			int[] ids = Enumerable.Range(1, 3).Select(i => mandant.Db.InsertValues_ID("vertreter", new Parameter("aName", "Maxsuche " + i),
				new Parameter("Nummer", 9100 + i), new Parameter("bAktiv", true), new Parameter("eVertreterTyp", 2))).ToArray();
			try
			{
				using (Form form = new Form())
				{
					ProvisionsgruppenModul.VertreterSuchPanel panel = new ProvisionsgruppenModul.VertreterSuchPanel();
					form.Controls.Add(panel);
					form.Show();
					panel.DataBase = mandant.Db;
					panel.DisplayMax = 2;
					panel.tbSuchText.Text = "Maxsuche";
					panel.SucheBeginnen();
					Assert.Equal(2, panel.VertreterListView.Items.Count);
				}
			}
			finally
			{
				mandant.Db.nonquery("DELETE FROM vertreter WHERE VertreterID IN (" + string.Join(",", ids) + ")");
			}
		}

		// A letter or contact started with "Neu" already has its row; thrown away, the row is gone again.
		[Fact]
		public void VerworfeneNeueBriefeUndKontakteWerdenEntfernt()
		{
			using (PostbuchModul.BriefeFormular form = new PostbuchModul.BriefeFormular(mandant.User))
			{
				Aufrufen(form, "NeuAusführen");
				int id = form.GewählterBrief.ID;
				Assert.Equal(1L, Convert.ToInt64(mandant.Db.getScalar("SELECT COUNT(*) FROM briefdokumente WHERE BriefdokumentID=" + id)));
				Aufrufen(form, "VerwerfenAusführen");
				Assert.Null(form.GewählterBrief);
				Assert.Equal(0L, Convert.ToInt64(mandant.Db.getScalar("SELECT COUNT(*) FROM briefdokumente WHERE BriefdokumentID=" + id)));
			}
			using (WaWi.Geschäftspartner.MarketingModul.KontaktForm form = new WaWi.Geschäftspartner.MarketingModul.KontaktForm(mandant.User))
			{
				Aufrufen(form, "NeuAusführen");
				int id = form.GewählterKontakt.ID;
				Assert.Equal(1L, Convert.ToInt64(mandant.Db.getScalar("SELECT COUNT(*) FROM kontakte WHERE KontaktID=" + id)));
				Aufrufen(form, "VerwerfenAusführen");
				Assert.Null(form.GewählterKontakt);
				Assert.Equal(0L, Convert.ToInt64(mandant.Db.getScalar("SELECT COUNT(*) FROM kontakte WHERE KontaktID=" + id)));
			}
		}
	}
}
