namespace PPS.Ressourcen.Mitarbeiter
{
    partial class ArbeitskraftFormular
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitskraftFormular));
            this.tabControl2 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageStammdaten = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateLetzteÄnderung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.rtbBeschreibungHistory = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbLeitstand = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.dateGesperrtBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateGesperrtVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucWerkbereich = new PPS.Organisationseinheiten.OrganisationseinheitPicker();
            this.ucTeam = new PPS.Ressourcen.RessourcenPicker();
            this.cobAKArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbAKNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPersonal = new PersonalModul.PersonalPicker();
            this.ucUntertyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMatchCode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucLeiharbeiter = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
            this.ucLieferantenPicker = new WaWi.Geschäftspartner.LieferantenPicker();
            this.rtbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPagePlanung = new System.Windows.Forms.TabPage();
            this.gbArbeitskraftAuslastung = new System.Windows.Forms.GroupBox();
            this.ucKapazitätsübersicht = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätsübersicht();
            this.splPlanungUndArbeitskraftauslastung = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvSchichtModell = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chPos = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chSchichtmodellNr = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDVon = new System.Windows.Forms.ColumnHeader();
            this.chDBis = new System.Windows.Forms.ColumnHeader();
            this.chAnfangsschicht = new System.Windows.Forms.ColumnHeader();
            this.chArbeitsplatz = new System.Windows.Forms.ColumnHeader();
            this.tabPageAuftraege = new System.Windows.Forms.TabPage();
            this.ucAuftragsverfolgung = new PPS.Ressourcen.Auftragsverfolgung();
            this.tabPageFaktura = new System.Windows.Forms.TabPage();
            this.gbAltLohnsatz = new System.Windows.Forms.GroupBox();
            this.lvAlternativeLohn = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chArt = new System.Windows.Forms.ColumnHeader();
            this.chKostensatz = new System.Windows.Forms.ColumnHeader();
            this.chFaktor = new System.Windows.Forms.ColumnHeader();
            this.chVerrechnung = new System.Windows.Forms.ColumnHeader();
            this.chBemerkung = new System.Windows.Forms.ColumnHeader();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.laWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucfaktorlohn = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbLohnkosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.Lohnkosten = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.ucKSTPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.arbeitskraftSuchPanel1 = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftSuchPanel();
            this.panelDetails.SuspendLayout();
            this.splitterDetails.SuspendLayout();
            this.buttonpanel.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPageStammdaten.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPagePlanung.SuspendLayout();
            this.gbArbeitskraftAuslastung.SuspendLayout();
            this.focusableGroupBox1.SuspendLayout();
            this.tabPageAuftraege.SuspendLayout();
            this.tabPageFaktura.SuspendLayout();
            this.gbAltLohnsatz.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDetails
            // 
            this.panelDetails.Controls.Add(this.tabControl2);
            this.panelDetails.Location = new System.Drawing.Point(402, 45);
            this.panelDetails.Size = new System.Drawing.Size(600, 684);
            // 
            // splitterDetails
            // 
            this.splitterDetails.Location = new System.Drawing.Point(381, 45);
            this.splitterDetails.MinExtra = 381;
            this.splitterDetails.MinSize = 600;
            this.splitterDetails.Size = new System.Drawing.Size(21, 684);
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(0, 652);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(336, 536);
            // 
            // buttonpanel
            // 
            this.buttonpanel.Location = new System.Drawing.Point(0, 692);
            this.buttonpanel.Size = new System.Drawing.Size(381, 37);
            // 
            // tabControl2
            // 
            this.tabControl2.ControlGuid = new System.Guid("bc739671-ef5d-462c-b15f-e67b56193fd2");
            this.tabControl2.Controls.Add(this.tabPageStammdaten);
            this.tabControl2.Controls.Add(this.tabPagePlanung);
            this.tabControl2.Controls.Add(this.tabPageAuftraege);
            this.tabControl2.Controls.Add(this.tabPageFaktura);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(600, 684);
            this.tabControl2.TabIndex = 47;
            // 
            // tabPageStammdaten
            // 
            this.tabPageStammdaten.Controls.Add(this.groupBox3);
            this.tabPageStammdaten.Controls.Add(this.groupBox1);
            this.tabPageStammdaten.Location = new System.Drawing.Point(4, 24);
            this.tabPageStammdaten.Name = "tabPageStammdaten";
            this.tabPageStammdaten.Size = new System.Drawing.Size(592, 656);
            this.tabPageStammdaten.TabIndex = 0;
            this.tabPageStammdaten.Text = "Stammdaten";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.dateLetzteÄnderung);
            this.groupBox3.Controls.Add(this.dateAngelegtAm);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.rtbBeschreibungHistory);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 390);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(592, 266);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Sonstiges";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 56);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(74, 21);
            this.label11.TabIndex = 21;
            this.label11.Text = "Bemerkung";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(185, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 21);
            this.label10.TabIndex = 20;
            this.label10.Text = "letzte Änderung";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateLetzteÄnderung
            // 
            this.dateLetzteÄnderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateLetzteÄnderung.Location = new System.Drawing.Point(288, 23);
            this.dateLetzteÄnderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateLetzteÄnderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateLetzteÄnderung.Name = "dateLetzteÄnderung";
            this.dateLetzteÄnderung.Protected = true;
            this.dateLetzteÄnderung.Size = new System.Drawing.Size(88, 21);
            this.dateLetzteÄnderung.TabIndex = 19;
            this.dateLetzteÄnderung.TabStop = false;
            this.dateLetzteÄnderung.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateLetzteÄnderung.Uhrzeitmöglich = false;
            // 
            // dateAngelegtAm
            // 
            this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAngelegtAm.Location = new System.Drawing.Point(88, 23);
            this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.Name = "dateAngelegtAm";
            this.dateAngelegtAm.Protected = true;
            this.dateAngelegtAm.Size = new System.Drawing.Size(88, 21);
            this.dateAngelegtAm.TabIndex = 18;
            this.dateAngelegtAm.TabStop = false;
            this.dateAngelegtAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateAngelegtAm.Uhrzeitmöglich = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 21);
            this.label9.TabIndex = 17;
            this.label9.Text = "angelegt am";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtbBeschreibungHistory
            // 
            this.rtbBeschreibungHistory.AcceptsTab = true;
            this.rtbBeschreibungHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.rtbBeschreibungHistory.BilderNichtMöglich = true;
            this.rtbBeschreibungHistory.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbBeschreibungHistory.HideSelection = false;
            this.rtbBeschreibungHistory.Location = new System.Drawing.Point(88, 56);
            this.rtbBeschreibungHistory.Maxspeicherplatz = 0;
            this.rtbBeschreibungHistory.Name = "rtbBeschreibungHistory";
            this.rtbBeschreibungHistory.Palette = null;
            this.rtbBeschreibungHistory.Protected = false;
            this.rtbBeschreibungHistory.Size = new System.Drawing.Size(496, 246);
            this.rtbBeschreibungHistory.TabIndex = 1;
            this.rtbBeschreibungHistory.TabStop = false;
            this.rtbBeschreibungHistory.Text = "zephirRichTextBox1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbLeitstand);
            this.groupBox1.Controls.Add(this.dateGesperrtBis);
            this.groupBox1.Controls.Add(this.dateGesperrtVon);
            this.groupBox1.Controls.Add(this.laBis);
            this.groupBox1.Controls.Add(this.laVon);
            this.groupBox1.Controls.Add(this.ucWerkbereich);
            this.groupBox1.Controls.Add(this.ucTeam);
            this.groupBox1.Controls.Add(this.cobAKArt);
            this.groupBox1.Controls.Add(this.tbAKNummer);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.cobStatus);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.ucPersonal);
            this.groupBox1.Controls.Add(this.ucUntertyp);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.tbMatchCode);
            this.groupBox1.Controls.Add(this.ucLeiharbeiter);
            this.groupBox1.Controls.Add(this.ucLieferantenPicker);
            this.groupBox1.Controls.Add(this.rtbBeschreibung);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(592, 390);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // cbLeitstand
            // 
            this.cbLeitstand.AutoSize = true;
            this.cbLeitstand.Location = new System.Drawing.Point(11, 365);
            this.cbLeitstand.Name = "cbLeitstand";
            this.cbLeitstand.Size = new System.Drawing.Size(147, 19);
            this.cbLeitstand.TabIndex = 47;
            this.cbLeitstand.Text = "Im Leitstand anzeigen";
            this.cbLeitstand.UseVisualStyleBackColor = true;
            this.cbLeitstand.CheckedChanged += new System.EventHandler(this.cbLeitstand_CheckedChanged);
            // 
            // dateGesperrtBis
            // 
            this.dateGesperrtBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGesperrtBis.Location = new System.Drawing.Point(495, 184);
            this.dateGesperrtBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGesperrtBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGesperrtBis.Name = "dateGesperrtBis";
            this.dateGesperrtBis.Size = new System.Drawing.Size(88, 21);
            this.dateGesperrtBis.TabIndex = 46;
            this.dateGesperrtBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateGesperrtBis.Uhrzeitmöglich = false;
            // 
            // dateGesperrtVon
            // 
            this.dateGesperrtVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGesperrtVon.Location = new System.Drawing.Point(362, 184);
            this.dateGesperrtVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGesperrtVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGesperrtVon.Name = "dateGesperrtVon";
            this.dateGesperrtVon.Size = new System.Drawing.Size(88, 21);
            this.dateGesperrtVon.TabIndex = 45;
            this.dateGesperrtVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateGesperrtVon.Uhrzeitmöglich = false;
            // 
            // laBis
            // 
            this.laBis.Location = new System.Drawing.Point(451, 184);
            this.laBis.Name = "laBis";
            this.laBis.Size = new System.Drawing.Size(41, 21);
            this.laBis.TabIndex = 44;
            this.laBis.Text = "bis";
            this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laVon
            // 
            this.laVon.Location = new System.Drawing.Point(264, 184);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(95, 21);
            this.laVon.TabIndex = 43;
            this.laVon.Text = "gesperrt von";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucWerkbereich
            // 
            this.ucWerkbereich.Location = new System.Drawing.Point(88, 152);
            this.ucWerkbereich.Name = "ucWerkbereich";
            this.ucWerkbereich.Size = new System.Drawing.Size(495, 21);
            this.ucWerkbereich.TabIndex = 42;
            // 
            // ucTeam
            // 
            this.ucTeam.Location = new System.Drawing.Point(88, 120);
            this.ucTeam.Name = "ucTeam";
            this.ucTeam.Ressource = null;
            this.ucTeam.RessourcenNummer = "";
            this.ucTeam.Size = new System.Drawing.Size(495, 21);
            this.ucTeam.TabIndex = 40;
            this.ucTeam.Typ = null;
            // 
            // cobAKArt
            // 
            this.cobAKArt.Location = new System.Drawing.Point(88, 24);
            this.cobAKArt.Name = "cobAKArt";
            this.cobAKArt.SelectedID = 0;
            this.cobAKArt.Size = new System.Drawing.Size(163, 23);
            this.cobAKArt.TabIndex = 0;
            this.cobAKArt.Text = "cobAKArt";
            this.cobAKArt.SelectedIndexChanged += new System.EventHandler(this.cobAKArt_SelectedIndexChanged);
            // 
            // tbAKNummer
            // 
            this.tbAKNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbAKNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAKNummer.Location = new System.Drawing.Point(88, 56);
            this.tbAKNummer.MaxLength = 32767;
            this.tbAKNummer.Name = "tbAKNummer";
            this.tbAKNummer.Size = new System.Drawing.Size(163, 21);
            this.tbAKNummer.TabIndex = 2;
            this.tbAKNummer.Text = "tbAKNummer";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(253, 56);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(88, 21);
            this.label21.TabIndex = 39;
            this.label21.Text = "Kürzel";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 184);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 21);
            this.label8.TabIndex = 16;
            this.label8.Text = "Status";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Location = new System.Drawing.Point(88, 184);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.SelectedID = 0;
            this.cobStatus.Size = new System.Drawing.Size(170, 23);
            this.cobStatus.TabIndex = 0;
            this.cobStatus.Text = "zephirComboBox2";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 21);
            this.label3.TabIndex = 37;
            this.label3.Text = "Gruppe";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPersonal
            // 
            this.ucPersonal.BewerberAusblenden = false;
            this.ucPersonal.Location = new System.Drawing.Point(257, 24);
            this.ucPersonal.Mitarbeiter = null;
            this.ucPersonal.Name = "ucPersonal";
            this.ucPersonal.Size = new System.Drawing.Size(327, 21);
            this.ucPersonal.TabIndex = 1;
            this.ucPersonal.AuswahlGeändert += new System.EventHandler(this.ucPersonal_AuswahlGeändert);
            // 
            // ucUntertyp
            // 
            this.ucUntertyp.Location = new System.Drawing.Point(88, 88);
            this.ucUntertyp.Name = "ucUntertyp";
            this.ucUntertyp.Protected = false;
            this.ucUntertyp.Size = new System.Drawing.Size(164, 21);
            this.ucUntertyp.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(78, 21);
            this.label7.TabIndex = 15;
            this.label7.Text = "Untertyp";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMatchCode
            // 
            this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
            this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMatchCode.Location = new System.Drawing.Point(344, 56);
            this.tbMatchCode.MaxLength = 32767;
            this.tbMatchCode.Name = "tbMatchCode";
            this.tbMatchCode.Size = new System.Drawing.Size(240, 21);
            this.tbMatchCode.TabIndex = 3;
            this.tbMatchCode.Text = "zephirTextBox4";
            // 
            // ucLeiharbeiter
            // 
            this.ucLeiharbeiter.Leiharbeiter = null;
            this.ucLeiharbeiter.Location = new System.Drawing.Point(257, 24);
            this.ucLeiharbeiter.Name = "ucLeiharbeiter";
            this.ucLeiharbeiter.Size = new System.Drawing.Size(327, 21);
            this.ucLeiharbeiter.TabIndex = 2;
            this.ucLeiharbeiter.AuswahlGeändert += new System.EventHandler(this.ucLeiharbeiter_AuswahlGeändert);
            // 
            // ucLieferantenPicker
            // 
            this.ucLieferantenPicker.InStaffelpreiseRabatte = false;
            this.ucLieferantenPicker.Location = new System.Drawing.Point(257, 24);
            this.ucLieferantenPicker.Name = "ucLieferantenPicker";
            this.ucLieferantenPicker.Size = new System.Drawing.Size(327, 20);
            this.ucLieferantenPicker.TabIndex = 3;
            // 
            // rtbBeschreibung
            // 
            this.rtbBeschreibung.AcceptsTab = true;
            this.rtbBeschreibung.BilderNichtMöglich = true;
            this.rtbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbBeschreibung.HideSelection = false;
            this.rtbBeschreibung.Location = new System.Drawing.Point(88, 219);
            this.rtbBeschreibung.Maxspeicherplatz = 0;
            this.rtbBeschreibung.Name = "rtbBeschreibung";
            this.rtbBeschreibung.Palette = null;
            this.rtbBeschreibung.Protected = false;
            this.rtbBeschreibung.Size = new System.Drawing.Size(496, 140);
            this.rtbBeschreibung.TabIndex = 0;
            this.rtbBeschreibung.TabStop = false;
            this.rtbBeschreibung.Text = "zephirRichTextBox2";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 219);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(78, 21);
            this.label12.TabIndex = 22;
            this.label12.Text = "Kurztext";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 24);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(78, 21);
            this.label16.TabIndex = 7;
            this.label16.Text = "Art";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 56);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(78, 21);
            this.label19.TabIndex = 13;
            this.label19.Text = "Nummer";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 152);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(78, 21);
            this.label22.TabIndex = 41;
            this.label22.Text = "Werkbereich";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPagePlanung
            // 
            this.tabPagePlanung.Controls.Add(this.gbArbeitskraftAuslastung);
            this.tabPagePlanung.Controls.Add(this.splPlanungUndArbeitskraftauslastung);
            this.tabPagePlanung.Controls.Add(this.focusableGroupBox1);
            this.tabPagePlanung.Location = new System.Drawing.Point(4, 24);
            this.tabPagePlanung.Name = "tabPagePlanung";
            this.tabPagePlanung.Size = new System.Drawing.Size(592, 310);
            this.tabPagePlanung.TabIndex = 4;
            this.tabPagePlanung.Text = "Planung";
            // 
            // gbArbeitskraftAuslastung
            // 
            this.gbArbeitskraftAuslastung.Controls.Add(this.ucKapazitätsübersicht);
            this.gbArbeitskraftAuslastung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbArbeitskraftAuslastung.Location = new System.Drawing.Point(0, 119);
            this.gbArbeitskraftAuslastung.Name = "gbArbeitskraftAuslastung";
            this.gbArbeitskraftAuslastung.Size = new System.Drawing.Size(592, 191);
            this.gbArbeitskraftAuslastung.TabIndex = 4;
            this.gbArbeitskraftAuslastung.TabStop = false;
            this.gbArbeitskraftAuslastung.Text = "Arbeitskraftauslastung";
            // 
            // ucKapazitätsübersicht
            // 
            this.ucKapazitätsübersicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKapazitätsübersicht.Location = new System.Drawing.Point(3, 17);
            this.ucKapazitätsübersicht.Name = "ucKapazitätsübersicht";
            this.ucKapazitätsübersicht.Size = new System.Drawing.Size(586, 171);
            this.ucKapazitätsübersicht.TabIndex = 6;
            // 
            // splPlanungUndArbeitskraftauslastung
            // 
            this.splPlanungUndArbeitskraftauslastung.Dock = System.Windows.Forms.DockStyle.Top;
            this.splPlanungUndArbeitskraftauslastung.Location = new System.Drawing.Point(0, 104);
            this.splPlanungUndArbeitskraftauslastung.MinExtra = 50;
            this.splPlanungUndArbeitskraftauslastung.MinSize = 50;
            this.splPlanungUndArbeitskraftauslastung.Name = "splPlanungUndArbeitskraftauslastung";
            this.splPlanungUndArbeitskraftauslastung.Size = new System.Drawing.Size(592, 15);
            this.splPlanungUndArbeitskraftauslastung.TabIndex = 3;
            this.splPlanungUndArbeitskraftauslastung.TabStop = false;
            // 
            // focusableGroupBox1
            // 
            this.focusableGroupBox1.Controls.Add(this.lvSchichtModell);
            this.focusableGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.focusableGroupBox1.Name = "focusableGroupBox1";
            this.focusableGroupBox1.Size = new System.Drawing.Size(592, 104);
            this.focusableGroupBox1.TabIndex = 1;
            this.focusableGroupBox1.TabStop = false;
            this.focusableGroupBox1.Text = "Zeitplanung";
            // 
            // lvSchichtModell
            // 
            this.lvSchichtModell.AllowColumnReorder = true;
            this.lvSchichtModell.BackColor = System.Drawing.SystemColors.Window;
            this.lvSchichtModell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chSchichtmodellNr,
            this.chName,
            this.chDVon,
            this.chDBis,
            this.chAnfangsschicht,
            this.chArbeitsplatz});
            this.lvSchichtModell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSchichtModell.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSchichtModell.FullRowSelect = true;
            this.lvSchichtModell.GridLines = true;
            this.lvSchichtModell.HideSelection = false;
            this.lvSchichtModell.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Editieren;
            this.lvSchichtModell.Location = new System.Drawing.Point(3, 17);
            this.lvSchichtModell.MultiSelect = true;
            this.lvSchichtModell.Name = "lvSchichtModell";
            this.lvSchichtModell.Protected = false;
            this.lvSchichtModell.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvSchichtModell.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvSchichtModell.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvSchichtModell.RecoverText = "";
            this.lvSchichtModell.Size = new System.Drawing.Size(586, 84);
            this.lvSchichtModell.SpalteAnpassen = true;
            this.lvSchichtModell.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        0};
            this.lvSchichtModell.TabIndex = 3;
            this.lvSchichtModell.UseCompatibleStateImageBehavior = false;
            this.lvSchichtModell.View = System.Windows.Forms.View.Details;
            this.lvSchichtModell.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSchichtModell_ItemLöschen);
            this.lvSchichtModell.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSchichtModell_ItemBearbeiten);
            this.lvSchichtModell.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSchichtModell_ItemHinzufügen);
            // 
            // chPos
            // 
            this.chPos.Text = "Pos.";
            this.chPos.Width = 43;
            // 
            // chSchichtmodellNr
            // 
            this.chSchichtmodellNr.Text = "Nr.";
            this.chSchichtmodellNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chSchichtmodellNr.Width = 47;
            // 
            // chName
            // 
            this.chName.Text = "Schichtmodell";
            this.chName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chName.Width = 150;
            // 
            // chDVon
            // 
            this.chDVon.Text = "ab Datum";
            this.chDVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chDVon.Width = 104;
            // 
            // chDBis
            // 
            this.chDBis.Text = "bis Datum";
            this.chDBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chDBis.Width = 100;
            // 
            // chAnfangsschicht
            // 
            this.chAnfangsschicht.Text = "Anfangsschicht";
            this.chAnfangsschicht.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chAnfangsschicht.Width = 120;
            // 
            // chArbeitsplatz
            // 
            this.chArbeitsplatz.Text = "Arbeitsplatz";
            // 
            // tabPageAuftraege
            // 
            this.tabPageAuftraege.Controls.Add(this.ucAuftragsverfolgung);
            this.tabPageAuftraege.Location = new System.Drawing.Point(4, 24);
            this.tabPageAuftraege.Name = "tabPageAuftraege";
            this.tabPageAuftraege.Size = new System.Drawing.Size(592, 310);
            this.tabPageAuftraege.TabIndex = 5;
            this.tabPageAuftraege.Text = "Aufträge";
            // 
            // ucAuftragsverfolgung
            // 
            this.ucAuftragsverfolgung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucAuftragsverfolgung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.ucAuftragsverfolgung.Location = new System.Drawing.Point(0, 0);
            this.ucAuftragsverfolgung.Name = "ucAuftragsverfolgung";
            this.ucAuftragsverfolgung.Protected = false;
            this.ucAuftragsverfolgung.Ressource = null;
            this.ucAuftragsverfolgung.Size = new System.Drawing.Size(592, 310);
            this.ucAuftragsverfolgung.TabIndex = 0;
            // 
            // tabPageFaktura
            // 
            this.tabPageFaktura.Controls.Add(this.gbAltLohnsatz);
            this.tabPageFaktura.Controls.Add(this.groupBox5);
            this.tabPageFaktura.Controls.Add(this.groupBox6);
            this.tabPageFaktura.Location = new System.Drawing.Point(4, 24);
            this.tabPageFaktura.Name = "tabPageFaktura";
            this.tabPageFaktura.Size = new System.Drawing.Size(592, 310);
            this.tabPageFaktura.TabIndex = 1;
            this.tabPageFaktura.Text = "Kosten";
            // 
            // gbAltLohnsatz
            // 
            this.gbAltLohnsatz.Controls.Add(this.lvAlternativeLohn);
            this.gbAltLohnsatz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAltLohnsatz.Location = new System.Drawing.Point(0, 104);
            this.gbAltLohnsatz.Name = "gbAltLohnsatz";
            this.gbAltLohnsatz.Size = new System.Drawing.Size(592, 206);
            this.gbAltLohnsatz.TabIndex = 35;
            this.gbAltLohnsatz.TabStop = false;
            this.gbAltLohnsatz.Text = "alternative Lohnsätze";
            // 
            // lvAlternativeLohn
            // 
            this.lvAlternativeLohn.AllowColumnReorder = true;
            this.lvAlternativeLohn.BackColor = System.Drawing.SystemColors.Window;
            this.lvAlternativeLohn.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArt,
            this.chKostensatz,
            this.chFaktor,
            this.chVerrechnung,
            this.chBemerkung});
            this.lvAlternativeLohn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAlternativeLohn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAlternativeLohn.FullRowSelect = true;
            this.lvAlternativeLohn.GridLines = true;
            this.lvAlternativeLohn.HideSelection = false;
            this.lvAlternativeLohn.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Editieren;
            this.lvAlternativeLohn.Location = new System.Drawing.Point(3, 17);
            this.lvAlternativeLohn.MultiSelect = true;
            this.lvAlternativeLohn.Name = "lvAlternativeLohn";
            this.lvAlternativeLohn.Protected = false;
            this.lvAlternativeLohn.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvAlternativeLohn.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvAlternativeLohn.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvAlternativeLohn.RecoverText = "";
            this.lvAlternativeLohn.Size = new System.Drawing.Size(586, 186);
            this.lvAlternativeLohn.SpalteAnpassen = true;
            this.lvAlternativeLohn.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0};
            this.lvAlternativeLohn.TabIndex = 30;
            this.lvAlternativeLohn.UseCompatibleStateImageBehavior = false;
            this.lvAlternativeLohn.View = System.Windows.Forms.View.Details;
            this.lvAlternativeLohn.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAlternativeLohn_ItemLöschen);
            this.lvAlternativeLohn.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAlternativeLohn_ItemBearbeiten);
            this.lvAlternativeLohn.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAlternativeLohn_ItemHinzufügen);
            // 
            // chArt
            // 
            this.chArt.Text = "Art";
            this.chArt.Width = 100;
            // 
            // chKostensatz
            // 
            this.chKostensatz.Text = "Lohnkostensatz";
            this.chKostensatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostensatz.Width = 100;
            // 
            // chFaktor
            // 
            this.chFaktor.Text = "VK Faktor";
            this.chFaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFaktor.Width = 69;
            // 
            // chVerrechnung
            // 
            this.chVerrechnung.Text = "V.-satz";
            this.chVerrechnung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chBemerkung
            // 
            this.chBemerkung.Text = "Bemerkung";
            this.chBemerkung.Width = 200;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.laWährung);
            this.groupBox5.Controls.Add(this.ucfaktorlohn);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.tbLohnkosten);
            this.groupBox5.Controls.Add(this.Lohnkosten);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Location = new System.Drawing.Point(0, 56);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(592, 48);
            this.groupBox5.TabIndex = 34;
            this.groupBox5.TabStop = false;
            // 
            // laWährung
            // 
            this.laWährung.BackColor = System.Drawing.SystemColors.Control;
            this.laWährung.Location = new System.Drawing.Point(232, 16);
            this.laWährung.Name = "laWährung";
            this.laWährung.Size = new System.Drawing.Size(70, 20);
            this.laWährung.TabIndex = 30;
            this.laWährung.Text = "<währung>";
            this.laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucfaktorlohn
            // 
            this.ucfaktorlohn.Einheit = null;
            this.ucfaktorlohn.Location = new System.Drawing.Point(355, 16);
            this.ucfaktorlohn.Name = "ucfaktorlohn";
            this.ucfaktorlohn.Size = new System.Drawing.Size(72, 21);
            this.ucfaktorlohn.TabIndex = 29;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(312, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 21);
            this.label1.TabIndex = 27;
            this.label1.Text = "pro";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbLohnkosten
            // 
            this.tbLohnkosten.BackColor = System.Drawing.SystemColors.Window;
            this.tbLohnkosten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbLohnkosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLohnkosten.Location = new System.Drawing.Point(121, 16);
            this.tbLohnkosten.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbLohnkosten.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbLohnkosten.Name = "tbLohnkosten";
            this.tbLohnkosten.Size = new System.Drawing.Size(105, 21);
            this.tbLohnkosten.TabIndex = 23;
            this.tbLohnkosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbLohnkosten.Validated += new System.EventHandler(this.tbLohnkosten_Validated);
            // 
            // Lohnkosten
            // 
            this.Lohnkosten.Location = new System.Drawing.Point(8, 16);
            this.Lohnkosten.Name = "Lohnkosten";
            this.Lohnkosten.Size = new System.Drawing.Size(107, 21);
            this.Lohnkosten.TabIndex = 19;
            this.Lohnkosten.Text = "Lohnkosten";
            this.Lohnkosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.ucKSTPicker);
            this.groupBox6.Controls.Add(this.label14);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(592, 56);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Kosten-Leistungsrechnung";
            // 
            // ucKSTPicker
            // 
            this.ucKSTPicker.KSTNummer = "";
            this.ucKSTPicker.KSTValidieren = true;
            this.ucKSTPicker.Location = new System.Drawing.Point(121, 24);
            this.ucKSTPicker.Name = "ucKSTPicker";
            this.ucKSTPicker.Size = new System.Drawing.Size(461, 21);
            this.ucKSTPicker.TabIndex = 22;
            this.ucKSTPicker.TextBoxVisible = true;
            this.ucKSTPicker.Typ = null;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 24);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(107, 21);
            this.label14.TabIndex = 19;
            this.label14.Text = "Kostenstelle";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // arbeitskraftSuchPanel1
            // 
            this.arbeitskraftSuchPanel1.AutomatischeSuche = true;
            this.arbeitskraftSuchPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.arbeitskraftSuchPanel1.Location = new System.Drawing.Point(0, 45);
            this.arbeitskraftSuchPanel1.Name = "arbeitskraftSuchPanel1";
            this.arbeitskraftSuchPanel1.NichtzugeordneteAnzeigen = false;
            this.arbeitskraftSuchPanel1.ProtectedSperre = true;
            this.arbeitskraftSuchPanel1.Size = new System.Drawing.Size(381, 647);
            this.arbeitskraftSuchPanel1.SucheBeimStart = true;
            this.arbeitskraftSuchPanel1.TabIndex = 48;
            // 
            // ArbeitskraftFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(1002, 729);
            this.Controls.Add(this.arbeitskraftSuchPanel1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1018, 690);
            this.Name = "ArbeitskraftFormular";
            this.Text = "Arbeitskräfte";
            this.Controls.SetChildIndex(this.panelDetails, 0);
            this.Controls.SetChildIndex(this.splitterDetails, 0);
            this.Controls.SetChildIndex(this.buttonpanel, 0);
            this.Controls.SetChildIndex(this.arbeitskraftSuchPanel1, 0);
            this.panelDetails.ResumeLayout(false);
            this.splitterDetails.ResumeLayout(false);
            this.buttonpanel.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabPageStammdaten.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPagePlanung.ResumeLayout(false);
            this.gbArbeitskraftAuslastung.ResumeLayout(false);
            this.focusableGroupBox1.ResumeLayout(false);
            this.tabPageAuftraege.ResumeLayout(false);
            this.tabPageFaktura.ResumeLayout(false);
            this.gbAltLohnsatz.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private WindowsControlLibrary.BaseControls.ZephirLabel label16;
        private WindowsControlLibrary.BaseControls.ZephirLabel label19;
        private WindowsControlLibrary.BaseControls.ZephirLabel label22;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateLetzteÄnderung;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAngelegtAm;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobStatus;
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbBeschreibungHistory;
        private WindowsControlLibrary.BaseControls.ZephirLabel laWährung;
        private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einrichtung;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl2;
        private System.Windows.Forms.TabPage tabPageStammdaten;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        private System.Windows.Forms.GroupBox groupBox6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label14;
        private System.Windows.Forms.TabPage tabPagePlanung;
        private System.Windows.Forms.TabPage tabPageFaktura;
        private WindowsControlLibrary.Strukturen.StrukturenPicker ucUntertyp;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMatchCode;
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbBeschreibung;
        private ArbeitskraftSuchPanel arbeitskraftSuchPanel1;
        private FiBuModul.Kostenstelle.KostenstellePicker ucKSTPicker;
        private PersonalModul.PersonalPicker ucPersonal;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label21;
        private PersonalModul.Leiharbeiter.LeiharbeiterPicker ucLeiharbeiter;
        private WaWi.Geschäftspartner.LieferantenPicker ucLieferantenPicker;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobAKArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAKNummer;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;
        public WindowsControlLibrary.SpecialControls.EditableListView lvSchichtModell;
        private System.Windows.Forms.ColumnHeader chPos;
        private System.Windows.Forms.ColumnHeader chSchichtmodellNr;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chDVon;
        private System.Windows.Forms.ColumnHeader chDBis;
        private System.Windows.Forms.ColumnHeader chAnfangsschicht;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLohnkosten;
        private WindowsControlLibrary.BaseControls.ZephirLabel Lohnkosten;
        private System.Windows.Forms.GroupBox gbAltLohnsatz;
        private WindowsControlLibrary.SpecialControls.EditableListView lvAlternativeLohn;
        private System.Windows.Forms.ColumnHeader chArt;
        private System.Windows.Forms.ColumnHeader chKostensatz;
        private System.Windows.Forms.ColumnHeader chFaktor;
        private System.Windows.Forms.ColumnHeader chVerrechnung;
        private System.Windows.Forms.ColumnHeader chBemerkung;
        private System.Windows.Forms.ColumnHeader chArbeitsplatz;
        private System.Windows.Forms.TabPage tabPageAuftraege;
        private Auftragsverfolgung ucAuftragsverfolgung;
        private RessourcenPicker ucTeam;
        private PPS.Organisationseinheiten.OrganisationseinheitPicker ucWerkbereich;
        private System.Windows.Forms.GroupBox groupBox5;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker ucfaktorlohn;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splPlanungUndArbeitskraftauslastung;
        private System.Windows.Forms.GroupBox gbArbeitskraftAuslastung;
        private PPS.Ressourcen.Kapazitätsübersicht.Kapazitätsübersicht ucKapazitätsübersicht;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVon;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateGesperrtBis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateGesperrtVon;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLeitstand;
    }
}
