namespace PPS.Fertigungsaufträge
{
    partial class PruefBestandDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAlleLager;
        private System.Windows.Forms.PictureBox pictureBox1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMeldung;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PruefBestandDlg));
            this.cbAlleLager = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tbMeldung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 144);
            this.buttonPanel.Size = new System.Drawing.Size(416, 40);
            // 
            // cbAlleLager
            // 
            this.cbAlleLager.AutoSize = true;
            this.cbAlleLager.Location = new System.Drawing.Point(67, 101);
            this.cbAlleLager.Name = "cbAlleLager";
            this.cbAlleLager.Size = new System.Drawing.Size(223, 19);
            this.cbAlleLager.TabIndex = 1001;
            this.cbAlleLager.Text = "Alle Lagerbestände berücksichtigen";
            this.cbAlleLager.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 34);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(42, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1003;
            this.pictureBox1.TabStop = false;
            // 
            // tbMeldung
            // 
            this.tbMeldung.AcceptsReturn = true;
            this.tbMeldung.AcceptsTab = true;
            this.tbMeldung.BackColor = System.Drawing.Color.Beige;
            this.tbMeldung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMeldung.Location = new System.Drawing.Point(67, 20);
            this.tbMeldung.MaxLength = 65000;
            this.tbMeldung.Multiline = true;
            this.tbMeldung.Name = "tbMeldung";
            this.tbMeldung.Protected = true;
            this.tbMeldung.ReadOnly = true;
            this.tbMeldung.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbMeldung.Size = new System.Drawing.Size(337, 75);
            this.tbMeldung.TabForwardHandling = false;
            this.tbMeldung.TabIndex = 1002;
            this.tbMeldung.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbMeldung);
            this.groupBox1.Controls.Add(this.cbAlleLager);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Location = new System.Drawing.Point(0, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(416, 135);
            this.groupBox1.TabIndex = 1004;
            this.groupBox1.TabStop = false;
            // 
            // PruefBestandDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 184);
            this.Controls.Add(this.groupBox1);
            this.Name = "PruefBestandDlg";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
