using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PPS.Organisationseinheiten;
using PPS.Planung.Technologien.Controls;
using PPS.Planung.Technologien.Logging;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Rabatte.Ansichten;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Designer-Teil der Arbeitsgangmaske (im ersten Stand fehlt er): links die Suche (ucSuchPanel), rechts die
	/// Karten Arbeitsgang (Stammdaten, Beschreibung, Langtext, Kosten), Eigenfertigung (Ressourcen mit Durchlaufzeit
	/// und Ausschuss, Material, Baugruppen), Fremdleistung (Artikel, Anbieter, Beistellungen/Halbzeug),
	/// Technologien (die den Arbeitsgang verwenden), Dokumente und Historie.
	/// </summary>
	public partial class ArbeitsgangFormular
	{
		/// <summary>
		/// Eintrag der Änderungen des geladenen Datensatzes in der Werkzeugleiste.
		/// </summary>
		private ToolStripItem miDatensatzÄnderungen
		{
			get { return tsÄnderungen; }
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.imageList1 = new ImageList(this.components);
			this.treeListViewItemCollectionComparer1 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			this.ucSuchPanel = new ArbeitsgangSuchPanel();
			this.zephirSplitter1 = new ZephirSplitter();
			this.tabControl = new ZephirTabControl();
			this.tabArbeitsgang = new TabPage();
			this.tabEigen = new TabPage();
			this.tabFremd = new TabPage();
			this.tabTechnologien = new TabPage();
			this.tabDokumente = new TabPage();
			this.tabHistory = new TabPage();
			this.tcEigenfertigung = new ZephirTabControl();
			this.tpRessourcen = new TabPage();
			this.tpMaterial = new TabPage();
			this.tpBaugruppen = new TabPage();
			this.tabControlFL = new ZephirTabControl();
			this.tbBeistellungen = new TabPage();
			this.tbHalbzeug = new TabPage();
			this.arbeitsgangMainBox = new GroupBox();
			this.beschreibungBox = new GroupBox();
			this.fakturaBox = new GroupBox();
			this.triggerBox = new GroupBox();
			this.gpFL = new GroupBox();
			this.gbTechnologien = new GroupBox();
			this.historyBox = new GroupBox();
			this.groupBox1 = new GroupBox();
			this.groupBox3 = new GroupBox();
			this.groupBox4 = new GroupBox();
			this.groupBox5 = new GroupBox();
			this.groupBox6 = new GroupBox();
			this.groupBox7 = new GroupBox();
			this.groupBox8 = new GroupBox();
			this.focusableGroupBox3 = new FocusableGroupBox();
			this.focusableGroupBox4 = new FocusableGroupBox();
			this.gbDokumente = new FocusableGroupBox();
			this.labelNummer = new ZephirLabel();
			this.nummerBox = new ZephirTextBox();
			this.labelBezeichnung = new ZephirLabel();
			this.bezeichnungBox = new ZephirTextBox();
			this.labelKategorie = new ZephirLabel();
			this.cobEinheitkategorie = new ZephirComboBox();
			this.lbWerkbereich = new ZephirLabel();
			this.ucWerkbereich = new OrganisationseinheitPicker();
			this.label12 = new ZephirLabel();
			this.ucUnterTyp = new StrukturenPicker();
			this.label1 = new ZephirLabel();
			this.ucBearbeitungsmenge = new EinheitenControl();
			this.laKonzept = new ZephirLabel();
			this.cobKonzept = new ZephirComboBox();
			this.laDurchf = new ZephirLabel();
			this.cobDurchführungen = new ZephirComboBox();
			this.zephirLabel1 = new ZephirLabel();
			this.cobVerwendungsart = new ZephirComboBox();
			this.zephirLabel2 = new ZephirLabel();
			this.ucDurchschnittDauer = new EinheitenControl();
			this.checkEigen = new ZephirCheckBox();
			this.checkFremd = new ZephirCheckBox();
			this.checkTeilbar = new ZephirCheckBox();
			this.freigeschaltetBox = new ZephirCheckBox();
			this.beschreibungRTFBox = new ZephirRichTextBox();
			this.tabSprachenLangtext = new MehrsprachenTextTab();
			this.label8 = new ZephirLabel();
			this.tbFixeKosten = new DecimalTextBox();
			this.lbfixeKostenPro = new ZephirLabel();
			this.ucRessourcen = new RessourcenControl();
			this.laErstSpeichernDannRessourcen = new ZephirLabel();
			this.ucDurchlaufzeit = new ProduktionZeitEingabeControl();
			this.ucAusschuss = new AusschussControl();
			this.lvMaterial = new MaterialienListview();
			this.rtbMaterial = new ZephirRichTextBox();
			this.lvBaugruppen = new EditableTechnologieTreeView();
			this.rtbBaugruppen = new ZephirRichTextBox();
			this.zephirSplitter2 = new ZephirSplitter();
			this.label7 = new ZephirLabel();
			this.ucFremdleistungArtikel = new ArtikelPicker();
			this.beschreibungBox2 = new ZephirRichTextBox();
			this.ucFremdleistungsanbieterliste = new EinkaufArtikelStaffelpreiseControl();
			this.lvBeistellungen = new BeistellListView();
			this.cbBerücksichtigen = new ZephirCheckBox();
			this.laWert = new ZephirLabel();
			this.lvHalbzeug = new BeistellListView();
			this.lvTechnologien = new ZephirListView();
			this.chTechNr = new ColumnHeader();
			this.chTechBez = new ColumnHeader();
			this.chPosition = new ColumnHeader();
			this.chPfad = new ColumnHeader();
			this.docControl1 = new DocControl();
			this.logControl1 = new LogControl();
			this.tsSync = new ToolStripSplitButton();
			this.miRessourcenSynch = new ToolStripMenuItem();
			this.miKategorieSynch = new ToolStripMenuItem();
			this.SuspendLayout();
			//
			// Arbeitsgang: Stammdaten, Beschreibung, Langtext und Kosten
			//
			Rahmen(this.arbeitsgangMainBox, "arbeitsgangMainBox", "Arbeitsgang", new Rectangle(6, 6, 430, 400));
			Zeile(this.arbeitsgangMainBox, 0, this.labelNummer, "Nummer", this.nummerBox);
			Zeile(this.arbeitsgangMainBox, 1, this.labelBezeichnung, "Bezeichnung", this.bezeichnungBox);
			Zeile(this.arbeitsgangMainBox, 2, this.labelKategorie, "Einheitenkategorie", this.cobEinheitkategorie);
			Zeile(this.arbeitsgangMainBox, 3, this.lbWerkbereich, "Werkbereich", this.ucWerkbereich);
			Zeile(this.arbeitsgangMainBox, 4, this.label12, "Untertyp", this.ucUnterTyp);
			Zeile(this.arbeitsgangMainBox, 5, this.label1, "Ausbringmenge", this.ucBearbeitungsmenge);
			Zeile(this.arbeitsgangMainBox, 6, this.laKonzept, "Fertigungskonzept", this.cobKonzept);
			Zeile(this.arbeitsgangMainBox, 7, this.laDurchf, "Durchführungen", this.cobDurchführungen);
			Zeile(this.arbeitsgangMainBox, 8, this.zephirLabel1, "Verwendungsart", this.cobVerwendungsart);
			Zeile(this.arbeitsgangMainBox, 9, this.zephirLabel2, "Durchschnittsdauer", this.ucDurchschnittDauer);
			Schalter(this.arbeitsgangMainBox, 10, this.checkEigen, "Eigenleistung", this.checkFremd, "Fremdleistung");
			Schalter(this.arbeitsgangMainBox, 11, this.checkTeilbar, "teilbar", this.freigeschaltetBox, "freigeschaltet");
			this.cobEinheitkategorie.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobKonzept.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobDurchführungen.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobVerwendungsart.DropDownStyle = ComboBoxStyle.DropDownList;
			this.nummerBox.Validating += new CancelEventHandler(this.nummerBox_Validating);
			this.bezeichnungBox.Validating += new CancelEventHandler(this.bezeichnungBox_Validating);
			this.cobEinheitkategorie.SelectedIndexChanged += new EventHandler(this.kategorieCob_SelectedIndexChanged);
			this.ucWerkbereich.AuswahlGeändert += new EventHandler(this.ucWerkbereich_AuswahlGeändert);
			this.ucUnterTyp.AuswahlGeändert += new EventHandler(this.ucUnterTyp_AuswahlGeändert);
			this.ucUnterTyp.Validating += new CancelEventHandler(this.ucUnterTyp_Validating);
			this.ucBearbeitungsmenge.Validating += new CancelEventHandler(this.ucBearbeitungsmenge_Validating);
			this.cobDurchführungen.SelectedIndexChanged += new EventHandler(this.cobDurchführungen_SelectedIndexChanged);
			this.checkEigen.Validating += new CancelEventHandler(this.checkEigen_Validating);
			this.checkFremd.Validating += new CancelEventHandler(this.checkFremd_Validating);
			this.checkTeilbar.Validating += new CancelEventHandler(this.checkTeilbar_Validating);
			this.freigeschaltetBox.Validating += new CancelEventHandler(this.freigeschaltetBox_Validating);
			Rahmen(this.beschreibungBox, "beschreibungBox", "Beschreibung", new Rectangle(442, 6, 420, 120));
			Füllen(this.beschreibungBox, this.beschreibungRTFBox, "beschreibungRTFBox");
			Rahmen(this.triggerBox, "triggerBox", "Langtext", new Rectangle(442, 132, 420, 210));
			Füllen(this.triggerBox, this.tabSprachenLangtext, "tabSprachenLangtext");
			Rahmen(this.fakturaBox, "fakturaBox", "Fixe Kosten", new Rectangle(442, 348, 420, 58));
			Zeile(this.fakturaBox, 0, this.label8, "Fixe Kosten", this.tbFixeKosten);
			this.tbFixeKosten.Width = 120;
			this.lbfixeKostenPro.Location = new Point(this.tbFixeKosten.Right + 6, 23);
			this.lbfixeKostenPro.Size = new Size(140, 18);
			this.fakturaBox.Controls.Add(this.lbfixeKostenPro);
			Karte(this.tabArbeitsgang, "tabArbeitsgang", "Arbeitsgang", this.arbeitsgangMainBox, this.beschreibungBox, this.triggerBox, this.fakturaBox);
			//
			// Eigenfertigung: Ressourcen (Durchlaufzeit, Ausschuss), Material, Baugruppen
			//
			Rahmen(this.groupBox3, "groupBox3", "Ressourcen", Rectangle.Empty);
			Füllen(this.groupBox3, this.ucRessourcen, "ucRessourcen");
			this.laErstSpeichernDannRessourcen.Dock = DockStyle.Top;
			this.laErstSpeichernDannRessourcen.Text = "Bitte speichern Sie den Arbeitsgang, bevor Sie Ressourcen zuordnen.";
			this.laErstSpeichernDannRessourcen.Visible = false;
			this.groupBox3.Controls.Add(this.laErstSpeichernDannRessourcen);
			Rahmen(this.groupBox4, "groupBox4", "Durchlaufzeit", new Rectangle(0, 0, 10, 150));
			this.groupBox4.Dock = DockStyle.Bottom;
			Füllen(this.groupBox4, this.ucDurchlaufzeit, "ucDurchlaufzeit");
			this.ucDurchlaufzeit.MyValidating += new CancelEventHandler(this.ucDurchlaufzeit_MyValidating);
			Rahmen(this.groupBox5, "groupBox5", "Ausschuss", new Rectangle(0, 0, 10, 70));
			this.groupBox5.Dock = DockStyle.Bottom;
			Füllen(this.groupBox5, this.ucAusschuss, "ucAusschuss");
			this.ucAusschuss.MyValidating += new CancelEventHandler(this.ucAusschuss_MyValidating);
			Karte(this.tpRessourcen, "tpRessourcen", "Ressourcen", this.groupBox3, this.groupBox4, this.groupBox5);
			Rahmen(this.focusableGroupBox3, "focusableGroupBox3", "Material", Rectangle.Empty);
			Füllen(this.focusableGroupBox3, this.lvMaterial, "lvMaterial");
			// Die Spalten legt die Materialliste selbst an (Optional, Nummer, Bezeichnung, Bezeichnung 2, Menge var., Menge fix, Bemerkung, KBS).
			ListView.ColumnHeaderCollection spalten = this.lvMaterial.Columns;
			if (spalten.Count >= 8)
			{
				this.chbmOptional = spalten[0];
				this.chbmNummer = spalten[1];
				this.chbmBezeichnung = spalten[2];
				this.chbmBezeichnung2 = spalten[3];
				this.chbmMengeVar = spalten[4];
				this.chbmMengeFix = spalten[5];
				this.chbmBemerkung = spalten[6];
				this.chbmKBS = spalten[7];
			}
			this.lvMaterial.ItemHinzufügen += new ListViewEditEventHandler(this.lvMaterial_ItemHinzufügen);
			this.lvMaterial.ItemBearbeiten += new ListViewEditEventHandler(this.lvMaterial_ItemBearbeiten);
			this.lvMaterial.ItemLöschen += new ListViewEditEventHandler(this.lvMaterial_ItemLöschen);
			this.lvMaterial.SelectedIndexChanged += new EventHandler(this.lvMaterial_SelectedIndexChanged);
			// Neu: Stückliste importiert über die Maske (miStückliste_Click): ihr Eintrag tritt an die Stelle des Eintrags der Materialliste.
			this.miStückliste = new MenuItem(Sprachtools.Translate("Neu: Stückliste\tStrg+F7"), new EventHandler(this.miStückliste_Click));
			foreach (MenuItem eintrag in this.lvMaterial.ContextMenu.MenuItems)
				if (eintrag.Text == this.miStückliste.Text)
				{
					this.lvMaterial.ContextMenu.MenuItems.Add(eintrag.Index, this.miStückliste);
					this.lvMaterial.ContextMenu.MenuItems.Remove(eintrag);
					break;
				}
			this.lvMaterial.ContextMenu.Popup += (s, e) => this.miStückliste.Visible = this.lvMaterial.Enabled && !this.lvMaterial.Protected && this.lvMaterial.AllowNew;
			Rahmen(this.groupBox6, "groupBox6", "Bemerkung", new Rectangle(0, 0, 10, 90));
			this.groupBox6.Dock = DockStyle.Bottom;
			Füllen(this.groupBox6, this.rtbMaterial, "rtbMaterial");
			Karte(this.tpMaterial, "tpMaterial", "Material", this.focusableGroupBox3, this.groupBox6);
			Rahmen(this.focusableGroupBox4, "focusableGroupBox4", "Baugruppen", Rectangle.Empty);
			Füllen(this.focusableGroupBox4, this.lvBaugruppen, "lvBaugruppen");
			this.lvBaugruppen.ItemHinzufügen += new ListViewEditEventHandler(this.lvBaugruppen_ItemHinzufügen);
			this.lvBaugruppen.ItemBearbeiten += new ListViewEditEventHandler(this.lvBaugruppen_ItemBearbeiten);
			this.lvBaugruppen.ItemLöschen += new ListViewEditEventHandler(this.lvBaugruppen_ItemLöschen);
			this.lvBaugruppen.SelectedIndexChanged += new EventHandler(this.lvBaugruppen_SelectedIndexChanged);
			Rahmen(this.groupBox7, "groupBox7", "Bemerkung", new Rectangle(0, 0, 10, 90));
			this.groupBox7.Dock = DockStyle.Bottom;
			Füllen(this.groupBox7, this.rtbBaugruppen, "rtbBaugruppen");
			Karte(this.tpBaugruppen, "tpBaugruppen", "Baugruppen", this.focusableGroupBox4, this.groupBox7);
			this.tcEigenfertigung.Controls.AddRange(new Control[] { this.tpRessourcen, this.tpMaterial, this.tpBaugruppen });
			Füllen(this.tabEigen, this.tcEigenfertigung, "tcEigenfertigung");
			Karte(this.tabEigen, "tabEigen", "Eigenfertigung");
			//
			// Fremdleistung: Artikel und Anbieter, Beistellungen und Halbzeug
			//
			Rahmen(this.gpFL, "gpFL", "Fremdleistungsartikel", new Rectangle(0, 0, 10, 130));
			this.gpFL.Dock = DockStyle.Top;
			Zeile(this.gpFL, 0, this.label7, "Artikel", this.ucFremdleistungArtikel);
			this.beschreibungBox2.Location = new Point(150, 50);
			this.beschreibungBox2.Size = new Size(400, 70);
			this.beschreibungBox2.Name = "beschreibungBox2";
			this.gpFL.Controls.Add(this.beschreibungBox2);
			this.gpFL.Resize += new EventHandler(this.gpFL_Resize);
			this.ucFremdleistungArtikel.AuswahlGeändert += new EventHandler(this.ucFremdleistungArtikel_AuswahlGeändert);
			Rahmen(this.groupBox8, "groupBox8", "Anbieter", Rectangle.Empty);
			Füllen(this.groupBox8, this.ucFremdleistungsanbieterliste, "ucFremdleistungsanbieterliste");
			Füllen(this.tbBeistellungen, this.lvBeistellungen, "lvBeistellungen");
			this.cbBerücksichtigen.Dock = DockStyle.Bottom;
			this.cbBerücksichtigen.Text = "Beistellungen in der Kalkulation berücksichtigen";
			this.cbBerücksichtigen.Validating += new CancelEventHandler(this.cbBerücksichtigen_Validating);
			this.laWert.Dock = DockStyle.Bottom;
			this.lvBeistellungen.ItemChanged += new ListViewEditEventHandler(this.lvBeistellungen_ItemChanged);
			Karte(this.tbBeistellungen, "tbBeistellungen", "Beistellungen", this.cbBerücksichtigen, this.laWert);
			Füllen(this.tbHalbzeug, this.lvHalbzeug, "lvHalbzeug");
			this.lvHalbzeug.ItemChanged += new ListViewEditEventHandler(this.lvHalbzeug_ItemChanged);
			Karte(this.tbHalbzeug, "tbHalbzeug", "Halbzeug");
			this.tabControlFL.Controls.AddRange(new Control[] { this.tbBeistellungen, this.tbHalbzeug });
			this.tabControlFL.Dock = DockStyle.Bottom;
			this.tabControlFL.Height = 200;
			this.tabControlFL.Name = "tabControlFL";
			Karte(this.tabFremd, "tabFremd", "Fremdleistung", this.groupBox8, this.tabControlFL, this.gpFL);
			//
			// Technologien, Dokumente, Historie
			//
			this.lvTechnologien.Columns.AddRange(new ColumnHeader[] { this.chTechNr, this.chTechBez, this.chPosition, this.chPfad });
			this.chTechNr.Text = "Technologie";
			this.chTechNr.Width = 120;
			this.chTechBez.Text = "Bezeichnung";
			this.chTechBez.Width = 200;
			this.chPosition.Text = "Position";
			this.chPosition.Width = 70;
			this.chPfad.Text = "Baugruppenpfad";
			this.chPfad.Width = 250;
			this.lvTechnologien.FullRowSelect = true;
			this.lvTechnologien.View = View.Details;
			this.lvTechnologien.ItemActivate += new EventHandler(this.lvTechnologien_ItemActivate);
			Rahmen(this.gbTechnologien, "gbTechnologien", "Technologien", Rectangle.Empty);
			Füllen(this.gbTechnologien, this.lvTechnologien, "lvTechnologien");
			Füllen(this.tabTechnologien, this.gbTechnologien, "gbTechnologien");
			Karte(this.tabTechnologien, "tabTechnologien", "Technologien");
			Rahmen(this.gbDokumente, "gbDokumente", "Dokumente", Rectangle.Empty);
			Füllen(this.gbDokumente, this.docControl1, "docControl1");
			Füllen(this.tabDokumente, this.gbDokumente, "gbDokumente");
			Karte(this.tabDokumente, "tabDokumente", "Dokumente");
			Rahmen(this.historyBox, "historyBox", "Historie", Rectangle.Empty);
			Füllen(this.historyBox, this.logControl1, "logControl1");
			Füllen(this.tabHistory, this.historyBox, "historyBox");
			Karte(this.tabHistory, "tabHistory", "Historie");
			this.tabControl.Controls.AddRange(new Control[] { this.tabArbeitsgang, this.tabEigen, this.tabFremd, this.tabTechnologien, this.tabDokumente, this.tabHistory });
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
			//
			// Synchronisieren (die Maske fügt die Schaltfläche in die Werkzeugleiste ein)
			//
			this.tsSync.Name = "tsSync";
			this.tsSync.Text = "Synchronisieren";
			this.miRessourcenSynch.Name = "miRessourcenSynch";
			this.miRessourcenSynch.Text = "Ressourcen synchronisieren";
			this.miRessourcenSynch.Click += new EventHandler(this.miRessourcenSynch_Click);
			this.miKategorieSynch.Name = "miKategorieSynch";
			this.miKategorieSynch.Text = "Einheitenkategorie synchronisieren";
			this.miKategorieSynch.Click += new EventHandler(this.miKategorieSynch_Click);
			//
			// Suche links, Karten rechts
			//
			this.ucSuchPanel.Dock = DockStyle.Left;
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Width = 390;
			this.zephirSplitter1.Dock = DockStyle.Left;
			this.zephirSplitter1.Name = "zephirSplitter1";
			this.ClientSize = new Size(1280, 760);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.zephirSplitter1);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "ArbeitsgangFormular";
			this.Text = "Arbeitsgänge";
			this.ResumeLayout(false);
		}

		/// <summary>Ein Rahmen mit Namen, Titel und Lage (leere Lage: füllt seinen Platz).</summary>
		private static void Rahmen(GroupBox Rahmen, string Name, string Text, Rectangle Lage)
		{
			Rahmen.Name = Name;
			Rahmen.Text = Text;
			if (Lage.IsEmpty)
				Rahmen.Dock = DockStyle.Fill;
			else
				Rahmen.Bounds = Lage;
		}

		/// <summary>Eine Zeile Beschriftung + Feld im Rahmen.</summary>
		private static void Zeile(Control Rahmen, int Reihe, Label Beschriftung, string Text, Control Feld)
		{
			int y = 20 + Reihe * 30;
			Beschriftung.Location = new Point(8, y + 3);
			Beschriftung.Size = new Size(140, 18);
			Beschriftung.Text = Text;
			Feld.Location = new Point(150, y);
			Feld.Size = new Size(270, 21);
			Rahmen.Controls.Add(Beschriftung);
			Rahmen.Controls.Add(Feld);
		}

		/// <summary>Zwei Kästchen nebeneinander in einer Zeile des Rahmens.</summary>
		private static void Schalter(Control Rahmen, int Reihe, CheckBox Links, string TextLinks, CheckBox Rechts, string TextRechts)
		{
			int y = 20 + Reihe * 30;
			Links.Location = new Point(8, y);
			Links.Text = TextLinks;
			Rechts.Location = new Point(200, y);
			Rechts.Text = TextRechts;
			Rahmen.Controls.Add(Links);
			Rahmen.Controls.Add(Rechts);
		}

		/// <summary>Ein Steuerelement füllt den Rahmen.</summary>
		private static void Füllen(Control Rahmen, Control Feld, string Name)
		{
			Feld.Dock = DockStyle.Fill;
			Feld.Name = Name;
			Rahmen.Controls.Add(Feld);
		}

		/// <summary>Eine Karte mit Namen und Titel und ihren übrigen Steuerelementen.</summary>
		private static void Karte(TabPage Karte, string Name, string Text, params Control[] Inhalt)
		{
			Karte.Name = Name;
			Karte.Text = Text;
			Karte.UseVisualStyleBackColor = true;
			Karte.Controls.AddRange(Inhalt);
		}
	}
}
