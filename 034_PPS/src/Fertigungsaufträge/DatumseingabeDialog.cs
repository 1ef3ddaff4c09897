/*
 * Asks for a single date, with a label about archiving completed orders up to that date. The
 * caller passes the start date to the constructor and reads the chosen value from Datum after the
 * dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;

namespace PPS.Fertigungsaufträge
{
	public class DatumseingabeDialog : ZephirDialog
    {
        private ZephirLabel laText;
        private ZephirDatePicker ucDatum;
        private System.ComponentModel.IContainer components;

        public ZephirDate Datum
        {
            get { return ucDatum.ZephirValue; }
            set { ucDatum.ZephirValue = value; }
        }

        public DatumseingabeDialog(ZephirDate zd)
        {
            InitializeComponent();

            ucDatum.ZephirValue = zd;
        }

        private void ucDatum_Validating(object sender, CancelEventArgs e)
        {
            // OK is enabled only while the picker holds a date; the check runs on Validating, so a
            // cleared value disables OK once focus leaves the picker.
            OkButton.Enabled = (ucDatum.ZephirValue != null); 
        }
        #region Komponenten Designer generierter Code
		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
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
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
        {
            this.laText = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.SuspendLayout();
            // 
            // laText
            // 
            this.laText.Location = new System.Drawing.Point(8, 8);
            this.laText.Name = "laText";
            this.laText.Size = new System.Drawing.Size(268, 31);
            this.laText.TabIndex = 1;
            this.laText.Text = "Bitte wählen Sie das Datum bis zu dem fertiggestellte Aufträge archiviert werden " +
    "sollen";
            this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucDatum
            // 
            this.ucDatum.Location = new System.Drawing.Point(8, 48);
            this.ucDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDatum.Name = "ucDatum";
            this.ucDatum.Size = new System.Drawing.Size(88, 21);
            this.ucDatum.TabIndex = 2;
            this.ucDatum.Validating += new System.ComponentModel.CancelEventHandler(this.ucDatum_Validating);
            // 
            // DatumseingabeDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(282, 119);
            this.Controls.Add(this.ucDatum);
            this.Controls.Add(this.laText);
            this.Name = "DatumseingabeDialog";
            this.Text = "Datumseingabe";
            this.Controls.SetChildIndex(this.laText, 0);
            this.Controls.SetChildIndex(this.ucDatum, 0);
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
	}


}
