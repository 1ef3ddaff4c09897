using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The library: the "Neu" row of a mask that takes it out itself, an error in a reload by F5, the
	/// category and structure pickers under Mono, and the category list outside the edit mode; on the first client.
	/// </summary>
	public class BibliothekKategorienTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public BibliothekKategorienTests(MenueFixture Mandant)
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

		/// <summary>
		/// Runs Aktion while a timer answers each modal window: a message box with OK, any other dialog by Wählen (which
		/// answers false while the dialog is not filled yet) or, without Wählen or after 3 s, by Abbrechen. Gives the boxes'
		/// texts and the dialogs' names in turn.
		/// </summary>
		private static List<string> Beantworten(Action Aktion, Func<Form, bool> Wählen = null)
		{
			List<string> texte = new List<string>();
			int versuche = 0;
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
						if (f.GetType().Name == "MessageBoxForm")
						{
							texte.Add(Meldungen.Text(f));
							f.DialogResult = DialogResult.OK;
						}
						else if (Wählen == null || ++versuche > 30 || Wählen(f))
						{
							texte.Add(f.GetType().Name);
							if (f.DialogResult != DialogResult.OK)
								f.DialogResult = DialogResult.Cancel;
						}
				};
				timer.Start();
				Aktion();
			}
			return texte;
		}

		/// <summary>Chooses the node Text in the dialog's tree and presses its OK.</summary>
		private static bool KnotenWählen(Form Dialog, string Text)
		{
			TreeView baum = Dialog.Controls.OfType<TreeView>().Single();
			TreeNode knoten = baum.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).FirstOrDefault(n => n.Text == Text);
			if (knoten == null)
				return false;
			baum.SelectedNode = knoten;
			Dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
			return true;
		}

		private int Schlüssel(int Nummer, string Bezeichnung, int Ort) =>
			Db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", Nummer), new Parameter("aBezeichnung", Bezeichnung),
				new Parameter("eSchluesselart", WindowsControlLibrary.Belege.SchlüsselArt.QuellensteuerGwSt.ID), new Parameter("fpSteuersatz", 0.966m),
				new Parameter("bAktiv", true), new Parameter("SKRNummer", 3), new Parameter("OrtID", Ort));

		/// <summary>A category below the root of the article categories, as the last of its children.</summary>
		private int Warengruppe(string Name)
		{
			int rechts = Convert.ToInt32(Db.getScalar("SELECT rgt FROM kategorien WHERE KategorienID=1"));
			Db.nonquery("UPDATE kategorien SET rgt=@rgt WHERE KategorienID=1", new Parameter("rgt", rechts + 2));
			return Db.InsertValues_ID("kategorien", new Parameter("aBez", Name), new Parameter("lft", rechts), new Parameter("rgt", rechts + 1), new Parameter("root", 1),
				new Parameter("LieferantID", -1), new Parameter("aFullSubPath", "Artikelkategorien/" + Name));
		}

		private static string[] Zeilen(ListView Liste) => Liste.Items.Cast<ListViewItem>().Select(i => i.ListView == Liste ? i.SubItems[1].Text : "ohne Liste").ToArray();

		// Rechnungswesen > Einrichtung > Quellensteuerschlüssel: on a GwSt key with a category, Bearbeiten takes the "Neu" row
		// out and the list redrawn shows the category alone; on a key without one, "Neu" with the free category "Servicios"
		// stores it for the key and shows its row alone (the mask took the "Neu" row out), without a box but the
		// mask's notice of the rate.
		[Fact]
		public void GwStKeyShowsItsCategoryInTheEditMode()
		{
			int ort = Db.InsertValues_ID("ort", new Parameter("aOrt", "Bogota"), new Parameter("aPLZ", "110111"));
			int mit = Schlüssel(1, "ICA Industria", ort), ohne = Schlüssel(2, "ICA Servicios", ort);
			Db.InsertValues("quellenkategorien", new Parameter("aBezeichnung", "Industria"), new Parameter("OrtID", ort), new Parameter("QStID", mit), new Parameter("Nummer", 101));
			int servicios = Db.InsertValues_ID("quellenkategorien", new Parameter("aBezeichnung", "Servicios"), new Parameter("OrtID", ort), new Parameter("QStID", null),
				new Parameter("Nummer", 102), new Parameter("bDienstleistung", true), new Parameter("fpSteuersatz", 1.104m));
			using (var form = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselDialog(mandant.User))
			{
				form.Show();
				var schlüssel = Feld<FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselSuchPanel>(form, "ucSuchPanel").SteuerschlüsselListView;
				EditableListView kategorien = Feld<EditableListView>(form, "lvQStKategorie");
				schlüssel.FindByTag(mit).Selected = true;
				Application.DoEvents();
				Aufrufen(form, "Bearbeiten");
				kategorien.Refresh();
				Assert.Equal(new[] { "Industria" }, Zeilen(kategorien));

				Aufrufen(form, "BearbeitenVerlassen", false);
				schlüssel.FindByTag(ohne).Selected = true;
				Application.DoEvents();
				Aufrufen(form, "Bearbeiten");
				List<string> meldungen = Beantworten(() => kategorien.ExecuteCommand("Neu"), f =>
				{
					ListViewItem zeile = Feld<EditableListView>(f, "lvQStKategorie").Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems[1].Text == "Servicios");
					if (zeile == null)
						return false;
					zeile.Selected = true;
					f.DialogResult = DialogResult.OK;
					return true;
				});
				Assert.Equal(new[] { "QuellenSteuerKategorienDialog", "Der Steuersatz wurde von der Quellenkategorie übernommen." }, meldungen);
				kategorien.Refresh();
				Assert.Equal(new[] { "Servicios" }, Zeilen(kategorien));
				Aufrufen(form, "BearbeitenVerlassen", false);
			}
			Assert.Equal(ohne, Convert.ToInt32(Db.getScalar("SELECT QStID FROM quellenkategorien WHERE QuellenkategorieID=" + servicios)));
		}

		// Lager > Staffeldefinitionen, F5 while the search cannot reach the database: the reload's error goes to the program's
		// handler of the window thread's errors (its box), as a button's shortcut does, instead of out of the key's handling (with
		// no definition chosen F5 no longer fails).
		[Fact]
		public void ErrorOfAReloadByF5GoesToTheProgramsHandler()
		{
			List<Exception> fehler = new List<Exception>();
			ThreadExceptionEventHandler handler = (s, e) => fehler.Add(e.Exception);
			Application.ThreadException += handler;
			try
			{
				using (var form = new WaWi.Artikel.Staffeldefinitionen.StaffeldefinitionenFormular(mandant.User))
				using (DB_Connection weg = new DB_Connection(Db.Database, Datenbank.Server, Datenbank.Port, Datenbank.Benutzer, Datenbank.Passwort))
				{
					form.Show();
					typeof(SuchPanel).GetField("dbConn", Flags).SetValue(Feld<SuchPanel>(form, "staffeldefinitionenSuchPanel"), weg);
					weg.Dispose();
					object[] argumente = { new Message(), Keys.F5 };
					Assert.True((bool)typeof(ZephirBaseForm).GetMethod("ProcessCmdKey", Flags).Invoke(form, argumente));
				}
			}
			finally
			{
				Application.ThreadException -= handler;
			}
			Assert.Single(fehler);
		}

		// Lager > Staffeldefinitionen, Bearbeiten, Warengruppen "Hinzufügen", "Holz" chosen and OK: the assignment is stored
		// and listed; Produktion > Ressourcen > Maschinen, "Typ von" "...", "Fräsen" and OK: the field shows it.
		[Fact]
		public void PickedCategoryAndStructureAreKeptAfterTheDialogCloses()
		{
			int holz = Warengruppe("Holz");
			int definition = Db.InsertValues_ID("staffeldefinition", new Parameter("aNummer", "ST-3"), new Parameter("aBezeichnung", "Holzstaffel"));
			using (var form = new WaWi.Artikel.Staffeldefinitionen.StaffeldefinitionenFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "StaffeldefinitionLaden", definition);
				Aufrufen(form, "Bearbeiten");
				Control anzeige = Feld<Control>(form, "kategorienListenAnzeige1");
				Beantworten(() => Feld<Button>(anzeige, "buHinzufügen").PerformClick(), f => KnotenWählen(f, "Holz"));
				Assert.Equal(new[] { "Holz" }, Feld<ListBox>(anzeige, "lbKategorien").Items.Cast<object>().Select(k => k.ToString()).ToArray());
				Aufrufen(form, "BearbeitenVerlassen", false);
			}
			Assert.Equal(holz, Convert.ToInt32(Db.getScalar("SELECT KategorienID FROM staffeldefinitionkategorienzuordnung WHERE StaffeldefinitionID=" + definition)));

			Db.InsertValues("strukturtyp", new Parameter("aBezeichnung", "Fräsen"), new Parameter("lft", 2), new Parameter("rgt", 3), new Parameter("root", 3), new Parameter("aFullSubPath", "Maschine/Fräsen"));
			Db.nonquery("UPDATE strukturtyp SET rgt=4 WHERE StrukturTypID=3");
			using (var form = new PPS.Ressourcen.MaschinenFormular())
			{
				form.Show();
				var typ = Feld<WindowsControlLibrary.Strukturen.StrukturenPicker>(form.SPanel, "ucTypVon");
				Beantworten(() => Feld<Button>(typ, "buSuchen").PerformClick(), f => KnotenWählen(f, "Fräsen"));
				Assert.EndsWith("Fräsen", typ.tbPath.Text);
			}
		}

		// Lager > Staffeldefinitionen, a definition with the Warengruppe "Metall": outside the edit mode "Entfernen" and
		// "Hinzufügen" store nothing (no dialog); after Bearbeiten "Entfernen" takes the assignment out.
		[Fact]
		public void CategoryListChangesOnlyInTheEditMode()
		{
			int metall = Warengruppe("Metall");
			int definition = Db.InsertValues_ID("staffeldefinition", new Parameter("aNummer", "ST-4"), new Parameter("aBezeichnung", "Metallstaffel"));
			Db.InsertValues("staffeldefinitionkategorienzuordnung", new Parameter("KategorienID", metall), new Parameter("StaffeldefinitionID", definition));
			string zählen = "SELECT COUNT(*) FROM staffeldefinitionkategorienzuordnung WHERE StaffeldefinitionID=" + definition;
			using (var form = new WaWi.Artikel.Staffeldefinitionen.StaffeldefinitionenFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "StaffeldefinitionLaden", definition);
				Control anzeige = Feld<Control>(form, "kategorienListenAnzeige1");
				Feld<ListBox>(anzeige, "lbKategorien").SelectedIndex = 0;
				List<string> dialoge = Beantworten(() =>
				{
					Feld<Button>(anzeige, "buEntfernen").PerformClick();
					Feld<Button>(anzeige, "buHinzufügen").PerformClick();
				});
				Assert.Empty(dialoge);
				Assert.Equal(1, Convert.ToInt32(Db.getScalar(zählen)));

				Aufrufen(form, "Bearbeiten");
				Feld<ListBox>(anzeige, "lbKategorien").SelectedIndex = 0;
				Feld<Button>(anzeige, "buEntfernen").PerformClick();
				Assert.Equal(0, Convert.ToInt32(Db.getScalar(zählen)));
				Aufrufen(form, "BearbeitenVerlassen", false);
			}
		}
	}
}
