using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence: the Unternehmensstruktur's drag and drop, the Kasse's
	/// session dialog and Intrastat's "Positionen erzeugen" store nothing without the right their mask's button asks; with
	/// the right given by hand they work (the drag now on the first client too). Records the licence keeps Neu from making
	/// are put in by SQL.
	/// </summary>
	public class LizenzStrukturKasseIntrastatTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public LizenzStrukturKasseIntrastatTests(MenueFixture Mandant)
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

		/// <summary>The texts of the boxes the step opens (each answered OK).</summary>
		private static List<string> Boxen(Action Schritt)
		{
			List<string> boxen = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			{
				wache.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						boxen.Add(f.GetType().Name == "MessageBoxForm" ? Meldungen.Text(f) : f.GetType().Name);
						f.DialogResult = DialogResult.OK;
					}
				};
				wache.Start();
				Schritt();
			}
			return boxen;
		}

		// Management > Unternehmensstruktur: without the right of Bearbeiten the tree takes no drop; with it a Bereich
		// dropped onto another moves below it on the first client, whose root is no Niederlassung (it boxed "Object
		// reference not set to an instance of an object" and moved nothing).
		[Fact]
		public void CompanyStructureDragMovesABereichOnlyWithTheRight()
		{
			using (UnternehmensstrukturFormular anlegen = new UnternehmensstrukturFormular(true, false, false))
			{
				anlegen.suchPanel.treeBereiche.InsertNode("Einkauf BP2", 0);
				anlegen.suchPanel.treeBereiche.InsertNode("Lager BP2", 0);
			}
			string darunter = "SELECT COUNT(*) FROM bereiche a JOIN bereiche b ON a.lft > b.lft AND a.rgt < b.rgt WHERE a.aBez LIKE '%Einkauf BP2%' AND b.aBez LIKE '%Lager BP2%'";
			using (UnternehmensstrukturFormular form = new UnternehmensstrukturFormular())
			{
				form.Show();
				BereicheTreeView baum = form.suchPanel.treeBereiche;
				Assert.False(baum.AllowDrop);

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				Assert.True(baum.AllowDrop);
				TreeNode quelle = baum.Nodes.Cast<TreeNode>().Single(n => n.Text == "Einkauf BP2");
				TreeNode ziel = baum.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lager BP2");
				Point punkt = baum.PointToScreen(new Point(ziel.Bounds.X + 2, ziel.Bounds.Y + 2));
				Assert.Empty(Boxen(() => Aufrufen(baum, "OnDragDrop", new DragEventArgs(new DataObject(quelle), 0, punkt.X, punkt.Y, DragDropEffects.Move, DragDropEffects.Move))));
				Assert.Equal("Einkauf BP2", ziel.Nodes.Cast<TreeNode>().Single().Text);
			}
			Assert.Equal(1, Convert.ToInt32(Db.getScalar(darunter)));
		}

		// Verkauf > Kasse: a cash book without an open sheet gets no new sheet (kassenblatt row) without the right of
		// Kassenbuchung's "Neues Kassenblatt" (a box, no session); with it the session is a new sheet, which is then taken
		// as the open sheet without the right.
		[Fact]
		public void TillSessionMakesANewSheetOnlyWithTheRight()
		{
			int konto = Convert.ToInt32(Db.getScalar("SELECT SachKontoID FROM sachkonto WHERE Nummer=1000 AND SKRNummer=3"));
			int buch = Db.InsertValues_ID("kassenbuch", new Parameter("Nummer", 39), new Parameter("aBezeichnung", "Kasse BP3"), new Parameter("KontoID", konto),
				new Parameter("JahrID", Db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter")));
			string blätter = "SELECT COUNT(*) FROM kassenblatt WHERE KassenbuchID=" + buch;
			Func<BelegeModul.Kasse.KassensitzungEröffnenDlg> dialog = () => new BelegeModul.Kasse.KassensitzungEröffnenDlg { Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, buch) };
			int sitzung;
			using (BelegeModul.Kasse.KassensitzungEröffnenDlg dlg = dialog())
			{
				bool eröffnet = true;
				Assert.Equal(new[] { "Sie haben nicht die nötigen Rechte für diese Funktion." }, Boxen(() => eröffnet = dlg.SitzungEröffnen()));
				Assert.False(eröffnet);
				Assert.Null(dlg.Kassensitzung);
				Assert.Equal(0, Convert.ToInt32(Db.getScalar(blätter)));

				typeof(BelegeModul.Kasse.KassensitzungEröffnenDlg).GetField("kassenbuchungRecht", Flags).SetValue(dlg, new DatensatzPermSet("2A", CallaTia.LizenzTyp.Init, false));
				Assert.True(dlg.SitzungEröffnen());
				sitzung = dlg.Kassensitzung.ID;
			}
			using (BelegeModul.Kasse.KassensitzungEröffnenDlg dlg = dialog())
			{
				Assert.True(dlg.SitzungEröffnen());
				Assert.Equal(sitzung, dlg.Kassensitzung.ID);
			}
			Assert.Equal(1, Convert.ToInt32(Db.getScalar(blätter)));
		}

		// Logistik > Intrastat with the right: "Positionen erzeugen" does nothing in the edit mode, as the first commit
		// (after Bearbeiten it wrote the report's line and bIntraGemeldet at once; after Neu it boxed).
		[Fact]
		public void IntrastatPositionsAreNotMadeInTheEditMode()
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
			string stand = "SELECT CONCAT((SELECT COUNT(*) FROM intrastatmeldungspositionen), '/', bIntraGemeldet) FROM einkaufartikelpositionen WHERE EinkaufArtikelPositionenID=" + pos;
			using (Logistik.Intrastat.IntrastatFormular form = new Logistik.Intrastat.IntrastatFormular(mandant.User))
			{
				form.Show();
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Feld<ListView>(form, "lvMeldungen").Items.Cast<ListViewItem>().Single(z => Equals(z.Tag, meldung)).Selected = true;
				List<string> boxen = Boxen(() =>
				{
					Aufrufen(form, "Bearbeiten");
					Assert.True(Feld<bool>(form, "editiermodus"));
					Aufrufen(form, "btPositionen_Click", null, EventArgs.Empty);
					Aufrufen(form, "VerwerfenAusführen");
					Aufrufen(form, "Neu");
					Aufrufen(form, "btPositionen_Click", null, EventArgs.Empty);
					Aufrufen(form, "VerwerfenAusführen");
				});
				Assert.Empty(boxen);
			}
			Assert.Equal("0/0", Convert.ToString(Db.getScalar(stand)));
		}
	}
}
