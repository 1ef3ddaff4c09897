using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.BaseControls;

namespace WaWi.Belege.Belegautomation
{
    partial class RechnungStatusDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.buStop = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbVerlaufsanzeige = new WindowsControlLibrary.BaseControls.ZephirMultilineTextBox();
            this.SuspendLayout();
            // 
            // buStop
            // 
            this.buStop.Location = new System.Drawing.Point(400, 352);
            this.buStop.Name = "buStop";
            this.buStop.Size = new System.Drawing.Size(152, 28);
            this.buStop.TabIndex = 0;
            this.buStop.Text = "Schließen";
            this.buStop.UseVisualStyleBackColor = true;
            this.buStop.Click += new System.EventHandler(this.buStop_Click);
            // 
            // tbVerlaufsanzeige
            // 
            this.tbVerlaufsanzeige.AcceptsReturn = true;
            this.tbVerlaufsanzeige.AcceptsTab = true;
            this.tbVerlaufsanzeige.Location = new System.Drawing.Point(5, 5);
            this.tbVerlaufsanzeige.MaxLength = 65000;
            this.tbVerlaufsanzeige.Multiline = true;
            this.tbVerlaufsanzeige.Name = "tbVerlaufsanzeige";
            this.tbVerlaufsanzeige.Protected = true;
            this.tbVerlaufsanzeige.ReadOnly = true;
            this.tbVerlaufsanzeige.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbVerlaufsanzeige.Size = new System.Drawing.Size(547, 341);
            this.tbVerlaufsanzeige.TabForwardHandling = false;
            this.tbVerlaufsanzeige.TabIndex = 1;
            // 
            // RechnungStatusDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(559, 384);
            this.Controls.Add(this.tbVerlaufsanzeige);
            this.Controls.Add(this.buStop);
            this.Name = "RechnungStatusDialog";
            this.Text = "Status Rechnungserstellung";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZephirButton buStop;
        private ZephirMultilineTextBox tbVerlaufsanzeige;
    }
}
