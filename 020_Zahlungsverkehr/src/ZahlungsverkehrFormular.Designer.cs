namespace Zahlungsverkehr
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary;

    public partial class ZahlungsverkehrFormular : ZephirBaseForm
    {
        #region Vom Windows Form Designer generierter Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZahlungsverkehrFormular));
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabZahlung = new System.Windows.Forms.TabPage();
            this.gbGesamt = new System.Windows.Forms.GroupBox();
            this.laWährung7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAnzahl = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucZahlungsbetragGesamt = new FiBuModul.BetragAnzeigePicker();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbZahlung = new System.Windows.Forms.GroupBox();
            this.laWährung6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laWährung5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZahlungsbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSkonto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucBankverbindung = new WindowsControlLibrary.BankenControls.KontenControls.BankverbindungPicker1();
            this.tbVZ4 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbVZ3 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbVZ2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobZahlungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbVZ1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.gbOPInfo = new System.Windows.Forms.GroupBox();
            this.laWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laWährung4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laWährung3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laWährung2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laWährung1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBelegdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.ucUrOP = new FiBuModul.BetragAnzeigePicker();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbZVSammel = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbGesperrt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbZusammen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbNameKunde = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbKundenNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cbSkontoEinAus2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSkontoEinAus1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucOPabzglSK = new FiBuModul.BetragAnzeigePicker();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateSkonto2 = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateSkonto1 = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.tbSkonto2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.ucBetrag = new FiBuModul.BetragAnzeigePicker();
            this.tbBuchungstext = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBeleg2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateOhneSkonto = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSkonto1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBeleg1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabAusland = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAnsprechpartner = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbFirmennummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBundeslandnummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.cbIstNichtZahlungspflichtig = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbEntgelt = new System.Windows.Forms.GroupBox();
            this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZahlungsart = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.raEntgelt_02 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raEntgelt_01 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raEntgelt_00 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.gbWeisungsschlüssel = new System.Windows.Forms.GroupBox();
            this.cbAngabenBeschränken = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZusatzinfo = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.clbWeisungsschlüssel = new WindowsControlLibrary.ZephirCheckedListBox();
            this.tabMeldedatensatz = new System.Windows.Forms.TabPage();
            this.focusableGroupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvSonstiges = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNummerS = new System.Windows.Forms.ColumnHeader();
            this.chBelegart = new System.Windows.Forms.ColumnHeader();
            this.chKennzahl = new System.Windows.Forms.ColumnHeader();
            this.chGläubigerland = new System.Windows.Forms.ColumnHeader();
            this.chAnlageland = new System.Windows.Forms.ColumnHeader();
            this.chBetrag = new System.Windows.Forms.ColumnHeader();
            this.chAngaben = new System.Windows.Forms.ColumnHeader();
            this.fgbTransithandel = new WindowsControlLibrary.FocusableGroupBox();
            this.lvTransithandel = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNummerT = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnungE = new System.Windows.Forms.ColumnHeader();
            this.chKapitelNrE = new System.Windows.Forms.ColumnHeader();
            this.chLandE = new System.Windows.Forms.ColumnHeader();
            this.chPreisE = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chFällig = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnungV = new System.Windows.Forms.ColumnHeader();
            this.chKapitelNrV = new System.Windows.Forms.ColumnHeader();
            this.chVerkaufsland = new System.Windows.Forms.ColumnHeader();
            this.chVerkaufspreis = new System.Windows.Forms.ColumnHeader();
            this.chAngabenT = new System.Windows.Forms.ColumnHeader();
            this.ucSuchPanel = new ZahlungsverkehrSuchPanel();
            this.buEinrichten = new System.Windows.Forms.ToolBarButton();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.buDTAUS = new System.Windows.Forms.ToolBarButton();
            this.buVorschau = new System.Windows.Forms.ToolBarButton();
            this.buZusammen = new System.Windows.Forms.ToolBarButton();
            ((System.Windows.Forms.Control)(this.tcFormular)).SuspendLayout();
            this.tabZahlung.SuspendLayout();
            this.gbGesamt.SuspendLayout();
            this.gbZahlung.SuspendLayout();
            this.gbOPInfo.SuspendLayout();
            this.tabAusland.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbEntgelt.SuspendLayout();
            this.gbWeisungsschlüssel.SuspendLayout();
            this.tabMeldedatensatz.SuspendLayout();
            ((System.Windows.Forms.Control)(this.focusableGroupBox2)).SuspendLayout();
            ((System.Windows.Forms.Control)(this.fgbTransithandel)).SuspendLayout();
            this.SuspendLayout();
            //
            // buAbbrechen
            //
            this.buAbbrechen.Location = new System.Drawing.Point(221, 379);
            this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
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
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "BINOCULR.ICO");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            this.imageList.Images.SetKeyName(21, "uebernehmen.gif");
            this.imageList.Images.SetKeyName(22, "Ueberweisungen.gif");
            //
            // toolBar
            //
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buEinrichten,
            this.buDTAUS,
            this.buVorschau,
            this.buZusammen});
            this.toolBar.Size = new System.Drawing.Size(1012, 50);
            this.toolBar.TabIndex = 2;
            //
            // buBearbeiten
            //
            this.buBearbeiten.ToolTipText = "Bearbeiten des ausgewählten offenen Postens";
            //
            // buDrucken
            //
            this.buDrucken.ImageIndex = 22;
            this.buDrucken.ToolTipText = "Ausdrucken des Zahlungsbeleges";
            this.buDrucken.Visible = true;
            //
            // buLöschen
            //
            this.buLöschen.ToolTipText = "Löschen des ausgewählten offenen Postens aus dem Zahlungsverkehr";
            //
            // buNeu
            //
            this.buNeu.ToolTipText = "Erstellen der neuen Zahlung";
            //
            // buSpeichern
            //
            this.buSpeichern.ToolTipText = "Speichern des ausgewählten offenen Postens";
            //
            // buErweitern
            //
            this.buErweitern.Location = new System.Drawing.Point(317, 379);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            //
            // buOK
            //
            this.buOK.Location = new System.Drawing.Point(125, 379);
            this.buOK.Size = new System.Drawing.Size(86, 25);
            //
            // tcFormular
            //
            this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.tcFormular.ControlGuid = new System.Guid("8b659b57-eedc-4f5a-8ec9-c00272a94a04");
            this.tcFormular.Controls.Add(this.tabZahlung);
            this.tcFormular.Controls.Add(this.tabAusland);
            this.tcFormular.Controls.Add(this.tabMeldedatensatz);
            this.tcFormular.Location = new System.Drawing.Point(464, 48);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(544, 620);
            this.tcFormular.TabIndex = 1;
            //
            // tabZahlung
            //
            this.tabZahlung.Controls.Add(this.gbGesamt);
            this.tabZahlung.Controls.Add(this.gbZahlung);
            this.tabZahlung.Controls.Add(this.gbOPInfo);
            this.tabZahlung.Location = new System.Drawing.Point(4, 24);
            this.tabZahlung.Name = "tabZahlung";
            this.tabZahlung.Size = new System.Drawing.Size(536, 592);
            this.tabZahlung.TabIndex = 0;
            this.tabZahlung.Text = "Zahlung";
            //
            // gbGesamt
            //
            this.gbGesamt.BackColor = System.Drawing.SystemColors.Control;
            this.gbGesamt.Controls.Add(this.laWährung7);
            this.gbGesamt.Controls.Add(this.tbAnzahl);
            this.gbGesamt.Controls.Add(this.label20);
            this.gbGesamt.Controls.Add(this.ucZahlungsbetragGesamt);
            this.gbGesamt.Controls.Add(this.label10);
            this.gbGesamt.Location = new System.Drawing.Point(0, 528);
            this.gbGesamt.Name = "gbGesamt";
            this.gbGesamt.Size = new System.Drawing.Size(536, 64);
            this.gbGesamt.TabIndex = 2;
            this.gbGesamt.TabStop = false;
            this.gbGesamt.Text = "Die auszuführenden vollständigen Zahlungen ";
            //
            // laWährung7
            //
            this.laWährung7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laWährung7.Location = new System.Drawing.Point(492, 32);
            this.laWährung7.Name = "laWährung7";
            this.laWährung7.Size = new System.Drawing.Size(13, 21);
            this.laWährung7.TabIndex = 115;
            this.laWährung7.Text = "€";
            this.laWährung7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbAnzahl
            //
            this.tbAnzahl.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnzahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnzahl.Location = new System.Drawing.Point(120, 32);
            this.tbAnzahl.MaxLength = 11;
            this.tbAnzahl.Name = "tbAnzahl";
            this.tbAnzahl.Size = new System.Drawing.Size(56, 21);
            this.tbAnzahl.TabIndex = 0;
            //
            // label20
            //
            this.label20.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label20.Location = new System.Drawing.Point(8, 32);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(112, 21);
            this.label20.TabIndex = 35;
            this.label20.Text = "Anzahl OPs";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucZahlungsbetragGesamt
            //
            this.ucZahlungsbetragGesamt.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucZahlungsbetragGesamt.Location = new System.Drawing.Point(320, 32);
            this.ucZahlungsbetragGesamt.Name = "ucZahlungsbetragGesamt";
            this.ucZahlungsbetragGesamt.Protected = false;
            this.ucZahlungsbetragGesamt.Size = new System.Drawing.Size(168, 21);
            this.ucZahlungsbetragGesamt.TabIndex = 1;
            //
            // label10
            //
            this.label10.Location = new System.Drawing.Point(200, 32);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 21);
            this.label10.TabIndex = 33;
            this.label10.Text = "Betrag";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // gbZahlung
            //
            this.gbZahlung.BackColor = System.Drawing.SystemColors.Control;
            this.gbZahlung.Controls.Add(this.laWährung6);
            this.gbZahlung.Controls.Add(this.laWährung5);
            this.gbZahlung.Controls.Add(this.label19);
            this.gbZahlung.Controls.Add(this.label5);
            this.gbZahlung.Controls.Add(this.tbZahlungsbetrag);
            this.gbZahlung.Controls.Add(this.label1);
            this.gbZahlung.Controls.Add(this.tbSkonto);
            this.gbZahlung.Controls.Add(this.label25);
            this.gbZahlung.Controls.Add(this.ucBankverbindung);
            this.gbZahlung.Controls.Add(this.tbVZ4);
            this.gbZahlung.Controls.Add(this.tbVZ3);
            this.gbZahlung.Controls.Add(this.tbVZ2);
            this.gbZahlung.Controls.Add(this.label7);
            this.gbZahlung.Controls.Add(this.label6);
            this.gbZahlung.Controls.Add(this.cobZahlungsart);
            this.gbZahlung.Controls.Add(this.tbVZ1);
            this.gbZahlung.Location = new System.Drawing.Point(0, 312);
            this.gbZahlung.Name = "gbZahlung";
            this.gbZahlung.Size = new System.Drawing.Size(536, 216);
            this.gbZahlung.TabIndex = 1;
            this.gbZahlung.TabStop = false;
            this.gbZahlung.Text = "Zahlungsauftrag";
            //
            // laWährung6
            //
            this.laWährung6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laWährung6.Location = new System.Drawing.Point(492, 120);
            this.laWährung6.Name = "laWährung6";
            this.laWährung6.Size = new System.Drawing.Size(13, 21);
            this.laWährung6.TabIndex = 116;
            this.laWährung6.Text = "€";
            this.laWährung6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laWährung5
            //
            this.laWährung5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laWährung5.Location = new System.Drawing.Point(252, 120);
            this.laWährung5.Name = "laWährung5";
            this.laWährung5.Size = new System.Drawing.Size(13, 21);
            this.laWährung5.TabIndex = 115;
            this.laWährung5.Text = "€";
            this.laWährung5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label19
            //
            this.label19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label19.Location = new System.Drawing.Point(8, 88);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(100, 21);
            this.label19.TabIndex = 39;
            this.label19.Text = "Kreditinstitut";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label5
            //
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label5.Location = new System.Drawing.Point(8, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 21);
            this.label5.TabIndex = 38;
            this.label5.Text = "Kontonummer";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbZahlungsbetrag
            //
            this.tbZahlungsbetrag.BackColor = System.Drawing.SystemColors.Window;
            this.tbZahlungsbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZahlungsbetrag.Location = new System.Drawing.Point(120, 120);
            this.tbZahlungsbetrag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZahlungsbetrag.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbZahlungsbetrag.Name = "tbZahlungsbetrag";
            this.tbZahlungsbetrag.Size = new System.Drawing.Size(128, 21);
            this.tbZahlungsbetrag.TabIndex = 2;
            this.tbZahlungsbetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(304, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 21);
            this.label1.TabIndex = 36;
            this.label1.Text = "Skonto";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbSkonto
            //
            this.tbSkonto.BackColor = System.Drawing.SystemColors.Window;
            this.tbSkonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkonto.Location = new System.Drawing.Point(376, 120);
            this.tbSkonto.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSkonto.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbSkonto.Name = "tbSkonto";
            this.tbSkonto.Size = new System.Drawing.Size(112, 21);
            this.tbSkonto.TabIndex = 3;
            this.tbSkonto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            //
            // label25
            //
            this.label25.Location = new System.Drawing.Point(8, 120);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(100, 21);
            this.label25.TabIndex = 33;
            this.label25.Text = "Betrag";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucBankverbindung
            //
            this.ucBankverbindung.Bankverbindung = null;
            this.ucBankverbindung.BankverbindungID = -1;
            this.ucBankverbindung.CausesValidation = false;
            this.ucBankverbindung.Location = new System.Drawing.Point(120, 56);
            this.ucBankverbindung.Name = "ucBankverbindung";
            this.ucBankverbindung.Size = new System.Drawing.Size(400, 53);
            this.ucBankverbindung.TabIndex = 1;
            this.ucBankverbindung.AuswahlGeändert += new System.EventHandler(this.ucBankverbindung_AuswahlGeändert);
            //
            // tbVZ4
            //
            this.tbVZ4.BackColor = System.Drawing.SystemColors.Window;
            this.tbVZ4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVZ4.Location = new System.Drawing.Point(320, 184);
            this.tbVZ4.MaxLength = 27;
            this.tbVZ4.Name = "tbVZ4";
            this.tbVZ4.Size = new System.Drawing.Size(201, 21);
            this.tbVZ4.TabIndex = 7;
            //
            // tbVZ3
            //
            this.tbVZ3.BackColor = System.Drawing.SystemColors.Window;
            this.tbVZ3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVZ3.Location = new System.Drawing.Point(120, 184);
            this.tbVZ3.MaxLength = 27;
            this.tbVZ3.Name = "tbVZ3";
            this.tbVZ3.Size = new System.Drawing.Size(201, 21);
            this.tbVZ3.TabIndex = 6;
            //
            // tbVZ2
            //
            this.tbVZ2.BackColor = System.Drawing.SystemColors.Window;
            this.tbVZ2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbVZ2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVZ2.Location = new System.Drawing.Point(320, 152);
            this.tbVZ2.MaxLength = 27;
            this.tbVZ2.Name = "tbVZ2";
            this.tbVZ2.Size = new System.Drawing.Size(201, 21);
            this.tbVZ2.TabIndex = 5;
            //
            // label7
            //
            this.label7.Location = new System.Drawing.Point(10, 152);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 21);
            this.label7.TabIndex = 11;
            this.label7.Text = "Verw.-Zweck";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label6
            //
            this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label6.Location = new System.Drawing.Point(8, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 21);
            this.label6.TabIndex = 6;
            this.label6.Text = "Zahlungsart";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cobZahlungsart
            //
            this.cobZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobZahlungsart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cobZahlungsart.ItemHeight = 15;
            this.cobZahlungsart.Location = new System.Drawing.Point(120, 24);
            this.cobZahlungsart.Name = "cobZahlungsart";
            this.cobZahlungsart.Size = new System.Drawing.Size(201, 23);
            this.cobZahlungsart.TabIndex = 0;
            //
            // tbVZ1
            //
            this.tbVZ1.BackColor = System.Drawing.SystemColors.Window;
            this.tbVZ1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVZ1.Location = new System.Drawing.Point(120, 152);
            this.tbVZ1.MaxLength = 27;
            this.tbVZ1.Name = "tbVZ1";
            this.tbVZ1.Size = new System.Drawing.Size(200, 21);
            this.tbVZ1.TabIndex = 4;
            //
            // gbOPInfo
            //
            this.gbOPInfo.BackColor = System.Drawing.SystemColors.Control;
            this.gbOPInfo.Controls.Add(this.laWährung);
            this.gbOPInfo.Controls.Add(this.laWährung4);
            this.gbOPInfo.Controls.Add(this.laWährung3);
            this.gbOPInfo.Controls.Add(this.laWährung2);
            this.gbOPInfo.Controls.Add(this.laWährung1);
            this.gbOPInfo.Controls.Add(this.label23);
            this.gbOPInfo.Controls.Add(this.dateBelegdatum);
            this.gbOPInfo.Controls.Add(this.ucUrOP);
            this.gbOPInfo.Controls.Add(this.label22);
            this.gbOPInfo.Controls.Add(this.label21);
            this.gbOPInfo.Controls.Add(this.cbZVSammel);
            this.gbOPInfo.Controls.Add(this.label3);
            this.gbOPInfo.Controls.Add(this.label2);
            this.gbOPInfo.Controls.Add(this.cbGesperrt);
            this.gbOPInfo.Controls.Add(this.cbZusammen);
            this.gbOPInfo.Controls.Add(this.tbNameKunde);
            this.gbOPInfo.Controls.Add(this.label8);
            this.gbOPInfo.Controls.Add(this.tbKundenNr);
            this.gbOPInfo.Controls.Add(this.cbSkontoEinAus2);
            this.gbOPInfo.Controls.Add(this.cbSkontoEinAus1);
            this.gbOPInfo.Controls.Add(this.ucOPabzglSK);
            this.gbOPInfo.Controls.Add(this.label4);
            this.gbOPInfo.Controls.Add(this.label24);
            this.gbOPInfo.Controls.Add(this.dateSkonto2);
            this.gbOPInfo.Controls.Add(this.dateSkonto1);
            this.gbOPInfo.Controls.Add(this.tbSkonto2);
            this.gbOPInfo.Controls.Add(this.ucBetrag);
            this.gbOPInfo.Controls.Add(this.tbBuchungstext);
            this.gbOPInfo.Controls.Add(this.label18);
            this.gbOPInfo.Controls.Add(this.tbBeleg2);
            this.gbOPInfo.Controls.Add(this.label17);
            this.gbOPInfo.Controls.Add(this.label15);
            this.gbOPInfo.Controls.Add(this.dateOhneSkonto);
            this.gbOPInfo.Controls.Add(this.label14);
            this.gbOPInfo.Controls.Add(this.label13);
            this.gbOPInfo.Controls.Add(this.tbSkonto1);
            this.gbOPInfo.Controls.Add(this.label12);
            this.gbOPInfo.Controls.Add(this.label11);
            this.gbOPInfo.Controls.Add(this.tbBeleg1);
            this.gbOPInfo.Controls.Add(this.label16);
            this.gbOPInfo.Location = new System.Drawing.Point(0, 0);
            this.gbOPInfo.Name = "gbOPInfo";
            this.gbOPInfo.Size = new System.Drawing.Size(536, 312);
            this.gbOPInfo.TabIndex = 0;
            this.gbOPInfo.TabStop = false;
            this.gbOPInfo.Text = "OP-Information";
            //
            // laWährung
            //
            this.laWährung.ForeColor = System.Drawing.Color.Red;
            this.laWährung.Location = new System.Drawing.Point(304, 216);
            this.laWährung.Name = "laWährung";
            this.laWährung.Size = new System.Drawing.Size(224, 24);
            this.laWährung.TabIndex = 119;
            this.laWährung.Text = "Belegwährung: EUR    Kurs: 1.2222";
            this.laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laWährung4
            //
            this.laWährung4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laWährung4.Location = new System.Drawing.Point(252, 184);
            this.laWährung4.Name = "laWährung4";
            this.laWährung4.Size = new System.Drawing.Size(13, 21);
            this.laWährung4.TabIndex = 118;
            this.laWährung4.Text = "€";
            this.laWährung4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laWährung3
            //
            this.laWährung3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laWährung3.Location = new System.Drawing.Point(252, 152);
            this.laWährung3.Name = "laWährung3";
            this.laWährung3.Size = new System.Drawing.Size(13, 21);
            this.laWährung3.TabIndex = 117;
            this.laWährung3.Text = "€";
            this.laWährung3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laWährung2
            //
            this.laWährung2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laWährung2.Location = new System.Drawing.Point(252, 120);
            this.laWährung2.Name = "laWährung2";
            this.laWährung2.Size = new System.Drawing.Size(13, 21);
            this.laWährung2.TabIndex = 116;
            this.laWährung2.Text = "€";
            this.laWährung2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laWährung1
            //
            this.laWährung1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laWährung1.Location = new System.Drawing.Point(252, 88);
            this.laWährung1.Name = "laWährung1";
            this.laWährung1.Size = new System.Drawing.Size(13, 21);
            this.laWährung1.TabIndex = 115;
            this.laWährung1.Text = "€";
            this.laWährung1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label23
            //
            this.label23.Location = new System.Drawing.Point(304, 88);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(112, 21);
            this.label23.TabIndex = 57;
            this.label23.Text = "Belegdatum";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // dateBelegdatum
            //
            this.dateBelegdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBelegdatum.Location = new System.Drawing.Point(432, 88);
            this.dateBelegdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBelegdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateBelegdatum.Name = "dateBelegdatum";
            this.dateBelegdatum.Size = new System.Drawing.Size(87, 21);
            this.dateBelegdatum.TabIndex = 6;
            this.dateBelegdatum.Validated += new System.EventHandler(this.dateBelegdatum_Validated);
            //
            // ucUrOP
            //
            this.ucUrOP.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucUrOP.Location = new System.Drawing.Point(120, 88);
            this.ucUrOP.Name = "ucUrOP";
            this.ucUrOP.Protected = false;
            this.ucUrOP.Size = new System.Drawing.Size(128, 21);
            this.ucUrOP.TabIndex = 5;
            //
            // label22
            //
            this.label22.Location = new System.Drawing.Point(8, 88);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(64, 21);
            this.label22.TabIndex = 54;
            this.label22.Text = "Urspr.OP";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label21
            //
            this.label21.Location = new System.Drawing.Point(324, 24);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(176, 21);
            this.label21.TabIndex = 53;
            this.label21.Text = "Bereits im Zahlungsverkehr";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // cbZVSammel
            //
            this.cbZVSammel.Location = new System.Drawing.Point(504, 24);
            this.cbZVSammel.Name = "cbZVSammel";
            this.cbZVSammel.Size = new System.Drawing.Size(16, 24);
            this.cbZVSammel.TabIndex = 2;
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(8, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 21);
            this.label3.TabIndex = 51;
            this.label3.Text = "Zusammenfassen";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(159, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 21);
            this.label2.TabIndex = 50;
            this.label2.Text = "Ausführung sperren";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cbGesperrt
            //
            this.cbGesperrt.Location = new System.Drawing.Point(283, 24);
            this.cbGesperrt.Name = "cbGesperrt";
            this.cbGesperrt.Size = new System.Drawing.Size(16, 24);
            this.cbGesperrt.TabIndex = 1;
            //
            // cbZusammen
            //
            this.cbZusammen.Location = new System.Drawing.Point(120, 24);
            this.cbZusammen.Name = "cbZusammen";
            this.cbZusammen.Size = new System.Drawing.Size(16, 24);
            this.cbZusammen.TabIndex = 0;
            //
            // tbNameKunde
            //
            this.tbNameKunde.BackColor = System.Drawing.SystemColors.Window;
            this.tbNameKunde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbNameKunde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNameKunde.Location = new System.Drawing.Point(200, 56);
            this.tbNameKunde.Name = "tbNameKunde";
            this.tbNameKunde.Size = new System.Drawing.Size(320, 21);
            this.tbNameKunde.TabIndex = 4;
            //
            // label8
            //
            this.label8.Location = new System.Drawing.Point(8, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(112, 21);
            this.label8.TabIndex = 45;
            this.label8.Text = "Geschäftspartner";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbKundenNr
            //
            this.tbKundenNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbKundenNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKundenNr.Location = new System.Drawing.Point(120, 56);
            this.tbKundenNr.Name = "tbKundenNr";
            this.tbKundenNr.Size = new System.Drawing.Size(80, 21);
            this.tbKundenNr.TabIndex = 3;
            //
            // cbSkontoEinAus2
            //
            this.cbSkontoEinAus2.Location = new System.Drawing.Point(232, 184);
            this.cbSkontoEinAus2.Name = "cbSkontoEinAus2";
            this.cbSkontoEinAus2.Size = new System.Drawing.Size(16, 24);
            this.cbSkontoEinAus2.TabIndex = 43;
            this.cbSkontoEinAus2.CheckedChanged += new System.EventHandler(this.cbSkontoEinAus1_CheckedChanged);
            //
            // cbSkontoEinAus1
            //
            this.cbSkontoEinAus1.Location = new System.Drawing.Point(232, 152);
            this.cbSkontoEinAus1.Name = "cbSkontoEinAus1";
            this.cbSkontoEinAus1.Size = new System.Drawing.Size(16, 24);
            this.cbSkontoEinAus1.TabIndex = 42;
            this.cbSkontoEinAus1.CheckedChanged += new System.EventHandler(this.cbSkontoEinAus1_CheckedChanged);
            //
            // ucOPabzglSK
            //
            this.ucOPabzglSK.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucOPabzglSK.Location = new System.Drawing.Point(120, 216);
            this.ucOPabzglSK.Name = "ucOPabzglSK";
            this.ucOPabzglSK.Protected = false;
            this.ucOPabzglSK.Size = new System.Drawing.Size(160, 21);
            this.ucOPabzglSK.TabIndex = 13;
            //
            // label4
            //
            this.label4.Location = new System.Drawing.Point(8, 216);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 21);
            this.label4.TabIndex = 40;
            this.label4.Text = "OP abzgl. Skonto";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label24
            //
            this.label24.Location = new System.Drawing.Point(304, 184);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(112, 21);
            this.label24.TabIndex = 39;
            this.label24.Text = "Fällig mit Skonto2";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // dateSkonto2
            //
            this.dateSkonto2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateSkonto2.Location = new System.Drawing.Point(432, 184);
            this.dateSkonto2.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateSkonto2.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateSkonto2.Name = "dateSkonto2";
            this.dateSkonto2.Size = new System.Drawing.Size(87, 21);
            this.dateSkonto2.TabIndex = 12;
            this.dateSkonto2.Validated += new System.EventHandler(this.dateBelegdatum_Validated);
            //
            // dateSkonto1
            //
            this.dateSkonto1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateSkonto1.Location = new System.Drawing.Point(432, 152);
            this.dateSkonto1.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateSkonto1.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateSkonto1.Name = "dateSkonto1";
            this.dateSkonto1.Size = new System.Drawing.Size(87, 21);
            this.dateSkonto1.TabIndex = 10;
            this.dateSkonto1.Validated += new System.EventHandler(this.dateBelegdatum_Validated);
            //
            // tbSkonto2
            //
            this.tbSkonto2.BackColor = System.Drawing.SystemColors.Window;
            this.tbSkonto2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkonto2.Location = new System.Drawing.Point(120, 184);
            this.tbSkonto2.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSkonto2.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSkonto2.Name = "tbSkonto2";
            this.tbSkonto2.Size = new System.Drawing.Size(112, 21);
            this.tbSkonto2.TabIndex = 11;
            this.tbSkonto2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbSkonto2.Validated += new System.EventHandler(this.dateBelegdatum_Validated);
            //
            // ucBetrag
            //
            this.ucBetrag.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetrag.Location = new System.Drawing.Point(120, 120);
            this.ucBetrag.Name = "ucBetrag";
            this.ucBetrag.Protected = false;
            this.ucBetrag.Size = new System.Drawing.Size(128, 21);
            this.ucBetrag.TabIndex = 7;
            //
            // tbBuchungstext
            //
            this.tbBuchungstext.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchungstext.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchungstext.Location = new System.Drawing.Point(120, 280);
            this.tbBuchungstext.Name = "tbBuchungstext";
            this.tbBuchungstext.Size = new System.Drawing.Size(400, 21);
            this.tbBuchungstext.TabIndex = 16;
            //
            // label18
            //
            this.label18.Location = new System.Drawing.Point(8, 280);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(112, 21);
            this.label18.TabIndex = 31;
            this.label18.Text = "Buchungstext";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbBeleg2
            //
            this.tbBeleg2.BackColor = System.Drawing.SystemColors.Window;
            this.tbBeleg2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBeleg2.Location = new System.Drawing.Point(368, 248);
            this.tbBeleg2.Name = "tbBeleg2";
            this.tbBeleg2.Size = new System.Drawing.Size(152, 21);
            this.tbBeleg2.TabIndex = 15;
            //
            // label17
            //
            this.label17.Location = new System.Drawing.Point(304, 248);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(112, 21);
            this.label17.TabIndex = 29;
            this.label17.Text = "Belegnr. 2";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label15
            //
            this.label15.Location = new System.Drawing.Point(304, 120);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(112, 21);
            this.label15.TabIndex = 27;
            this.label15.Text = "Fällig ohne Skonto";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // dateOhneSkonto
            //
            this.dateOhneSkonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateOhneSkonto.Location = new System.Drawing.Point(432, 120);
            this.dateOhneSkonto.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateOhneSkonto.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateOhneSkonto.Name = "dateOhneSkonto";
            this.dateOhneSkonto.Size = new System.Drawing.Size(87, 21);
            this.dateOhneSkonto.TabIndex = 8;
            this.dateOhneSkonto.Validated += new System.EventHandler(this.dateBelegdatum_Validated);
            //
            // label14
            //
            this.label14.Location = new System.Drawing.Point(8, 184);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(112, 21);
            this.label14.TabIndex = 24;
            this.label14.Text = "Skonto2";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label13
            //
            this.label13.Location = new System.Drawing.Point(8, 152);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(112, 21);
            this.label13.TabIndex = 23;
            this.label13.Text = "Skonto1";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbSkonto1
            //
            this.tbSkonto1.BackColor = System.Drawing.SystemColors.Window;
            this.tbSkonto1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkonto1.Location = new System.Drawing.Point(120, 152);
            this.tbSkonto1.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSkonto1.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSkonto1.Name = "tbSkonto1";
            this.tbSkonto1.Size = new System.Drawing.Size(112, 21);
            this.tbSkonto1.TabIndex = 9;
            this.tbSkonto1.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbSkonto1.Validated += new System.EventHandler(this.cbSkontoEinAus1_CheckedChanged);
            //
            // label12
            //
            this.label12.Location = new System.Drawing.Point(304, 152);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(112, 21);
            this.label12.TabIndex = 20;
            this.label12.Text = "Fällig mit Skonto1";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label11
            //
            this.label11.Location = new System.Drawing.Point(8, 120);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(112, 21);
            this.label11.TabIndex = 18;
            this.label11.Text = "OP - Betrag";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbBeleg1
            //
            this.tbBeleg1.BackColor = System.Drawing.SystemColors.Window;
            this.tbBeleg1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBeleg1.Location = new System.Drawing.Point(120, 248);
            this.tbBeleg1.Name = "tbBeleg1";
            this.tbBeleg1.Size = new System.Drawing.Size(160, 21);
            this.tbBeleg1.TabIndex = 14;
            this.tbBeleg1.Validated += new System.EventHandler(this.cbSkontoEinAus1_CheckedChanged);
            //
            // label16
            //
            this.label16.Location = new System.Drawing.Point(8, 248);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(112, 21);
            this.label16.TabIndex = 19;
            this.label16.Text = "Belegnr. 1";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tabAusland
            //
            this.tabAusland.Controls.Add(this.groupBox1);
            this.tabAusland.Controls.Add(this.gbEntgelt);
            this.tabAusland.Controls.Add(this.gbWeisungsschlüssel);
            this.tabAusland.Location = new System.Drawing.Point(4, 24);
            this.tabAusland.Name = "tabAusland";
            this.tabAusland.Size = new System.Drawing.Size(536, 592);
            this.tabAusland.TabIndex = 1;
            this.tabAusland.Text = "Auslandsüberweisung";
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.label29);
            this.groupBox1.Controls.Add(this.tbAnsprechpartner);
            this.groupBox1.Controls.Add(this.tbFirmennummer);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.label28);
            this.groupBox1.Controls.Add(this.tbBundeslandnummer);
            this.groupBox1.Controls.Add(this.cbIstNichtZahlungspflichtig);
            this.groupBox1.Location = new System.Drawing.Point(0, 320);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(536, 112);
            this.groupBox1.TabIndex = 104;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Angaben zum Zahlungspflichtigen";
            //
            // label29
            //
            this.label29.Location = new System.Drawing.Point(8, 80);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(240, 16);
            this.label29.TabIndex = 115;
            this.label29.Text = "Name und Telefonnummer für Rückfragen";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbAnsprechpartner
            //
            this.tbAnsprechpartner.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnsprechpartner.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnsprechpartner.Location = new System.Drawing.Point(256, 80);
            this.tbAnsprechpartner.Name = "tbAnsprechpartner";
            this.tbAnsprechpartner.Size = new System.Drawing.Size(248, 21);
            this.tbAnsprechpartner.TabIndex = 114;
            //
            // tbFirmennummer
            //
            this.tbFirmennummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbFirmennummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFirmennummer.Location = new System.Drawing.Point(440, 48);
            this.tbFirmennummer.MaxLength = 10;
            this.tbFirmennummer.MinValue = 0;
            this.tbFirmennummer.Name = "tbFirmennummer";
            this.tbFirmennummer.Size = new System.Drawing.Size(64, 21);
            this.tbFirmennummer.TabIndex = 39;
            //
            // label27
            //
            this.label27.Location = new System.Drawing.Point(336, 48);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(96, 21);
            this.label27.TabIndex = 41;
            this.label27.Text = "Firmennummer";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label28
            //
            this.label28.Location = new System.Drawing.Point(8, 48);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(128, 21);
            this.label28.TabIndex = 40;
            this.label28.Text = "Bundeslandnummer";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbBundeslandnummer
            //
            this.tbBundeslandnummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbBundeslandnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBundeslandnummer.Location = new System.Drawing.Point(144, 48);
            this.tbBundeslandnummer.MaxLength = 2;
            this.tbBundeslandnummer.MaxValue = 99;
            this.tbBundeslandnummer.MinValue = 0;
            this.tbBundeslandnummer.Name = "tbBundeslandnummer";
            this.tbBundeslandnummer.Size = new System.Drawing.Size(64, 21);
            this.tbBundeslandnummer.TabIndex = 38;
            //
            // cbIstNichtZahlungspflichtig
            //
            this.cbIstNichtZahlungspflichtig.Location = new System.Drawing.Point(8, 16);
            this.cbIstNichtZahlungspflichtig.Name = "cbIstNichtZahlungspflichtig";
            this.cbIstNichtZahlungspflichtig.Size = new System.Drawing.Size(504, 24);
            this.cbIstNichtZahlungspflichtig.TabIndex = 1;
            this.cbIstNichtZahlungspflichtig.Text = "Auftraggeber ist nicht zahlungspflichtig";
            this.cbIstNichtZahlungspflichtig.CheckedChanged += new System.EventHandler(this.cbIstNichtZahlungspflichtig_CheckedChanged);
            //
            // gbEntgelt
            //
            this.gbEntgelt.Controls.Add(this.label30);
            this.gbEntgelt.Controls.Add(this.tbZahlungsart);
            this.gbEntgelt.Controls.Add(this.raEntgelt_02);
            this.gbEntgelt.Controls.Add(this.raEntgelt_01);
            this.gbEntgelt.Controls.Add(this.raEntgelt_00);
            this.gbEntgelt.Location = new System.Drawing.Point(0, 440);
            this.gbEntgelt.Name = "gbEntgelt";
            this.gbEntgelt.Size = new System.Drawing.Size(536, 152);
            this.gbEntgelt.TabIndex = 1;
            this.gbEntgelt.TabStop = false;
            this.gbEntgelt.Text = "Entgeltregelung und Zahlungsartschlüssel";
            //
            // label30
            //
            this.label30.Location = new System.Drawing.Point(8, 120);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(128, 21);
            this.label30.TabIndex = 42;
            this.label30.Text = "Zahlungsartschlüssel";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbZahlungsart
            //
            this.tbZahlungsart.BackColor = System.Drawing.SystemColors.Window;
            this.tbZahlungsart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZahlungsart.Location = new System.Drawing.Point(144, 120);
            this.tbZahlungsart.MaxLength = 2;
            this.tbZahlungsart.MaxValue = 99;
            this.tbZahlungsart.MinValue = 0;
            this.tbZahlungsart.Name = "tbZahlungsart";
            this.tbZahlungsart.Size = new System.Drawing.Size(64, 21);
            this.tbZahlungsart.TabIndex = 41;
            //
            // raEntgelt_02
            //
            this.raEntgelt_02.Location = new System.Drawing.Point(8, 88);
            this.raEntgelt_02.Name = "raEntgelt_02";
            this.raEntgelt_02.Size = new System.Drawing.Size(504, 24);
            this.raEntgelt_02.TabIndex = 2;
            this.raEntgelt_02.Text = "Alle Gebühren zulasten Begünstigter";
            //
            // raEntgelt_01
            //
            this.raEntgelt_01.Location = new System.Drawing.Point(8, 56);
            this.raEntgelt_01.Name = "raEntgelt_01";
            this.raEntgelt_01.Size = new System.Drawing.Size(504, 24);
            this.raEntgelt_01.TabIndex = 1;
            this.raEntgelt_01.Text = "Alle Gebühren zulasten Aufraggeber";
            //
            // raEntgelt_00
            //
            this.raEntgelt_00.Location = new System.Drawing.Point(8, 24);
            this.raEntgelt_00.Name = "raEntgelt_00";
            this.raEntgelt_00.Size = new System.Drawing.Size(504, 24);
            this.raEntgelt_00.TabIndex = 0;
            this.raEntgelt_00.Text = "Transfergebühren zulasten Aufraggeber / fremde Gebühren zulasten Begünstigter";
            //
            // gbWeisungsschlüssel
            //
            this.gbWeisungsschlüssel.Controls.Add(this.cbAngabenBeschränken);
            this.gbWeisungsschlüssel.Controls.Add(this.label26);
            this.gbWeisungsschlüssel.Controls.Add(this.label9);
            this.gbWeisungsschlüssel.Controls.Add(this.tbZusatzinfo);
            this.gbWeisungsschlüssel.Controls.Add(this.clbWeisungsschlüssel);
            this.gbWeisungsschlüssel.Location = new System.Drawing.Point(0, 0);
            this.gbWeisungsschlüssel.Name = "gbWeisungsschlüssel";
            this.gbWeisungsschlüssel.Size = new System.Drawing.Size(536, 320);
            this.gbWeisungsschlüssel.TabIndex = 0;
            this.gbWeisungsschlüssel.TabStop = false;
            this.gbWeisungsschlüssel.Text = "Weisungs- und Meldeschlüssel";
            //
            // cbAngabenBeschränken
            //
            this.cbAngabenBeschränken.Location = new System.Drawing.Point(8, 288);
            this.cbAngabenBeschränken.Name = "cbAngabenBeschränken";
            this.cbAngabenBeschränken.Size = new System.Drawing.Size(504, 24);
            this.cbAngabenBeschränken.TabIndex = 114;
            this.cbAngabenBeschränken.Text = "Weiterleitung an die Bundesbank auf die statistischen Angaben beschränken";
            //
            // label26
            //
            this.label26.Location = new System.Drawing.Point(8, 240);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(248, 16);
            this.label26.TabIndex = 113;
            this.label26.Text = "Zusatzinformation zum Weisungsschlüssel";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label9
            //
            this.label9.Location = new System.Drawing.Point(8, 264);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(216, 16);
            this.label9.TabIndex = 112;
            this.label9.Text = "z.B. Telex, Tel.-Nr., Kabelanschrift";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbZusatzinfo
            //
            this.tbZusatzinfo.BackColor = System.Drawing.SystemColors.Window;
            this.tbZusatzinfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZusatzinfo.Location = new System.Drawing.Point(256, 240);
            this.tbZusatzinfo.Name = "tbZusatzinfo";
            this.tbZusatzinfo.Size = new System.Drawing.Size(248, 21);
            this.tbZusatzinfo.TabIndex = 111;
            //
            // clbWeisungsschlüssel
            //
            this.clbWeisungsschlüssel.BackColor = System.Drawing.SystemColors.Control;
            this.clbWeisungsschlüssel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clbWeisungsschlüssel.CheckOnClick = true;
            this.clbWeisungsschlüssel.Dock = System.Windows.Forms.DockStyle.Top;
            this.clbWeisungsschlüssel.Location = new System.Drawing.Point(3, 17);
            this.clbWeisungsschlüssel.Name = "clbWeisungsschlüssel";
            this.clbWeisungsschlüssel.Protected = false;
            this.clbWeisungsschlüssel.Size = new System.Drawing.Size(530, 208);
            this.clbWeisungsschlüssel.TabIndex = 104;
            //
            // tabMeldedatensatz
            //
            this.tabMeldedatensatz.Controls.Add(this.focusableGroupBox2);
            this.tabMeldedatensatz.Controls.Add(this.fgbTransithandel);
            this.tabMeldedatensatz.Location = new System.Drawing.Point(4, 24);
            this.tabMeldedatensatz.Name = "tabMeldedatensatz";
            this.tabMeldedatensatz.Size = new System.Drawing.Size(536, 592);
            this.tabMeldedatensatz.TabIndex = 2;
            this.tabMeldedatensatz.Text = "Meldedatensätze";
            //
            // focusableGroupBox2
            //
            this.focusableGroupBox2.Controls.Add(this.lvSonstiges);
            this.focusableGroupBox2.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox2.Location = new System.Drawing.Point(0, 288);
            this.focusableGroupBox2.Name = "focusableGroupBox2";
            this.focusableGroupBox2.Size = new System.Drawing.Size(536, 304);
            this.focusableGroupBox2.TabIndex = 1;
            this.focusableGroupBox2.TabStop = false;
            this.focusableGroupBox2.Text = "Dienstleistung-, Kapitalverkehr, Sonstiges";
            //
            // lvSonstiges
            //
            this.lvSonstiges.AllowColumnReorder = true;
            this.lvSonstiges.BackColor = System.Drawing.Color.AliceBlue;
            this.lvSonstiges.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummerS,
            this.chBelegart,
            this.chKennzahl,
            this.chGläubigerland,
            this.chAnlageland,
            this.chBetrag,
            this.chAngaben});
            this.lvSonstiges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSonstiges.ForeColor = System.Drawing.Color.AliceBlue;
            this.lvSonstiges.FullRowSelect = true;
            this.lvSonstiges.GridLines = true;
            this.lvSonstiges.HideSelection = false;
            this.lvSonstiges.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvSonstiges.Location = new System.Drawing.Point(3, 17);
            this.lvSonstiges.Name = "lvSonstiges";
            this.lvSonstiges.Protected = false;
            this.lvSonstiges.Size = new System.Drawing.Size(530, 284);
            this.lvSonstiges.TabIndex = 0;
            this.lvSonstiges.UseCompatibleStateImageBehavior = false;
            this.lvSonstiges.View = System.Windows.Forms.View.Details;
            this.lvSonstiges.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSonstiges_ItemLöschen);
            this.lvSonstiges.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSonstiges_ItemHinzufügen);
            this.lvSonstiges.SelectedIndexChanged += new System.EventHandler(this.lvSonstiges_SelectedIndexChanged);
            this.lvSonstiges.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSonstiges_ItemBearbeiten);
            //
            // chNummerS
            //
            this.chNummerS.Text = "Nr.";
            this.chNummerS.Width = 35;
            //
            // chBelegart
            //
            this.chBelegart.Text = "Belegart";
            this.chBelegart.Width = 120;
            //
            // chKennzahl
            //
            this.chKennzahl.Text = "Kennzahl";
            this.chKennzahl.Width = 66;
            //
            // chGläubigerland
            //
            this.chGläubigerland.Text = "Gläubigerland";
            this.chGläubigerland.Width = 96;
            //
            // chAnlageland
            //
            this.chAnlageland.Text = "Anlageland";
            this.chAnlageland.Width = 81;
            //
            // chBetrag
            //
            this.chBetrag.Text = "Betrag";
            this.chBetrag.Width = 70;
            //
            // chAngaben
            //
            this.chAngaben.Text = "Angaben";
            this.chAngaben.Width = 73;
            //
            // fgbTransithandel
            //
            this.fgbTransithandel.Controls.Add(this.lvTransithandel);
            this.fgbTransithandel.ForeColor = System.Drawing.Color.Black;
            this.fgbTransithandel.Location = new System.Drawing.Point(0, 0);
            this.fgbTransithandel.Name = "fgbTransithandel";
            this.fgbTransithandel.Size = new System.Drawing.Size(536, 288);
            this.fgbTransithandel.TabIndex = 0;
            this.fgbTransithandel.TabStop = false;
            this.fgbTransithandel.Text = "Transithandel";
            //
            // lvTransithandel
            //
            this.lvTransithandel.AllowColumnReorder = true;
            this.lvTransithandel.BackColor = System.Drawing.Color.AliceBlue;
            this.lvTransithandel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummerT,
            this.chBezeichnungE,
            this.chKapitelNrE,
            this.chLandE,
            this.chPreisE,
            this.chStatus,
            this.chFällig,
            this.chBezeichnungV,
            this.chKapitelNrV,
            this.chVerkaufsland,
            this.chVerkaufspreis,
            this.chAngabenT});
            this.lvTransithandel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTransithandel.ForeColor = System.Drawing.Color.AliceBlue;
            this.lvTransithandel.FullRowSelect = true;
            this.lvTransithandel.GridLines = true;
            this.lvTransithandel.HideSelection = false;
            this.lvTransithandel.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvTransithandel.Location = new System.Drawing.Point(3, 17);
            this.lvTransithandel.Name = "lvTransithandel";
            this.lvTransithandel.Protected = false;
            this.lvTransithandel.Size = new System.Drawing.Size(530, 268);
            this.lvTransithandel.TabIndex = 1;
            this.lvTransithandel.UseCompatibleStateImageBehavior = false;
            this.lvTransithandel.View = System.Windows.Forms.View.Details;
            this.lvTransithandel.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvTransithandel_ItemLöschen);
            this.lvTransithandel.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvTransithandel_ItemHinzufügen);
            this.lvTransithandel.SelectedIndexChanged += new System.EventHandler(this.lvTransithandel_SelectedIndexChanged);
            this.lvTransithandel.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvTransithandel_ItemBearbeiten);
            //
            // chNummerT
            //
            this.chNummerT.Text = "Nr.";
            this.chNummerT.Width = 40;
            //
            // chBezeichnungE
            //
            this.chBezeichnungE.Text = "Warenbezeichnung";
            this.chBezeichnungE.Width = 140;
            //
            // chKapitelNrE
            //
            this.chKapitelNrE.Text = "Kapitel-Nr.EK";
            this.chKapitelNrE.Width = 88;
            //
            // chLandE
            //
            this.chLandE.Text = "Einkaufsland";
            this.chLandE.Width = 90;
            //
            // chPreisE
            //
            this.chPreisE.Text = "Einkaufspreis";
            this.chPreisE.Width = 90;
            //
            // chStatus
            //
            this.chStatus.Text = "Status";
            //
            // chFällig
            //
            this.chFällig.Text = "Fälligkeit";
            //
            // chBezeichnungV
            //
            this.chBezeichnungV.Text = "Warenbezeichnung";
            //
            // chKapitelNrV
            //
            this.chKapitelNrV.Text = "Kapitel-Nr.VK";
            //
            // chVerkaufsland
            //
            this.chVerkaufsland.Text = "Verkaufsland";
            //
            // chVerkaufspreis
            //
            this.chVerkaufspreis.Text = "Verkaufspreis";
            //
            // chAngabenT
            //
            this.chAngabenT.Text = "Angaben";
            //
            // ucSuchPanel
            //
            this.ucSuchPanel.AusgewählteSpalte = 3;
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.DateFällig = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(456, 620);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 0;
            this.ucSuchPanel.ZahlParameter = null;
            this.ucSuchPanel.ZahlungsArt = null;
            //
            // buEinrichten
            //
            this.buEinrichten.Name = "buEinrichten";
            this.buEinrichten.Text = "Einstellung";
            this.buEinrichten.ToolTipText = "Ruft den Einrichtung - Dialog auf";
            //
            // buDTAUS
            //
            this.buDTAUS.ImageIndex = 3;
            this.buDTAUS.Name = "buDTAUS";
            this.buDTAUS.Text = "DTAUS";
            this.buDTAUS.ToolTipText = "Erstellen einer Datenträgeraustausch - Datei";
            //
            // buVorschau
            //
            this.buVorschau.ImageIndex = 14;
            this.buVorschau.Name = "buVorschau";
            this.buVorschau.Text = "Vorschlagsliste";
            //
            // buZusammen
            //
            this.buZusammen.ImageIndex = 21;
            this.buZusammen.Name = "buZusammen";
            //
            // ZahlungsverkehrFormular
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1012, 677);
            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ZahlungsverkehrFormular";
            this.Text = "Zahlungsverkehr";
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabZahlung.ResumeLayout(false);
            this.gbGesamt.ResumeLayout(false);
            this.gbGesamt.PerformLayout();
            this.gbZahlung.ResumeLayout(false);
            this.gbZahlung.PerformLayout();
            this.gbOPInfo.ResumeLayout(false);
            this.gbOPInfo.PerformLayout();
            this.tabAusland.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbEntgelt.ResumeLayout(false);
            this.gbEntgelt.PerformLayout();
            this.gbWeisungsschlüssel.ResumeLayout(false);
            this.gbWeisungsschlüssel.PerformLayout();
            this.tabMeldedatensatz.ResumeLayout(false);
            this.focusableGroupBox2.ResumeLayout(false);
            this.fgbTransithandel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
