using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Organisationseinheiten;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>Client database of the production areas' tests (Produktion > Ressourcen > Werkbereiche).</summary>
	public sealed class WerkbereichFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_wbtest");

		public WerkbereichFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			Anmelden();
			// the company (unit 0, level 1, not shown) holds the areas shown in the tree
			int firma = Db.InsertValues_ID("bereiche", new Parameter("aBez", "Firma"), new Parameter("lft", 1), new Parameter("rgt", 100));
			Db.nonquery("UPDATE bereiche SET BereicheID=0 WHERE BereicheID=@id", new Parameter("id", firma));
			Db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			Db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Werkbereich-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			Db.InsertValues("bereichetyp", new Parameter("aBezeichnung", "Werkbereich"));
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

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

	public class WerkbereichTests : IClassFixture<WerkbereichFixture>
	{
		private readonly WerkbereichFixture mandant;

		public WerkbereichTests(WerkbereichFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private static object Aufrufen(object form, string name, params object[] args)
		{
			Type[] typen = args.Select(a => a.GetType()).ToArray();
			MethodInfo m = null;
			for (Type t = form.GetType(); m == null && t != null; t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typen, null);
			return m.Invoke(form, args);
		}

		/// <summary>A production area (werkbereich row) with its unit in the company tree (bereiche row).</summary>
		private int[] Bereich(string nummer, int lft, bool standard)
		{
			int wb = mandant.Db.InsertValues_ID("werkbereich", new Parameter("aWerkBereichNummer", nummer), new Parameter("aMatchCode", nummer),
				new Parameter("dateErstelltAm", DateTime.Today), new Parameter("bStandardwerkbereich", standard));
			int anschrift = mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Karlsruhe"));
			int b = mandant.Db.InsertValues_ID("bereiche", new Parameter("aBez", "Halle " + nummer), new Parameter("WerkbereichID", wb), new Parameter("AnschriftID", anschrift),
				new Parameter("lft", lft), new Parameter("rgt", lft + 1));
			return new[] { wb, b };
		}

		private static TreeNode Knoten(TreeNodeCollection nodes, int id)
		{
			foreach (TreeNode n in nodes)
			{
				if (n.Tag is int && (int)n.Tag == id)
					return n;
				TreeNode k = Knoten(n.Nodes, id);
				if (k != null)
					return k;
			}
			return null;
		}

		// Produktion > Ressourcen > Werkbereiche: the area is listed in the tree, shown when picked, and what is
		// entered in the mask is saved to werkbereich and bereiche.
		[Fact]
		public void AreaPickedInTreeIsShownAndSaved()
		{
			int[] ids = Bereich("WB-A", 2, true);
			using (WerkbereichFormular form = new WerkbereichFormular())
			{
				form.Show();
				WerkbereichSuchPanel panel = Feld<WerkbereichSuchPanel>(form, "ucSuchPanel");
				TreeNode node = Knoten(panel.treeBereiche.Nodes, ids[1]);
				Assert.NotNull(node);
				panel.treeBereiche.SelectedNode = node;
				Assert.Equal("WB-A", Feld<Control>(form, "tbNummer").Text);
				Assert.Equal("Halle WB-A", Feld<Control>(form, "tbBezeichnung").Text);
				Aufrufen(form, "Bearbeiten");
				Feld<Control>(form, "tbMatchCode").Text = "HALLE-A";
				Feld<Control>(form, "tbBezeichnung").Text = "Montagehalle";
				form.aktBereich.SetModified();
				Aufrufen(form, "Editiermodus", true);
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal("HALLE-A", mandant.Db.getScalar("SELECT aMatchCode FROM werkbereich WHERE WerkBereichID=@id", new Parameter("id", ids[0])));
			Assert.Equal("Montagehalle", new PersonalModul.Unternehmensstruktur.Bereich(ids[1]).Bezeichnung);
		}

		// The default area keeps its flag: unticking "Standardwerkbereich" on it is refused and nothing is saved.
		[Fact]
		public void DefaultAreaCannotLoseItsFlag()
		{
			int[] ids = Bereich("WB-S", 10, true);
			using (WerkbereichFormular form = new WerkbereichFormular())
			{
				form.Show();
				WerkbereichSuchPanel panel = Feld<WerkbereichSuchPanel>(form, "ucSuchPanel");
				panel.treeBereiche.SelectedNode = Knoten(panel.treeBereiche.Nodes, ids[1]);
				Aufrufen(form, "Bearbeiten");
				Feld<CheckBox>(form, "cbStandardwerkbereich").Checked = false;
				Feld<Control>(form, "tbMatchCode").Text = "GEAENDERT";
				form.aktBereich.SetModified();
				Aufrufen(form, "Editiermodus", true);
				Assert.False((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT bStandardwerkbereich FROM werkbereich WHERE WerkBereichID=@id", new Parameter("id", ids[0]))));
			Assert.Equal("WB-S", mandant.Db.getScalar("SELECT aMatchCode FROM werkbereich WHERE WerkBereichID=@id", new Parameter("id", ids[0])));
		}

		// Produktion > Ressourcen > Werkbereiche with no area picked (as the mask opens, before the tree picks its first
		// area): the mask's fields are empty, and after a right click in the resource list Löschen stays off.
		[Fact]
		public void NoAreaPickedShowsEmptyMaskAndNoDelete()
		{
			Bereich("WB-L", 30, false);
			using (WerkbereichFormular form = new WerkbereichFormular())
			{
				WerkbereichSuchPanel panel = Feld<WerkbereichSuchPanel>(form, "ucSuchPanel");
				Assert.Null(form.aktBereich);
				Assert.Equal("", Feld<Control>(form, "tbNummer").Text);
				Assert.Equal("", Feld<Control>(form, "riBeschreibung").Text);
				typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("KontextmenüVorbereiten", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { panel.LvRessourcen });
				Assert.False(Feld<ToolStripItem>(form, "tsLöschen").Enabled);
			}
		}

		// An area is found only through its unit in the company tree: a werkbereich row without a bereiche row
		// (as a tool's screen meets it) is "nicht gefunden".
		[Fact]
		public void AreaWithoutUnitIsNotFound()
		{
			int wb = mandant.Db.InsertValues_ID("werkbereich", new Parameter("aWerkBereichNummer", "WB-OHNE"), new Parameter("dateErstelltAm", DateTime.Today));
			Assert.ThrowsAny<Exception>(() => new Werkbereich(wb));
			int[] ids = Bereich("WB-MIT", 20, false);
			Assert.Equal("WB-MIT", new Werkbereich(ids[0]).Nummer);
		}

		// Produktion > Ressourcen > Maschinen: a machine loaded and saved without its area being read keeps its area
		// (Save wrote the unloaded field, NULL).
		[Fact]
		public void MachineSavedKeepsItsArea()
		{
			int[] ids = Bereich("WB-M", 40, false);
			// the root of the machines' type tree, as every client has it
			mandant.Db.InsertValues("strukturtyp", new Parameter("StrukturTypID", 3), new Parameter("aBezeichnung", "Maschine"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 3));
			int kopf = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("TypID", 3), new Parameter("aNummer", "M-WB"), new Parameter("aBezeichnung", "Drehbank"),
				new Parameter("dateAngelegtAm", DateTime.Today), new Parameter("WerkbereichID", ids[0]));
			int detail = mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m));
			int maschine = mandant.Db.InsertValues_ID("maschine", new Parameter("RessourcenHeaderID", kopf), new Parameter("DETAILID", detail), new Parameter("bArchiv", 0));
			mandant.Db.nonquery("UPDATE ressourcenheader SET RessourcenID=@m WHERE RessourcenHeaderID=@k", new Parameter("m", maschine), new Parameter("k", kopf));
			PPS.Ressourcen.Maschinen.Maschine m = new PPS.Ressourcen.Maschinen.Maschine(maschine);
			m.QueryEditmode();
			m.Save();
			m.LeaveEditmode();
			Assert.Equal(ids[0], Convert.ToInt32(mandant.Db.getScalar("SELECT WerkbereichID FROM ressourcenheader WHERE RessourcenHeaderID=@k", new Parameter("k", kopf))));
		}
	}
}
