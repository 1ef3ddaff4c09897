using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Stammdaten.Länder;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The tool bar of the record masks (ZephirBaseForm / ZephirBaseForm2): it spans the mask's top above the search
	/// panel, the details stand right of the search, and the shortcuts of its tool tips run the enabled buttons only.
	/// On the countries mask (Datei > Stammdaten > Länder), on a client database of its own.
	/// </summary>
	public class MaskenLeisteTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_leiste");
		private readonly User user;

		public MaskenLeisteTests()
		{
			db.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"));
			db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1));
			db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			db.Conn.InsertValues("landart", new Parameter("LandArtID", 1), new Parameter("aBezeichnung", "EU"));
			db.Conn.InsertValues("landregion", new Parameter("LandRegionID", 1), new Parameter("aBezeichnung", "Europa"));
			db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 2), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"));
			db.Conn.InsertValues("bundeslandbezeichnung", new Parameter("BundeslandBezeichnungID", 1), new Parameter("aBezeichnungEinzahl", "Bundesland"), new Parameter("aBezeichnungMehrzahl", "Bundesländer"));
			user = new User(db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			db.Dispose();
		}

		private static T Feld<T>(Form form, string name) where T : class
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return (T)f.GetValue(form);
			}
			return (T)(object)form.Controls.Find(name, true)[0];
		}

		private static bool Taste(Form form, Keys taste)
		{
			Message m = new Message();
			object[] args = { m, taste };
			return (bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
		}

		[Fact]
		public void SortedComboBoxKeepsEachTextWithItsValue()
		{
			db.Conn.InsertValues("landart", new Parameter("LandArtID", 3), new Parameter("aBezeichnung", "Drittland"));
			ZephirDBComboBox cob = new ZephirDBComboBox { Nulldatensatzzulassen = false, Sorted = true, Query = "SELECT LandArtID,aBezeichnung FROM landart ORDER BY LandArtID" };
			using (Form form = new Form())
			{
				form.Controls.Add(cob);
				cob.Fill();
				cob.SelectedIndex = 0;
				Assert.Equal("Drittland", cob.Text);
				Assert.Equal(3, Convert.ToInt32(cob.SelectedValue));
			}
		}

		/// <summary>A mask without licence type: every button its state allows.</summary>
		private sealed class Maske : WindowsControlLibrary.Base.ZephirBaseForm3
		{
			public bool Gespeichert;

			public Maske()
			{
				TabControl tabs = new TabControl { Dock = DockStyle.Fill };
				tabs.TabPages.Add(new TabPage("Allgemein"));
				Controls.Add(tabs);
				InitZephirBaseClass(null, tabs, false);
			}

			protected override bool Speichern()
			{
				Gespeichert = true;
				return true;
			}
		}

		/// <summary>A tool bar mask that inserts a button of its own into the base's bar, as the program's masks do.</summary>
		private sealed class LeistenMaske : WindowsControlLibrary.ZephirBaseForm
		{
			public readonly ToolBarButton Eigener = new ToolBarButton("Eigener");
			public ToolBarButton Geklickt;

			public LeistenMaske()
			{
				InitZephirBaseClass(null, null, false);
				toolBar.Buttons.Insert(2, Eigener);
			}

			public ToolBar Leiste => toolBar;

			protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
			{
				Geklickt = e.Button;
				base.OnToolbarButtonClick(e);
			}
		}

		// Mono's Buttons.Insert left the button off its bar (no Parent, empty rectangle: not drawn, not clickable): a button
		// inserted while the mask is built, or later, stands on the base's bar and a click on it reaches the mask.
		[Fact]
		public void InsertedButtonsStandOnTheBarAndClick()
		{
			using (LeistenMaske form = new LeistenMaske())
			{
				form.Show();
				Application.DoEvents();
				ToolBarButton später = new ToolBarButton("Später");
				form.Leiste.Buttons.Insert(4, später);
				foreach (ToolBarButton b in new[] { form.Eigener, später })
				{
					Assert.Same(form.Leiste, b.Parent);
					Assert.False(b.Rectangle.IsEmpty);
					System.Drawing.Point mitte = new System.Drawing.Point(b.Rectangle.X + b.Rectangle.Width / 2, b.Rectangle.Y + b.Rectangle.Height / 2);
					foreach (string schritt in new[] { "OnMouseDown", "OnMouseUp" })
						typeof(Control).GetMethod(schritt, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.Leiste, new object[] { new MouseEventArgs(MouseButtons.Left, 1, mitte.X, mitte.Y, 0) });
					Assert.Same(b, form.Geklickt);
				}
			}
		}

		[Fact]
		public void ShortcutsRunTheirEnabledButtons()
		{
			using (Maske form = new Maske())
			{
				form.Show();
				Application.DoEvents();
				Assert.Equal(0, Feld<ToolStrip>(form, "toolStripBase").Top);
				Assert.True(Taste(form, Keys.Control | Keys.N));
				Assert.True(form.IstImEditiermodus);
				Assert.True(Taste(form, Keys.Control | Keys.S));
				Assert.True(form.Gespeichert);
				Assert.False(form.IstImEditiermodus);
			}
		}

		[Fact]
		public void BarSpansTheTopAndLicencedButtonsStayOffWithoutKey()
		{
			using (LänderFormular form = new LänderFormular())
			{
				form.Size = new System.Drawing.Size(1000, 700);
				form.Show();
				Application.DoEvents();
				ToolStrip leiste = Feld<ToolStrip>(form, "toolStripBase");
				Control suche = Feld<Control>(form, "ucSuchPanel");
				Panel details = Feld<Panel>(form, "panelDetails");
				Assert.Equal(0, leiste.Top);
				Assert.Equal(form.ClientSize.Width, leiste.Width);
				Assert.True(suche.Top >= leiste.Bottom && details.Top >= leiste.Bottom);
				Assert.Equal(form.ClientSize.Width, details.Right);
				Assert.True(details.Left >= suche.Right && details.Width > 0);

				// the mask belongs to LizenzTyp.Standard, which no key holds here: Neu stays off, and so does Ctrl+N
				Assert.False(Feld<ToolStripItem>(form, "tsNeu").Enabled);
				Taste(form, Keys.Control | Keys.N);
				Assert.False(form.IstImEditiermodus);
			}
		}
	}
}
