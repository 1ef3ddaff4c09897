namespace PPS.Berichte
{
    partial class BerichtArbeitsgangPanel
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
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

        #region Component Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.labelVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zdtVon = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.zdtBis = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.labelBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.rbNurÜbersicht = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbMitFA = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbFADetail = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.gpBeobachtungszeitraum = new System.Windows.Forms.GroupBox();
            this.cbFixeIgnorieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.labelKst = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucKostenstelle = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.labelAG = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucArbeitsgang = new PPS.Planung.Arbeitsgänge.ArbeitsgangPicker();
            this.gpDruckoptionen = new System.Windows.Forms.GroupBox();
            this.gbÜbersicht = new System.Windows.Forms.GroupBox();
            this.lvÜbersicht = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chAttribut = new System.Windows.Forms.ColumnHeader();
            this.chAttribut2 = new System.Windows.Forms.ColumnHeader();
            this.chWert = new System.Windows.Forms.ColumnHeader();
            this.chWertSoll = new System.Windows.Forms.ColumnHeader();
            this.chWertAbweichung = new System.Windows.Forms.ColumnHeader();
            this.gpEinzelpositionen = new System.Windows.Forms.GroupBox();
            this.tlvEinzelpositionen = new WindowsControlLibrary.SpecialControls.PPSComponentTreeView();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chKst = new System.Windows.Forms.ColumnHeader();
            this.chKosten = new System.Windows.Forms.ColumnHeader();
            this.chKostenSoll = new System.Windows.Forms.ColumnHeader();
            this.chKostenAbweichung = new System.Windows.Forms.ColumnHeader();
            this.gpBeobachtungszeitraum.SuspendLayout();
            this.gpDruckoptionen.SuspendLayout();
            this.gbÜbersicht.SuspendLayout();
            this.gpEinzelpositionen.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeListViewItemCollectionComparer1
            // 
            this.treeListViewItemCollectionComparer1.Column = 0;
            this.treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // labelVon
            // 
            this.labelVon.Location = new System.Drawing.Point(284, 22);
            this.labelVon.Name = "labelVon";
            this.labelVon.Size = new System.Drawing.Size(57, 21);
            this.labelVon.TabIndex = 1;
            this.labelVon.Text = "von";
            this.labelVon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // zdtVon
            // 
            this.zdtVon.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.zdtVon.CustomFormat = null;
            this.zdtVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtVon.LeftAllign = false;
            this.zdtVon.Location = new System.Drawing.Point(343, 21);
            this.zdtVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtVon.Name = "zdtVon";
            this.zdtVon.Protected = false;
            this.zdtVon.Size = new System.Drawing.Size(87, 21);
            this.zdtVon.TabIndex = 3;
            this.zdtVon.TopAllign = false;
            // 
            // zdtBis
            // 
            this.zdtBis.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.zdtBis.CustomFormat = null;
            this.zdtBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtBis.LeftAllign = false;
            this.zdtBis.Location = new System.Drawing.Point(343, 46);
            this.zdtBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtBis.Name = "zdtBis";
            this.zdtBis.Protected = false;
            this.zdtBis.Size = new System.Drawing.Size(87, 21);
            this.zdtBis.TabIndex = 4;
            this.zdtBis.TopAllign = false;
            // 
            // labelBis
            // 
            this.labelBis.Location = new System.Drawing.Point(286, 47);
            this.labelBis.Name = "labelBis";
            this.labelBis.Size = new System.Drawing.Size(55, 21);
            this.labelBis.TabIndex = 4;
            this.labelBis.Text = "bis";
            this.labelBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rbNurÜbersicht
            // 
            this.rbNurÜbersicht.AutoSize = true;
            this.rbNurÜbersicht.Location = new System.Drawing.Point(10, 18);
            this.rbNurÜbersicht.Name = "rbNurÜbersicht";
            this.rbNurÜbersicht.Size = new System.Drawing.Size(99, 19);
            this.rbNurÜbersicht.TabIndex = 5;
            this.rbNurÜbersicht.Text = "nur Übersicht";
            this.rbNurÜbersicht.UseVisualStyleBackColor = true;
            this.rbNurÜbersicht.CheckedChanged += new System.EventHandler(this.rbNurÜbersicht_CheckedChanged);
            // 
            // rbMitFA
            // 
            this.rbMitFA.AutoSize = true;
            this.rbMitFA.Location = new System.Drawing.Point(10, 36);
            this.rbMitFA.Name = "rbMitFA";
            this.rbMitFA.Size = new System.Drawing.Size(107, 19);
            this.rbMitFA.TabIndex = 6;
            this.rbMitFA.Text = "FA mit auflisten";
            this.rbMitFA.UseVisualStyleBackColor = true;
            this.rbMitFA.CheckedChanged += new System.EventHandler(this.rbMitFA_CheckedChanged);
            // 
            // rbFADetail
            // 
            this.rbFADetail.AutoSize = true;
            this.rbFADetail.Checked = true;
            this.rbFADetail.Location = new System.Drawing.Point(10, 54);
            this.rbFADetail.Name = "rbFADetail";
            this.rbFADetail.Size = new System.Drawing.Size(90, 19);
            this.rbFADetail.TabIndex = 7;
            this.rbFADetail.TabStop = true;
            this.rbFADetail.Text = "FA detailliert";
            this.rbFADetail.UseVisualStyleBackColor = true;
            this.rbFADetail.CheckedChanged += new System.EventHandler(this.rbFADetail_CheckedChanged);
            // 
            // gpBeobachtungszeitraum
            // 
            this.gpBeobachtungszeitraum.Controls.Add(this.cbFixeIgnorieren);
            this.gpBeobachtungszeitraum.Controls.Add(this.labelKst);
            this.gpBeobachtungszeitraum.Controls.Add(this.ucKostenstelle);
            this.gpBeobachtungszeitraum.Controls.Add(this.labelAG);
            this.gpBeobachtungszeitraum.Controls.Add(this.ucArbeitsgang);
            this.gpBeobachtungszeitraum.Controls.Add(this.zdtVon);
            this.gpBeobachtungszeitraum.Controls.Add(this.labelVon);
            this.gpBeobachtungszeitraum.Controls.Add(this.zdtBis);
            this.gpBeobachtungszeitraum.Controls.Add(this.labelBis);
            this.gpBeobachtungszeitraum.Location = new System.Drawing.Point(0, 0);
            this.gpBeobachtungszeitraum.Name = "gpBeobachtungszeitraum";
            this.gpBeobachtungszeitraum.Size = new System.Drawing.Size(438, 96);
            this.gpBeobachtungszeitraum.TabIndex = 10;
            this.gpBeobachtungszeitraum.TabStop = false;
            this.gpBeobachtungszeitraum.Text = "Arbeitsgang und Beobachtungszeitraum";
            // 
            // cbFixeIgnorieren
            // 
            this.cbFixeIgnorieren.AutoSize = true;
            this.cbFixeIgnorieren.Checked = true;
            this.cbFixeIgnorieren.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFixeIgnorieren.Location = new System.Drawing.Point(58, 72);
            this.cbFixeIgnorieren.Name = "cbFixeIgnorieren";
            this.cbFixeIgnorieren.Size = new System.Drawing.Size(371, 19);
            this.cbFixeIgnorieren.TabIndex = 9;
            this.cbFixeIgnorieren.Text = "fixe Ressourcenkosten ignorieren, wenn var. Kosten vorhanden";
            this.cbFixeIgnorieren.UseVisualStyleBackColor = true;
            // 
            // labelKst
            // 
            this.labelKst.Location = new System.Drawing.Point(8, 48);
            this.labelKst.Name = "labelKst";
            this.labelKst.Size = new System.Drawing.Size(39, 21);
            this.labelKst.TabIndex = 8;
            this.labelKst.Text = "K.-St.";
            this.labelKst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucKostenstelle
            // 
            this.ucKostenstelle.KSTNummer = "";
            this.ucKostenstelle.KSTValidieren = true;
            this.ucKostenstelle.Location = new System.Drawing.Point(58, 46);
            this.ucKostenstelle.Name = "ucKostenstelle";
            this.ucKostenstelle.Size = new System.Drawing.Size(202, 21);
            this.ucKostenstelle.TabIndex = 2;
            this.ucKostenstelle.TextBoxVisible = true;
            this.ucKostenstelle.Typ = null;
            // 
            // labelAG
            // 
            this.labelAG.Location = new System.Drawing.Point(8, 21);
            this.labelAG.Name = "labelAG";
            this.labelAG.Size = new System.Drawing.Size(39, 21);
            this.labelAG.TabIndex = 6;
            this.labelAG.Text = "AG";
            this.labelAG.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucArbeitsgang
            // 
            this.ucArbeitsgang.Arbeitsgang = null;
            this.ucArbeitsgang.ArbeitsgangNummer = "";
            this.ucArbeitsgang.Location = new System.Drawing.Point(58, 21);
            this.ucArbeitsgang.Name = "ucArbeitsgang";
            this.ucArbeitsgang.Size = new System.Drawing.Size(202, 21);
            this.ucArbeitsgang.TabIndex = 1;
            // 
            // gpDruckoptionen
            // 
            this.gpDruckoptionen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpDruckoptionen.Controls.Add(this.rbNurÜbersicht);
            this.gpDruckoptionen.Controls.Add(this.rbMitFA);
            this.gpDruckoptionen.Controls.Add(this.rbFADetail);
            this.gpDruckoptionen.Location = new System.Drawing.Point(440, 0);
            this.gpDruckoptionen.Name = "gpDruckoptionen";
            this.gpDruckoptionen.Size = new System.Drawing.Size(121, 96);
            this.gpDruckoptionen.TabIndex = 11;
            this.gpDruckoptionen.TabStop = false;
            this.gpDruckoptionen.Text = "Druckoptionen";
            // 
            // gbÜbersicht
            // 
            this.gbÜbersicht.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbÜbersicht.Controls.Add(this.lvÜbersicht);
            this.gbÜbersicht.Location = new System.Drawing.Point(0, 96);
            this.gbÜbersicht.Name = "gbÜbersicht";
            this.gbÜbersicht.Size = new System.Drawing.Size(561, 172);
            this.gbÜbersicht.TabIndex = 12;
            this.gbÜbersicht.TabStop = false;
            this.gbÜbersicht.Text = "Übersicht";
            // 
            // lvÜbersicht
            // 
            this.lvÜbersicht.AllowColumnReorder = true;
            this.lvÜbersicht.BackColor = System.Drawing.SystemColors.Window;
            this.lvÜbersicht.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAttribut,
            this.chAttribut2,
            this.chWert,
            this.chWertSoll,
            this.chWertAbweichung});
            this.lvÜbersicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvÜbersicht.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvÜbersicht.FullRowSelect = true;
            this.lvÜbersicht.GridLines = true;
            this.lvÜbersicht.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvÜbersicht.HideSelection = false;
            this.lvÜbersicht.Location = new System.Drawing.Point(3, 17);
            this.lvÜbersicht.MultiSelect = true;
            this.lvÜbersicht.Name = "lvÜbersicht";
            this.lvÜbersicht.Protected = false;
            this.lvÜbersicht.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvÜbersicht.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvÜbersicht.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvÜbersicht.RecoverText = "";
            this.lvÜbersicht.Size = new System.Drawing.Size(555, 152);
            this.lvÜbersicht.SpalteAnpassen = true;
            this.lvÜbersicht.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0};
            this.lvÜbersicht.TabIndex = 10;
            this.lvÜbersicht.UseCompatibleStateImageBehavior = false;
            this.lvÜbersicht.View = System.Windows.Forms.View.Details;
            // 
            // chAttribut
            // 
            this.chAttribut.Text = "Position";
            this.chAttribut.Width = 140;
            // 
            // chAttribut2
            // 
            this.chAttribut2.Text = "Bezeichnung";
            this.chAttribut2.Width = 300;
            // 
            // chWert
            // 
            this.chWert.Text = "Ist-Kosten";
            this.chWert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chWert.Width = 100;
            // 
            // chWertSoll
            // 
            this.chWertSoll.Text = "Soll-Kosten";
            this.chWertSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chWertAbweichung
            // 
            this.chWertAbweichung.Text = "Diff. Ist > Soll";
            this.chWertAbweichung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chWertAbweichung.Width = 100;
            // 
            // gpEinzelpositionen
            // 
            this.gpEinzelpositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpEinzelpositionen.Controls.Add(this.tlvEinzelpositionen);
            this.gpEinzelpositionen.Location = new System.Drawing.Point(0, 268);
            this.gpEinzelpositionen.Name = "gpEinzelpositionen";
            this.gpEinzelpositionen.Size = new System.Drawing.Size(561, 114);
            this.gpEinzelpositionen.TabIndex = 13;
            this.gpEinzelpositionen.TabStop = false;
            this.gpEinzelpositionen.Text = "Einzelpositionen";
            // 
            // tlvEinzelpositionen
            // 
            this.tlvEinzelpositionen.AllowColumnReorder = true;
            this.tlvEinzelpositionen.BackColor = System.Drawing.SystemColors.Window;
            this.tlvEinzelpositionen.CollapseOnDblClick = true;
            this.tlvEinzelpositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chBezeichnung,
            this.chKst,
            this.chKosten,
            this.chKostenSoll,
            this.chKostenAbweichung});
            this.tlvEinzelpositionen.Comparer = this.treeListViewItemCollectionComparer1;
            this.tlvEinzelpositionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvEinzelpositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvEinzelpositionen.GridLines = true;
            this.tlvEinzelpositionen.HasMarquee = false;
            this.tlvEinzelpositionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvEinzelpositionen.HideSelection = false;
            this.tlvEinzelpositionen.InEdit = false;
            this.tlvEinzelpositionen.IsSortable = false;
            this.tlvEinzelpositionen.Location = new System.Drawing.Point(3, 17);
            this.tlvEinzelpositionen.MultiSelect = true;
            this.tlvEinzelpositionen.Name = "tlvEinzelpositionen";
            this.tlvEinzelpositionen.Protected = false;
            this.tlvEinzelpositionen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.tlvEinzelpositionen.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.tlvEinzelpositionen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.tlvEinzelpositionen.RecoverText = "";
            this.tlvEinzelpositionen.Size = new System.Drawing.Size(555, 94);
            this.tlvEinzelpositionen.SpalteAnpassen = true;
            this.tlvEinzelpositionen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0};
            this.tlvEinzelpositionen.SucheErmöglichen = false;
            this.tlvEinzelpositionen.TabIndex = 11;
            this.tlvEinzelpositionen.Updating = false;
            this.tlvEinzelpositionen.UseCompatibleStateImageBehavior = false;
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            this.chPosition.Width = 100;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 260;
            // 
            // chKst
            // 
            this.chKst.Text = "K.-St.";
            this.chKst.Width = 80;
            // 
            // chKosten
            // 
            this.chKosten.Text = "Ist-Kosten";
            this.chKosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKosten.Width = 100;
            // 
            // chKostenSoll
            // 
            this.chKostenSoll.Text = "Soll-Kosten";
            this.chKostenSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chKostenAbweichung
            // 
            this.chKostenAbweichung.Text = "Diff. Ist > Soll";
            this.chKostenAbweichung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenAbweichung.Width = 100;
            // 
            // BerichtArbeitsgangPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpEinzelpositionen);
            this.Controls.Add(this.gbÜbersicht);
            this.Controls.Add(this.gpDruckoptionen);
            this.Controls.Add(this.gpBeobachtungszeitraum);
            this.Name = "BerichtArbeitsgangPanel";
            this.Size = new System.Drawing.Size(561, 385);
            this.gpBeobachtungszeitraum.ResumeLayout(false);
            this.gpBeobachtungszeitraum.PerformLayout();
            this.gpDruckoptionen.ResumeLayout(false);
            this.gpDruckoptionen.PerformLayout();
            this.gbÜbersicht.ResumeLayout(false);
            this.gpEinzelpositionen.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion
    }
}
