using System;
using System.Drawing;
using System.Windows.Forms;
using PPS.Organisationseinheiten;
using PPS.Planung.Arbeitsgänge;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Rabatte.Ansichten;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PPS.Planung.Technologien.Controls;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Designer-Teil des Arbeitsgangdialogs der Technologie (im ersten Stand fehlt er). Hauptkarten in der
	/// Reihenfolge, die SelectedMainTab/SelectedSubTab der Aufrufer voraussetzen: Übersicht, Eigenleistung
	/// (Ressourcen, Material, Baugruppen), Fremdleistung (Artikel, Beistellungen/Halbzeug, Preise/Anfragen),
	/// Bedingungen; darunter Zurück, Vor, OK und Abbrechen.
	/// </summary>
	public partial class TechArbeitsgangAddDlg
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.errorProvider = new ErrorProvider(this.components);
			this.ilCheckbox = new ImageList(this.components);
			this.imageList1 = new ImageList(this.components);
			this.treeListViewItemCollectionComparer1 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			this.tabControl1 = new ZephirTabControl();
			this.tabUebersicht = new TabPage();
			this.tabEigenleistung = new TabPage();
			this.tabFremdleistung = new TabPage();
			this.tabBedingung = new TabPage();
			this.tabControl2 = new ZephirTabControl();
			this.tabRessourcen = new TabPage();
			this.tabMaterial = new TabPage();
			this.tabBaugruppen = new TabPage();
			this.tabControlFL = new ZephirTabControl();
			this.tbBeistellungen = new TabPage();
			this.tbHalbzeug = new TabPage();
			this.tabFL = new ZephirTabControl();
			this.tabPreise = new TabPage();
			this.tabAnfragen = new TabPage();
			this.gbAG = new GroupBox();
			this.gbAGDaten = new GroupBox();
			this.gpKurztext = new GroupBox();
			this.gpFaktura = new GroupBox();
			this.gpRessourcen = new GroupBox();
			this.gpAusschuss = new GroupBox();
			this.gpFremdleistung = new GroupBox();
			this.gbDef = new GroupBox();
			this.gbMoeglichkeiten = new GroupBox();
			this.gbMaterial = new FocusableGroupBox();
			this.fgBaugruppen = new FocusableGroupBox();
			this.lbBetriebsmittel = new ZephirLabel();
			this.ucTechnologiePosition = new TechnologiePositionlPicker();
			this.label2 = new ZephirLabel();
			this.tbPosition = new IntegerTextBox();
			this.cbEigen = new ZephirCheckBox();
			this.cbFremd = new ZephirCheckBox();
			this.cbKalkSperre = new ZephirCheckBox();
			this.cbIsoptional = new ZephirCheckBox();
			this.lbWerkbereich = new ZephirLabel();
			this.ucWerkbereich = new OrganisationseinheitPicker();
			this.zephirLabel1 = new ZephirLabel();
			this.cobVerwendungsart = new ZephirComboBox();
			this.zephirLabel2 = new ZephirLabel();
			this.tbZeichnungsnummer = new ZephirTextBox();
			this.zephirLabel3 = new ZephirLabel();
			this.tbVersion = new ZephirTextBox();
			this.laReferenzdaten = new ZephirLabel();
			this.tbReferenzdaten = new ZephirTextBox();
			this.lMengeVar = new ZephirLabel();
			this.tbMengeVar = new DecimalTextBox();
			this.lMengeFix = new ZephirLabel();
			this.tbMengeFix = new DecimalTextBox();
			this.label4 = new ZephirLabel();
			this.ucBearbeitungsmenge = new EinheitenControl();
			this.lEinheit = new ZephirLabel();
			this.ucBenötigteMenge = new EinheitenControl();
			this.laFertigungskonzept = new ZephirLabel();
			this.cobFertigungskonzept = new ZephirComboBox();
			this.laÜbergabemenge = new ZephirLabel();
			this.ucÜbergabemenge = new EinheitenControl();
			this.laMaxTransport = new ZephirLabel();
			this.ucMaxTransport = new EinheitenControl();
			this.zephirLabel4 = new ZephirLabel();
			this.ucDurchschnittDauer = new EinheitenControl();
			this.label1 = new ZephirLabel();
			this.tbFixeKosten = new DecimalTextBox();
			this.label3 = new ZephirLabel();
			this.lBemerkung = new ZephirLabel();
			this.rtbBemerkung = new ZephirRichTextBox();
			this.ucRessourcen = new RessourcenControl();
			this.ucDurchlaufZyklus = new ProduktionZeitEingabeControl();
			this.ucAusschuss = new AusschussControl();
			this.lvMaterialZuordnung = new EditableListView();
			this.chMatPosNr = new ColumnHeader();
			this.chMatNr = new ColumnHeader();
			this.chMatBez = new ColumnHeader();
			this.chMatBez2 = new ColumnHeader();
			this.chMatMengeVar = new ColumnHeader();
			this.chMatMengeFix = new ColumnHeader();
			this.chMatKBS = new ColumnHeader();
			this.chMatOptional = new ColumnHeader();
			this.lvTechnologieZuordnung = new EditableTechnologieTreeView();
			this.label5 = new Label();
			this.ucArtikel = new ArtikelPicker();
			this.label6 = new ZephirLabel();
			this.tbArtikelBezeichnung = new ZephirTextBox();
			this.label7 = new ZephirLabel();
			this.tbArtikelBezeichnung2 = new ZephirTextBox();
			this.label8 = new ZephirLabel();
			this.dateDatum = new ZephirDatePicker();
			this.label9 = new Label();
			this.rtbArtikelBemerkung = new ZephirRichTextBox();
			this.buLangtext = new ZephirButton();
			this.lvBeistellungen = new BeistellListView();
			this.cbBerücksichtigen = new ZephirCheckBox();
			this.laWert = new ZephirLabel();
			this.lvHalbzeug = new BeistellListView();
			this.ucFremdleistungArtikelAnbieterliste = new FremdleistungsArtikelStaffelpreiseControl();
			this.cbTechRabatte = new ZephirCheckBox();
			this.lvPreisanfragen = new ZephirListView();
			this.chBelegnummer = new ColumnHeader();
			this.chAngebot = new ColumnHeader();
			this.chBez = new ColumnHeader();
			this.chLieferant = new ColumnHeader();
			this.chMenge = new ColumnHeader();
			this.chEinzelpreis = new ColumnHeader();
			this.chRabatt = new ColumnHeader();
			this.chGesamtpreis = new ColumnHeader();
			this.chLiefertermin = new ColumnHeader();
			this.chZahlungsbedingungen = new ColumnHeader();
			this.buPreisanfrage = new ZephirButton();
			this.cbLBSinPreisanfrage = new ZephirCheckBox();
			this.lvPosition = new ZephirListView();
			this.chPosNr = new ColumnHeader();
			this.chBezeichnung = new ColumnHeader();
			this.chÜbergabemenge = new ColumnHeader();
			this.chMaxTransport = new ColumnHeader();
			this.rbGleich = new ZephirRadioButton();
			this.rbProz = new ZephirRadioButton();
			this.tbProz = new DecimalTextBox();
			this.zephirLabel6 = new ZephirLabel();
			this.buAdd = new ZephirButton();
			this.buRemove = new ZephirButton();
			this.lvBedingungen = new ZephirListView();
			this.chPosNrB = new ColumnHeader();
			this.chBezeichnungB = new ColumnHeader();
			this.chBedingungB = new ColumnHeader();
			this.buZurück = new Button();
			this.buVor = new Button();
			this.buOK = new Button();
			this.buAbbrechen = new Button();
			this.SuspendLayout();
			//
			// Übersicht: Arbeitsgang, Mengen, Kosten und Bemerkung
			//
			Rahmen(this.gbAG, "gbAG", "Arbeitsgang", new Rectangle(6, 6, 420, 300));
			Zeile(this.gbAG, 0, this.lbBetriebsmittel, "Arbeitsgang", this.ucTechnologiePosition);
			Zeile(this.gbAG, 1, this.label2, "Position", this.tbPosition);
			Schalter(this.gbAG, 2, this.cbEigen, "Eigenleistung", this.cbFremd, "Fremdleistung");
			Schalter(this.gbAG, 3, this.cbKalkSperre, "Kalkulationssperre", this.cbIsoptional, "optional");
			Zeile(this.gbAG, 4, this.lbWerkbereich, "Werkbereich", this.ucWerkbereich);
			Zeile(this.gbAG, 5, this.zephirLabel1, "Verwendungsart", this.cobVerwendungsart);
			Zeile(this.gbAG, 6, this.zephirLabel2, "Zeichnungsnummer", this.tbZeichnungsnummer);
			Zeile(this.gbAG, 7, this.zephirLabel3, "Version", this.tbVersion);
			Zeile(this.gbAG, 8, this.laReferenzdaten, "Referenzdaten", this.tbReferenzdaten);
			this.cobVerwendungsart.DropDownStyle = ComboBoxStyle.DropDownList;
			Rahmen(this.gbAGDaten, "gbAGDaten", "Mengen", new Rectangle(432, 6, 420, 300));
			Zeile(this.gbAGDaten, 0, this.lMengeVar, "Anzahl variabel", this.tbMengeVar);
			Zeile(this.gbAGDaten, 1, this.lMengeFix, "Anzahl fix", this.tbMengeFix);
			Zeile(this.gbAGDaten, 2, this.label4, "Ausbringmenge", this.ucBearbeitungsmenge);
			Zeile(this.gbAGDaten, 3, this.lEinheit, "Benötigte Menge", this.ucBenötigteMenge);
			Zeile(this.gbAGDaten, 4, this.laFertigungskonzept, "Fertigungskonzept", this.cobFertigungskonzept);
			Zeile(this.gbAGDaten, 5, this.laÜbergabemenge, "Übergabemenge", this.ucÜbergabemenge);
			Zeile(this.gbAGDaten, 6, this.laMaxTransport, "max. Transportmenge", this.ucMaxTransport);
			Zeile(this.gbAGDaten, 7, this.zephirLabel4, "Durchschnittsdauer", this.ucDurchschnittDauer);
			this.cobFertigungskonzept.DropDownStyle = ComboBoxStyle.DropDownList;
			this.tbMengeVar.TextChanged += new EventHandler(this.tbMengeVar_TextChanged);
			this.tbMengeFix.TextChanged += new EventHandler(this.tbMengeFix_TextChanged);
			Rahmen(this.gpFaktura, "gpFaktura", "Fixe Kosten", new Rectangle(6, 312, 846, 50));
			Zeile(this.gpFaktura, 0, this.label1, "Fixe Kosten", this.tbFixeKosten);
			this.label3.Location = new Point(this.tbFixeKosten.Right + 6, 21);
			this.label3.Size = new Size(300, 18);
			this.gpFaktura.Controls.Add(this.label3);
			Rahmen(this.gpKurztext, "gpKurztext", "Bemerkung", new Rectangle(6, 368, 846, 150));
			this.gpKurztext.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lBemerkung.Visible = false;
			Füllen(this.gpKurztext, this.rtbBemerkung, "rtbBemerkung");
			this.gpKurztext.Controls.Add(this.lBemerkung);
			Karte(this.tabUebersicht, "tabUebersicht", "Übersicht", this.gbAG, this.gbAGDaten, this.gpFaktura, this.gpKurztext);
			this.cbEigen.CheckedChanged += new EventHandler(this.cbEigenFremd_CheckedChanged);
			this.cbFremd.CheckedChanged += new EventHandler(this.cbEigenFremd_CheckedChanged);
			//
			// Eigenleistung: Ressourcen (mit Durchlaufzeit und Ausschuss), Material, Baugruppen
			//
			Rahmen(this.gpRessourcen, "gpRessourcen", "Ressourcen", new Rectangle(0, 0, 10, 10));
			this.gpRessourcen.Dock = DockStyle.Fill;
			Füllen(this.gpRessourcen, this.ucRessourcen, "ucRessourcen");
			this.ucDurchlaufZyklus.Dock = DockStyle.Bottom;
			this.ucDurchlaufZyklus.Name = "ucDurchlaufZyklus";
			Rahmen(this.gpAusschuss, "gpAusschuss", "Ausschuss", new Rectangle(0, 0, 10, 70));
			this.gpAusschuss.Dock = DockStyle.Bottom;
			Füllen(this.gpAusschuss, this.ucAusschuss, "ucAusschuss");
			Karte(this.tabRessourcen, "tabRessourcen", "Ressourcen", this.gpRessourcen, this.ucDurchlaufZyklus, this.gpAusschuss);
			this.lvMaterialZuordnung.Columns.AddRange(new ColumnHeader[] { this.chMatPosNr, this.chMatNr, this.chMatBez, this.chMatBez2, this.chMatMengeVar, this.chMatMengeFix, this.chMatKBS, this.chMatOptional });
			Spalten(new string[] { "Pos.", "Artikelnummer", "Bezeichnung", "Bezeichnung 2", "Menge variabel", "Menge fix", "KBS", "optional" }, this.chMatPosNr, this.chMatNr, this.chMatBez, this.chMatBez2, this.chMatMengeVar, this.chMatMengeFix, this.chMatKBS, this.chMatOptional);
			this.lvMaterialZuordnung.AllowDrop = true;
			this.lvMaterialZuordnung.ItemHinzufügen += new ListViewEditEventHandler(this.lvMaterialZuordnung_ItemHinzufügen);
			this.lvMaterialZuordnung.ItemBearbeiten += new ListViewEditEventHandler(this.lvMaterialZuordnung_ItemBearbeiten);
			this.lvMaterialZuordnung.ItemLöschen += new ListViewEditEventHandler(this.lvMaterialZuordnung_ItemLöschen);
			this.lvMaterialZuordnung.ItemDrag += new ItemDragEventHandler(this.lvMaterialZuordnung_ItemDrag);
			this.lvMaterialZuordnung.DragEnter += new DragEventHandler(this.lvMaterialZuordnung_DragEnter);
			this.lvMaterialZuordnung.DragDrop += new DragEventHandler(this.lvMaterialZuordnung_DragDrop);
			Rahmen(this.gbMaterial, "gbMaterial", "Material", new Rectangle(0, 0, 10, 10));
			this.gbMaterial.Dock = DockStyle.Fill;
			Füllen(this.gbMaterial, this.lvMaterialZuordnung, "lvMaterialZuordnung");
			Karte(this.tabMaterial, "tabMaterial", "Material", this.gbMaterial);
			this.lvTechnologieZuordnung.AllowDrop = true;
			this.lvTechnologieZuordnung.ItemDrag += new ItemDragEventHandler(this.lvTechnologieZuordnung_ItemDrag);
			this.lvTechnologieZuordnung.DragEnter += new DragEventHandler(this.lvTechnologieZuordnung_DragEnter);
			this.lvTechnologieZuordnung.DragDrop += new DragEventHandler(this.lvTechnologieZuordnung_DragDrop);
			Rahmen(this.fgBaugruppen, "fgBaugruppen", "Baugruppen", new Rectangle(0, 0, 10, 10));
			this.fgBaugruppen.Dock = DockStyle.Fill;
			Füllen(this.fgBaugruppen, this.lvTechnologieZuordnung, "lvTechnologieZuordnung");
			Karte(this.tabBaugruppen, "tabBaugruppen", "Baugruppen", this.fgBaugruppen);
			this.tabControl2.Controls.AddRange(new Control[] { this.tabRessourcen, this.tabMaterial, this.tabBaugruppen });
			Füllen(this.tabEigenleistung, this.tabControl2, "tabControl2");
			Karte(this.tabEigenleistung, "tabEigenleistung", "Eigenleistung");
			//
			// Fremdleistung: Artikel, Beistellungen und Halbzeug, Preise und Preisanfragen
			//
			Rahmen(this.gpFremdleistung, "gpFremdleistung", "Fremdleistungsartikel", new Rectangle(0, 0, 10, 190));
			this.gpFremdleistung.Dock = DockStyle.Top;
			Zeile(this.gpFremdleistung, 0, this.label5, "Artikel", this.ucArtikel);
			Zeile(this.gpFremdleistung, 1, this.label6, "Bezeichnung", this.tbArtikelBezeichnung);
			Zeile(this.gpFremdleistung, 2, this.label7, "Bezeichnung 2", this.tbArtikelBezeichnung2);
			Zeile(this.gpFremdleistung, 3, this.label8, "Version vom", this.dateDatum);
			Zeile(this.gpFremdleistung, 4, this.label9, "Bemerkung", this.rtbArtikelBemerkung);
			this.rtbArtikelBemerkung.Size = new Size(560, 60);
			this.buLangtext.Location = new Point(this.rtbArtikelBemerkung.Right + 6, this.rtbArtikelBemerkung.Top);
			this.buLangtext.Size = new Size(90, 23);
			this.buLangtext.Text = "Langtext";
			this.buLangtext.Click += new EventHandler(this.buLangtext_Click);
			this.gpFremdleistung.Controls.Add(this.buLangtext);
			Füllen(this.tbBeistellungen, this.lvBeistellungen, "lvBeistellungen");
			this.cbBerücksichtigen.Dock = DockStyle.Bottom;
			this.cbBerücksichtigen.Text = "Beistellungen in der Kalkulation berücksichtigen";
			this.laWert.Dock = DockStyle.Bottom;
			this.lvBeistellungen.ItemChanged += new ListViewEditEventHandler(this.lvBeistellungen_ItemChanged);
			Karte(this.tbBeistellungen, "tbBeistellungen", "Beistellungen", this.cbBerücksichtigen, this.laWert);
			Füllen(this.tbHalbzeug, this.lvHalbzeug, "lvHalbzeug");
			this.lvHalbzeug.ItemChanged += new ListViewEditEventHandler(this.DatensatzWurdeVerändert);
			Karte(this.tbHalbzeug, "tbHalbzeug", "Halbzeug");
			this.tabControlFL.Controls.AddRange(new Control[] { this.tbBeistellungen, this.tbHalbzeug });
			this.tabControlFL.Dock = DockStyle.Top;
			this.tabControlFL.Height = 180;
			this.tabControlFL.Name = "tabControlFL";
			Füllen(this.tabPreise, this.ucFremdleistungArtikelAnbieterliste, "ucFremdleistungArtikelAnbieterliste");
			this.cbTechRabatte.Dock = DockStyle.Bottom;
			this.cbTechRabatte.Text = "nur Preise dieser Technologieposition";
			this.cbTechRabatte.CheckedChanged += new EventHandler(this.cbTechRabatte_CheckedChanged);
			Karte(this.tabPreise, "tabPreise", "Preise", this.cbTechRabatte);
			this.lvPreisanfragen.Columns.AddRange(new ColumnHeader[] { this.chBelegnummer, this.chAngebot, this.chBez, this.chLieferant, this.chMenge, this.chEinzelpreis, this.chRabatt, this.chGesamtpreis, this.chLiefertermin, this.chZahlungsbedingungen });
			Spalten(new string[] { "Beleg", "Angebot", "Bezeichnung", "Lieferant", "Menge", "Einzelpreis", "Rabatt", "Gesamtpreis", "Liefertermin", "Zahlungsbedingungen" }, this.chBelegnummer, this.chAngebot, this.chBez, this.chLieferant, this.chMenge, this.chEinzelpreis, this.chRabatt, this.chGesamtpreis, this.chLiefertermin, this.chZahlungsbedingungen);
			this.lvPreisanfragen.ContextMenu = new ContextMenu();
			this.lvPreisanfragen.ItemActivate += new EventHandler(this.lvPreisanfragen_ItemActivate);
			Füllen(this.tabAnfragen, this.lvPreisanfragen, "lvPreisanfragen");
			this.buPreisanfrage.Dock = DockStyle.Bottom;
			this.buPreisanfrage.Text = "Preisanfrage erstellen";
			this.buPreisanfrage.Click += new EventHandler(this.buPreisanfrage_Click);
			this.cbLBSinPreisanfrage.Dock = DockStyle.Bottom;
			this.cbLBSinPreisanfrage.Text = "Beistellungen in die Preisanfrage übernehmen";
			Karte(this.tabAnfragen, "tabAnfragen", "Preisanfragen", this.cbLBSinPreisanfrage, this.buPreisanfrage);
			this.tabFL.Controls.AddRange(new Control[] { this.tabPreise, this.tabAnfragen });
			this.tabFL.SelectedIndexChanged += new EventHandler(this.tabFL_SelectedIndexChanged);
			Füllen(this.tabFremdleistung, this.tabFL, "tabFL");
			Karte(this.tabFremdleistung, "tabFremdleistung", "Fremdleistung", this.tabControlFL, this.gpFremdleistung);
			//
			// Bedingungen: Vorgänger wählen, Art der Verknüpfung, vorhandene Bedingungen
			//
			this.lvPosition.Columns.AddRange(new ColumnHeader[] { this.chPosNr, this.chBezeichnung, this.chÜbergabemenge, this.chMaxTransport });
			Spalten(new string[] { "Pos.", "Bezeichnung", "Übergabemenge", "max. Transport" }, this.chPosNr, this.chBezeichnung, this.chÜbergabemenge, this.chMaxTransport);
			this.lvPosition.FullRowSelect = true;
			this.lvPosition.View = View.Details;
			this.lvPosition.SelectedIndexChanged += new EventHandler(this.OnPositionSelChanged);
			Rahmen(this.gbMoeglichkeiten, "gbMoeglichkeiten", "Mögliche Vorgänger", new Rectangle(0, 0, 10, 200));
			this.gbMoeglichkeiten.Dock = DockStyle.Top;
			Füllen(this.gbMoeglichkeiten, this.lvPosition, "lvPosition");
			Rahmen(this.gbDef, "gbDef", "Verknüpfung", new Rectangle(0, 0, 10, 60));
			this.gbDef.Dock = DockStyle.Top;
			this.rbGleich.Location = new Point(6, 20);
			this.rbGleich.Size = new Size(150, 20);
			this.rbGleich.Text = "gleichzeitig";
			this.rbGleich.Checked = true;
			this.rbProz.Location = new Point(160, 20);
			this.rbProz.Size = new Size(120, 20);
			this.rbProz.Text = "nach Prozent";
			this.rbProz.CheckedChanged += new EventHandler(this.OnProzentCheckedChanged);
			this.tbProz.Location = new Point(284, 19);
			this.tbProz.Size = new Size(70, 21);
			this.zephirLabel6.Location = new Point(358, 22);
			this.zephirLabel6.Size = new Size(20, 18);
			this.zephirLabel6.Text = "%";
			this.buAdd.Location = new Point(400, 18);
			this.buAdd.Size = new Size(90, 23);
			this.buAdd.Text = "Hinzufügen";
			this.buAdd.Click += new EventHandler(this.buAdd_Click);
			this.buRemove.Location = new Point(496, 18);
			this.buRemove.Size = new Size(90, 23);
			this.buRemove.Text = "Entfernen";
			this.buRemove.Click += new EventHandler(this.buRemove_Click);
			this.gbDef.Controls.AddRange(new Control[] { this.rbGleich, this.rbProz, this.tbProz, this.zephirLabel6, this.buAdd, this.buRemove });
			this.lvBedingungen.Columns.AddRange(new ColumnHeader[] { this.chPosNrB, this.chBezeichnungB, this.chBedingungB });
			Spalten(new string[] { "Pos.", "Bezeichnung", "Bedingung" }, this.chPosNrB, this.chBezeichnungB, this.chBedingungB);
			this.lvBedingungen.FullRowSelect = true;
			this.lvBedingungen.View = View.Details;
			this.lvBedingungen.SelectedIndexChanged += new EventHandler(this.OnBedingungenSelChanged);
			Füllen(this.tabBedingung, this.lvBedingungen, "lvBedingungen");
			Karte(this.tabBedingung, "tabBedingung", "Bedingungen", this.gbDef, this.gbMoeglichkeiten);
			//
			// Karten und Schaltflächen
			//
			this.tabControl1.Controls.AddRange(new Control[] { this.tabUebersicht, this.tabEigenleistung, this.tabFremdleistung, this.tabBedingung });
			this.tabControl1.Dock = DockStyle.Fill;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
			this.tabControl2.Dock = DockStyle.Fill;
			this.tabFL.Dock = DockStyle.Fill;
			Panel unten = new Panel();
			unten.Dock = DockStyle.Bottom;
			// so breit wie der Dialog, bevor die rechts verankerten Schaltflächen hineinkommen
			unten.Size = new Size(870, 36);
			Knopf(unten, this.buZurück, "buZurück", "< Zurück", 6, AnchorStyles.Left);
			Knopf(unten, this.buVor, "buVor", "Vor >", 92, AnchorStyles.Left);
			Knopf(unten, this.buOK, "buOK", "Einfügen", 690, AnchorStyles.Right);
			Knopf(unten, this.buAbbrechen, "buAbbrechen", "Abbrechen", 776, AnchorStyles.Right);
			this.buOK.Click += new EventHandler(this.buOK_Click);
			this.buAbbrechen.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.buOK;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new Size(870, 600);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(unten);
			this.Name = "TechArbeitsgangAddDlg";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Arbeitsgang hinzufügen";
			this.ResumeLayout(false);
		}

		/// <summary>Ein Rahmen mit Namen, Titel und Lage.</summary>
		private static void Rahmen(GroupBox Rahmen, string Name, string Text, Rectangle Lage)
		{
			Rahmen.Name = Name;
			Rahmen.Text = Text;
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
			Feld.Size = new Size(260, 21);
			Rahmen.Controls.Add(Beschriftung);
			Rahmen.Controls.Add(Feld);
		}

		/// <summary>Zwei Kästchen nebeneinander in einer Zeile des Rahmens.</summary>
		private static void Schalter(Control Rahmen, int Reihe, CheckBox Links, string TextLinks, CheckBox Rechts, string TextRechts)
		{
			int y = 20 + Reihe * 30;
			Links.Location = new Point(8, y);
			Links.Size = new Size(180, 20);
			Links.Text = TextLinks;
			Rechts.Location = new Point(200, y);
			Rechts.Size = new Size(180, 20);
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

		/// <summary>Titel der Spalten einer Liste.</summary>
		private static void Spalten(string[] Titel, params ColumnHeader[] Spalten)
		{
			for (int i = 0; i < Spalten.Length; i++)
			{
				Spalten[i].Text = Titel[i];
				Spalten[i].Width = i == 0 ? 50 : 110;
			}
		}

		/// <summary>Eine Schaltfläche der unteren Leiste.</summary>
		private static void Knopf(Panel Leiste, Button Knopf, string Name, string Text, int X, AnchorStyles Anker)
		{
			Knopf.Name = Name;
			Knopf.Text = Text;
			Knopf.Location = new Point(X, 6);
			Knopf.Size = new Size(80, 24);
			Knopf.Anchor = AnchorStyles.Top | Anker;
			Leiste.Controls.Add(Knopf);
		}
	}
}
