using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Lager > Artikel on the first client (its article presets, base article 1): the mask's own steps behind the
	/// licence check of its buttons (Neu, Speichern, Kopieren, Löschen, Verwerfen).
	/// </summary>
	public class ArtikelMaskeTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public ArtikelMaskeTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			// a new article takes the bookkeeping's tax keys and collective accounts (Rechnungswesen > Einrichtung: the first
			// client's defaults, saved as set up)
			DB_Connection db = mandant.User.Datenbankverbindung;
			if (Convert.ToInt32(db.getScalar("SELECT bEingerichtet FROM fibuparameter")) == 0)
			{
				db.nonquery("UPDATE fibuparameter SET bEingerichtet=1");
				foreach (FieldInfo f in typeof(FiBuModul.FiBuEinrichtung.FiBuParameter).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsValueType)
						f.SetValue(null, null);
			}
		}

		private static object Aufrufen(Form form, string name, params object[] argumente)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argumente.Length);
				if (m != null)
					return m.Invoke(form, argumente);
			}
			throw new MissingMethodException(name);
		}

		private object Wert(string sql, string nummer)
		{
			return mandant.User.Datenbankverbindung.getScalar(sql, new Parameter("n", nummer));
		}

		// A new article typed into the mask is saved with its default variant, purchase and first sales price, then edited; its copy
		// gets a variant of its own (the storage tab shows the saved one's places); deleting the copy takes its rows away and leaves the first.
		[Fact]
		public void NewArticleIsSavedCopiedAndDeleted()
		{
			string nummer = "A-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (ArtikelFormular form = new ArtikelFormular(false, "", "", false, false, 0))
			{
				form.Show();
				Aufrufen(form, "Neu");
				form.tbArtikelnummer.Text = nummer;
				form.tbBezeichnung.Text = "Schraube M8";
				form.tbEK.Value = 12.5m;
				form.dgVerkaufspreise.Table.Rows[0]["Preis"] = 19.9m;
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.Equal("Schraube M8", Wert("SELECT aBez FROM varianten WHERE aArtikelNummer=@n", nummer));
				Assert.Equal(12.5m, Convert.ToDecimal(Wert("SELECT fpEKPManuell FROM varianten WHERE aArtikelNummer=@n", nummer)));
				Assert.Equal(19.9m, Convert.ToDecimal(Wert("SELECT fpPL1 FROM varianten WHERE aArtikelNummer=@n", nummer)));
				int basis = Convert.ToInt32(Wert("SELECT BasisArtikelID FROM varianten WHERE aArtikelNummer=@n", nummer));
				Assert.True(basis > 1);
				Aufrufen(form, "Bearbeiten");
				form.tbBezeichnung.Text = "Schraube M8 verzinkt";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.Equal("Schraube M8 verzinkt", Wert("SELECT aBez FROM varianten WHERE aArtikelNummer=@n", nummer));
				((TabControl)typeof(ArtikelFormular).GetField("tcFormular", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).SelectedIndex = 1;

				Aufrufen(form, "ArtikelKopieren", false, false, false);
				form.tbArtikelnummer.Text = nummer + "K";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				int kopie = Convert.ToInt32(Wert("SELECT BasisArtikelID FROM varianten WHERE aArtikelNummer=@n", nummer + "K"));
				Assert.NotEqual(basis, kopie);
				Assert.Equal("Schraube M8 verzinkt", Wert("SELECT aBez FROM varianten WHERE aArtikelNummer=@n", nummer + "K"));

				Aufrufen(form, "ArtikelLöschen", false);
				Assert.Null(Wert("SELECT VariantenID FROM varianten WHERE aArtikelNummer=@n", nummer + "K"));
				Assert.Equal(0, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM basisartikel WHERE BasisArtikelID=" + kopie)));
				Assert.NotNull(Wert("SELECT VariantenID FROM varianten WHERE aArtikelNummer=@n", nummer));
			}
		}

		// Lager > Artikel, context entry "Archivstatus umschalten" of the search list: the loaded article goes into the
		// archive and, chosen again, comes out of it (with the right to edit, given by hand: no licence here).
		[Fact]
		public void ArchiveStatusToggles()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			int basis = db.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", 1), new Parameter("fpVKMenge", 1m), new Parameter("VkEinheitID", 32),
				new Parameter("PPSEinheitID", 32), new Parameter("fpFaktorVKzuPPS", 1m), new Parameter("dateAngelegt", DateTime.Now));
			db.InsertValues("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "AR-" + basis), new Parameter("aBez", "Archivartikel"));
			using (ArtikelFormular form = new ArtikelFormular(false, "", "", false, false, basis))
			{
				form.Show();
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				MethodInfo archivieren = typeof(ArtikelSuchPanel).GetMethod("miArchivieren_Click", BindingFlags.Instance | BindingFlags.NonPublic);
				archivieren.Invoke(form.Suchpanel, new object[] { null, EventArgs.Empty });
				Assert.True(Convert.ToBoolean(db.getScalar("SELECT bArchiv FROM basisartikel WHERE BasisArtikelID=" + basis)));
				archivieren.Invoke(form.Suchpanel, new object[] { null, EventArgs.Empty });
				Assert.False(Convert.ToBoolean(db.getScalar("SELECT bArchiv FROM basisartikel WHERE BasisArtikelID=" + basis)));
			}
		}

		// An empty article number is refused with the mask's message; throwing the new article away removes its rows.
		[Fact]
		public void EmptyNumberIsRefused()
		{
			int meldungen = 0, vorher = Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM basisartikel"));
			using (Timer schließer = new Timer { Interval = 100 })
			using (ArtikelFormular form = new ArtikelFormular(false, "", "", false, false, 0))
			{
				schließer.Tick += (o, e) =>
				{
					foreach (Form offen in Application.OpenForms)
						if (offen.GetType().Name.Contains("MessageBox"))
						{
							meldungen++;
							offen.Close();
							return;
						}
				};
				schließer.Start();
				form.Show();
				Aufrufen(form, "Neu");
				form.tbArtikelnummer.Text = "";
				Assert.False((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.Equal(1, meldungen);
				Assert.True(form.IsEditiermodus);
				Aufrufen(form, "VerwerfenAusführen");
				Assert.False(form.IsEditiermodus);
			}
			Assert.Equal(vorher, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM basisartikel")));
		}

		// A sales price's margin emptied by the user counts as 0: the price is recalculated as for margin 0.
		[Fact]
		public void EmptiedMarginCountsAsZero()
		{
			using (ArtikelFormular form = new ArtikelFormular(false, "", "", false, false, 0))
			{
				form.Show();
				Aufrufen(form, "Neu");
				form.tbEK.Value = 10m;
				System.Data.DataRow zeile = form.dgVerkaufspreise.Table.Rows[0];
				zeile["Marge"] = 0m;
				form.dgVerkaufspreise.UpdateRowVonMarge(zeile);
				object preis = zeile["Preis"];
				zeile["Marge"] = 50m;
				form.dgVerkaufspreise.UpdateRowVonMarge(zeile);
				zeile["Marge"] = DBNull.Value;
				form.dgVerkaufspreise.UpdateRowVonMarge(zeile);
				Assert.Equal(preis, zeile["Preis"]);
				Aufrufen(form, "VerwerfenAusführen");
			}
		}
	}
}
