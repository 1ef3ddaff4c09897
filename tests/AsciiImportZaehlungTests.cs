using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Datei > Import > ASCII, on the first client as the README makes it (MenueFixture).
	/// </summary>
	public class AsciiImportZaehlungTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public AsciiImportZaehlungTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// A profile with one script of the type given over a ';'-separated ANSI file of the lines given, its columns mapped
		// to the fields named, as Datei > Import > ASCII saves it.
		private static Benutzerimport.Base.Profil Profil(Benutzerimport.Base.ImportTyp typ, string zeilen, params string[] ziel)
		{
			string datei = Path.Combine(Path.GetTempPath(), "ascii_" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(datei, zeilen);
			Benutzerimport.Base.ZephirSpalten.GetZephirFelderUndTypen(typ);
			System.Collections.ArrayList felder = Benutzerimport.Base.ZephirSpalten.Felder;
			Benutzerimport.Base.Profil profil = new Benutzerimport.Base.Profil();
			profil.QueryEditmode();
			profil.Name = typ + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
			profil.Speichern();
			profil.NeuesSkript();
			Benutzerimport.Base.ImportSkript skript = profil.AktuellesSkript;
			skript.QueryEditmode();
			skript.Importtyp = typ;
			skript.TransferdateiPfad = datei;
			skript.Dateiformat = Benutzerimport.Base.Dateityp.Textdatei;
			skript.Codierung = Benutzerimport.Base.Codierung.ANSI;
			skript.Trennzeichen = ';';
			skript.Speichern();
			for (int i = 0; i < ziel.Length; i++)
				skript.NeueFeldzuordnung(i, "Spalte " + (i + 1), felder.IndexOf(ziel[i]), ziel[i]);
			skript.FeldZuordnungSpeichern();
			return profil;
		}

		// Script Art "Artikel", a file of 2 rows without revenue and cost accounts: both articles are made, the status counts
		// 2 transferred and 0 failed, and the notes on the missing accounts stay in the log.
		[Fact]
		public void ArticlesSavedWithNotesCountAsTransferred()
		{
			Benutzerimport.Base.Profil profil = Profil(Benutzerimport.Base.ImportTyp.Artikel, "AZ-1;Schraube M6\nAZ-2;Mutter M6\n", "_Art__Nr__1", "_Bez_1");
			Benutzerimport.Importklassen.ArtikelImport import = new Benutzerimport.Importklassen.ArtikelImport(profil);
			int[] status = null;
			import.fortgeschritten += (max, erfolg, fehl, schritt, aktion) => status = new[] { erfolg, fehl };
			profil.LogEintragAnlegen();
			import.LogMeldungEintragen(import.Scanner(false));
			import.StarteImport();
			File.Delete(profil.AktuellesSkript.TransferdateiPfad);

			Assert.Equal("2", mandant.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM varianten WHERE aArtikelNummer IN ('AZ-1', 'AZ-2')"));
			Assert.Equal(new[] { 2, 0 }, status);
			Assert.Equal(4, profil.AktuellerLogEintrag.LogMeldung.Count);
		}

		// Script Art "Kostenstellen", a row whose opening value is negative, under the program's culture de-DE: the cost
		// centre keeps -150,50 (the "0" put before the text made "0-150,50", which failed to parse and was stored as 0).
		[Fact]
		public void NegativeAmountKeepsItsSign()
		{
			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = DbTools.CI_de_DE;
			try
			{
				Benutzerimport.Base.Profil profil = Profil(Benutzerimport.Base.ImportTyp.Kostenstellen, "Kostenstelle;4791;Montage;-150.50\n",
					"_Kostenbreich__Typ_", "Nummer", "Bezeichnung", "Eröffnungswert");
				Benutzerimport.Importklassen.KostenstellenImport import = new Benutzerimport.Importklassen.KostenstellenImport(profil);
				import.fortgeschritten += (max, erfolg, fehl, schritt, aktion) => { };
				profil.LogEintragAnlegen();
				import.LogMeldungEintragen(import.Scanner(false));
				import.StarteImport();
				File.Delete(profil.AktuellesSkript.TransferdateiPfad);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
			}

			Assert.Equal(-150.5m, Convert.ToDecimal(mandant.User.Datenbankverbindung.getScalar("SELECT fpEroeffnungsWert FROM kostenstelle WHERE Nummer = 4791")));
		}

		// A script in Bearbeiten, a new file typed into Transferpfad and the field left: Speichern is lit, and Speichern stores
		// the script with the new file.
		[Fact]
		public void NewTransferFileLightsSpeichernAndIsStored()
		{
			Benutzerimport.Base.Profil profil = Profil(Benutzerimport.Base.ImportTyp.Kunden, "10801;Adler AG\n", "Nummer", "Firma_1");
			string neu = Path.Combine(Path.GetTempPath(), "ascii_" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(neu, "10802;Berger OHG\n");
			using (Benutzerimport.Dialoge.Importdialog dialog = new Benutzerimport.Dialoge.Importdialog(mandant.User, WindowsControlLibrary.Interfaces.ImportModus.Benutzeranden))
			using (Timer timer = new Timer { Interval = 100 })
			{
				// the script's question before saving answered Yes
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				timer.Start();
				dialog.Show();
				Benutzerimport.Dialoge.ImportSuchPanel panel = (Benutzerimport.Dialoge.ImportSuchPanel)dialog.GetType().GetField("ucImportSuchPanel", Flags).GetValue(dialog);
				ListViewItem zeile = panel.ProfilListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == profil.ID);
				zeile.Focused = true;
				zeile.Selected = true;
				zeile = panel.SkriptListView.Items.Cast<ListViewItem>().Single();
				zeile.Focused = true;
				zeile.Selected = true;
				dialog.GetType().GetMethod("skriptListView_GotFocus", Flags).Invoke(dialog, new object[] { null, EventArgs.Empty });
				dialog.GetType().GetMethod("Bearbeiten", Flags).Invoke(dialog, null);
				((Control)dialog.GetType().GetField("tbTransferpfad", Flags).GetValue(dialog)).Text = neu;
				dialog.GetType().GetMethod("tbTransferpfad_Leave", Flags).Invoke(dialog, new object[] { null, EventArgs.Empty });

				Assert.True(((ToolBarButton)typeof(WindowsControlLibrary.ZephirBaseForm).GetField("buSpeichern", Flags).GetValue(dialog)).Enabled);
				Assert.True((bool)typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("SpeichernAusführen", Flags).Invoke(dialog, null));
			}
			File.Delete(neu);
			File.Delete(profil.AktuellesSkript.TransferdateiPfad);
			Assert.Equal(neu, mandant.User.Datenbankverbindung.gettext("SELECT ATRANSFERPFAD FROM skripte WHERE PROFILID=" + profil.ID));
		}

		// WaWi import of projects (Art "Projekte"), a row whose status reads "Aktiv": the project is stored as aktiv (the
		// upper-cased text was compared with "Aktiv" and the project saved as abgeschlossen).
		[Fact]
		public void ProjectWithStatusAktivIsStoredActive()
		{
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			Import.DataSetKlassen.WaWi.WaWiDataSet.ProjekteRow zeile = ds.Projekte.NewProjekteRow();
			zeile.Projektnummer = "91741";
			zeile.Bezeichnung = "Hallendach";
			zeile.Status = "Aktiv";
			ds.Projekte.Rows.Add(zeile);
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Import_Log"));
			Import.ImportFactorys.WaWi.WaWiImport.ImportProjekte(ds);

			Assert.Equal(ProjektModul.StatusTyp.aktiv.ID.ToString(), mandant.User.Datenbankverbindung.gettext("SELECT eStatus FROM projekte WHERE Nummer = @N", new Parameter("N", "91741")));
		}

		// WaWi import of suppliers (Art "Lieferanten"), a row with a price list and notes: the supplier's notes hold the row's
		// notes and after them the price list line (the row's notes overwrote that line).
		[Fact]
		public void SupplierNotesKeepThePriceListLine()
		{
			int nummer = (int)FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().Kontonummern.MinLiNr + 917;
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			Import.DataSetKlassen.WaWi.WaWiDataSet.LieferantenRow zeile = ds.Lieferanten.NewLieferantenRow();
			zeile.Nummer = nummer;
			zeile.Firma_1 = "Kranich Holzhandel";
			zeile.Notizen = "Anlieferung nur vormittags";
			zeile.Preisliste = 3;
			ds.Lieferanten.Rows.Add(zeile);
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Import_Log"));
			Import.ImportFactorys.WaWi.WaWiImport.ImportLieferanten(ds);

			string notizen = mandant.User.Datenbankverbindung.gettext("SELECT aNotizen FROM kunden WHERE Nummer = @N", new Parameter("N", nummer));
			Assert.StartsWith("Anlieferung nur vormittags", notizen);
			Assert.EndsWith("PreislisteID: 3", notizen);
		}

		// WaWi import of article prices (Art "Artikelpreise"), a supplier price of an article whose supplier article has a
		// currency: the price row holds that currency in WaehrungID and document type 0 (the currency went into BelegTyp and
		// WaehrungID got 0).
		[Fact]
		public void SupplierPriceKeepsTheSupplierArticlesCurrency()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			Benutzerimport.Base.Profil profil = Profil(Benutzerimport.Base.ImportTyp.Artikel, "AZ-PR1;Leimholzplatte\n", "_Art__Nr__1", "_Bez_1");
			Benutzerimport.Importklassen.ArtikelImport import = new Benutzerimport.Importklassen.ArtikelImport(profil);
			import.fortgeschritten += (max, erfolg, fehl, schritt, aktion) => { };
			profil.LogEintragAnlegen();
			import.LogMeldungEintragen(import.Scanner(false));
			import.StarteImport();
			File.Delete(profil.AktuellesSkript.TransferdateiPfad);
			int nummer = (int)FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().Kontonummern.MinLiNr + 918;
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			Import.DataSetKlassen.WaWi.WaWiDataSet.LieferantenRow lieferant = ds.Lieferanten.NewLieferantenRow();
			lieferant.Nummer = nummer;
			lieferant.Firma_1 = "Brandner Platten";
			ds.Lieferanten.Rows.Add(lieferant);
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Import_Log"));
			Import.ImportFactorys.WaWi.WaWiImport.ImportLieferanten(ds);
			string währung = db.gettext("SELECT MAX(WaehrungID) FROM waehrung");
			db.nonquery("INSERT INTO lieferantenartikelstamm (VariantenID, LieferantID, WaehrungID, aBestellnummer) SELECT v.VariantenID, k.KundenID, @W, @B FROM varianten v, kunden k "
				+ "WHERE v.aArtikelNummer = @A AND k.Nummer = @N", new Parameter("W", währung), new Parameter("B", "LP-19"), new Parameter("A", "AZ-PR1"), new Parameter("N", nummer));
			Import.DataSetKlassen.WaWi.WaWiDataSet.ArtikelpreiseRow preis = ds.Artikelpreise.NewArtikelpreiseRow();
			preis.Artikelnummer = "AZ-PR1";
			preis.Lieferantennummer = nummer.ToString();
			preis.Einzelpreis = 12.5m;
			ds.Artikelpreise.Rows.Add(preis);
			Import.ImportFactorys.WaWi.WaWiImport.ImportArtikelpreise(ds);

			Assert.Equal(währung + "|0", db.gettext("SELECT CONCAT(r.WaehrungID, '|', r.BelegTyp) FROM rabatte r JOIN lieferantenartikelstamm l ON l.LieferantenArtikelstammID = r.LieferantenartikelID "
				+ "WHERE l.aBestellnummer = @B", new Parameter("B", "LP-19")));
		}

		// Artikel > Import (XML) with "Verkaufseinheit": an existing article without stock takes the imported sales quantity.
		[Fact]
		public void XmlImportChangesTheSalesQuantityOfAnArticleWithoutStock()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			int basis = db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""), new Parameter("fpVKMenge", 1m),
				new Parameter("EKFaktorID", db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m))));
			WaWi.Artikel.Artikelstamm.BasisArtikel basisartikel = WaWi.Artikel.Artikelstamm.Artikel.Load(db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis),
				new Parameter("aArtikelNummer", "IM-1"))).BasisArtikel;
			WaWi.Artikel.Artikelstamm.ImportExportXML.BasisArtikelXML b = (WaWi.Artikel.Artikelstamm.ImportExportXML.BasisArtikelXML)
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(WaWi.Artikel.Artikelstamm.ImportExportXML.BasisArtikelXML));
			b.aVKEinheit = basisartikel.VKEinheit;
			b.fpVKMenge = 5m;
			FieldInfo artikelXML = b.GetType().GetField("ArtikelXML");
			artikelXML.SetValue(b, System.Runtime.Serialization.FormatterServices.GetUninitializedObject(artikelXML.FieldType));

			object hinweise = typeof(WaWi.Artikel.Artikelstamm.ImportExportXML.ArtikelImport).GetMethod("EinheitenZuweisen", Flags)
				.Invoke(new WaWi.Artikel.Artikelstamm.ImportExportXML.ArtikelImport(new System.Data.DataSet()), new object[] { basisartikel, b, 64, false });
			Assert.Equal("", hinweise);
			Assert.Equal(5m, basisartikel.VKMenge);
		}
	}
}
