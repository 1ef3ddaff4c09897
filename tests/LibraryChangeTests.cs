using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul;
using PersonalModul.Arbeitszeiterfassung;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// What the library's controls count as a change of the mask's record, and what their drop-down lists do with Escape and
	/// Enter, on the first client's masks.
	/// </summary>
	public class LibraryChangeTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public LibraryChangeTests(MenueFixture Mandant)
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

		private static bool Drücken(Form Maske, string Knopf)
		{
			return (bool)typeof(ZephirBaseForm).GetMethod("SchaltflächeDrücken", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Maske, new object[] { Knopf });
		}

		private static Control Fokus(Control Container)
		{
			foreach (Control c in Container.Controls)
			{
				Control f = c.Focused ? c : Fokus(c);
				if (f != null)
					return f;
			}
			return null;
		}

		private object Wert(string Sql) => mandant.User.Datenbankverbindung.getScalar(Sql);

		// Lager > Bestandsabgleich Kardex > Einrichtung, Bearbeiten: Lager 1 typed, Speichern stores its place; then Bearbeiten,
		// Lagerplatz "..." > Hilfslager's Wareneingangslager > OK alone, F2 stores that area's place
		[Fact]
		public void PlacePickedBySearchAloneIsSaved()
		{
			// the set-up is kept in a static of its first loader (another class's client): this client's is read anew
			typeof(WaWi.ImportExport.Kardex.MsSQLEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			using (WaWi.ImportExport.Kardex.MsSQLEinrichtungsFormular form = new WaWi.ImportExport.Kardex.MsSQLEinrichtungsFormular(mandant.User))
			using (Timer timer = new Timer { Interval = 200 })
			{
				form.Show();
				LagerPicker picker = Feld<LagerPicker>(form, "uclagerPicker");
				Assert.True(Drücken(form, "Bearbeiten"));
				TextBox nummer = Feld<TextBox>(picker, "tbNummer");
				nummer.Focus();
				nummer.Text = "1";
				Assert.True(Drücken(form, "Speichern"));
				Assert.Equal(1, Convert.ToInt32(Wert("SELECT LagerplatzID FROM postgresqlverbindung")));

				Assert.True(Drücken(form, "Bearbeiten"));
				timer.Tick += delegate
				{
					foreach (LagerFormular lager in Application.OpenForms.OfType<LagerFormular>().Where(f => f.Visible).ToList())
					{
						timer.Stop();
						TreeView baum = Feld<TreeView>(lager, "tvLager");
						baum.SelectedNode = baum.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
							.Single(n => n.Tag is LagerBereich && ((LagerBereich)n.Tag).ID == 2);
						lager.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				Feld<Button>(picker, "buSuchen").PerformClick();
				// F2 pressed next goes to the control that has the focus
				Control fokus = Fokus(form);
				Assert.NotNull(fokus);
				typeof(TermineTests).GetMethod("Taste", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { fokus, Keys.F2 });
				Assert.Equal(Convert.ToInt32(Wert("SELECT LagerplatzID FROM lagerplatz WHERE LagerbereichID=2 AND bDefault=1")),
					Convert.ToInt32(Wert("SELECT LagerplatzID FROM postgresqlverbindung")));
			}
		}

		// Lager > Bestandsabgleich Kardex > Einrichtung outside the edit mode: the place's "..." is off and F4 in its number field
		// is the mask's Bearbeiten; Verkauf > Belegautomation > Kommissionierliste: the customer filter takes typing and "..."
		[Fact]
		public void PickerIsProtectedWithItsMask()
		{
			typeof(WaWi.ImportExport.Kardex.MsSQLEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			using (WaWi.ImportExport.Kardex.MsSQLEinrichtungsFormular form = new WaWi.ImportExport.Kardex.MsSQLEinrichtungsFormular(mandant.User))
			{
				form.Show();
				LagerPicker picker = Feld<LagerPicker>(form, "uclagerPicker");
				Assert.False(Feld<Button>(picker, "buSuchen").Enabled);
				TextBox nummer = Feld<TextBox>(picker, "tbNummer");
				nummer.Focus();
				typeof(TermineTests).GetMethod("Taste", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { nummer, Keys.F4 });
				Assert.True(form.IstImEditiermodus);
				Assert.True(Feld<Button>(picker, "buSuchen").Enabled);
				form.Close();
			}
			using (WaWi.Belege.Kommissionierlisten.KommissionierlisteFormular form = new WaWi.Belege.Kommissionierlisten.KommissionierlisteFormular())
			{
				form.Show();
				Control kunde = Feld<Control>(form, "pickKunde");
				Assert.False(Feld<TextBox>(kunde, "tbNummer").ReadOnly);
				Assert.True(Feld<Button>(kunde, "buSuchen").Enabled);
			}
		}

		// Personal > Schichtplanung > Schichtmodell: a calendar in edit mode, tab Übersicht, Bearbeiten lit (as the mask lights it for
		// a chosen row; the licence's part set by hand) and pressed: no reload into tab Definition, its number stays protected
		[Fact]
		public void BearbeitenInEditModeKeepsTheCalendarsProtection()
		{
			Betriebskalender.Betriebskalendar.Betriebskalendar kalender = new Betriebskalender.Betriebskalendar.Betriebskalendar { Bezeichnung = "Frueh" };
			kalender.Save();
			kalender.LeaveEditmode();
			using (Betriebskalender.Betriebskalendar.BetriebskalendarFormular form = new Betriebskalender.Betriebskalendar.BetriebskalendarFormular(mandant.User))
			{
				form.Show();
				Betriebskalender.Betriebskalendar.BetriebskalendarlSuchPanel panel = Feld<Betriebskalender.Betriebskalendar.BetriebskalendarlSuchPanel>(form, "betriebskalendarSuchPanel1");
				panel.SucheBeginnen();
				panel.BetriebskalendarListView.Items.Cast<ListViewItem>().First(i => (int)i.Tag == kalender.ID).Selected = true;
				ToolBarButton bearbeiten = Feld<ToolBarButton>(form, "buBearbeiten");
				bearbeiten.Enabled = true;
				Assert.True(Drücken(form, "Bearbeiten"));
				Assert.True(Feld<ZephirTextBox>(form, "tbNummer").Protected);
				TabControl reiter = Feld<TabControl>(form, "tcFormular");
				reiter.SelectedTab = Feld<TabPage>(form, "tabPageUebersicht");
				bearbeiten.Enabled = true;
				Assert.True(Drücken(form, "Bearbeiten"));
				Assert.Same(Feld<TabPage>(form, "tabPageUebersicht"), reiter.SelectedTab);
				Assert.True(Feld<ZephirTextBox>(form, "tbNummer").Protected);
				form.Close();
			}
		}

		// Rechnungswesen > Anlagenbuchhaltung, an asset chosen, Bearbeiten, Speichern: Neu is on again (the mask's UpdateButtons
		// never sets Neu, and it stayed grey from the edit mode until the mask was reopened)
		[Fact]
		public void NewIsOnAgainAfterAnAssetIsEditedAndSaved()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			if (Convert.ToInt32(Wert("SELECT COUNT(*) FROM abuparameter")) == 0)
				db.InsertValues("abuparameter", new Parameter("AbuParameterID", 1), new Parameter("fpBetragGwg", 800m), new Parameter("fpAfaDegressiv", 25m));
			if (Convert.ToInt32(Wert("SELECT COUNT(*) FROM anlagenkategorien WHERE KategorieID = 2")) == 0)
			{
				db.nonquery("UPDATE anlagenkategorien SET rgt = 4 WHERE KategorieID = 1");
				db.InsertValues("anlagenkategorien", new Parameter("KategorieID", 2), new Parameter("KategorieNr", 1), new Parameter("aKategorieName", "Werkstatt"),
					new Parameter("lft", 2), new Parameter("rgt", 3), new Parameter("root", 1),
					new Parameter("AnlageKontoID", Wert("SELECT SachKontoID FROM sachkonto WHERE Nummer = 1000 AND SKRNummer = 3")),
					new Parameter("AbschrKontoID", Wert("SELECT SachKontoID FROM sachkonto WHERE Nummer = 2150 AND SKRNummer = 3")));
			}
			typeof(AnlagenBuchhaltung.AbuEinrichtung.AbuParameter).GetField("staticParameter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			int id = db.InsertValues_ID("anlagegut", new Parameter("KategorieID", 2), new Parameter("aInventarNr", "A-400"), new Parameter("aBezeichnung", "Werkbank"),
				new Parameter("fpEinkaufspreis", 1000m), new Parameter("dateKaufdatum", new DateTime(2026, 1, 10)), new Parameter("Nutzungsdauer", 4));
			using (AnlagenBuchhaltung.AnlagenGüter.AnlagenGutForm form = new AnlagenBuchhaltung.AnlagenGüter.AnlagenGutForm(mandant.User))
			using (Timer hinweise = new Timer { Interval = 100 })
			{
				// the notices of the depreciation plan open a modal window, closed as a user would
				hinweise.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name == "EventLogWindow").ToList())
						f.Close();
				};
				hinweise.Start();
				form.Show();
				AnlagenBuchhaltung.AnlagenGüter.AnlagenGutSuchPanel panel = Feld<AnlagenBuchhaltung.AnlagenGüter.AnlagenGutSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				panel.AnlageGutListView.FindByTag(id).Selected = true;
				ToolStripItem neu = Feld<ToolStripItem>(form, "tsNeu");
				Assert.True(neu.Enabled);
				Assert.True(Drücken(form, "Bearbeiten"));
				Assert.False(neu.Enabled);
				Control bezeichnung = Feld<Control>(form, "tbBezeichnung");
				bezeichnung.Focus();
				bezeichnung.Text = "Werkbank gross";
				Assert.True(Drücken(form, "Speichern"));
				Assert.False(form.IstImEditiermodus);
				Assert.Equal("Werkbank gross", Wert("SELECT aBezeichnung FROM anlagegut WHERE AnlagegutID = " + id));
				Assert.True(neu.Enabled);
				form.Close();
			}
		}

		/// <summary>The set-up of the logistics: a carrier with two transport types, a packer, Direktversand ticked.</summary>
		private static void Logistik(DB_Connection Conn)
		{
			int dienst = Conn.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "Spedition Kurz"), new Parameter("aMatchcode", "KURZ"));
			int paket = Conn.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Paket"),
				new Parameter("aMatchCode", "PAKET"));
			Conn.InsertValues("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Rueckholung"),
				new Parameter("aMatchCode", "RUECK"), new Parameter("bWarenrueckgabe", 1));
			int packer = Conn.InsertValues_ID("personal", new Parameter("aName", "Lang"), new Parameter("aVName", "Peter"), new Parameter("bMitarbeiternochaktiv", 1));
			Conn.InsertValues("logistikeinrichtung", new Parameter("TransportDienstID", dienst), new Parameter("TransportArtID", paket),
				new Parameter("PackerID", packer), new Parameter("Direktversand", 1));
		}

		// Logistik > Einrichtung, Bearbeiten, "Direktversand" unticked alone by a click while the mask has no focus (after a
		// message box): Speichern stores 0
		[Fact]
		public void CheckBoxClickedAloneIsSaved()
		{
			Logistik(mandant.User.Datenbankverbindung);
			using (Logistik.LogistikEinrichtungFormular form = new Logistik.LogistikEinrichtungFormular())
			{
				form.Show();
				CheckBox direktversand = Feld<CheckBox>(form, "cbDirektversand");
				Assert.True(direktversand.Checked);
				Assert.True(Drücken(form, "Bearbeiten"));
				using (Form box = new Form())
				{
					Button ok = new Button();
					box.Controls.Add(ok);
					box.Show();
					ok.Focus();
					MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
					foreach (int nachricht in new[] { 0x0201, 0x0202 }) // WM_LBUTTONDOWN, WM_LBUTTONUP
						wndProc.Invoke(direktversand, new object[] { Message.Create(direktversand.Handle, nachricht, (IntPtr)(nachricht == 0x0201 ? 1 : 0), (IntPtr)((8 << 16) | 8)) });
				}
				Assert.False(direktversand.Checked);
				Assert.True(Drücken(form, "Speichern"));
			}
			Assert.Equal(0, Convert.ToInt32(Wert("SELECT Direktversand FROM logistikeinrichtung")));
		}

		// Logistik > Einrichtung in the main window, Bearbeiten, a transport type chosen and saved, Bearbeiten: "Standard
		// Rückgabeart" (its entries filled by the mask's code) dropped down, Escape closes the list and the mask stays; so
		// does Enter, and an entry chosen with the keys is stored
		[Fact]
		public void EscapeOnAnOpenListWithEntriesKeepsTheMask()
		{
			using (StartpfadFixture start = new StartpfadFixture())
			{
				Logistik(start.Conn);
				StartpfadTests startpfad = new StartpfadTests(start);
				Form fenster = (Form)typeof(StartpfadTests).GetMethod("Starten", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(startpfad, new object[] { null, new List<string>() });
				try
				{
					fenster.Show();
					Feld<MenuItem>(fenster, "miLogistikEinrichtung").PerformClick();
					Application.DoEvents();
					Form maske = fenster.MdiChildren.Single(c => c is Logistik.LogistikEinrichtungFormular);
					Assert.True(Drücken(maske, "Bearbeiten"));
					ZephirComboBox art = Feld<ZephirComboBox>(maske, "cbTransportArt");
					art.SelectedIndex = art.Items.Count - 1;
					typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(art, new object[] { EventArgs.Empty });
					Assert.True(Drücken(maske, "Speichern"));
					Assert.True(Drücken(maske, "Bearbeiten"));

					ZephirComboBox rückgabe = Feld<ZephirComboBox>(maske, "cbRückgabe");
					Assert.Equal(2, rückgabe.Items.Count);
					MethodInfo taste = typeof(TermineTests).GetMethod("Taste", BindingFlags.Static | BindingFlags.NonPublic);
					foreach (Keys k in new[] { Keys.Escape, Keys.Return })
					{
						maske.ActiveControl = rückgabe;
						rückgabe.DroppedDown = true;
						taste.Invoke(null, new object[] { rückgabe, k });
						Application.DoEvents();
						Assert.False(maske.IsDisposed, k + " closed the mask");
						Assert.Contains(maske, fenster.MdiChildren);
						Assert.False(rückgabe.DroppedDown);
					}
					// the other entry chosen in the open list with an arrow key and Enter (its character too) is stored
					maske.ActiveControl = rückgabe;
					rückgabe.DroppedDown = true;
					int neu = rückgabe.SelectedIndex == 0 ? 1 : 0;
					taste.Invoke(null, new object[] { rückgabe, neu == 0 ? Keys.Up : Keys.Down });
					taste.Invoke(null, new object[] { rückgabe, Keys.Return });
					Message zeichen = Message.Create(rückgabe.Handle, 0x102, (IntPtr)'\r', IntPtr.Zero); // WM_CHAR
					typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rückgabe, new object[] { zeichen });
					Application.DoEvents();
					Assert.True(Drücken(maske, "Speichern"));
					Assert.Equal(((Logistik.Transportdienste.Transportart)rückgabe.Items[neu]).ID, Convert.ToInt32(start.Conn.getScalar("SELECT WrTransportArtID FROM logistikeinrichtung")));
				}
				finally
				{
					typeof(StartpfadTests).GetMethod("Beenden", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { fenster });
				}
			}
		}

		// Personal > Zeitwirtschaft > Fehlzeiten, Neu: the first absence type (by name) is set; a day given, OK stores the absence
		// with that type
		[Fact]
		public void NewAbsenceShowsTheFirstTypeAndOkStoresIt()
		{
			using (ZeitMandant zeit = new ZeitMandant())
			{
				ZeitwirtschaftTests zeitwirtschaft = new ZeitwirtschaftTests(zeit);
				try
				{
					PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart krank = new PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart(zeit.User) { Name = "Krank", Entschuldigt = true };
					krank.Save();
					PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart arzt = new PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart(zeit.User) { Name = "Arzt", Entschuldigt = true };
					arzt.Save();
					int id = (int)typeof(ZeitwirtschaftTests).GetMethod("MitarbeiterMitSchichtmodell", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(zeitwirtschaft, new object[] { "Neu" });
					DateTime tag = (DateTime)typeof(ZeitwirtschaftTests).GetMethod("Arbeitstag", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(zeitwirtschaft, new object[] { 3 });
					Personal personal = new Personal(id);
					string art = null;
					using (FehlzeitDialog dialog = new FehlzeitDialog(new Fehlzeit(personal), personal))
					using (Timer timer = new Timer { Interval = 200 })
					{
						int ticks = 0;
						timer.Tick += delegate
						{
							if (++ticks > 1)
							{
								if (ticks == 20)
									dialog.DialogResult = DialogResult.Cancel;
								return;
							}
							art = Feld<ZephirDBComboBox>(dialog, "cobFehlzeitart").Text;
							Feld<ZephirDatePicker>(dialog, "ucDateVon").DateValue = tag;
							Feld<ZephirDatePicker>(dialog, "ucDateBis").DateValue = tag;
							Feld<Button>(dialog, "buOK").PerformClick();
						};
						timer.Start();
						Assert.Equal(DialogResult.OK, dialog.ShowDialog());
					}
					Assert.Equal("Arzt", art);
					Assert.Equal(arzt.ID, Convert.ToInt32(zeit.Db.Conn.getScalar("SELECT FArtID FROM fehlzeit WHERE PersID=?", new Parameter("id", id))));
				}
				finally
				{
					zeitwirtschaft.Dispose();
				}
			}
		}
	}
}
