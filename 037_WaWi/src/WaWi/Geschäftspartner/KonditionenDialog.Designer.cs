namespace WaWi.Geschäftspartner
{
    partial class KonditionenDialog 
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lAblaufdatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateAblaufdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbVKRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lVKRabatt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbEKRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lEKRabatt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lPreisbasis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lGeschäftspartner = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobPreisliste = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.ucGeschäftspartner = new global::WaWi.Geschäftspartner.GeschäftspartnerPicker();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(323, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(235, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 192);
            this.buttonPanel.Size = new System.Drawing.Size(409, 40);
            // 
            // lAblaufdatum
            // 
            this.lAblaufdatum.Location = new System.Drawing.Point(12, 142);
            this.lAblaufdatum.Name = "lAblaufdatum";
            this.lAblaufdatum.Size = new System.Drawing.Size(108, 21);
            this.lAblaufdatum.TabIndex = 1005;
            this.lAblaufdatum.Text = "Ablaufdatum";
            this.lAblaufdatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateAblaufdatum
            // 
            this.dateAblaufdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAblaufdatum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dateAblaufdatum.Location = new System.Drawing.Point(166, 142);
            this.dateAblaufdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAblaufdatum.MinDate = new System.DateTime(((long)(0)));
            this.dateAblaufdatum.Name = "dateAblaufdatum";
            this.dateAblaufdatum.Size = new System.Drawing.Size(88, 21);
            this.dateAblaufdatum.TabIndex = 1006;
            this.dateAblaufdatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateAblaufdatum.Uhrzeitmöglich = false;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(272, 110);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(19, 21);
            this.label22.TabIndex = 1009;
            this.label22.Text = "%";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVKRabatt
            // 
            this.tbVKRabatt.BackColor = System.Drawing.SystemColors.Window;
            this.tbVKRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbVKRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVKRabatt.Format = "N4";
            this.tbVKRabatt.Location = new System.Drawing.Point(166, 110);
            this.tbVKRabatt.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbVKRabatt.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.tbVKRabatt.Name = "tbVKRabatt";
            this.tbVKRabatt.Size = new System.Drawing.Size(104, 21);
            this.tbVKRabatt.TabIndex = 1008;
            this.toolTip.SetToolTip(this.tbVKRabatt, "Der für diesen Artikel gewährte Rabatt (nur aktiv, wenn der Positionsrabatt für d" +
        "iesen Artikel nicht deaktiviert wurde).");
            this.tbVKRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // lVKRabatt
            // 
            this.lVKRabatt.Location = new System.Drawing.Point(12, 110);
            this.lVKRabatt.Name = "lVKRabatt";
            this.lVKRabatt.Size = new System.Drawing.Size(110, 21);
            this.lVKRabatt.TabIndex = 1007;
            this.lVKRabatt.Text = "VK-Rabatt";
            this.lVKRabatt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(272, 78);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(19, 21);
            this.zephirLabel1.TabIndex = 1012;
            this.zephirLabel1.Text = "%";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEKRabatt
            // 
            this.tbEKRabatt.BackColor = System.Drawing.SystemColors.Window;
            this.tbEKRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbEKRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEKRabatt.Format = "N4";
            this.tbEKRabatt.Location = new System.Drawing.Point(166, 78);
            this.tbEKRabatt.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbEKRabatt.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.tbEKRabatt.Name = "tbEKRabatt";
            this.tbEKRabatt.Size = new System.Drawing.Size(104, 21);
            this.tbEKRabatt.TabIndex = 1011;
            this.toolTip.SetToolTip(this.tbEKRabatt, "Der für diesen Artikel gewährte Rabatt (nur aktiv, wenn der Positionsrabatt für d" +
        "iesen Artikel nicht deaktiviert wurde).");
            this.tbEKRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // lEKRabatt
            // 
            this.lEKRabatt.Location = new System.Drawing.Point(12, 78);
            this.lEKRabatt.Name = "lEKRabatt";
            this.lEKRabatt.Size = new System.Drawing.Size(110, 21);
            this.lEKRabatt.TabIndex = 1010;
            this.lEKRabatt.Text = "EK-Rabatt";
            this.lEKRabatt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lPreisbasis
            // 
            this.lPreisbasis.Location = new System.Drawing.Point(12, 46);
            this.lPreisbasis.Name = "lPreisbasis";
            this.lPreisbasis.Size = new System.Drawing.Size(112, 21);
            this.lPreisbasis.TabIndex = 1013;
            this.lPreisbasis.Text = "Preisliste";
            this.lPreisbasis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lGeschäftspartner
            // 
            this.lGeschäftspartner.Location = new System.Drawing.Point(12, 14);
            this.lGeschäftspartner.Name = "lGeschäftspartner";
            this.lGeschäftspartner.Size = new System.Drawing.Size(119, 21);
            this.lGeschäftspartner.TabIndex = 1016;
            this.lGeschäftspartner.Text = "?";
            this.lGeschäftspartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobPreisliste
            // 
            this.cobPreisliste.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPreisliste.Location = new System.Drawing.Point(166, 46);
            this.cobPreisliste.Name = "cobPreisliste";
            this.cobPreisliste.SelectedID = 0;
            this.cobPreisliste.Size = new System.Drawing.Size(168, 23);
            this.cobPreisliste.TabIndex = 1018;
            this.toolTip.SetToolTip(this.cobPreisliste, "Sie können hier eine Preisliste auswählen, aus welcher standardmäßig die Preise " +
        "gezogen werden sollen");
            // 
            // ucGeschäftspartner
            // 
            this.ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
            this.ucGeschäftspartner.Location = new System.Drawing.Point(166, 14);
            this.ucGeschäftspartner.Name = "ucGeschäftspartner";
            this.ucGeschäftspartner.NummerValidieren = true;
            this.ucGeschäftspartner.Size = new System.Drawing.Size(224, 21);
            this.ucGeschäftspartner.TabIndex = 1017;
            this.ucGeschäftspartner.AuswahlGeändert += new System.EventHandler(this.ucGeschäftspartner_AuswahlGeändert);
            // 
            // KonditionenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 232);
            this.Controls.Add(this.cobPreisliste);
            this.Controls.Add(this.ucGeschäftspartner);
            this.Controls.Add(this.lGeschäftspartner);
            this.Controls.Add(this.lPreisbasis);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.tbEKRabatt);
            this.Controls.Add(this.lEKRabatt);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.tbVKRabatt);
            this.Controls.Add(this.lVKRabatt);
            this.Controls.Add(this.lAblaufdatum);
            this.Controls.Add(this.dateAblaufdatum);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "KonditionenDialog";
            this.Text = "Kondition";
            this.Controls.SetChildIndex(this.dateAblaufdatum, 0);
            this.Controls.SetChildIndex(this.lAblaufdatum, 0);
            this.Controls.SetChildIndex(this.lVKRabatt, 0);
            this.Controls.SetChildIndex(this.tbVKRabatt, 0);
            this.Controls.SetChildIndex(this.label22, 0);
            this.Controls.SetChildIndex(this.lEKRabatt, 0);
            this.Controls.SetChildIndex(this.tbEKRabatt, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.Controls.SetChildIndex(this.lPreisbasis, 0);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.lGeschäftspartner, 0);
            this.Controls.SetChildIndex(this.ucGeschäftspartner, 0);
            this.Controls.SetChildIndex(this.cobPreisliste, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public WindowsControlLibrary.BaseControls.ZephirLabel lAblaufdatum;
        public WindowsControlLibrary.BaseControls.ZephirDatePicker dateAblaufdatum;
        public WindowsControlLibrary.BaseControls.ZephirLabel label22;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox tbVKRabatt;
        public WindowsControlLibrary.BaseControls.ZephirLabel lVKRabatt;
        public WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox tbEKRabatt;
        public WindowsControlLibrary.BaseControls.ZephirLabel lEKRabatt;
        public WindowsControlLibrary.BaseControls.ZephirLabel lPreisbasis;
        public WindowsControlLibrary.BaseControls.ZephirLabel lGeschäftspartner;
        private GeschäftspartnerPicker ucGeschäftspartner;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobPreisliste;
    }
}
