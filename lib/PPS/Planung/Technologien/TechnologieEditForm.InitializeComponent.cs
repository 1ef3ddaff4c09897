using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Designer-Teil der Technologiemaske (im ersten Stand fehlt er): oben die Kopfkarten (Stammdaten, Dokumente,
	/// Kosten, Druckoptionen, Verantwortungsbereiche, Historie, Kopien) in groupBox2, darunter die Karten der
	/// Positionen und Auswertungen (tcListview) mit dem Detailpanel der gewählten Position.
	/// </summary>
	public partial class TechnologieEditForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.treeListViewItemCollectionComparer1 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			this.treeListViewItemCollectionComparer2 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tcHeader = new FenvitoTabControl();
			this.tabStammdaten = new System.Windows.Forms.TabPage();
			this.gbMain = new System.Windows.Forms.GroupBox();
			this.labelNummer = new FenvitoLabel();
			this.tbNummer = new FenvitoTextBox();
			this.tbNummerUBG = new FenvitoTextBox();
			this.labelBezeichnung = new FenvitoLabel();
			this.tbBezeichnung = new FenvitoTextBox();
			this.labelBezeichnung2 = new FenvitoLabel();
			this.tbBezeichnung2 = new FenvitoTextBox();
			this.buHistoryInfo = new FenvitoInfoButton();
			this.labelSuchbegriff = new FenvitoLabel();
			this.tbMatchcode = new FenvitoTextBox();
			this.label16 = new FenvitoLabel();
			this.tbZeichnungsNummer = new FenvitoTextBox();
			this.label10 = new FenvitoLabel();
			this.tbZeichnNrVersion = new FenvitoTextBox();
			this.label21 = new FenvitoLabel();
			this.cobEinheitKat = new FenvitoComboBox();
			this.label19 = new FenvitoLabel();
			this.ucLosgröße = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucTeilbar = new FenvitoCheckBox();
			this.label17 = new FenvitoLabel();
			this.cobStatus = new FenvitoComboBox();
			this.label5 = new FenvitoLabel();
			this.ucBearbeiter = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
			this.lWerkbereiche = new FenvitoLabel();
			this.ucWerkbereiche = new PPS.Organisationseinheiten.OrganisationseinheitPicker();
			this.label18 = new FenvitoLabel();
			this.tbVersion = new IntegerTextBox();
			this.label24 = new FenvitoLabel();
			this.dateAngelegtAm = new FenvitoDatePicker();
			this.label28 = new FenvitoLabel();
			this.dateGeändertAm = new FenvitoDatePicker();
			this.label23 = new FenvitoLabel();
			this.dateGültigAB = new FenvitoDatePicker();
			this.label22 = new FenvitoLabel();
			this.dateGültigBis = new FenvitoDatePicker();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.gbBezAus = new System.Windows.Forms.GroupBox();
			this.rbAusBezProdmenge = new FenvitoRadioButton();
			this.rbAusBezGutmenge = new FenvitoRadioButton();
			this.laAusschussStrategie = new FenvitoLabel();
			this.laAusschuss = new FenvitoLabel();
			this.laMitarbeiter = new FenvitoLabel();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.tabSprachenKurztext = new MehrsprachenTextTab();
			this.fenvitoSplitter2 = new FenvitoSplitter();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tabSprachenLangtext = new MehrsprachenTextTab();
			this.tabDokumente = new System.Windows.Forms.TabPage();
			this.docControl1 = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
			this.tabKosten = new System.Windows.Forms.TabPage();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.label26 = new FenvitoLabel();
			this.ucDateKalkAm = new FenvitoDatePicker();
			this.label9 = new FenvitoLabel();
			this.ucDateWaWiÜbernommen = new FenvitoDatePicker();
			this.label3 = new FenvitoLabel();
			this.tbKalkLohn = new DecimalTextBox();
			this.label2 = new FenvitoLabel();
			this.label4 = new FenvitoLabel();
			this.tbKalkRess = new DecimalTextBox();
			this.label12 = new FenvitoLabel();
			this.label6 = new FenvitoLabel();
			this.tbKalkFremd = new DecimalTextBox();
			this.label7 = new FenvitoLabel();
			this.label25 = new FenvitoLabel();
			this.tbKalkBetriebsm = new DecimalTextBox();
			this.label8 = new FenvitoLabel();
			this.label27 = new FenvitoLabel();
			this.ucKalkStaffelErgebnis = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationStaffelErgebnisControl();
			this.tabDruckoption = new System.Windows.Forms.TabPage();
			this.gbÜberführung = new System.Windows.Forms.GroupBox();
			this.uctechnologieÜberführung = new PPS.Planung.Technologien.Druckoptionen.TechnologieÜberführungsControl();
			this.techPrintCheckBox1 = new PPS.Planung.Technologien.Druckoptionen.TechPrintCheckBox();
			this.tabVerantwortungsbereiche = new System.Windows.Forms.TabPage();
			this.techVerantwortungBereichControl = new PPS.Planung.Technologien.Verantwortungsbereich.TechVerantwortungBereich();
			this.tabHistory = new System.Windows.Forms.TabPage();
			this.logControl1 = new PPS.Planung.Technologien.Logging.LogControl();
			this.tabKopien = new System.Windows.Forms.TabPage();
			this.gbKopien = new System.Windows.Forms.GroupBox();
			this.lvKopien = new TechnologieKopienListview();
			this.fenvitoSplitter1 = new FenvitoSplitter();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tcListview = new FenvitoTabControl();
			this.tabPosition = new System.Windows.Forms.TabPage();
			this.tlvArbeitsgänge = new PPS.Planung.Technologien.Controls.TechnologieTreeView();
			this.tabStruktur = new System.Windows.Forms.TabPage();
			this.ucStruktur = new PPS.Planung.Technologien.Controls.MengenAuswertControl();
			this.tabMenge = new System.Windows.Forms.TabPage();
			this.ucMengen = new PPS.Planung.Technologien.Controls.MengenAuswertControl();
			this.tabLager = new System.Windows.Forms.TabPage();
			this.ucLager = new PPS.Planung.Technologien.Controls.MengenAuswertControl();
			this.tabLagerStruktur = new System.Windows.Forms.TabPage();
			this.ucLagerStruktur = new PPS.Planung.Technologien.Controls.MengenAuswertControl();
			this.tabBaugruppen = new System.Windows.Forms.TabPage();
			this.tlvBaugruppenhierarchie = new PPSComponentTreeView();
			this.chHierTechnr = new System.Windows.Forms.ColumnHeader();
			this.chHierBez1 = new System.Windows.Forms.ColumnHeader();
			this.chHierBez2 = new System.Windows.Forms.ColumnHeader();
			this.chHierPosition = new System.Windows.Forms.ColumnHeader();
			this.chHierAGNr = new System.Windows.Forms.ColumnHeader();
			this.chHierAGBez1 = new System.Windows.Forms.ColumnHeader();
			this.chHierAGBez2 = new System.Windows.Forms.ColumnHeader();
			this.techPosDetailInfoPanel = new TechPosDetailInfoPanel();
			this.tsTransfer = new System.Windows.Forms.ToolStripButton();
			this.tsÄnderungenButtton = new System.Windows.Forms.ToolStripButton();
			this.tsSynch = new System.Windows.Forms.ToolStripSplitButton();
			this.miFullSynch = new System.Windows.Forms.ToolStripMenuItem();
			this.miKostenSynch = new System.Windows.Forms.ToolStripMenuItem();
			this.miBGSynch = new System.Windows.Forms.ToolStripMenuItem();
			this.miBGSynch2 = new System.Windows.Forms.ToolStripMenuItem();
			this.miBGSynch3 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsKalkulieren = new System.Windows.Forms.ToolStripSplitButton();
			this.miKalkulationBenutzerdefiniert = new System.Windows.Forms.ToolStripMenuItem();
			this.miKalkulationStandard = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBox2.SuspendLayout();
			this.tcHeader.SuspendLayout();
			this.tabStammdaten.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tcListview.SuspendLayout();
			this.SuspendLayout();
			//
			// imageList1
			//
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			//
			// Werkzeugleiste: Kalkulieren, Synchronisieren, Transfer, Änderungen (InitBase setzt sie in toolStripBase ein)
			//
			this.tsKalkulieren.Name = "tsKalkulieren";
			this.tsKalkulieren.Text = "Kalkulieren";
			this.tsKalkulieren.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miKalkulationStandard,
				this.miKalkulationBenutzerdefiniert});
			this.miKalkulationStandard.Name = "miKalkulationStandard";
			this.miKalkulationStandard.Text = "Standardkalkulation";
			this.miKalkulationStandard.Click += new System.EventHandler(this.miKalkulationStandard_Click);
			this.miKalkulationBenutzerdefiniert.Name = "miKalkulationBenutzerdefiniert";
			this.miKalkulationBenutzerdefiniert.Text = "Benutzerdefinierte Kalkulation";
			this.miKalkulationBenutzerdefiniert.Click += new System.EventHandler(this.miKalkulationBenutzerdefiniert_Click);
			this.tsSynch.Name = "tsSynch";
			this.tsSynch.Text = "Synchronisieren";
			this.miFullSynch.Name = "miFullSynch";
			this.miFullSynch.Text = "Arbeitsgänge synchronisieren";
			this.miFullSynch.Click += new System.EventHandler(this.miFullSynch_Click);
			this.miKostenSynch.Name = "miKostenSynch";
			this.miKostenSynch.Text = "Ressourcen synchronisieren";
			this.miKostenSynch.Click += new System.EventHandler(this.miKostenSynch_Click);
			this.miBGSynch.Name = "miBGSynch";
			this.miBGSynch.Text = "Baugruppe mit Stammtechnologie abgleichen";
			this.miBGSynch.Click += new System.EventHandler(this.miBGSynch_Click);
			this.miBGSynch2.Name = "miBGSynch2";
			this.miBGSynch2.Text = "Baugruppe durch Stammtechnologie ersetzen";
			this.miBGSynch2.Click += new System.EventHandler(this.miBGSynch2_Click);
			this.miBGSynch3.Name = "miBGSynch3";
			this.miBGSynch3.Text = "Kopien synchronisieren";
			this.miBGSynch3.Click += new System.EventHandler(this.miBGSynch3_Click);
			this.tsTransfer.Name = "tsTransfer";
			this.tsTransfer.Text = "Transfer";
			this.tsÄnderungenButtton.Name = "tsÄnderungenButtton";
			this.tsÄnderungenButtton.Text = "Änderungen";
			//
			// gbMain: Stammdaten der Technologie, zwei Spalten
			//
			this.gbMain.Dock = System.Windows.Forms.DockStyle.Left;
			this.gbMain.Name = "gbMain";
			this.gbMain.Size = new System.Drawing.Size(560, 240);
			this.gbMain.Text = "Technologie";
			this.gbMain.Leave += new System.EventHandler(this.control_Leave);
			Zeile(this.gbMain, 0, 0, this.labelNummer, "Nummer", this.tbNummer);
			this.tbNummerUBG.Location = this.tbNummer.Location;
			this.tbNummerUBG.Size = this.tbNummer.Size;
			this.tbNummerUBG.Name = "tbNummerUBG";
			this.tbNummerUBG.Visible = false;
			this.gbMain.Controls.Add(this.tbNummerUBG);
			this.tbNummer.Validating += new System.ComponentModel.CancelEventHandler(this.tbNummer_Validating);
			Zeile(this.gbMain, 0, 1, this.labelBezeichnung, "Bezeichnung", this.tbBezeichnung);
			this.tbBezeichnung.Validating += new System.ComponentModel.CancelEventHandler(this.tbBezeichnung_Validating);
			Zeile(this.gbMain, 0, 2, this.labelBezeichnung2, "Bezeichnung 2", this.tbBezeichnung2);
			this.tbBezeichnung2.Width -= 26;
			this.buHistoryInfo.Location = new System.Drawing.Point(this.tbBezeichnung2.Right + 4, this.tbBezeichnung2.Top);
			this.buHistoryInfo.Size = new System.Drawing.Size(22, 21);
			this.buHistoryInfo.Name = "buHistoryInfo";
			this.buHistoryInfo.Click += new System.EventHandler(this.buHistoryInfo_Click);
			this.gbMain.Controls.Add(this.buHistoryInfo);
			Zeile(this.gbMain, 0, 3, this.labelSuchbegriff, "Suchbegriff", this.tbMatchcode);
			Zeile(this.gbMain, 0, 4, this.label21, "Einheitenkategorie", this.cobEinheitKat);
			Zeile(this.gbMain, 0, 5, this.label19, "Losgröße", this.ucLosgröße);
			this.ucTeilbar.Location = new System.Drawing.Point(this.ucLosgröße.Right + 4, this.ucLosgröße.Top);
			this.ucTeilbar.Size = new System.Drawing.Size(70, 21);
			this.ucTeilbar.Name = "ucTeilbar";
			this.ucTeilbar.Text = "teilbar";
			this.gbMain.Controls.Add(this.ucTeilbar);
			Zeile(this.gbMain, 0, 6, this.label16, "Zeichnungsnr.", this.tbZeichnungsNummer);
			Zeile(this.gbMain, 0, 7, this.label10, "Zeichnungsversion", this.tbZeichnNrVersion);
			Zeile(this.gbMain, 1, 0, this.label17, "Status", this.cobStatus);
			this.cobStatus.LostFocus += new System.EventHandler(this.cobStatus_LostFocus);
			Zeile(this.gbMain, 1, 1, this.label5, "Bearbeiter", this.ucBearbeiter);
			Zeile(this.gbMain, 1, 2, this.lWerkbereiche, "Werkbereich", this.ucWerkbereiche);
			this.ucWerkbereiche.AuswahlGeändert += new System.EventHandler(this.ucWerkbereiche_AuswahlGeändert);
			Zeile(this.gbMain, 1, 3, this.label18, "Version", this.tbVersion);
			Zeile(this.gbMain, 1, 4, this.label24, "Angelegt am", this.dateAngelegtAm);
			Zeile(this.gbMain, 1, 5, this.label28, "Geändert am", this.dateGeändertAm);
			Zeile(this.gbMain, 1, 6, this.label23, "Gültig ab", this.dateGültigAB);
			Zeile(this.gbMain, 1, 7, this.label22, "Gültig bis", this.dateGültigBis);
			//
			// groupBox10 (Karte Kosten): Bezug des Ausschusses der Kalkulation
			//
			this.groupBox10.Dock = System.Windows.Forms.DockStyle.Left;
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(200, 240);
			this.groupBox10.Text = "Ausschuss";
			this.groupBox10.Controls.Add(this.gbBezAus);
			this.groupBox10.Controls.Add(this.laAusschussStrategie);
			this.groupBox10.Controls.Add(this.laAusschuss);
			this.gbBezAus.Location = new System.Drawing.Point(6, 18);
			this.gbBezAus.Size = new System.Drawing.Size(188, 70);
			this.gbBezAus.Name = "gbBezAus";
			this.gbBezAus.Text = "Ausschuss bezogen auf";
			this.gbBezAus.Controls.Add(this.rbAusBezProdmenge);
			this.gbBezAus.Controls.Add(this.rbAusBezGutmenge);
			this.rbAusBezProdmenge.Location = new System.Drawing.Point(8, 18);
			this.rbAusBezProdmenge.Size = new System.Drawing.Size(170, 20);
			this.rbAusBezProdmenge.Name = "rbAusBezProdmenge";
			this.rbAusBezProdmenge.Text = "Produktionsmenge";
			this.rbAusBezProdmenge.CheckedChanged += new System.EventHandler(this.OnBezugAusschussChanged);
			this.rbAusBezGutmenge.Location = new System.Drawing.Point(8, 42);
			this.rbAusBezGutmenge.Size = new System.Drawing.Size(170, 20);
			this.rbAusBezGutmenge.Name = "rbAusBezGutmenge";
			this.rbAusBezGutmenge.Text = "Gutmenge";
			this.rbAusBezGutmenge.CheckedChanged += new System.EventHandler(this.OnBezugAusschussChanged);
			this.laAusschuss.Location = new System.Drawing.Point(6, 96);
			this.laAusschuss.Size = new System.Drawing.Size(70, 18);
			this.laAusschuss.Name = "laAusschuss";
			this.laAusschuss.Text = "Ausschuss";
			this.laAusschussStrategie.Location = new System.Drawing.Point(80, 96);
			this.laAusschussStrategie.Size = new System.Drawing.Size(110, 18);
			this.laAusschussStrategie.Name = "laAusschussStrategie";
			//
			// Kurz- und Langtext (mehrsprachig)
			//
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(200, 90);
			this.groupBox5.Text = "Kurztext";
			this.groupBox5.Controls.Add(this.tabSprachenKurztext);
			this.tabSprachenKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabSprachenKurztext.Name = "tabSprachenKurztext";
			this.tabSprachenKurztext.Leave += new System.EventHandler(this.tabSprachenKurztext_Leave);
			this.fenvitoSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.fenvitoSplitter2.Name = "fenvitoSplitter2";
			this.fenvitoSplitter2.Size = new System.Drawing.Size(200, 3);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Text = "Langtext";
			this.groupBox3.Controls.Add(this.tabSprachenLangtext);
			this.tabSprachenLangtext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabSprachenLangtext.Name = "tabSprachenLangtext";
			this.tabSprachenLangtext.Leave += new System.EventHandler(this.tabSprachenLangtext_Leave);
			//
			// tabStammdaten (Fill zuerst, dann die Ränder)
			//
			this.tabStammdaten.Name = "tabStammdaten";
			this.tabStammdaten.Text = "Stammdaten";
			this.tabStammdaten.UseVisualStyleBackColor = true;
			this.tabStammdaten.Controls.Add(this.groupBox3);
			this.tabStammdaten.Controls.Add(this.fenvitoSplitter2);
			this.tabStammdaten.Controls.Add(this.groupBox5);
			this.tabStammdaten.Controls.Add(this.gbMain);
			//
			// tabDokumente
			//
			this.tabDokumente.Name = "tabDokumente";
			this.tabDokumente.Text = "Dokumente";
			this.tabDokumente.UseVisualStyleBackColor = true;
			this.tabDokumente.Controls.Add(this.docControl1);
			this.docControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.docControl1.Name = "docControl1";
			this.docControl1.Size = new System.Drawing.Size(880, 240);
			//
			// tabKosten: kalkulierte Kosten links, Staffelergebnis rechts
			//
			this.tabKosten.Name = "tabKosten";
			this.tabKosten.Text = "Kosten";
			this.tabKosten.UseVisualStyleBackColor = true;
			this.groupBox7.Dock = System.Windows.Forms.DockStyle.Left;
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(330, 240);
			this.groupBox7.Text = "Kalkulation";
			Zeile(this.groupBox7, 0, 0, this.label26, "Kalkuliert am", this.ucDateKalkAm);
			Zeile(this.groupBox7, 0, 1, this.label9, "In WaWi übernommen", this.ucDateWaWiÜbernommen);
			Zeile(this.groupBox7, 0, 2, this.label3, "Faktor Personal", this.tbKalkLohn);
			Zusatz(this.groupBox7, this.tbKalkLohn, this.label2);
			Zeile(this.groupBox7, 0, 3, this.label4, "Faktor Ressourcen", this.tbKalkRess);
			Zusatz(this.groupBox7, this.tbKalkRess, this.label12);
			Zeile(this.groupBox7, 0, 4, this.label6, "Faktor Fremdleistung", this.tbKalkFremd);
			Zusatz(this.groupBox7, this.tbKalkFremd, this.label7);
			Zeile(this.groupBox7, 0, 5, this.label25, "Faktor Material", this.tbKalkBetriebsm);
			Zusatz(this.groupBox7, this.tbKalkBetriebsm, this.label8);
			Zeile(this.groupBox7, 0, 6, this.label27, "Kalkuliert von", this.laMitarbeiter);
			this.laMitarbeiter.Name = "laMitarbeiter";
			this.ucKalkStaffelErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkStaffelErgebnis.Name = "ucKalkStaffelErgebnis";
			this.tabKosten.Controls.Add(this.ucKalkStaffelErgebnis);
			this.tabKosten.Controls.Add(this.groupBox10);
			this.tabKosten.Controls.Add(this.groupBox7);
			//
			// tabDruckoption
			//
			this.tabDruckoption.Name = "tabDruckoption";
			this.tabDruckoption.Text = "Druckoptionen";
			this.tabDruckoption.UseVisualStyleBackColor = true;
			this.gbÜberführung.Dock = System.Windows.Forms.DockStyle.Left;
			this.gbÜberführung.Name = "gbÜberführung";
			this.gbÜberführung.Size = new System.Drawing.Size(550, 240);
			this.gbÜberführung.Text = "Überführung";
			this.gbÜberführung.Controls.Add(this.uctechnologieÜberführung);
			this.uctechnologieÜberführung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uctechnologieÜberführung.Name = "uctechnologieÜberführung";
			this.techPrintCheckBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.techPrintCheckBox1.Name = "techPrintCheckBox1";
			this.tabDruckoption.Controls.Add(this.techPrintCheckBox1);
			this.tabDruckoption.Controls.Add(this.gbÜberführung);
			//
			// tabVerantwortungsbereiche, tabHistory, tabKopien
			//
			this.tabVerantwortungsbereiche.Name = "tabVerantwortungsbereiche";
			this.tabVerantwortungsbereiche.Text = "Verantwortungsbereiche";
			this.tabVerantwortungsbereiche.UseVisualStyleBackColor = true;
			this.tabVerantwortungsbereiche.Controls.Add(this.techVerantwortungBereichControl);
			this.techVerantwortungBereichControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.techVerantwortungBereichControl.Name = "techVerantwortungBereichControl";
			this.techVerantwortungBereichControl.VerantwortungsBereicheGeändert += new System.EventHandler(this.techVerantwortungBereichControl_VerantwortungsBereicheGeändert);
			this.tabHistory.Name = "tabHistory";
			this.tabHistory.Text = "Historie";
			this.tabHistory.UseVisualStyleBackColor = true;
			this.tabHistory.Controls.Add(this.logControl1);
			this.logControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logControl1.Name = "logControl1";
			this.tabKopien.Name = "tabKopien";
			this.tabKopien.Text = "Kopien";
			this.tabKopien.UseVisualStyleBackColor = true;
			this.tabKopien.Controls.Add(this.gbKopien);
			this.gbKopien.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKopien.Name = "gbKopien";
			this.gbKopien.Text = "Kopien dieser Technologie";
			this.gbKopien.Controls.Add(this.lvKopien);
			this.lvKopien.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKopien.Name = "lvKopien";
			//
			// tcHeader
			//
			this.tcHeader.Controls.Add(this.tabStammdaten);
			this.tcHeader.Controls.Add(this.tabDokumente);
			this.tcHeader.Controls.Add(this.tabKosten);
			this.tcHeader.Controls.Add(this.tabDruckoption);
			this.tcHeader.Controls.Add(this.tabVerantwortungsbereiche);
			this.tcHeader.Controls.Add(this.tabHistory);
			this.tcHeader.Controls.Add(this.tabKopien);
			this.tcHeader.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcHeader.Name = "tcHeader";
			this.tcHeader.SelectedIndex = 0;
			this.tcHeader.SelectedIndexChanged += new System.EventHandler(this.tcHeader_SelectedIndexChanged);
			this.tcHeader.Resize += new System.EventHandler(this.tcHeader_Resize);
			//
			// groupBox2: Kopfkarten oben
			//
			this.groupBox2.Controls.Add(this.tcHeader);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(900, 310);
			//
			// fenvitoSplitter1
			//
			this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.fenvitoSplitter1.Name = "fenvitoSplitter1";
			this.fenvitoSplitter1.Size = new System.Drawing.Size(900, 3);
			//
			// tcListview: Positionen und Mengen-/Lagerauswertungen
			//
			this.tabPosition.Name = "tabPosition";
			this.tabPosition.Text = "Positionen";
			this.tabPosition.UseVisualStyleBackColor = true;
			this.tabPosition.Controls.Add(this.tlvArbeitsgänge);
			this.tlvArbeitsgänge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlvArbeitsgänge.Name = "tlvArbeitsgänge";
			this.tlvArbeitsgänge.ItemBearbeiten += new ListViewEditEventHandler(this.tlvArbeitsgänge_ItemBearbeiten);
			this.tlvArbeitsgänge.ItemHinzufügen += new ListViewEditEventHandler(this.tlvArbeitsgänge_ItemHinzufügen);
			this.tlvArbeitsgänge.ItemLöschen += new ListViewEditEventHandler(this.tlvArbeitsgänge_ItemLöschen);
			this.tlvArbeitsgänge.ItemPosBaugruppeSynchronisieren += new ListViewEditEventHandler(this.tlvArbeitsgänge_ItemPosBaugruppeSynchronisieren);
			this.tlvArbeitsgänge.ItemPosBearbeiten += new ListViewEditEventHandler(this.tlvArbeitsgänge_ItemPosBearbeiten);
			this.tlvArbeitsgänge.ItemPosBearbeitenStamm += new ListViewEditEventHandler(this.tlvArbeitsgänge_ItemPosBearbeitenStamm);
			this.tlvArbeitsgänge.ItemPosKopieren += new ListViewEditEventHandler(this.tlvArbeitsgänge_ItemPosKopieren);
			Auswertung(this.tabStruktur, "tabStruktur", "Mengenübersicht", this.ucStruktur, "ucStruktur");
			Auswertung(this.tabMenge, "tabMenge", "Mengenstückliste", this.ucMengen, "ucMengen");
			Auswertung(this.tabLager, "tabLager", "Lagerübersicht", this.ucLager, "ucLager");
			Auswertung(this.tabLagerStruktur, "tabLagerStruktur", "Lagerstrukturübersicht", this.ucLagerStruktur, "ucLagerStruktur");
			this.tabBaugruppen.Name = "tabBaugruppen";
			this.tabBaugruppen.Text = "Baugruppenhierarchie";
			this.tabBaugruppen.UseVisualStyleBackColor = true;
			this.tabBaugruppen.Controls.Add(this.tlvBaugruppenhierarchie);
			this.chHierTechnr.Text = "Technologie";
			this.chHierTechnr.Width = 140;
			this.chHierBez1.Text = "Bezeichnung";
			this.chHierBez1.Width = 180;
			this.chHierBez2.Text = "Bezeichnung 2";
			this.chHierBez2.Width = 140;
			this.chHierPosition.Text = "Position";
			this.chHierPosition.Width = 60;
			this.chHierAGNr.Text = "Arbeitsgang";
			this.chHierAGNr.Width = 100;
			this.chHierAGBez1.Text = "AG-Bezeichnung";
			this.chHierAGBez1.Width = 160;
			this.chHierAGBez2.Text = "AG-Bezeichnung 2";
			this.chHierAGBez2.Width = 140;
			this.tlvBaugruppenhierarchie.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chHierTechnr, this.chHierBez1, this.chHierBez2, this.chHierPosition,
				this.chHierAGNr, this.chHierAGBez1, this.chHierAGBez2});
			this.tlvBaugruppenhierarchie.Comparer = this.treeListViewItemCollectionComparer2;
			this.tlvBaugruppenhierarchie.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlvBaugruppenhierarchie.Name = "tlvBaugruppenhierarchie";
			this.tlvBaugruppenhierarchie.SmallImageList = this.imageList1;
			this.tlvBaugruppenhierarchie.ItemActivate += new System.EventHandler(this.tlvBaugruppenhierarchie_ItemActivate);
			this.tcListview.Controls.Add(this.tabPosition);
			this.tcListview.Controls.Add(this.tabStruktur);
			this.tcListview.Controls.Add(this.tabMenge);
			this.tcListview.Controls.Add(this.tabLager);
			this.tcListview.Controls.Add(this.tabLagerStruktur);
			this.tcListview.Controls.Add(this.tabBaugruppen);
			this.tcListview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcListview.Name = "tcListview";
			this.tcListview.SelectedIndex = 0;
			this.tcListview.SelectedIndexChanged += new System.EventHandler(this.tcListview_SelectedIndexChanged);
			//
			// techPosDetailInfoPanel: Details der gewählten Position unter der Liste
			//
			this.techPosDetailInfoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.techPosDetailInfoPanel.Name = "techPosDetailInfoPanel";
			this.techPosDetailInfoPanel.Size = new System.Drawing.Size(900, 90);
			//
			// groupBox1: untere Hälfte
			//
			this.groupBox1.Controls.Add(this.tcListview);
			this.groupBox1.Controls.Add(this.techPosDetailInfoPanel);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Name = "groupBox1";
			//
			// TechnologieEditForm
			//
			this.ClientSize = new System.Drawing.Size(900, 720);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.fenvitoSplitter1);
			this.Controls.Add(this.groupBox2);
			this.Name = "TechnologieEditForm";
			this.Text = "Technologie";
			this.Load += new System.EventHandler(this.TechnologieEditForm_Load);
			this.Closed += new System.EventHandler(this.TechnologieEditForm_Closed);
			this.Resize += new System.EventHandler(this.TechnologieEditForm_Resize);
			this.groupBox2.ResumeLayout(false);
			this.tcHeader.ResumeLayout(false);
			this.tabStammdaten.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tcListview.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>Eine Zeile Beschriftung + Feld in Spalte (0 oder 1) und Zeile eines Rahmens.</summary>
		private static void Zeile(Control Rahmen, int Spalte, int Reihe, Label Beschriftung, string Text, Control Feld)
		{
			int x = 6 + Spalte * 280;
			int y = 18 + Reihe * 25;
			Beschriftung.Location = new Point(x, y + 3);
			Beschriftung.Size = new Size(110, 18);
			Beschriftung.Text = Text;
			Feld.Location = new Point(x + 112, y);
			Feld.Size = new Size(160, 21);
			Rahmen.Controls.Add(Beschriftung);
			Rahmen.Controls.Add(Feld);
		}

		/// <summary>Ein (leeres) Zusatz-Label rechts neben einem Faktorfeld.</summary>
		private static void Zusatz(Control Rahmen, Control Feld, Label Einheit)
		{
			Feld.Width = 120;
			Einheit.Location = new Point(Feld.Right + 4, Feld.Top + 3);
			Einheit.Size = new Size(40, 18);
			Rahmen.Controls.Add(Einheit);
		}

		/// <summary>Eine Auswertungskarte der unteren Liste mit ihrem MengenAuswertControl.</summary>
		private static void Auswertung(TabPage Karte, string Name, string Text, Control Auswertung, string AuswertungName)
		{
			Karte.Name = Name;
			Karte.Text = Text;
			Karte.UseVisualStyleBackColor = true;
			Auswertung.Dock = DockStyle.Fill;
			Auswertung.Name = AuswertungName;
			Karte.Controls.Add(Auswertung);
		}
	}
}
