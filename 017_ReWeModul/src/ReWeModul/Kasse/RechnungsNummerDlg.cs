/*
 * Lets the user pick an incoming invoice and shows its business partner, booked flag and paid
 * flag. Whenever the picker's selection changes or it is validated, Check copies the document's
 * data into read-only controls. Check also enables OK only for an unpaid document and moves the
 * focus. F2 works as a shortcut for OK.
 */
using WindowsControlLibrary.Base;

namespace ReWeModul.Kasse
{
    public class RechnungsNummerDlg : ZephirDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        public WaWi.Belege.BaseGUI.BelegPicker ucBelegPicker;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbxGebucht;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbxBezahlt;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox textBox1;

        public RechnungsNummerDlg()
        {
            InitializeComponent();

            //Verbindung zur DB besteht?        
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
            
            OkButton.Click += new System.EventHandler(OkButton_Click);
        }

        private void Check()
        {
            var beleg = ucBelegPicker.Beleg;
            if (beleg is null)
            {
                textBox1.Text = "";
                cbxGebucht.Checked = false;
                cbxBezahlt.Checked = false;
            }
            else
            {
                textBox1.Text = beleg.Geschäftspartner.Firmenname;
                cbxGebucht.Checked = beleg.Verbucht;
                cbxBezahlt.Checked = beleg.Bezahlt;
            }

            // OK is enabled only for a selected, unpaid document. A paid document leaves it
            // disabled and sends the focus to cancel instead.
            buOK.Enabled = !cbxBezahlt.Checked && !(ucBelegPicker.Beleg is null);

            if (ucBelegPicker.Beleg is null)
                ActiveControl = ucBelegPicker;
            else if (cbxBezahlt.Checked)
                ActiveControl = buAbbrechen;
            else
                ActiveControl = buOK;
        }

        private void RechnungsNummerDlg_Shown(object sender, System.EventArgs e)
        {
            ActiveControl = this.ucBelegPicker;
        }

        /// <summary>
        /// Clicking OK with no document selected closes the dialog with Cancel rather than an
        /// accepted result.
        /// </summary>
        void OkButton_Click(object sender, System.EventArgs e)
        {
            if (ucBelegPicker.Beleg is null)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// KeyPreview lets this fire from any child control. Checking Enabled keeps F2 from
        /// confirming a paid or missing document.
        /// </summary>
        private void RechnungsNummerDlg_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F2)
                if (buOK.Enabled)
                    buOK.PerformClick();
        }

        private void ucBelegPicker_AuswahlGeändert(object sender, System.EventArgs e)
        {
            Check();
        }

        /// <summary>
        /// Leaving the picker also runs Check, refreshing the display and the OK state.
        /// </summary>
        private void ucBelegPicker_Validated(object sender, System.EventArgs e)
        {
            Check();
        }

        #region Vom Windows Form-Designer generierter Code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The picker only offers incoming invoices. The display controls have no tab stop, so Tab
        /// moves only between the picker and the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            cbxGebucht = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            cbxBezahlt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            textBox1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            ucBelegPicker = new WaWi.Belege.BaseGUI.BelegPicker();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(15, 23);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(111, 15);
            label1.TabIndex = 0;
            label1.Text = "Rechungsnummer";
            // 
            // cbxGebucht
            // 
            cbxGebucht.AutoSize = true;
            cbxGebucht.Location = new System.Drawing.Point(70, 93);
            cbxGebucht.Name = "cbxGebucht";
            cbxGebucht.Protected = true;
            cbxGebucht.ProtectedSperre = true;
            cbxGebucht.Size = new System.Drawing.Size(70, 19);
            cbxGebucht.TabIndex = 5;
            cbxGebucht.TabStop = false;
            cbxGebucht.Text = "gebucht";
            cbxGebucht.UseVisualStyleBackColor = true;
            // 
            // cbxBezahlt
            // 
            cbxBezahlt.AutoSize = true;
            cbxBezahlt.Location = new System.Drawing.Point(181, 93);
            cbxBezahlt.Name = "cbxBezahlt";
            cbxBezahlt.Protected = true;
            cbxBezahlt.ProtectedSperre = true;
            cbxBezahlt.Size = new System.Drawing.Size(65, 19);
            cbxBezahlt.TabIndex = 6;
            cbxBezahlt.TabStop = false;
            cbxBezahlt.Text = "bezahlt";
            cbxBezahlt.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(textBox1);
            groupBox1.Controls.Add(cbxBezahlt);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(cbxGebucht);
            groupBox1.Controls.Add(ucBelegPicker);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            groupBox1.Location = new System.Drawing.Point(4, 4);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(327, 171);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            // 
            // textBox1
            // 
            textBox1.BackColor = System.Drawing.Color.Beige;
            textBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            textBox1.Location = new System.Drawing.Point(18, 60);
            textBox1.Name = "textBox1";
            textBox1.Protected = true;
            textBox1.ProtectedSperre = true;
            textBox1.ReadOnly = true;
            textBox1.Size = new System.Drawing.Size(290, 21);
            textBox1.TabIndex = 1;
            textBox1.TabStop = false;
            // 
            // ucBelegPicker
            // 
            ucBelegPicker.Beleg = null;
            ucBelegPicker.BelegTyp = WindowsControlLibrary.Belege.BelegTyp.Eingangsrechnung;
            ucBelegPicker.BezeichnungVisible = false;
            ucBelegPicker.Location = new System.Drawing.Point(132, 20);
            ucBelegPicker.Name = "ucBelegPicker";
            ucBelegPicker.Size = new System.Drawing.Size(176, 21);
            ucBelegPicker.TabIndex = 0;
            ucBelegPicker.AuswahlGeändert += ucBelegPicker_AuswahlGeändert;
            ucBelegPicker.Validated += ucBelegPicker_Validated;
            // 
            // RechnungsNummerDlg
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(335, 179);
            Controls.Add(groupBox1);
            Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            KeyPreview = true;
            Name = "RechnungsNummerDlg";
            Padding = new System.Windows.Forms.Padding(4);
            Text = "Rechnung auswählen";
            Shown += RechnungsNummerDlg_Shown;
            KeyDown += RechnungsNummerDlg_KeyDown;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
