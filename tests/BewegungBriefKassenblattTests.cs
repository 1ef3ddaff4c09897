using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Postbuch;
using WindowsControlLibrary.BaseControls;
using Xunit;
using B = Tests.BuchungTests;

namespace Tests
{
	/// <summary>
	/// A stock movement without a document in Lager > Lagerauskunft, a letter made from an RTF
	/// template in Post > Briefdokumente, a cash sheet made after a Verbuchen in Rechnungswesen > Kassenbuchung.
	/// </summary>
	public class BewegungBriefKassenblattTests : IClassFixture<LagerAuskunftFixture>
	{
		private readonly LagerAuskunftFixture mandant;

		public BewegungBriefKassenblattTests(LagerAuskunftFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		/// <summary>Runs a step of a form and returns what the program's boxes said meanwhile (Meldungen closes them).</summary>
		private static string Meldungen(Action Schritt)
		{
			TextWriter fehlerAusgabe = Console.Error;
			StringWriter meldungen = new StringWriter();
			Console.SetError(meldungen);
			try
			{
				Schritt();
			}
			finally
			{
				Console.SetError(fehlerAusgabe);
			}
			return meldungen.ToString();
		}

		// A stock correction (booked as the program books it, without a document) double-clicked in Lager >
		// Lagerauskunft gives the notice that its document no longer exists (it boxed "Object reference not set").
		[Fact]
		public void MovementWithoutDocumentGivesItsNotice()
		{
			int v = mandant.Artikel("BK-1", "Korrigierter Artikel");
			string charge = "CH-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Lagerbewegung.LagerBewegungBuchen(mandant.Db, 5m, 0m, "Hauptlager", 1, new Bewegungsobjekt("Lagerkorrektur", "", 0, 0, Bewegungsbereich.Lagerkorrektur),
				"BK-1", v, "", charge, "", "", "", true);
			using (LagerModul.LagerBewegungForm form = new LagerModul.LagerBewegungForm(mandant.User))
			{
				form.Show();
				B.Feld<Control>(form, "tbObjektnr").Text = charge;
				B.Aufrufen(form, "Aktualisieren");
				WindowsControlLibrary.SpecialControls.ZephirVirtualListView lv = B.Feld<WindowsControlLibrary.SpecialControls.ZephirVirtualListView>(form, "vlvBewegung");
				Assert.Equal(1, lv.ItemCount);
				lv.Items[0].Selected = true;
				Assert.Contains("Dieser Beleg existiert nicht mehr.", Meldungen(() => B.Aufrufen(form, "Bearbeiten")));
			}
		}

		// "Dokument erstellen" on a letter with an RTF template, the post folder named relative to the program's folder
		// (Datei > Administration > Dokumentenpfade, "Post") and the letter's post entry holding its folder already: the
		// letter is filed under it as "Post\<entry>\Brief_….doc" (the name Word takes) and opened through the Word
		// stand-in without a box ("Dokument nicht gefunden."), and the letter is stored with its post entry.
		[Fact]
		public void LetterFromTemplateIsOpenedAndStored()
		{
			Brief(true);
		}

		// The same where the entry's folder is not there yet: the folder made is the one the letter is copied
		// to, Post/<entry> (DocPfad's "\"-ended path made a folder named "Post\<entry>", and the copy failed).
		[Fact]
		public void LetterIsFiledInTheEntryFolderItMakes()
		{
			Brief(false);
		}

		private void Brief(bool OrdnerDa)
		{
			DB_Connection db = mandant.Db;
			string programmordner = Path.Combine(Path.GetTempPath(), "bg5-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			db.nonquery("DELETE FROM dokumentenpfade");
			db.InsertValues("dokumentenpfade", new Parameter("Postbuch", "Post"));
			if (Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM bereiche WHERE BereicheID = 0")) == 0)
				db.nonquery("INSERT INTO bereiche (BereicheID, aBez, lft, rgt) VALUES (99, 'Firma', 1, 2); UPDATE bereiche SET BereicheID = 0 WHERE BereicheID = 99");
			db.nonquery("INSERT IGNORE INTO anrede (AnredeID) VALUES (1)");
			db.nonquery("INSERT IGNORE INTO titel (TitelID) VALUES (1)");
			int empfänger = db.InsertValues_ID("ansprechpartner", new Parameter("aFirmBez1", "Berta Lang"), new Parameter("AnredeID", 1), new Parameter("TitelID", 1));
			Vorlage vorlage = new Vorlage(mandant.User) { Name = "Anschreiben", Filename = "Anschreiben.rtf" };
			vorlage.Data = System.Text.Encoding.ASCII.GetBytes("{\\rtf1\\ansi Sehr geehrte Damen und Herren\\par}");
			vorlage.Save();
			vorlage.LeaveEditmode();
			string arbeitsordner = Environment.CurrentDirectory;
			using (PostbuchModul.BriefeFormular form = new PostbuchModul.BriefeFormular(mandant.User))
			{
				B.Aufrufen(form, "NeuAusführen");
				B.Feld<ZephirComboBox>(form, "cobVorlage").SelectedID = vorlage.ID;
				B.Feld<ZephirComboBox>(form, "cobAdresstyp").SelectedItem = PostAdresstyp.Sonstige;
				B.Feld<ZephirComboBox>(form, "cobEmpfänger").SelectedID = empfänger;
				B.Feld<ZephirTextBox>(form, "tbBetreff").Text = "Angebot";
				Assert.True((bool)B.Aufrufen(form, "SpeichernAusführen"));
				if (OrdnerDa)
				{
					form.GewählterBrief.PostbuchEintrag = new Postbucheintrag(mandant.User, true, form.GewählterBrief.ID, true);
					Directory.CreateDirectory(Path.Combine(programmordner, "Post", form.GewählterBrief.PostbuchEintrag.ID.ToString()));
				}
				else
					Directory.CreateDirectory(programmordner);
				string datei = null;
				// the right that "Dokument erstellen" asks, given by hand
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Environment.CurrentDirectory = programmordner;
				try
				{
					Assert.Equal("", Meldungen(() => datei = (string)form.GetType().GetMethod("DokumentErstellen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { true })));
				}
				finally
				{
					Environment.CurrentDirectory = arbeitsordner;
				}
				Assert.StartsWith("Post" + Path.DirectorySeparatorChar + form.GewählterBrief.PostbuchEintrag.ID + "\\Brief_", datei);
				Assert.Single(Directory.GetFiles(Path.Combine(programmordner, "Post", form.GewählterBrief.PostbuchEintrag.ID.ToString()), "Brief_*"));
				Assert.Equal(new[] { Path.Combine(programmordner, "Post") }, Directory.GetDirectories(programmordner));
				Assert.Equal(form.GewählterBrief.PostbuchEintrag.ID, Convert.ToInt32(db.getScalar("SELECT PosteintragID FROM briefdokumente WHERE BriefdokumentID=" + form.GewählterBrief.ID)));
				Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM postbuchdokumente WHERE DOKUMENTENID=" + form.GewählterBrief.PostbuchEintrag.ID)));
			}
		}

		// A new letter given its subject and saved without asking the edit mode first keeps the subject (the save
		// reloaded the row before writing it and stored the empty subject again).
		[Fact]
		public void NewLetterSavedStraightAwayKeepsItsSubject()
		{
			Briefdokument brief = new Briefdokument(mandant.User);
			brief.Betreff = "Angebot 172";
			brief.Save();
			brief.LeaveEditmode();
			Assert.Equal("Angebot 172", new Briefdokument(mandant.User, brief.ID).Betreff);
		}

		// After Verbuchen of sheet 1 (book 500; the new sheet chosen in the list, +119, -47,60) a sheet made in the same
		// mask starts from the book's balance after it, 571,40 (it started from the 500 the book picker had read).
		[Fact]
		public void SheetAfterVerbuchenStartsFromTheNewBalance()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			{
				ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(b.User);
				FiBuModul.Sachkonto.SachKonto kasse = B.Buchhaltung.Konto(1000, "Kasse", FiBuModul.Base.KontoFunktion.Geldkonto);
				int jahrID = Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
				int buchID = b.M.Db.Conn.InsertValues_ID("kassenbuch", new Parameter("Nummer", 1), new Parameter("aBezeichnung", "Hauptkasse"),
					new Parameter("KontoID", kasse.ID), new Parameter("JahrID", jahrID), new Parameter("fpAnfangsbestand", 500m), new Parameter("fpEndbestand", 500m));
				using (BuchungModul.KassenblattFormular form = new BuchungModul.KassenblattFormular(b.User))
				{
					form.Show();
					// the mask's right given by hand (without its licence it stores nothing)
					new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(form.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, form);
					form.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(b.User, buchID);
					B.Aufrufen(form, "Neu");
					B.Feld<ListView>(form, "lvKassenblätter").Items[0].Selected = true;
					foreach (object[] beleg in new object[][] { new object[] { ReWeModul.Kassenbuch.EinnahmeAusgabeTyp.Einnahme, 8400, 119m }, new object[] { ReWeModul.Kassenbuch.EinnahmeAusgabeTyp.Ausgabe, 4900, 47.6m } })
					{
						B.Feld<ComboBox>(form, "cobEinnahmeAusgabe").SelectedItem = beleg[0];
						B.Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucGegenkonto").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden((int)beleg[1]);
						B.Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag").Value = (decimal)beleg[2];
						Assert.True((bool)B.Aufrufen(form, "BelegErfassen"));
					}
					Assert.True(FinanzJobsTests.Verbuchen(form, sitzung));
					Assert.Equal(571.4m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpEndbestand FROM kassenbuch WHERE KassenbuchID=" + buchID)));
					B.Aufrufen(form, "Neu");
					Assert.Equal(571.4m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpAnfangsbestand FROM kassenblatt WHERE bVerbucht=0")));
				}
			}
		}
	}
}
