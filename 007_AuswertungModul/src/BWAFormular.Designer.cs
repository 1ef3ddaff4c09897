namespace AuswertungModul {
    partial class BWAFormular {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BWAFormular));
            this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
            this.tabAllgemein = new System.Windows.Forms.TabPage();
            this.gbVergleich = new System.Windows.Forms.GroupBox();
            this.laVVon = new WindowsControlLibrary.FenvitoLabel();
            this.cobVJahr = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.laVBis = new WindowsControlLibrary.FenvitoLabel();
            this.ucVMonatBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.raVJahr = new WindowsControlLibrary.FenvitoRadioButton();
            this.raVZeitraum = new WindowsControlLibrary.FenvitoRadioButton();
            this.ucVMonatVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.raVMonat = new WindowsControlLibrary.FenvitoRadioButton();
            this.ucVMonat = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.gbZeitraum = new System.Windows.Forms.GroupBox();
            this.laVon = new WindowsControlLibrary.FenvitoLabel();
            this.cobJahr = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.laBis = new WindowsControlLibrary.FenvitoLabel();
            this.ucMonatBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.raJahr = new WindowsControlLibrary.FenvitoRadioButton();
            this.raZeitraum = new WindowsControlLibrary.FenvitoRadioButton();
            this.ucMonatVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.raMonat = new WindowsControlLibrary.FenvitoRadioButton();
            this.ucMonat = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.gbAuswertungparameter = new System.Windows.Forms.GroupBox();
            this.ucKostenstelle = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.laAnteil = new WindowsControlLibrary.FenvitoLabel();
            this.ucAnteilBWA = new FiBuModul.BWAPicker();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobAuswertungsart = new WindowsControlLibrary.FenvitoComboBox();
            this.cobAuswertungsbereich = new WindowsControlLibrary.FenvitoComboBox();
            this.tcFormular.SuspendLayout();
            this.tabAllgemein.SuspendLayout();
            this.gbVergleich.SuspendLayout();
            this.gbZeitraum.SuspendLayout();
            this.gbAuswertungparameter.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
            this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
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
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(568, 50);
            // 
            // buDrucken
            // 
            this.buDrucken.Visible = true;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(317, 379);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(106, 379);
            this.buOK.Size = new System.Drawing.Size(96, 25);
            this.buOK.TabIndex = 1;
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("18895a1b-883a-4491-8c50-e64a958b7406");
            this.tcFormular.Controls.Add(this.tabAllgemein);
            this.tcFormular.Location = new System.Drawing.Point(8, 56);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(552, 432);
            this.tcFormular.TabIndex = 0;
            // 
            // tabAllgemein
            // 
            this.tabAllgemein.Controls.Add(this.gbVergleich);
            this.tabAllgemein.Controls.Add(this.gbZeitraum);
            this.tabAllgemein.Controls.Add(this.gbAuswertungparameter);
            this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
            this.tabAllgemein.Name = "tabAllgemein";
            this.tabAllgemein.Size = new System.Drawing.Size(544, 404);
            this.tabAllgemein.TabIndex = 0;
            this.tabAllgemein.Text = "Auswahlkriterien";
            // 
            // gbVergleich
            // 
            this.gbVergleich.Controls.Add(this.laVVon);
            this.gbVergleich.Controls.Add(this.cobVJahr);
            this.gbVergleich.Controls.Add(this.laVBis);
            this.gbVergleich.Controls.Add(this.ucVMonatBis);
            this.gbVergleich.Controls.Add(this.raVJahr);
            this.gbVergleich.Controls.Add(this.raVZeitraum);
            this.gbVergleich.Controls.Add(this.ucVMonatVon);
            this.gbVergleich.Controls.Add(this.raVMonat);
            this.gbVergleich.Controls.Add(this.ucVMonat);
            this.gbVergleich.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbVergleich.ForeColor = System.Drawing.Color.Black;
            this.gbVergleich.Location = new System.Drawing.Point(0, 288);
            this.gbVergleich.Name = "gbVergleich";
            this.gbVergleich.Size = new System.Drawing.Size(544, 120);
            this.gbVergleich.TabIndex = 0;
            this.gbVergleich.TabStop = false;
            this.gbVergleich.Text = "Vergleich mit";
            // 
            // laVVon
            // 
            this.laVVon.Location = new System.Drawing.Point(128, 56);
            this.laVVon.Name = "laVVon";
            this.laVVon.Size = new System.Drawing.Size(48, 24);
            this.laVVon.TabIndex = 17;
            this.laVVon.Text = "von";
            this.laVVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobVJahr
            // 
            this.cobVJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobVJahr.IsReadOnly = false;
            this.cobVJahr.Location = new System.Drawing.Point(184, 88);
            this.cobVJahr.Name = "cobVJahr";
            this.cobVJahr.Size = new System.Drawing.Size(176, 23);
            this.cobVJahr.Sorted = true;
            this.cobVJahr.TabIndex = 6;
            // 
            // laVBis
            // 
            this.laVBis.Location = new System.Drawing.Point(256, 56);
            this.laVBis.Name = "laVBis";
            this.laVBis.Size = new System.Drawing.Size(32, 24);
            this.laVBis.TabIndex = 15;
            this.laVBis.Text = "bis";
            this.laVBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucVMonatBis
            // 
            this.ucVMonatBis.BuchPeriode = null;
            this.ucVMonatBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucVMonatBis.Location = new System.Drawing.Point(296, 56);
            this.ucVMonatBis.Name = "ucVMonatBis";
            this.ucVMonatBis.PeriodeID = 0;
            this.ucVMonatBis.Protected = false;
            this.ucVMonatBis.Size = new System.Drawing.Size(64, 24);
            this.ucVMonatBis.TabIndex = 4;
            // 
            // raVJahr
            // 
            this.raVJahr.Location = new System.Drawing.Point(16, 88);
            this.raVJahr.Name = "raVJahr";
            this.raVJahr.Size = new System.Drawing.Size(104, 24);
            this.raVJahr.TabIndex = 5;
            this.raVJahr.Text = "Jahr";
            this.raVJahr.CheckedChanged += new System.EventHandler(this.raVJahr_CheckedChanged);
            // 
            // raVZeitraum
            // 
            this.raVZeitraum.Location = new System.Drawing.Point(16, 56);
            this.raVZeitraum.Name = "raVZeitraum";
            this.raVZeitraum.Size = new System.Drawing.Size(104, 24);
            this.raVZeitraum.TabIndex = 2;
            this.raVZeitraum.Text = "Zeitraum";
            this.raVZeitraum.CheckedChanged += new System.EventHandler(this.raVZeitraum_CheckedChanged);
            // 
            // ucVMonatVon
            // 
            this.ucVMonatVon.BuchPeriode = null;
            this.ucVMonatVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucVMonatVon.Location = new System.Drawing.Point(184, 56);
            this.ucVMonatVon.Name = "ucVMonatVon";
            this.ucVMonatVon.PeriodeID = 0;
            this.ucVMonatVon.Protected = false;
            this.ucVMonatVon.Size = new System.Drawing.Size(64, 24);
            this.ucVMonatVon.TabIndex = 3;
            // 
            // raVMonat
            // 
            this.raVMonat.Location = new System.Drawing.Point(16, 24);
            this.raVMonat.Name = "raVMonat";
            this.raVMonat.Size = new System.Drawing.Size(104, 24);
            this.raVMonat.TabIndex = 0;
            this.raVMonat.Text = "Monat";
            this.raVMonat.CheckedChanged += new System.EventHandler(this.raVMonat_CheckedChanged);
            // 
            // ucVMonat
            // 
            this.ucVMonat.BuchPeriode = null;
            this.ucVMonat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucVMonat.Location = new System.Drawing.Point(184, 24);
            this.ucVMonat.Name = "ucVMonat";
            this.ucVMonat.PeriodeID = 0;
            this.ucVMonat.Protected = false;
            this.ucVMonat.Size = new System.Drawing.Size(264, 24);
            this.ucVMonat.TabIndex = 1;
            // 
            // gbZeitraum
            // 
            this.gbZeitraum.Controls.Add(this.laVon);
            this.gbZeitraum.Controls.Add(this.cobJahr);
            this.gbZeitraum.Controls.Add(this.laBis);
            this.gbZeitraum.Controls.Add(this.ucMonatBis);
            this.gbZeitraum.Controls.Add(this.raJahr);
            this.gbZeitraum.Controls.Add(this.raZeitraum);
            this.gbZeitraum.Controls.Add(this.ucMonatVon);
            this.gbZeitraum.Controls.Add(this.raMonat);
            this.gbZeitraum.Controls.Add(this.ucMonat);
            this.gbZeitraum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbZeitraum.ForeColor = System.Drawing.Color.Black;
            this.gbZeitraum.Location = new System.Drawing.Point(0, 168);
            this.gbZeitraum.Name = "gbZeitraum";
            this.gbZeitraum.Size = new System.Drawing.Size(544, 120);
            this.gbZeitraum.TabIndex = 3;
            this.gbZeitraum.TabStop = false;
            this.gbZeitraum.Text = "Zeitraum";
            // 
            // laVon
            // 
            this.laVon.Location = new System.Drawing.Point(128, 56);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(48, 24);
            this.laVon.TabIndex = 9;
            this.laVon.Text = "von";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobJahr
            // 
            this.cobJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobJahr.IsReadOnly = false;
            this.cobJahr.Location = new System.Drawing.Point(184, 88);
            this.cobJahr.Name = "cobJahr";
            this.cobJahr.Size = new System.Drawing.Size(176, 23);
            this.cobJahr.Sorted = true;
            this.cobJahr.TabIndex = 6;
            // 
            // laBis
            // 
            this.laBis.Location = new System.Drawing.Point(256, 56);
            this.laBis.Name = "laBis";
            this.laBis.Size = new System.Drawing.Size(40, 24);
            this.laBis.TabIndex = 7;
            this.laBis.Text = "bis";
            this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMonatBis
            // 
            this.ucMonatBis.BuchPeriode = null;
            this.ucMonatBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucMonatBis.Location = new System.Drawing.Point(296, 56);
            this.ucMonatBis.Name = "ucMonatBis";
            this.ucMonatBis.PeriodeID = 0;
            this.ucMonatBis.Protected = false;
            this.ucMonatBis.Size = new System.Drawing.Size(64, 24);
            this.ucMonatBis.TabIndex = 4;
            // 
            // raJahr
            // 
            this.raJahr.Location = new System.Drawing.Point(16, 88);
            this.raJahr.Name = "raJahr";
            this.raJahr.Size = new System.Drawing.Size(96, 24);
            this.raJahr.TabIndex = 5;
            this.raJahr.Text = "Jahr";
            this.raJahr.CheckedChanged += new System.EventHandler(this.raJahr_CheckedChanged);
            // 
            // raZeitraum
            // 
            this.raZeitraum.Location = new System.Drawing.Point(16, 56);
            this.raZeitraum.Name = "raZeitraum";
            this.raZeitraum.Size = new System.Drawing.Size(104, 24);
            this.raZeitraum.TabIndex = 2;
            this.raZeitraum.Text = "Zeitraum";
            this.raZeitraum.CheckedChanged += new System.EventHandler(this.raZeitraum_CheckedChanged);
            // 
            // ucMonatVon
            // 
            this.ucMonatVon.BuchPeriode = null;
            this.ucMonatVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucMonatVon.Location = new System.Drawing.Point(184, 56);
            this.ucMonatVon.Name = "ucMonatVon";
            this.ucMonatVon.PeriodeID = 0;
            this.ucMonatVon.Protected = false;
            this.ucMonatVon.Size = new System.Drawing.Size(64, 24);
            this.ucMonatVon.TabIndex = 3;
            // 
            // raMonat
            // 
            this.raMonat.Location = new System.Drawing.Point(16, 24);
            this.raMonat.Name = "raMonat";
            this.raMonat.Size = new System.Drawing.Size(104, 24);
            this.raMonat.TabIndex = 0;
            this.raMonat.Text = "Monat";
            this.raMonat.CheckedChanged += new System.EventHandler(this.raMonat_CheckedChanged);
            // 
            // ucMonat
            // 
            this.ucMonat.BuchPeriode = null;
            this.ucMonat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucMonat.Location = new System.Drawing.Point(184, 24);
            this.ucMonat.Name = "ucMonat";
            this.ucMonat.PeriodeID = 0;
            this.ucMonat.Protected = false;
            this.ucMonat.Size = new System.Drawing.Size(264, 24);
            this.ucMonat.TabIndex = 1;
            // 
            // gbAuswertungparameter
            // 
            this.gbAuswertungparameter.Controls.Add(this.ucKostenstelle);
            this.gbAuswertungparameter.Controls.Add(this.label3);
            this.gbAuswertungparameter.Controls.Add(this.laAnteil);
            this.gbAuswertungparameter.Controls.Add(this.ucAnteilBWA);
            this.gbAuswertungparameter.Controls.Add(this.label2);
            this.gbAuswertungparameter.Controls.Add(this.label1);
            this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsart);
            this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsbereich);
            this.gbAuswertungparameter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbAuswertungparameter.ForeColor = System.Drawing.Color.Black;
            this.gbAuswertungparameter.Location = new System.Drawing.Point(0, 0);
            this.gbAuswertungparameter.Name = "gbAuswertungparameter";
            this.gbAuswertungparameter.Size = new System.Drawing.Size(544, 160);
            this.gbAuswertungparameter.TabIndex = 0;
            this.gbAuswertungparameter.TabStop = false;
            this.gbAuswertungparameter.Text = "Auswertung";
            // 
            // ucKostenstelle
            // 
            this.ucKostenstelle.KSTNummer = "";
            this.ucKostenstelle.KSTValidieren = true;
            this.ucKostenstelle.Location = new System.Drawing.Point(184, 88);
            this.ucKostenstelle.Name = "ucKostenstelle";
            this.ucKostenstelle.Size = new System.Drawing.Size(264, 21);
            this.ucKostenstelle.TabIndex = 7;
            this.ucKostenstelle.TextBoxVisible = true;
            this.ucKostenstelle.Typ = null;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 24);
            this.label3.TabIndex = 6;
            this.label3.Text = "Kostenstelle";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAnteil
            // 
            this.laAnteil.Location = new System.Drawing.Point(16, 120);
            this.laAnteil.Name = "laAnteil";
            this.laAnteil.Size = new System.Drawing.Size(160, 24);
            this.laAnteil.TabIndex = 5;
            this.laAnteil.Text = "Anteil in % von ";
            this.laAnteil.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAnteilBWA
            // 
            this.ucAnteilBWA.BezeichnungVisible = false;
            this.ucAnteilBWA.Location = new System.Drawing.Point(184, 120);
            this.ucAnteilBWA.Name = "ucAnteilBWA";
            this.ucAnteilBWA.Size = new System.Drawing.Size(272, 21);
            this.ucAnteilBWA.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 24);
            this.label2.TabIndex = 3;
            this.label2.Text = "Auswertungsart";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "Auswertungsbereich";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobAuswertungsart
            // 
            this.cobAuswertungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAuswertungsart.Location = new System.Drawing.Point(184, 56);
            this.cobAuswertungsart.Name = "cobAuswertungsart";
            this.cobAuswertungsart.Size = new System.Drawing.Size(176, 23);
            this.cobAuswertungsart.TabIndex = 1;
            this.cobAuswertungsart.SelectedIndexChanged += new System.EventHandler(this.cobAuswertungsart_SelectedIndexChanged);
            // 
            // cobAuswertungsbereich
            // 
            this.cobAuswertungsbereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAuswertungsbereich.Location = new System.Drawing.Point(184, 24);
            this.cobAuswertungsbereich.Name = "cobAuswertungsbereich";
            this.cobAuswertungsbereich.Size = new System.Drawing.Size(176, 23);
            this.cobAuswertungsbereich.TabIndex = 0;
            // 
            // BWAFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(568, 533);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BWAFormular";
            this.Text = "Betriebswirtschaftliche Auswertung";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabAllgemein.ResumeLayout(false);
            this.gbVergleich.ResumeLayout(false);
            this.gbZeitraum.ResumeLayout(false);
            this.gbAuswertungparameter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WindowsControlLibrary.FenvitoTabControl tcFormular;
        private System.Windows.Forms.TabPage tabAllgemein;
        private WindowsControlLibrary.FenvitoComboBox cobAuswertungsbereich;
        private WindowsControlLibrary.FenvitoComboBox cobAuswertungsart;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoLabel label2;
        private System.Windows.Forms.GroupBox gbAuswertungparameter;
        private System.Windows.Forms.GroupBox gbZeitraum;
        private System.Windows.Forms.GroupBox gbVergleich;
        private WindowsControlLibrary.FenvitoLabel laBis;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucMonat;
        private WindowsControlLibrary.FenvitoRadioButton raMonat;
        private WindowsControlLibrary.FenvitoRadioButton raZeitraum;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucMonatVon;
        private WindowsControlLibrary.FenvitoRadioButton raJahr;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucMonatBis;
        private WindowsControlLibrary.FenvitoLabel laVon;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobJahr;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobVJahr;
        private WindowsControlLibrary.FenvitoLabel laVBis;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucVMonatBis;
        private WindowsControlLibrary.FenvitoRadioButton raVJahr;
        private WindowsControlLibrary.FenvitoRadioButton raVZeitraum;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucVMonatVon;
        private WindowsControlLibrary.FenvitoRadioButton raVMonat;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucVMonat;
        private WindowsControlLibrary.FenvitoLabel laAnteil;
        private FiBuModul.BWAPicker ucAnteilBWA;
        private WindowsControlLibrary.FenvitoLabel label3;
        private FiBuModul.Kostenstelle.KostenstellePicker ucKostenstelle;
        private WindowsControlLibrary.FenvitoLabel laVVon;
                

    }
}
