/*
 * Modal dialog that shows a block of text in a read-only, scrollable box. It has an OK button, an
 * optional cancel button and a button that copies the whole text to the clipboard. The
 * one-argument constructor hides the cancel button, and the three-argument one relabels OK and
 * cancel instead. OK and cancel carry DialogResult OK and Cancel, so the caller reads the choice
 * from ShowDialog's return value.
 */
namespace PPS.Fertigungsaufträge
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Globalization;

    public class TerminalEventLogWindow : ZephirBaseDialog
    {
        private System.ComponentModel.IContainer components = null;

        private Button buOK;
        private Button buKopieren;
        private ZephirTextBox textbox;
        private Button buCancel;

        public TerminalEventLogWindow(string text)
        {
            //
            // Required for Windows Form-Designer-Support.
            //
            this.InitializeComponent();

            // Cancel is both disabled and hidden in this variant, leaving OK as the only visible
            // button that closes the dialog.
            this.buCancel.Enabled = false;
            this.buCancel.Visible = false;
            this.textbox.Text = text;
        }


        public TerminalEventLogWindow(string text, string okText, string cancelText)
        {
            //
            // Required for Windows Form-Designer-Support.
            //
            this.InitializeComponent();

            // The button texts are set after InitializeComponent, replacing the designer defaults
            // "OK" and "Abbrechen".
            this.buOK.Text = okText;
            this.buCancel.Text = cancelText;
            this.textbox.Text = text;
        }

        private void buKopieren_Click(object sender, EventArgs e)
        {
            // Passing true keeps the text on the clipboard after the application exits; the dialog
            // stays open.
            Clipboard.SetDataObject(this.textbox.Text, true);
        }

        /// <summary>Bereinigt die verwendeten Ressourcen.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.buOK = new System.Windows.Forms.Button();
            this.buKopieren = new System.Windows.Forms.Button();
            this.textbox = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // buOK
            //
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(328, 200);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(152, 48);
            this.buOK.TabIndex = 0;
            this.buOK.Text = "OK";
            //
            // buKopieren
            //
            this.buKopieren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buKopieren.Location = new System.Drawing.Point(8, 200);
            this.buKopieren.Name = "buKopieren";
            this.buKopieren.Size = new System.Drawing.Size(152, 48);
            this.buKopieren.TabIndex = 1;
            this.buKopieren.Text = "In Zwischenablage kopieren";
            this.buKopieren.Click += new System.EventHandler(this.buKopieren_Click);
            //
            // textbox
            //
            this.textbox.AcceptsReturn = true;
            this.textbox.AcceptsTab = true;
            this.textbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textbox.BackColor = System.Drawing.Color.Beige;
            this.textbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textbox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textbox.Location = new System.Drawing.Point(0, 8);
            this.textbox.MaxLength = 65000;
            this.textbox.Multiline = true;
            this.textbox.Name = "textbox";
            this.textbox.Protected = true;
            this.textbox.ReadOnly = true;
            this.textbox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textbox.Size = new System.Drawing.Size(484, 184);
            this.textbox.TabForwardHandling = false;
            this.textbox.TabIndex = 2;
            this.textbox.TabStop = false;
            //
            // buCancel
            //
            this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buCancel.Location = new System.Drawing.Point(168, 200);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new System.Drawing.Size(152, 48);
            this.buCancel.TabIndex = 3;
            this.buCancel.Text = "Abbrechen";
            //
            // TerminalEventLogWindow
            //
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(484, 253);
            this.ControlBox = false;
            this.Controls.Add(this.buCancel);
            this.Controls.Add(this.textbox);
            this.Controls.Add(this.buKopieren);
            this.Controls.Add(this.buOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(492, 200);
            this.Name = "TerminalEventLogWindow";
            this.Text = "Aufgetretene Ereignisse";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
