/*
 * Shows a form with two text boxes for a number and a description and two date pickers for a from
 * and to date, and copies their values into public fields when it closes. The designer method
 * builds the layout, and callers read the fields once the dialog has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary;
using WindowsControlLibrary.Base;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
    public class varianteDialog : ZephirDialog
    {
        public DateTime Von, Bis;
        private ZephirLabel laNummer;
        private ZephirLabel laBezeichnung;
        private ZephirLabel laVon;
        private ZephirLabel laBis;
        private ZephirTextBox txtNummer;
        private ZephirTextBox txtBezeichnung;
        private ZephirDateTimePicker dtVon;
        private ZephirDateTimePicker dtBis;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Both stay empty strings until the dialog closes; they then hold the untrimmed text box
        /// contents.
        /// </summary>
        public string bezeichnung = "";
        public string nummer = "";
        public varianteDialog()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies the inputs on every close, whatever result the dialog closes with. Callers read
        /// these fields after the dialog has closed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            bezeichnung = txtBezeichnung.Text;
            nummer = txtNummer.Text;
            // Keeps only the date part. If a picker has no value, Von or Bis stays at its previous
            // value, which is default(DateTime) initially.
            if (dtVon.ZephirValue != null) Von = dtVon.ZephirValue.Date;
            if (dtBis.ZephirValue != null) Bis = dtBis.ZephirValue.Date;
        }


        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Each SetChildIndex call moves a control to index 0, so dtBis ends up front-most and
        /// buttonPanel furthest back among these controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.laNummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.txtNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.txtBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.dtVon = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.dtBis = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Size = new System.Drawing.Size(332, 40);
            // 
            // laNummer
            // 
            this.laNummer.AutoSize = true;
            this.laNummer.Location = new System.Drawing.Point(24, 25);
            this.laNummer.Name = "laNummer";
            this.laNummer.Size = new System.Drawing.Size(59, 15);
            this.laNummer.TabIndex = 1001;
            this.laNummer.Text = "Nummer:";
            this.laNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laBezeichnung
            // 
            this.laBezeichnung.AutoSize = true;
            this.laBezeichnung.Location = new System.Drawing.Point(24, 60);
            this.laBezeichnung.Name = "laBezeichnung";
            this.laBezeichnung.Size = new System.Drawing.Size(81, 15);
            this.laBezeichnung.TabIndex = 1002;
            this.laBezeichnung.Text = "Bezeichnung:";
            this.laBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laVon
            // 
            this.laVon.AutoSize = true;
            this.laVon.Location = new System.Drawing.Point(24, 97);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(30, 15);
            this.laVon.TabIndex = 1003;
            this.laVon.Text = "Von:";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laBis
            // 
            this.laBis.AutoSize = true;
            this.laBis.Location = new System.Drawing.Point(24, 129);
            this.laBis.Name = "laBis";
            this.laBis.Size = new System.Drawing.Size(28, 15);
            this.laBis.TabIndex = 1004;
            this.laBis.Text = "Bis:";
            this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNummer
            // 
            this.txtNummer.Location = new System.Drawing.Point(147, 25);
            this.txtNummer.Name = "txtNummer";
            this.txtNummer.Size = new System.Drawing.Size(136, 21);
            this.txtNummer.TabIndex = 1005;
            // 
            // txtBezeichnung
            // 
            this.txtBezeichnung.Location = new System.Drawing.Point(147, 60);
            this.txtBezeichnung.Name = "txtBezeichnung";
            this.txtBezeichnung.Size = new System.Drawing.Size(136, 21);
            this.txtBezeichnung.TabIndex = 1006;
            // 
            // dtVon
            // 
            this.dtVon.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.dtVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtVon.LeftAllign = false;
            this.dtVon.Location = new System.Drawing.Point(147, 97);
            this.dtVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtVon.Name = "dtVon";
            this.dtVon.Protected = false;
            this.dtVon.Size = new System.Drawing.Size(136, 21);
            this.dtVon.TabIndex = 1007;
            this.dtVon.TopAllign = false;
            // 
            // dtBis
            // 
            this.dtBis.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.dtBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtBis.LeftAllign = false;
            this.dtBis.Location = new System.Drawing.Point(147, 129);
            this.dtBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtBis.Name = "dtBis";
            this.dtBis.Protected = false;
            this.dtBis.Size = new System.Drawing.Size(136, 21);
            this.dtBis.TabIndex = 1008;
            this.dtBis.TopAllign = false;
            // 
            // varianteDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 247);
            this.Controls.Add(this.dtBis);
            this.Controls.Add(this.dtVon);
            this.Controls.Add(this.txtBezeichnung);
            this.Controls.Add(this.txtNummer);
            this.Controls.Add(this.laBis);
            this.Controls.Add(this.laVon);
            this.Controls.Add(this.laBezeichnung);
            this.Controls.Add(this.laNummer);
            this.Name = "varianteDialog";
            this.Text = "Planungsvariante speichern";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.laNummer, 0);
            this.Controls.SetChildIndex(this.laBezeichnung, 0);
            this.Controls.SetChildIndex(this.laVon, 0);
            this.Controls.SetChildIndex(this.laBis, 0);
            this.Controls.SetChildIndex(this.txtNummer, 0);
            this.Controls.SetChildIndex(this.txtBezeichnung, 0);
            this.Controls.SetChildIndex(this.dtVon, 0);
            this.Controls.SetChildIndex(this.dtBis, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
