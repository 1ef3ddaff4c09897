/*
 * Edits two VDA fields of an Ansprechpartner in a small dialog: VDAwk (plant, up to 3 characters)
 * and VDAas (unloading point, up to 5 characters). The constructor copies the current values into
 * the text boxes. OnClosing writes the trimmed text back only when the dialog closes with OK and a
 * value differs, then marks the contact as modified. Callers read Geändert after the dialog closes
 * to learn whether anything was written.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WaWi.Geschäftspartner.Ansprechpartner;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// Summary description for VDAdatenDialog.
	/// </summary>
	public class VDAdatenDialog : ZephirDialog
	{
		private Ansprechpartner ap;
		/// <summary>
		/// Set only in OnClosing; stays false when the dialog is cancelled, ap is null or the texts
		/// match the stored values.
		/// </summary>
		private bool geändert;
        private GroupBox groupBox;
        private System.ComponentModel.IContainer components;
        private ZephirTextBox tbWerk;
        private ZephirLabel zephirLabel2;
        private ZephirTextBox tbAbladestelle;
        private ZephirLabel zephirLabel1;

		public VDAdatenDialog(Ansprechpartner ap)
		{
			InitializeComponent();
			this.ap = ap;
			if (ap != null)
			{
				this.tbAbladestelle.Text = ap.VDAas;
				this.tbWerk.Text = ap.VDAwk;
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Trimmed text is compared, so spaces added around a value do not count as a change;
			// e.g. " 12 " against a stored "12" leaves ap untouched.
			if (this.DialogResult == DialogResult.OK && ap != null && (ap.VDAas != this.tbAbladestelle.Text.Trim() || ap.VDAwk != this.tbWerk.Text.Trim()))
			{
				ap.VDAas = this.tbAbladestelle.Text.Trim();
				ap.VDAwk = this.tbWerk.Text.Trim();
				ap.SetModified();
				geändert = true;
			}
		}
		
		public bool Geändert
		{
			get
			{
				return geändert;
			}
		}

        #region Vom Windows Form-Designer generierter Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAbladestelle = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbWerk = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.zephirLabel2);
            this.groupBox.Controls.Add(this.tbAbladestelle);
            this.groupBox.Controls.Add(this.zephirLabel1);
            this.groupBox.Controls.Add(this.tbWerk);
            this.groupBox.Location = new System.Drawing.Point(2, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(174, 88);
            this.groupBox.TabIndex = 1001;
            this.groupBox.TabStop = false;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AutoSize = true;
            this.zephirLabel2.Location = new System.Drawing.Point(12, 55);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(75, 15);
            this.zephirLabel2.TabIndex = 3;
            this.zephirLabel2.Text = "Abladestelle";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAbladestelle
            // 
            this.tbAbladestelle.Location = new System.Drawing.Point(104, 52);
            this.tbAbladestelle.MaxLength = 5;
            this.tbAbladestelle.Name = "tbAbladestelle";
            this.tbAbladestelle.Size = new System.Drawing.Size(52, 21);
            this.tbAbladestelle.TabIndex = 2;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(12, 23);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(74, 15);
            this.zephirLabel1.TabIndex = 1;
            this.zephirLabel1.Text = "Werk Kunde";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbWerk
            // 
            this.tbWerk.Location = new System.Drawing.Point(104, 20);
            this.tbWerk.MaxLength = 3;
            this.tbWerk.Name = "tbWerk";
            this.tbWerk.Size = new System.Drawing.Size(52, 21);
            this.tbWerk.TabIndex = 0;
            // 
            // VDAdatenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(177, 129);
            this.Controls.Add(this.groupBox);
            this.Name = "VDAdatenDialog";
            this.Text = "VDA-Schnittstelle";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
