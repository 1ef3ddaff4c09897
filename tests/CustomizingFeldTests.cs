using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Fenvito.Customizing.Controls;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;


namespace Tests
{
	/// <summary>
	/// The dynamic fields of the customizing engine (019: DynamischesFeld and its dialogs): what the user sets
	/// on a dynamic control is written to its DynSynapse row, a dynamic list keeps its entries in its table.
	/// </summary>
	public class CustomizingFeldTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_dynfeld");
		private readonly User user;

		public CustomizingFeldTests()
		{
			db.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"));
			db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1));
			db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer));
			user = new User(db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			db.Dispose();
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>A mask with one tab page holding a dynamic field, as the customizing finds it.</summary>
		private sealed class KundenMaske : Form
		{
			public readonly DynamischesFeld Feld = new DynamischesFeld();

			public KundenMaske()
			{
				TabControl tc = new TabControl();
				TabPage seite = new TabPage("Allgemein");
				Feld.Size = new System.Drawing.Size(400, 200);
				seite.Controls.Add(Feld);
				tc.TabPages.Add(seite);
				Controls.Add(tc);
			}
		}

		[Fact]
		public void ControlPlacedOnADynamicFieldIsLaidOutAgainOnItsTabPage()
		{
			db.Conn.InsertValues("dynsynapse", new Parameter("DynSynapseID", 3), new Parameter("aModul", "Tests"), new Parameter("aFormular", "KundenMaske"),
				new Parameter("aKartei", "Allgemein"), new Parameter("aTyp", "ZephirTextBox"), new Parameter("aName", "tbFarbe"), new Parameter("aDynControlConfig", "40"),
				new Parameter("aDynControlDestination", "cust_farbe"), new Parameter("links", 12), new Parameter("oben", 30), new Parameter("horizontal", 150), new Parameter("vertikal", 22));
			db.Conn.InsertValues("dynsynapse", new Parameter("DynSynapseID", 4), new Parameter("aModul", "Tests"), new Parameter("aFormular", "KundenMaske"),
				new Parameter("aKartei", "Weiteres"), new Parameter("aTyp", "ZephirTextBox"), new Parameter("aName", "tbAndereSeite"));
			using (KundenMaske maske = new KundenMaske())
			{
				maske.Feld.InitializeDynamicField();

				Control feld = Assert.Single(maske.Feld.Controls.Cast<Control>());
				Assert.IsType<WindowsControlLibrary.BaseControls.ZephirTextBox>(feld);
				Assert.Equal("tbFarbe", feld.Name);
				Assert.Equal(40, ((TextBox)feld).MaxLength);
				Assert.Equal(new System.Drawing.Point(12, 30), feld.Location);
				Assert.Equal(150, feld.Width);
				Assert.Equal("cust_farbe", ((DynControlTag)feld.Tag).DynContentDestination);
			}
		}

		[Fact]
		public void CaptionChangedInTheListOfDynamicControlsIsShownOnTheMask()
		{
			db.Conn.InsertValues("dynsynapse", new Parameter("DynSynapseID", 9), new Parameter("aModul", "Tests"), new Parameter("aFormular", "KundenMaske"),
				new Parameter("aKartei", "Allgemein"), new Parameter("aTyp", "ZephirLabel"), new Parameter("aName", "lbHinweis"), new Parameter("aBeschriftung", "Alt"));
			using (Fenvito.Customizing.DynSynapseForm liste = new Fenvito.Customizing.DynSynapseForm(user))
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(liste, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Assert.Single(liste.Liste.Items);
				liste.Wählen(9);
				Feld<TextBox>(liste, "tbBeschriftung").Text = "Nur Vorkasse";
				liste.Speichern();
			}

			using (KundenMaske maske = new KundenMaske())
			{
				maske.Feld.InitializeDynamicField();
				Assert.Equal("Nur Vorkasse", Assert.Single(maske.Feld.Controls.Cast<Control>()).Text);
			}
		}

		[Fact]
		public void CustomColumnAddedForADynamicFieldIsAddedToItsTableAndRecorded()
		{
			db.Conn.InsertValues("tabelle", new Parameter("TabelleID", 12), new Parameter("aTabellenName", "anrede"));
			using (DynControlContentEditDialog dialog = new DynControlContentEditDialog(null, null, "anrede"))
			{
				Feld<TextBox>(dialog, "fenvitoTextBoxName").Text = " Farbe Ton!";
				Feld<ComboBox>(dialog, "fenvitoComboBoxType").SelectedIndex = 5;
				Feld<TextBox>(dialog, "fenvitoTextBoxChar").Text = "30";
				dialog.GetType().GetMethod("fenvitoButtonOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
			}

			Assert.Equal("varchar(30)", Convert.ToString(db.Conn.getSingleRow("SHOW COLUMNS FROM anrede LIKE 'cust_farbe_ton'", null)[1]));
			Assert.Equal(12, Convert.ToInt32(db.Conn.getScalar("SELECT TabelleID FROM datenbankfelder WHERE aFeld='cust_farbe_ton' AND aBezeichnung='farbe_ton'")));
		}

		[Fact]
		public void IntegerColumnWithoutNullIsAddedToItsTableAndRecorded()
		{
			db.Conn.InsertValues("tabelle", new Parameter("TabelleID", 12), new Parameter("aTabellenName", "anrede"));
			using (DynControlContentEditDialog dialog = new DynControlContentEditDialog(null, null, "anrede"))
			{
				Feld<TextBox>(dialog, "fenvitoTextBoxName").Text = "Stufe";
				Feld<ComboBox>(dialog, "fenvitoComboBoxType").SelectedIndex = 3;
				Feld<CheckBox>(dialog, "fenvitoCheckBoxAllowNull").Checked = false;
				dialog.GetType().GetMethod("fenvitoButtonOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
			}

			System.Collections.IList spalte = db.Conn.getSingleRow("SHOW COLUMNS FROM anrede LIKE 'cust_stufe'", null);
			Assert.Equal("int(11)", Convert.ToString(spalte[1]));
			Assert.Equal("NO", Convert.ToString(spalte[2]));
			Assert.Equal(12, Convert.ToInt32(db.Conn.getScalar("SELECT TabelleID FROM datenbankfelder WHERE aFeld='cust_stufe'")));
		}

		[Fact]
		public void NetworkPathOfADynamicControlStaysWhole()
		{
			db.Conn.InsertValues("dynsynapse", new Parameter("DynSynapseID", 5), new Parameter("aName", "Knopf"));
			Fenvito.Customizing.DynSynapse synapse = new Fenvito.Customizing.DynSynapse(user, 5);
			synapse.aPfad = "\\\\server\\plugins\\Kalender.dll";
			synapse.aKlasse = "Kalender.Kalender";
			synapse.Save();
			synapse.aBeschreibung = "Kalender";
			synapse.Save();

			Assert.Equal("\\\\server\\plugins\\Kalender.dll", db.Conn.getScalar("SELECT aPfad FROM dynsynapse WHERE DynSynapseID=5"));
		}

		[Fact]
		public void CopiedDynamicControlKeepsItsConfiguration()
		{
			db.Conn.InsertValues("dynsynapse", new Parameter("DynSynapseID", 6), new Parameter("aModul", "Tests"), new Parameter("aFormular", "KundenMaske"),
				new Parameter("aTyp", "ZephirTextBox"), new Parameter("aName", "tbFarbe"), new Parameter("aDynControlConfig", "40"));
			Fenvito.Customizing.DynSynapse kopie = new Fenvito.Customizing.DynSynapse(new Fenvito.Customizing.DynSynapse(user, 6));

			Assert.NotEqual(6, kopie.DynSynapseID);
			Assert.Equal("40", db.Conn.getScalar("SELECT aDynControlConfig FROM dynsynapse WHERE DynSynapseID=?", new Parameter("id", kopie.DynSynapseID)));
		}

		[Fact]
		public void SynapseOfADynamicControlIsSavedToItsRowAndSwitchedOn()
		{
			db.Conn.InsertValues("dynsynapse", new Parameter("DynSynapseID", 7), new Parameter("aName", "Knopf"));
			DynControlTag tag = new DynControlTag(7);
			using (DynControlContentSynapseDialog dialog = new DynControlContentSynapseDialog(tag))
			{
				Feld<TextBox>(dialog, "tbPath").Text = "C:\\Plugins\\Kalender.dll";
				Feld<TextBox>(dialog, "tbClass").Text = "Kalender.Kalender";
				dialog.GetType().GetMethod("bOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
			}

			Assert.Equal("C:\\Plugins\\Kalender.dll", db.Conn.getScalar("SELECT aPfad FROM dynsynapse WHERE DynSynapseID=7"));
			Assert.Equal("Kalender.Kalender", db.Conn.getScalar("SELECT aKlasse FROM dynsynapse WHERE DynSynapseID=7"));
			Assert.Equal(1, Convert.ToInt32(db.Conn.getScalar("SELECT bSynapseEnabled FROM dynsynapse WHERE DynSynapseID=7")));
			Assert.True(tag.SynapseEnabled);
			Assert.Equal("Kalender.Kalender", tag.DynContentDestination);
		}

		[Fact]
		public void PlaceholderRowOfTheSourceListOpensNoEditor()
		{
			TextBox feld = new TextBox { Tag = new DynControlTag(7) };
			using (DynControlContentSelectDialog dialog = new DynControlContentSelectDialog(true, null, null, feld, "anrede"))
			{
				dialog.Show();
				WindowsControlLibrary.SpecialControls.EditableListView liste = Feld<WindowsControlLibrary.SpecialControls.EditableListView>(dialog, "fenvitoListView");
				liste.Items.Cast<ListViewItem>().First(i => i.Text == "*** Eigene Tabelle ***").Selected = true;
				liste.MiBearbeiten.PerformClick();
			}
		}

		[Fact]
		public void SynapsesSortedByDescriptionComeInTextOrder()
		{
			db.Conn.InsertValues("synapse", new Parameter("aModul", "Tests"), new Parameter("aFormular", "KundenMaske"), new Parameter("aMethode", "Speichern"),
				new Parameter("aPfad", ""), new Parameter("aKlasse", "A"), new Parameter("aBeschreibung", "2020-05-01"), new Parameter("bEnabled", 1));
			db.Conn.InsertValues("synapse", new Parameter("aModul", "Tests"), new Parameter("aFormular", "KundenMaske"), new Parameter("aMethode", "Laden"),
				new Parameter("aPfad", ""), new Parameter("aKlasse", "B"), new Parameter("aBeschreibung", "01 Import"), new Parameter("bEnabled", 1));
			using (Fenvito.Customizing.SynapseSuchPanel panel = new Fenvito.Customizing.SynapseSuchPanel())
			{
				panel.DataBase = user.Datenbankverbindung;
				panel.SucheBeginnen();
				panel.PersonalListView.SortBy(Feld<ColumnHeader>(panel, "chBeschreibung").Index, true);

				Assert.Equal(new[] { "B", "A" }, panel.PersonalListView.Items.Cast<ListViewItem>().Select(i => i.SubItems[Feld<ColumnHeader>(panel, "chKlasse").Index].Text));
			}
		}

		[Fact]
		public void EntryAddedToADynamicListIsStoredUnderItsListAndShown()
		{
			db.Conn.InsertValues("dynsynapsecombobox", new Parameter("ComboBoxID", 4), new Parameter("aContent", "Blau"));
			using (DynEditableComboBox liste = new DynEditableComboBox())
			{
				liste.SetContent("Farbe", user.Datenbankverbindung, "dynsynapsecombobox", "ComboBoxID", "5", "ID", "aContent", "WHERE ComboBoxID=5");
				Assert.True(liste.AddText("Rot"));

				Assert.Equal(new object[] { "Rot" }, new System.Collections.ArrayList(liste.Items).ToArray());
			}
			Assert.Equal(5, Convert.ToInt32(db.Conn.getScalar("SELECT ComboBoxID FROM dynsynapsecombobox WHERE aContent='Rot'")));
		}
	}
}
