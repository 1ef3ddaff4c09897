namespace Betriebskalender.Kalender
{
	partial class BetriebskalendarFormular
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BetriebskalendarFormular));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageDefinition = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lvZeitplan = new WindowsControlLibrary.SpecialControls.ZephirHyperGrid();
			this.chArbeitstag = new System.Windows.Forms.ColumnHeader();
			this.chWochentag = new System.Windows.Forms.ColumnHeader();
			this.chVon = new System.Windows.Forms.ColumnHeader();
			this.chBis = new System.Windows.Forms.ColumnHeader();
			this.chPauseVon1 = new System.Windows.Forms.ColumnHeader();
			this.chPauseBis1 = new System.Windows.Forms.ColumnHeader();
			this.chPauseVon2 = new System.Windows.Forms.ColumnHeader();
			this.chPauseBis2 = new System.Windows.Forms.ColumnHeader();
			this.chPause = new System.Windows.Forms.ColumnHeader();
			this.gbStammdaten = new System.Windows.Forms.GroupBox();
			this.cbArbeitAnFeiertage = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ucUnterTyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
			this.ucTyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
			this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label45 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label61 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbhistory = new System.Windows.Forms.GroupBox();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateLetzteÄnderung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.rtbBemerkung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.dateAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label86 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabPageAbweichungen = new System.Windows.Forms.TabPage();
			this.groupBox5 = new WindowsControlLibrary.FocusableGroupBox();
			this.lvAbweichungen = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chANr = new System.Windows.Forms.ColumnHeader();
			this.chType = new System.Windows.Forms.ColumnHeader();
			this.chDVon = new System.Windows.Forms.ColumnHeader();
			this.chDBis = new System.Windows.Forms.ColumnHeader();
			this.chZVon = new System.Windows.Forms.ColumnHeader();
			this.chZBis = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chABemerkung = new System.Windows.Forms.ColumnHeader();
			this.tabPageUebersicht = new System.Windows.Forms.TabPage();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.laIndTagBeschreibung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbIndustrieTag = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.raMin = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raStd = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.tbabwMonat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbabwWoche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbabwTag = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laAbwMonat = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAbwTag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAbwWoche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbkapMonat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbkapWoche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbkapTag = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laKapMonat = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laKapTag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laKapWoche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbkapMonatEff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbkapWocheEff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbkapTagEff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laKapMonatEff = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laKapTagEff = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laKapWocheEff = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.betriebskalendarSuchPanel1 = new BetriebskalendarlSuchPanel();
			this.dateTimePicker1 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.dateTimePicker2 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.dateTimePicker3 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.dateTimePicker4 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.dateTimePicker5 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.dateTimePicker6 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.panelDetails.SuspendLayout();
			this.splitterDetails.SuspendLayout();
			this.buttonpanel.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabPageDefinition.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.gbStammdaten.SuspendLayout();
			this.gbhistory.SuspendLayout();
			this.tabPageAbweichungen.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabPageUebersicht.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelDetails
			// 
			this.panelDetails.Controls.Add(this.tcFormular);
			this.panelDetails.Location = new System.Drawing.Point(402, 45);
			this.panelDetails.Size = new System.Drawing.Size(598, 608);
			// 
			// splitterDetails
			// 
			this.splitterDetails.Location = new System.Drawing.Point(381, 45);
			this.splitterDetails.MinExtra = 381;
			this.splitterDetails.MinSize = 598;
			this.splitterDetails.Size = new System.Drawing.Size(21, 608);
			// 
			// buttonD
			// 
			this.buttonD.Location = new System.Drawing.Point(0, 846);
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
			this.buErweitern.Location = new System.Drawing.Point(312, 544);
			// 
			// buttonpanel
			// 
			this.buttonpanel.Location = new System.Drawing.Point(0, 616);
			this.buttonpanel.Size = new System.Drawing.Size(381, 37);
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("1d7dbc06-d655-4409-8fab-6f6f7129d3ec");
			this.tcFormular.Controls.Add(this.tabPageDefinition);
			this.tcFormular.Controls.Add(this.tabPageAbweichungen);
			this.tcFormular.Controls.Add(this.tabPageUebersicht);
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcFormular.Location = new System.Drawing.Point(0, 0);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(598, 608);
			this.tcFormular.TabIndex = 0;
			this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
			// 
			// tabPageDefinition
			// 
			this.tabPageDefinition.Controls.Add(this.groupBox3);
			this.tabPageDefinition.Controls.Add(this.gbStammdaten);
			this.tabPageDefinition.Controls.Add(this.gbhistory);
			this.tabPageDefinition.Location = new System.Drawing.Point(4, 24);
			this.tabPageDefinition.Name = "tabPageDefinition";
			this.tabPageDefinition.Size = new System.Drawing.Size(590, 580);
			this.tabPageDefinition.TabIndex = 2;
			this.tabPageDefinition.Text = "Definition";
			this.tabPageDefinition.Enter += new System.EventHandler(this.tabPageDefinition_Enter);
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.lvZeitplan);
			this.groupBox3.Location = new System.Drawing.Point(4, 120);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(582, 296);
			this.groupBox3.TabIndex = 8;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Schichtmodell";
			// 
			// lvZeitplan
			// 
			this.lvZeitplan.AllowColumnReorder = true;
			this.lvZeitplan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvZeitplan.BackColor = System.Drawing.SystemColors.Window;
			this.lvZeitplan.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chArbeitstag,
			this.chWochentag,
			this.chVon,
			this.chBis,
			this.chPauseVon1,
			this.chPauseBis1,
			this.chPauseVon2,
			this.chPauseBis2,
			this.chPause});
			this.lvZeitplan.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lvZeitplan.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lvZeitplan.FullRowSelect = true;
			this.lvZeitplan.GridLines = true;
			this.lvZeitplan.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvZeitplan.HideSelection = false;
			this.lvZeitplan.Location = new System.Drawing.Point(8, 17);
			this.lvZeitplan.Name = "lvZeitplan";
			this.lvZeitplan.Protected = false;
			this.lvZeitplan.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvZeitplan.RecoverConditions = new bool[5];
			this.lvZeitplan.RecoverIndexes = new int[] {
			-1,
			-1};
			this.lvZeitplan.RecoverText = "";
			this.lvZeitplan.ShowNeuItem = false;
			this.lvZeitplan.Size = new System.Drawing.Size(566, 272);
			this.lvZeitplan.SpalteAnpassen = true;
			this.lvZeitplan.SpaltenGeschützt = new int[9];
			this.lvZeitplan.TabIndex = 10;
			this.lvZeitplan.UseCompatibleStateImageBehavior = false;
			this.lvZeitplan.View = System.Windows.Forms.View.Details;
			this.lvZeitplan.ItemEinfügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvZeitplan_ItemEinfügen);
			// 
			// chArbeitstag
			// 
			this.chArbeitstag.Text = "";
			this.chArbeitstag.Width = 25;
			// 
			// chWochentag
			// 
			this.chWochentag.Text = "Wochentag";
			this.chWochentag.Width = 80;
			// 
			// chVon
			// 
			this.chVon.Text = "Von";
			// 
			// chBis
			// 
			this.chBis.Text = "Bis";
			// 
			// chPauseVon1
			// 
			this.chPauseVon1.Text = "Pause1 von";
			this.chPauseVon1.Width = 70;
			// 
			// chPauseBis1
			// 
			this.chPauseBis1.Text = "Pause1 bis";
			this.chPauseBis1.Width = 70;
			// 
			// chPauseVon2
			// 
			this.chPauseVon2.Text = "Pause2 von";
			this.chPauseVon2.Width = 70;
			// 
			// chPauseBis2
			// 
			this.chPauseBis2.Text = "Pause2 bis";
			this.chPauseBis2.Width = 70;
			// 
			// chPause
			// 
			this.chPause.Text = "Pausenzeit";
			this.chPause.Width = 67;
			// 
			// gbStammdaten
			// 
			this.gbStammdaten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbStammdaten.Controls.Add(this.cbArbeitAnFeiertage);
			this.gbStammdaten.Controls.Add(this.ucUnterTyp);
			this.gbStammdaten.Controls.Add(this.ucTyp);
			this.gbStammdaten.Controls.Add(this.label31);
			this.gbStammdaten.Controls.Add(this.label33);
			this.gbStammdaten.Controls.Add(this.label45);
			this.gbStammdaten.Controls.Add(this.tbBezeichnung);
			this.gbStammdaten.Controls.Add(this.tbNummer);
			this.gbStammdaten.Controls.Add(this.label61);
			this.gbStammdaten.Location = new System.Drawing.Point(4, 0);
			this.gbStammdaten.Name = "gbStammdaten";
			this.gbStammdaten.Size = new System.Drawing.Size(582, 120);
			this.gbStammdaten.TabIndex = 0;
			this.gbStammdaten.TabStop = false;
			this.gbStammdaten.Text = "Schicht";
			// 
			// cbArbeitAnFeiertage
			// 
			this.cbArbeitAnFeiertage.Location = new System.Drawing.Point(12, 88);
			this.cbArbeitAnFeiertage.Name = "cbArbeitAnFeiertage";
			this.cbArbeitAnFeiertage.Size = new System.Drawing.Size(315, 22);
			this.cbArbeitAnFeiertage.TabIndex = 7;
			this.cbArbeitAnFeiertage.Text = "Arbeit an Feiertagen";
			// 
			// ucUnterTyp
			// 
			this.ucUnterTyp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ucUnterTyp.Location = new System.Drawing.Point(372, 57);
			this.ucUnterTyp.Name = "ucUnterTyp";
			this.ucUnterTyp.Protected = false;
			this.ucUnterTyp.Size = new System.Drawing.Size(201, 21);
			this.ucUnterTyp.TabIndex = 6;
			// 
			// ucTyp
			// 
			this.ucTyp.BuSuchenVisible = false;
			this.ucTyp.Location = new System.Drawing.Point(88, 56);
			this.ucTyp.Name = "ucTyp";
			this.ucTyp.Protected = false;
			this.ucTyp.Size = new System.Drawing.Size(192, 21);
			this.ucTyp.TabIndex = 5;
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(289, 56);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(80, 23);
			this.label31.TabIndex = 15;
			this.label31.Text = "Kategorie";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(5, 56);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(72, 21);
			this.label33.TabIndex = 14;
			this.label33.Text = "Typ";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label45
			// 
			this.label45.Location = new System.Drawing.Point(193, 24);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(84, 21);
			this.label45.TabIndex = 11;
			this.label45.Text = "Bezeichnung";
			this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(280, 24);
			this.tbBezeichnung.MaxLength = 100;
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(292, 21);
			this.tbBezeichnung.TabIndex = 2;
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(88, 24);
			this.tbNummer.MaxLength = 100;
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(96, 21);
			this.tbNummer.TabIndex = 1;
			// 
			// label61
			// 
			this.label61.Location = new System.Drawing.Point(5, 24);
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size(56, 21);
			this.label61.TabIndex = 7;
			this.label61.Text = "Nummer";
			this.label61.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbhistory
			// 
			this.gbhistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbhistory.Controls.Add(this.label13);
			this.gbhistory.Controls.Add(this.dateLetzteÄnderung);
			this.gbhistory.Controls.Add(this.label12);
			this.gbhistory.Controls.Add(this.rtbBemerkung);
			this.gbhistory.Controls.Add(this.dateAngelegtAm);
			this.gbhistory.Controls.Add(this.label86);
			this.gbhistory.Location = new System.Drawing.Point(4, 416);
			this.gbhistory.Name = "gbhistory";
			this.gbhistory.Size = new System.Drawing.Size(582, 160);
			this.gbhistory.TabIndex = 15;
			this.gbhistory.TabStop = false;
			this.gbhistory.Text = "Sonstiges";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(5, 59);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(77, 25);
			this.label13.TabIndex = 56;
			this.label13.Text = "Bemerkung";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateLetzteÄnderung
			// 
			this.dateLetzteÄnderung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dateLetzteÄnderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateLetzteÄnderung.Location = new System.Drawing.Point(480, 26);
			this.dateLetzteÄnderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateLetzteÄnderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateLetzteÄnderung.Name = "dateLetzteÄnderung";
			this.dateLetzteÄnderung.Size = new System.Drawing.Size(88, 21);
			this.dateLetzteÄnderung.TabIndex = 17;
			this.dateLetzteÄnderung.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateLetzteÄnderung.Uhrzeitmöglich = false;
			// 
			// label12
			// 
			this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label12.Location = new System.Drawing.Point(342, 26);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(136, 20);
			this.label12.TabIndex = 54;
			this.label12.Text = "letzte Änderung";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// rtbBemerkung
			// 
			this.rtbBemerkung.AcceptsTab = true;
			this.rtbBemerkung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rtbBemerkung.BilderNichtMöglich = false;
			this.rtbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtbBemerkung.HideSelection = false;
			this.rtbBemerkung.IsBeschreibung = true;
			this.rtbBemerkung.Location = new System.Drawing.Point(88, 60);
			this.rtbBemerkung.Maxspeicherplatz = 0;
			this.rtbBemerkung.Name = "rtbBemerkung";
			this.rtbBemerkung.Palette = null;
			this.rtbBemerkung.Protected = false;
			this.rtbBemerkung.Size = new System.Drawing.Size(486, 92);
			this.rtbBemerkung.TabIndex = 18;
			this.rtbBemerkung.TabStop = false;
			this.rtbBemerkung.Text = "";
			// 
			// dateAngelegtAm
			// 
			this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAngelegtAm.Location = new System.Drawing.Point(88, 26);
			this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.Name = "dateAngelegtAm";
			this.dateAngelegtAm.Size = new System.Drawing.Size(88, 21);
			this.dateAngelegtAm.TabIndex = 16;
			this.dateAngelegtAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateAngelegtAm.Uhrzeitmöglich = false;
			// 
			// label86
			// 
			this.label86.Location = new System.Drawing.Point(5, 26);
			this.label86.Name = "label86";
			this.label86.Size = new System.Drawing.Size(80, 20);
			this.label86.TabIndex = 50;
			this.label86.Text = "angelegt am";
			this.label86.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPageAbweichungen
			// 
			this.tabPageAbweichungen.Controls.Add(this.groupBox5);
			this.tabPageAbweichungen.Location = new System.Drawing.Point(4, 24);
			this.tabPageAbweichungen.Name = "tabPageAbweichungen";
			this.tabPageAbweichungen.Size = new System.Drawing.Size(590, 580);
			this.tabPageAbweichungen.TabIndex = 3;
			this.tabPageAbweichungen.Text = "Abweichungen";
			this.tabPageAbweichungen.Enter += new System.EventHandler(this.tabPageAbweichungen_Enter);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.lvAbweichungen);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox5.ForeColor = System.Drawing.Color.Black;
			this.groupBox5.Location = new System.Drawing.Point(0, 0);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(590, 580);
			this.groupBox5.TabIndex = 8;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Übersicht";
			// 
			// lvAbweichungen
			// 
			this.lvAbweichungen.AllowColumnReorder = true;
			this.lvAbweichungen.BackColor = System.Drawing.SystemColors.Window;
			this.lvAbweichungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chANr,
			this.chType,
			this.chDVon,
			this.chDBis,
			this.chZVon,
			this.chZBis,
			this.chStatus,
			this.chABemerkung});
			this.lvAbweichungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAbweichungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAbweichungen.FullRowSelect = true;
			this.lvAbweichungen.GridLines = true;
			this.lvAbweichungen.HideSelection = false;
			this.lvAbweichungen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvAbweichungen.Location = new System.Drawing.Point(3, 17);
			this.lvAbweichungen.Name = "lvAbweichungen";
			this.lvAbweichungen.Protected = false;
			this.lvAbweichungen.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvAbweichungen.RecoverConditions = new bool[5];
			this.lvAbweichungen.RecoverIndexes = new int[] {
			-1,
			-1};
			this.lvAbweichungen.RecoverText = "";
			this.lvAbweichungen.Size = new System.Drawing.Size(584, 560);
			this.lvAbweichungen.SpalteAnpassen = true;
			this.lvAbweichungen.SpaltenGeschützt = new int[8];
			this.lvAbweichungen.TabIndex = 1;
			this.lvAbweichungen.UseCompatibleStateImageBehavior = false;
			this.lvAbweichungen.View = System.Windows.Forms.View.Details;
			this.lvAbweichungen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAbweichungen_ItemLöschen);
			this.lvAbweichungen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAbweichungen_ItemBearbeiten);
			this.lvAbweichungen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAbweichungen_ItemHinzufügen);
			this.lvAbweichungen.SelectedIndexChanged += new System.EventHandler(this.lvAbweichungen_SelectedIndexChanged);
			// 
			// chANr
			// 
			this.chANr.Text = "Nr.";
			this.chANr.Width = 30;
			// 
			// chType
			// 
			this.chType.Text = "Typ";
			this.chType.Width = 100;
			// 
			// chDVon
			// 
			this.chDVon.Text = "Gültig von";
			this.chDVon.Width = 80;
			// 
			// chDBis
			// 
			this.chDBis.Text = "Gültig bis";
			this.chDBis.Width = 80;
			// 
			// chZVon
			// 
			this.chZVon.Text = "Startzeit";
			this.chZVon.Width = 70;
			// 
			// chZBis
			// 
			this.chZBis.Text = "Endzeit";
			this.chZBis.Width = 70;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// chABemerkung
			// 
			this.chABemerkung.Text = "Bemerkung";
			this.chABemerkung.Width = 92;
			// 
			// tabPageUebersicht
			// 
			this.tabPageUebersicht.Controls.Add(this.groupBox8);
			this.tabPageUebersicht.Controls.Add(this.groupBox1);
			this.tabPageUebersicht.Controls.Add(this.groupBox6);
			this.tabPageUebersicht.Controls.Add(this.groupBox4);
			this.tabPageUebersicht.Controls.Add(this.groupBox7);
			this.tabPageUebersicht.Location = new System.Drawing.Point(4, 24);
			this.tabPageUebersicht.Name = "tabPageUebersicht";
			this.tabPageUebersicht.Size = new System.Drawing.Size(590, 580);
			this.tabPageUebersicht.TabIndex = 5;
			this.tabPageUebersicht.Text = "Übersicht";
			this.tabPageUebersicht.Enter += new System.EventHandler(this.tabPageUebersicht_Enter);
			// 
			// groupBox8
			// 
			this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox8.Controls.Add(this.laIndTagBeschreibung);
			this.groupBox8.Controls.Add(this.label10);
			this.groupBox8.Controls.Add(this.tbIndustrieTag);
			this.groupBox8.Location = new System.Drawing.Point(4, 272);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(582, 120);
			this.groupBox8.TabIndex = 9;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "IndustrieTag";
			this.groupBox8.Visible = false;
			// 
			// laIndTagBeschreibung
			// 
			this.laIndTagBeschreibung.BackColor = System.Drawing.SystemColors.Info;
			this.laIndTagBeschreibung.ForeColor = System.Drawing.SystemColors.WindowText;
			this.laIndTagBeschreibung.Location = new System.Drawing.Point(218, 32);
			this.laIndTagBeschreibung.Name = "laIndTagBeschreibung";
			this.laIndTagBeschreibung.Size = new System.Drawing.Size(248, 21);
			this.laIndTagBeschreibung.TabIndex = 5;
			this.laIndTagBeschreibung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 34);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(56, 16);
			this.label10.TabIndex = 4;
			this.label10.Text = "Tag:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbIndustrieTag
			// 
			this.tbIndustrieTag.BackColor = System.Drawing.SystemColors.Window;
			this.tbIndustrieTag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbIndustrieTag.Location = new System.Drawing.Point(114, 32);
			this.tbIndustrieTag.MaxLength = 100;
			this.tbIndustrieTag.Name = "tbIndustrieTag";
			this.tbIndustrieTag.Size = new System.Drawing.Size(72, 21);
			this.tbIndustrieTag.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.raMin);
			this.groupBox1.Controls.Add(this.raStd);
			this.groupBox1.Location = new System.Drawing.Point(258, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(80, 136);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Zeiteinheit";
			// 
			// raMin
			// 
			this.raMin.Location = new System.Drawing.Point(16, 48);
			this.raMin.Name = "raMin";
			this.raMin.Size = new System.Drawing.Size(56, 20);
			this.raMin.TabIndex = 6;
			this.raMin.Text = "min";
			this.raMin.CheckedChanged += new System.EventHandler(this.raMin_CheckedChanged);
			// 
			// raStd
			// 
			this.raStd.Location = new System.Drawing.Point(16, 72);
			this.raStd.Name = "raStd";
			this.raStd.Size = new System.Drawing.Size(56, 20);
			this.raStd.TabIndex = 7;
			this.raStd.Text = "h";
			this.raStd.CheckedChanged += new System.EventHandler(this.raStd_CheckedChanged);
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.tbabwMonat);
			this.groupBox6.Controls.Add(this.tbabwWoche);
			this.groupBox6.Controls.Add(this.tbabwTag);
			this.groupBox6.Controls.Add(this.laAbwMonat);
			this.groupBox6.Controls.Add(this.laAbwTag);
			this.groupBox6.Controls.Add(this.laAbwWoche);
			this.groupBox6.Controls.Add(this.label7);
			this.groupBox6.Controls.Add(this.label8);
			this.groupBox6.Controls.Add(this.label9);
			this.groupBox6.Location = new System.Drawing.Point(4, 136);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(582, 136);
			this.groupBox6.TabIndex = 1;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Abweichungen";
			// 
			// tbabwMonat
			// 
			this.tbabwMonat.BackColor = System.Drawing.Color.Beige;
			this.tbabwMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbabwMonat.Location = new System.Drawing.Point(114, 96);
			this.tbabwMonat.MaxLength = 100;
			this.tbabwMonat.Name = "tbabwMonat";
			this.tbabwMonat.Protected = true;
			this.tbabwMonat.ReadOnly = true;
			this.tbabwMonat.Size = new System.Drawing.Size(72, 21);
			this.tbabwMonat.TabIndex = 2;
			this.tbabwMonat.TabStop = false;
			// 
			// tbabwWoche
			// 
			this.tbabwWoche.BackColor = System.Drawing.Color.Beige;
			this.tbabwWoche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbabwWoche.Location = new System.Drawing.Point(114, 64);
			this.tbabwWoche.MaxLength = 100;
			this.tbabwWoche.Name = "tbabwWoche";
			this.tbabwWoche.Protected = true;
			this.tbabwWoche.ReadOnly = true;
			this.tbabwWoche.Size = new System.Drawing.Size(72, 21);
			this.tbabwWoche.TabIndex = 1;
			this.tbabwWoche.TabStop = false;
			// 
			// tbabwTag
			// 
			this.tbabwTag.BackColor = System.Drawing.Color.Beige;
			this.tbabwTag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbabwTag.Location = new System.Drawing.Point(114, 32);
			this.tbabwTag.MaxLength = 100;
			this.tbabwTag.Name = "tbabwTag";
			this.tbabwTag.Protected = true;
			this.tbabwTag.ReadOnly = true;
			this.tbabwTag.Size = new System.Drawing.Size(72, 21);
			this.tbabwTag.TabIndex = 0;
			this.tbabwTag.TabStop = false;
			// 
			// laAbwMonat
			// 
			this.laAbwMonat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laAbwMonat.Location = new System.Drawing.Point(194, 98);
			this.laAbwMonat.Name = "laAbwMonat";
			this.laAbwMonat.Size = new System.Drawing.Size(48, 16);
			this.laAbwMonat.TabIndex = 4;
			this.laAbwMonat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAbwTag
			// 
			this.laAbwTag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laAbwTag.Location = new System.Drawing.Point(194, 34);
			this.laAbwTag.Name = "laAbwTag";
			this.laAbwTag.Size = new System.Drawing.Size(48, 16);
			this.laAbwTag.TabIndex = 3;
			this.laAbwTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAbwWoche
			// 
			this.laAbwWoche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laAbwWoche.Location = new System.Drawing.Point(194, 66);
			this.laAbwWoche.Name = "laAbwWoche";
			this.laAbwWoche.Size = new System.Drawing.Size(48, 16);
			this.laAbwWoche.TabIndex = 5;
			this.laAbwWoche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 98);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 16);
			this.label7.TabIndex = 4;
			this.label7.Text = "pro akt.  Monat:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 34);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 16);
			this.label8.TabIndex = 3;
			this.label8.Text = "pro akt. Tag:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 66);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(96, 16);
			this.label9.TabIndex = 5;
			this.label9.Text = "pro akt. Woche:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this.label1);
			this.groupBox4.Controls.Add(this.tbkapMonat);
			this.groupBox4.Controls.Add(this.tbkapWoche);
			this.groupBox4.Controls.Add(this.tbkapTag);
			this.groupBox4.Controls.Add(this.laKapMonat);
			this.groupBox4.Controls.Add(this.laKapTag);
			this.groupBox4.Controls.Add(this.laKapWoche);
			this.groupBox4.Location = new System.Drawing.Point(4, 0);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(248, 136);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Schichtenkapazität (total)";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 66);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "pro akt. Woche:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 98);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "pro akt.  Monat:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "pro akt. Tag:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbkapMonat
			// 
			this.tbkapMonat.BackColor = System.Drawing.Color.Beige;
			this.tbkapMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapMonat.Location = new System.Drawing.Point(114, 96);
			this.tbkapMonat.MaxLength = 100;
			this.tbkapMonat.Name = "tbkapMonat";
			this.tbkapMonat.Protected = true;
			this.tbkapMonat.ReadOnly = true;
			this.tbkapMonat.Size = new System.Drawing.Size(72, 21);
			this.tbkapMonat.TabIndex = 2;
			this.tbkapMonat.TabStop = false;
			// 
			// tbkapWoche
			// 
			this.tbkapWoche.BackColor = System.Drawing.Color.Beige;
			this.tbkapWoche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapWoche.Location = new System.Drawing.Point(114, 64);
			this.tbkapWoche.MaxLength = 100;
			this.tbkapWoche.Name = "tbkapWoche";
			this.tbkapWoche.Protected = true;
			this.tbkapWoche.ReadOnly = true;
			this.tbkapWoche.Size = new System.Drawing.Size(72, 21);
			this.tbkapWoche.TabIndex = 1;
			this.tbkapWoche.TabStop = false;
			// 
			// tbkapTag
			// 
			this.tbkapTag.BackColor = System.Drawing.Color.Beige;
			this.tbkapTag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapTag.Location = new System.Drawing.Point(114, 32);
			this.tbkapTag.MaxLength = 100;
			this.tbkapTag.Name = "tbkapTag";
			this.tbkapTag.Protected = true;
			this.tbkapTag.ReadOnly = true;
			this.tbkapTag.Size = new System.Drawing.Size(72, 21);
			this.tbkapTag.TabIndex = 0;
			this.tbkapTag.TabStop = false;
			// 
			// laKapMonat
			// 
			this.laKapMonat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapMonat.Location = new System.Drawing.Point(194, 98);
			this.laKapMonat.Name = "laKapMonat";
			this.laKapMonat.Size = new System.Drawing.Size(48, 16);
			this.laKapMonat.TabIndex = 4;
			this.laKapMonat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKapTag
			// 
			this.laKapTag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapTag.Location = new System.Drawing.Point(194, 34);
			this.laKapTag.Name = "laKapTag";
			this.laKapTag.Size = new System.Drawing.Size(48, 16);
			this.laKapTag.TabIndex = 3;
			this.laKapTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKapWoche
			// 
			this.laKapWoche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapWoche.Location = new System.Drawing.Point(194, 66);
			this.laKapWoche.Name = "laKapWoche";
			this.laKapWoche.Size = new System.Drawing.Size(48, 16);
			this.laKapWoche.TabIndex = 5;
			this.laKapWoche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox7
			// 
			this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox7.Controls.Add(this.label4);
			this.groupBox7.Controls.Add(this.label5);
			this.groupBox7.Controls.Add(this.label6);
			this.groupBox7.Controls.Add(this.tbkapMonatEff);
			this.groupBox7.Controls.Add(this.tbkapWocheEff);
			this.groupBox7.Controls.Add(this.tbkapTagEff);
			this.groupBox7.Controls.Add(this.laKapMonatEff);
			this.groupBox7.Controls.Add(this.laKapTagEff);
			this.groupBox7.Controls.Add(this.laKapWocheEff);
			this.groupBox7.Location = new System.Drawing.Point(344, 0);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(242, 136);
			this.groupBox7.TabIndex = 0;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Schichtenkapazität (effektiv)";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 66);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "pro akt. Woche:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 98);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "pro akt. Monat:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 34);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 16);
			this.label6.TabIndex = 3;
			this.label6.Text = "pro akt. Tag:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbkapMonatEff
			// 
			this.tbkapMonatEff.BackColor = System.Drawing.Color.Beige;
			this.tbkapMonatEff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapMonatEff.Location = new System.Drawing.Point(110, 96);
			this.tbkapMonatEff.MaxLength = 100;
			this.tbkapMonatEff.Name = "tbkapMonatEff";
			this.tbkapMonatEff.Protected = true;
			this.tbkapMonatEff.ReadOnly = true;
			this.tbkapMonatEff.Size = new System.Drawing.Size(72, 21);
			this.tbkapMonatEff.TabIndex = 2;
			this.tbkapMonatEff.TabStop = false;
			// 
			// tbkapWocheEff
			// 
			this.tbkapWocheEff.BackColor = System.Drawing.Color.Beige;
			this.tbkapWocheEff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapWocheEff.Location = new System.Drawing.Point(110, 64);
			this.tbkapWocheEff.MaxLength = 100;
			this.tbkapWocheEff.Name = "tbkapWocheEff";
			this.tbkapWocheEff.Protected = true;
			this.tbkapWocheEff.ReadOnly = true;
			this.tbkapWocheEff.Size = new System.Drawing.Size(72, 21);
			this.tbkapWocheEff.TabIndex = 1;
			this.tbkapWocheEff.TabStop = false;
			// 
			// tbkapTagEff
			// 
			this.tbkapTagEff.BackColor = System.Drawing.Color.Beige;
			this.tbkapTagEff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapTagEff.Location = new System.Drawing.Point(110, 32);
			this.tbkapTagEff.MaxLength = 100;
			this.tbkapTagEff.Name = "tbkapTagEff";
			this.tbkapTagEff.Protected = true;
			this.tbkapTagEff.ReadOnly = true;
			this.tbkapTagEff.Size = new System.Drawing.Size(72, 21);
			this.tbkapTagEff.TabIndex = 0;
			this.tbkapTagEff.TabStop = false;
			// 
			// laKapMonatEff
			// 
			this.laKapMonatEff.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapMonatEff.Location = new System.Drawing.Point(190, 98);
			this.laKapMonatEff.Name = "laKapMonatEff";
			this.laKapMonatEff.Size = new System.Drawing.Size(48, 16);
			this.laKapMonatEff.TabIndex = 4;
			this.laKapMonatEff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKapTagEff
			// 
			this.laKapTagEff.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapTagEff.Location = new System.Drawing.Point(190, 34);
			this.laKapTagEff.Name = "laKapTagEff";
			this.laKapTagEff.Size = new System.Drawing.Size(48, 16);
			this.laKapTagEff.TabIndex = 3;
			this.laKapTagEff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKapWocheEff
			// 
			this.laKapWocheEff.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapWocheEff.Location = new System.Drawing.Point(190, 66);
			this.laKapWocheEff.Name = "laKapWocheEff";
			this.laKapWocheEff.Size = new System.Drawing.Size(48, 16);
			this.laKapWocheEff.TabIndex = 5;
			this.laKapWocheEff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// betriebskalendarSuchPanel1
			// 
			this.betriebskalendarSuchPanel1.AutomatischeSuche = true;
			this.betriebskalendarSuchPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.betriebskalendarSuchPanel1.Location = new System.Drawing.Point(0, 45);
			this.betriebskalendarSuchPanel1.Name = "betriebskalendarSuchPanel1";
			this.betriebskalendarSuchPanel1.ProtectedSperre = true;
			this.betriebskalendarSuchPanel1.Size = new System.Drawing.Size(381, 571);
			this.betriebskalendarSuchPanel1.SucheBeimStart = true;
			this.betriebskalendarSuchPanel1.TabIndex = 46;
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.CustomFormat = "HH:mm";
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker1.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.ShowUpDown = true;
			this.dateTimePicker1.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker1.TabIndex = 1;
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker1.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker1_Validating);
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.CustomFormat = "HH:mm";
			this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker2.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.ShowUpDown = true;
			this.dateTimePicker2.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker2.TabIndex = 1;
			this.dateTimePicker2.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker2.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker2_Validating);
			// 
			// dateTimePicker3
			// 
			this.dateTimePicker3.CustomFormat = "HH:mm";
			this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker3.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker3.Name = "dateTimePicker3";
			this.dateTimePicker3.ShowUpDown = true;
			this.dateTimePicker3.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker3.TabIndex = 1;
			this.dateTimePicker3.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Keypressed6);
			this.dateTimePicker3.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker3_Validating);
			// 
			// dateTimePicker4
			// 
			this.dateTimePicker4.CustomFormat = "HH:mm";
			this.dateTimePicker4.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker4.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker4.Name = "dateTimePicker4";
			this.dateTimePicker4.ShowUpDown = true;
			this.dateTimePicker4.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker4.TabIndex = 1;
			this.dateTimePicker4.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Keypressed6);
			this.dateTimePicker4.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker3_Validating);
			// 
			// dateTimePicker5
			// 
			this.dateTimePicker5.CustomFormat = "HH:mm";
			this.dateTimePicker5.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker5.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker5.Name = "dateTimePicker5";
			this.dateTimePicker5.ShowUpDown = true;
			this.dateTimePicker5.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker5.TabIndex = 1;
			this.dateTimePicker5.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Keypressed6);
			this.dateTimePicker5.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker3_Validating);
			// 
			// dateTimePicker6
			// 
			this.dateTimePicker6.CustomFormat = "HH:mm";
			this.dateTimePicker6.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker6.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker6.Name = "dateTimePicker6";
			this.dateTimePicker6.ShowUpDown = true;
			this.dateTimePicker6.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker6.TabIndex = 1;
			this.dateTimePicker6.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Keypressed6);
			this.dateTimePicker6.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker3_Validating);
			// 
			// checkBox1
			// 
			this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBox1.Location = new System.Drawing.Point(88, 264);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(128, 32);
			this.checkBox1.TabIndex = 18;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			// 
			// BetriebskalendarFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(1000, 653);
			this.Controls.Add(this.betriebskalendarSuchPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(1009, 691);
			this.Name = "BetriebskalendarFormular";
			this.Text = "Schichtmodelle";
			this.Controls.SetChildIndex(this.panelDetails, 0);
			this.Controls.SetChildIndex(this.splitterDetails, 0);
			this.Controls.SetChildIndex(this.buttonpanel, 0);
			this.Controls.SetChildIndex(this.betriebskalendarSuchPanel1, 0);
			this.panelDetails.ResumeLayout(false);
			this.splitterDetails.ResumeLayout(false);
			this.buttonpanel.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.tabPageDefinition.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.gbStammdaten.ResumeLayout(false);
			this.gbStammdaten.PerformLayout();
			this.gbhistory.ResumeLayout(false);
			this.tabPageAbweichungen.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.tabPageUebersicht.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private WindowsControlLibrary.BaseControls.ZephirLabel label86;
		private WindowsControlLibrary.BaseControls.ZephirLabel label31;
		private WindowsControlLibrary.BaseControls.ZephirLabel label33;
		private WindowsControlLibrary.BaseControls.ZephirLabel label45;
		private WindowsControlLibrary.BaseControls.ZephirLabel label61;
		private System.Windows.Forms.GroupBox gbhistory;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummer;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbBemerkung;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAngelegtAm;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateLetzteÄnderung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private WindowsControlLibrary.Strukturen.StrukturenPicker ucTyp;
		private WindowsControlLibrary.Strukturen.StrukturenPicker ucUnterTyp;
		private System.Windows.Forms.GroupBox gbStammdaten;
		private BetriebskalendarlSuchPanel betriebskalendarSuchPanel1;
		private System.Windows.Forms.TabPage tabPageDefinition;
		private System.Windows.Forms.TabPage tabPageAbweichungen;
		private System.Windows.Forms.TabPage tabPageUebersicht;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.SpecialControls.ZephirHyperGrid lvZeitplan;
		private System.Windows.Forms.ColumnHeader chWochentag;
		private System.Windows.Forms.ColumnHeader chVon;
		private System.Windows.Forms.ColumnHeader chBis;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.GroupBox groupBox4;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbkapTag;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbkapWoche;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbkapMonat;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker1;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker2;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker3;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker4;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker5;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker6;
		private System.Windows.Forms.ColumnHeader chArbeitstag;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raMin;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raStd;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKapMonat;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKapTag;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKapWoche;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAbwMonat;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAbwTag;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAbwWoche;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbkapMonatEff;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbkapWocheEff;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbkapTagEff;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKapMonatEff;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKapTagEff;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKapWocheEff;
		private System.Windows.Forms.GroupBox groupBox8;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbIndustrieTag;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel laIndTagBeschreibung;
		private System.Windows.Forms.ColumnHeader chPauseVon1;
		private System.Windows.Forms.ColumnHeader chPauseBis1;
		private System.Windows.Forms.ColumnHeader chPauseVon2;
		private System.Windows.Forms.ColumnHeader chPauseBis2;
		private System.Windows.Forms.ColumnHeader chPause;
		private WindowsControlLibrary.FocusableGroupBox groupBox5;
		public WindowsControlLibrary.SpecialControls.EditableListView lvAbweichungen;
		private System.Windows.Forms.ColumnHeader chANr;
		private System.Windows.Forms.ColumnHeader chType;
		private System.Windows.Forms.ColumnHeader chDVon;
		private System.Windows.Forms.ColumnHeader chDBis;
		private System.Windows.Forms.ColumnHeader chZVon;
		private System.Windows.Forms.ColumnHeader chZBis;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chABemerkung;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbArbeitAnFeiertage;
		private System.Windows.Forms.GroupBox groupBox6;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbabwTag;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbabwWoche;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbabwMonat;
	}
}
