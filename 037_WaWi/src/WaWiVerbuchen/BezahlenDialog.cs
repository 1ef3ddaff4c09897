/*
 * Lets the user record a payment against a document. The constructor fills a read-only total and
 * remainder from the IBeleg and pre-fills the editable amount and date. When the user confirms,
 * OnClosing rejects a zero amount. The caller then reads the entered values through Zahlungsbetrag
 * and Zahlungsdatum.
 */
using System;
using WindowsControlLibrary.Belege;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SqlClient;
using WindowsControlLibrary.Benutzerverwaltung;
using BelegeModul;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Globalization;

namespace WaWiVerbuchen
{
	public class BezahlenDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.Windows.Forms.GroupBox gbBezahlen;
		private WindowsControlLibrary.BaseControls.ZephirLabel laProformabetrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZahlungsbetrag;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtbetrag;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZahlungsbetrag;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRestzahlungsbetrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateZahlungsdatum;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
 
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private readonly System.ComponentModel.IContainer components;
		private IBeleg aktBeleg;

        public decimal Zahlungsbetrag
        {
            get { return tbZahlungsbetrag.Value; }
        }

        public System.DateTime Zahlungsdatum
        {
            get { return dateZahlungsdatum.Value; }
        }

        public BezahlenDialog( IBeleg beleg )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Without a logged-in user the constructor stops here, which leaves the designer
			// defaults in place and aktBeleg null; the date below needs that user's connection.
			if ( User.Current == null )
				return;
			aktBeleg = beleg;
			// Proforma invoices are measured against their proforma amount, and every other
			// document type against its gross total.
			if ( BelegTypen.IsProformarechnung( beleg.BelegTyp ) )
				tbGesamtbetrag.Value = beleg.ProformarechnungBetrag;
			else
				tbGesamtbetrag.Value = beleg.BruttoGesamtWert;
            // Example: a total of 100.00 with 30.00 already paid gives a remainder of 70.00, which
            // becomes the suggested payment.
            tbRestzahlungsbetrag.Value = tbGesamtbetrag.Value - beleg.BereitsBezahlt;
			// The cap is the full total, not the remainder, so an amount above the remainder is
			// still accepted.
			tbZahlungsbetrag.MaxValue = tbGesamtbetrag.Value;
			tbZahlungsbetrag.Value = tbRestzahlungsbetrag.Value;
            // The default date comes from the database server's clock rather than the local
            // machine.
            dateZahlungsdatum.ZephirValue = (DatabaseLibrary.ZephirDate)User.Current.Datenbankverbindung.GetDate();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if ( DialogResult == DialogResult.OK )
				{
					if ( tbZahlungsbetrag.Value == 0 )
						throw new ApplicationException( Sprachtools.Translate("Geben Sie bitte einen Zahlungsbetrag an.") );
				}
			}
			catch ( ApplicationException ex )
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification( ex, Sprachtools.Translate("Eingabefehler") );
				// Cancelling the close keeps the dialog open so the user can correct the amount.
				e.Cancel = true;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbBezahlen = new System.Windows.Forms.GroupBox();
            this.dateZahlungsdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.tbZahlungsbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbRestzahlungsbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbGesamtbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laZahlungsbetrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laProformabetrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbBezahlen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBezahlen
            // 
            this.gbBezahlen.Controls.Add(this.dateZahlungsdatum);
            this.gbBezahlen.Controls.Add(this.tbZahlungsbetrag);
            this.gbBezahlen.Controls.Add(this.tbRestzahlungsbetrag);
            this.gbBezahlen.Controls.Add(this.tbGesamtbetrag);
            this.gbBezahlen.Controls.Add(this.zephirLabel2);
            this.gbBezahlen.Controls.Add(this.zephirLabel1);
            this.gbBezahlen.Controls.Add(this.laZahlungsbetrag);
            this.gbBezahlen.Controls.Add(this.laProformabetrag);
            this.gbBezahlen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBezahlen.Location = new System.Drawing.Point(0, 0);
            this.gbBezahlen.Name = "gbBezahlen";
            this.gbBezahlen.Size = new System.Drawing.Size(258, 159);
            this.gbBezahlen.TabIndex = 0;
            this.gbBezahlen.TabStop = false;
            // 
            // dateZahlungsdatum
            // 
            this.dateZahlungsdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateZahlungsdatum.Location = new System.Drawing.Point(112, 112);
            this.dateZahlungsdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateZahlungsdatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateZahlungsdatum.Name = "dateZahlungsdatum";
            this.dateZahlungsdatum.Size = new System.Drawing.Size(87, 20);
            this.dateZahlungsdatum.TabIndex = 4;
            // 
            // tbZahlungsbetrag
            // 
            this.tbZahlungsbetrag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZahlungsbetrag.BackColor = System.Drawing.SystemColors.Window;
            this.tbZahlungsbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZahlungsbetrag.Location = new System.Drawing.Point(112, 81);
            this.tbZahlungsbetrag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZahlungsbetrag.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZahlungsbetrag.Name = "tbZahlungsbetrag";
            this.tbZahlungsbetrag.Size = new System.Drawing.Size(86, 21);
            this.tbZahlungsbetrag.TabIndex = 3;
            this.tbZahlungsbetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbRestzahlungsbetrag
            // 
            this.tbRestzahlungsbetrag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRestzahlungsbetrag.BackColor = System.Drawing.Color.Beige;
            this.tbRestzahlungsbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRestzahlungsbetrag.Location = new System.Drawing.Point(112, 54);
            this.tbRestzahlungsbetrag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRestzahlungsbetrag.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbRestzahlungsbetrag.Name = "tbRestzahlungsbetrag";
            this.tbRestzahlungsbetrag.Protected = true;
            this.tbRestzahlungsbetrag.ReadOnly = true;
            this.tbRestzahlungsbetrag.Size = new System.Drawing.Size(86, 21);
            this.tbRestzahlungsbetrag.TabIndex = 2;
            this.tbRestzahlungsbetrag.TabStop = false;
            this.tbRestzahlungsbetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbGesamtbetrag
            // 
            this.tbGesamtbetrag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbGesamtbetrag.BackColor = System.Drawing.Color.Beige;
            this.tbGesamtbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGesamtbetrag.Location = new System.Drawing.Point(112, 25);
            this.tbGesamtbetrag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbGesamtbetrag.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbGesamtbetrag.Name = "tbGesamtbetrag";
            this.tbGesamtbetrag.Protected = true;
            this.tbGesamtbetrag.ReadOnly = true;
            this.tbGesamtbetrag.Size = new System.Drawing.Size(86, 21);
            this.tbGesamtbetrag.TabIndex = 2;
            this.tbGesamtbetrag.TabStop = false;
            this.tbGesamtbetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(10, 105);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(105, 26);
            this.zephirLabel2.TabIndex = 1;
            this.zephirLabel2.Text = "Zahlungsdatum";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(10, 49);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(105, 26);
            this.zephirLabel1.TabIndex = 0;
            this.zephirLabel1.Text = "Noch zu zahlen";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laZahlungsbetrag
            // 
            this.laZahlungsbetrag.Location = new System.Drawing.Point(10, 76);
            this.laZahlungsbetrag.Name = "laZahlungsbetrag";
            this.laZahlungsbetrag.Size = new System.Drawing.Size(105, 26);
            this.laZahlungsbetrag.TabIndex = 1;
            this.laZahlungsbetrag.Text = "Zahlungsbetrag";
            this.laZahlungsbetrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laProformabetrag
            // 
            this.laProformabetrag.Location = new System.Drawing.Point(10, 20);
            this.laProformabetrag.Name = "laProformabetrag";
            this.laProformabetrag.Size = new System.Drawing.Size(105, 26);
            this.laProformabetrag.TabIndex = 0;
            this.laProformabetrag.Text = "Gesamtbetrag";
            this.laProformabetrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BezahlenDialog
            // 
            this.ClientSize = new System.Drawing.Size(258, 199);
            this.Controls.Add(this.gbBezahlen);
            this.MinimumSize = new System.Drawing.Size(230, 146);
            this.Name = "BezahlenDialog";
            this.Text = "Zahlung eintragen";
            this.Controls.SetChildIndex(this.gbBezahlen, 0);
            this.gbBezahlen.ResumeLayout(false);
            this.gbBezahlen.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
