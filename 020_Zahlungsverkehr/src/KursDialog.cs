/*
 * Shows a given rate in tbKurs and lets the user enter a second rate in tbZahlungskurs, which
 * callers read through Kurs. The constructor fills both boxes with the passed rate and marks
 * tbKurs as Protected. The OK and Abbrechen buttons only set DialogResult. On an OK close,
 * OnClosing copies the entered value into kurs and keeps the dialog open while the entry box is
 * empty, showing a translated notice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Summary description for KursDialog.
	/// </summary>
	public class KursDialog : FenvitoBaseDialog
	{
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.GroupBox gbKurs;
		private WindowsControlLibrary.FenvitoLabel laKurs;
		private WindowsControlLibrary.FenvitoLabel laZahlungskurs;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKurs;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZahlungskurs;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The constructor parameter has the same name, so this field stays 0 until validation or
		/// an OK close assigns it.
		/// </summary>
		private decimal kurs;

		/**
		 <summary>Neues KursDialog Object</summary>
		 <param name = "kurs">der Kurs</param>
		*/
		public KursDialog( decimal kurs )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			tbKurs.Value = kurs;
			tbZahlungskurs.Value = kurs;
			tbKurs.Protected = true;
			tbZahlungskurs.Focus();
		}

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

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.gbKurs = new System.Windows.Forms.GroupBox();
			this.tbZahlungskurs = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbKurs = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laKurs = new WindowsControlLibrary.FenvitoLabel();
			this.laZahlungskurs = new WindowsControlLibrary.FenvitoLabel();
			this.gbKurs.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point( 96, 103 );
			this.buOK.Name = "buOK";
			this.buOK.TabIndex = 1;
			this.buOK.Size = new System.Drawing.Size( 90, 25 );
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler( this.buOK_Click );
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point( 202, 103 );
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Size = new System.Drawing.Size( 90, 25 );
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler( this.buAbbrechen_Click );
			// 
			// gbKurs
			// 
			this.gbKurs.Controls.Add( this.tbZahlungskurs );
			this.gbKurs.Controls.Add( this.tbKurs );
			this.gbKurs.Controls.Add( this.laKurs );
			this.gbKurs.Controls.Add( this.laZahlungskurs );
			this.gbKurs.Location = new System.Drawing.Point( 5, 9 );
			this.gbKurs.Name = "gbKurs";
			this.gbKurs.Size = new System.Drawing.Size( 288, 86 );
			this.gbKurs.TabIndex = 0;
			this.gbKurs.TabStop = false;
			// 
			// tbZahlungskurs
			// 
			this.tbZahlungskurs.Format = "n6";
			this.tbZahlungskurs.Location = new System.Drawing.Point( 154, 52 );
			this.tbZahlungskurs.MaxValue = new System.Decimal( new int[] {
              1316134902,
              2328,
              0,
              65536} );
			this.tbZahlungskurs.MinValue = new decimal( new int[] {
              1316134902,
              2328,
              0,
              -2147418112} );
			this.tbZahlungskurs.Name = "tbZahlungskurs";
			this.tbZahlungskurs.Size = new System.Drawing.Size( 120, 21 );
			this.tbZahlungskurs.TabIndex = 1;
			this.tbZahlungskurs.Value = new decimal( new int[] {
              0,
              0,
              0,
              393216} );
			this.tbZahlungskurs.Validated += new System.EventHandler( this.tbZahlungskurs_Validated );
			// 
			// tbKurs
			// 
			this.tbKurs.Format = "n6";
			this.tbKurs.Location = new System.Drawing.Point( 154, 17 );
			this.tbKurs.MaxValue = new System.Decimal( new int[] {
              1316134902,
              2328,
              0,
              65536} );
			this.tbKurs.MinValue = new decimal( new int[] {
              1316134902,
              2328,
              0,
              -2147418112} );
			this.tbKurs.Name = "tbKurs";
			this.tbKurs.Size = new System.Drawing.Size( 120, 21 );
			this.tbKurs.TabIndex = 0;
			this.tbKurs.Value = new decimal( new int[] {
              0,
              0,
              0,
              393216} );
			// 
			// laKurs
			// 
			this.laKurs.Location = new System.Drawing.Point( 10, 17 );
			this.laKurs.Name = "laKurs";
			this.laKurs.Size = new System.Drawing.Size( 120, 21 );
			this.laKurs.TabIndex = 1;
			this.laKurs.Text = "Zahlungskurs";
			this.laKurs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laZahlungskurs
			// 
			this.laZahlungskurs.Location = new System.Drawing.Point( 10, 52 );
			this.laZahlungskurs.Name = "laZahlungskurs";
			this.laZahlungskurs.Size = new System.Drawing.Size( 144, 21 );
			this.laZahlungskurs.TabIndex = 2;
			this.laZahlungskurs.Text = "Kurs des Kreditinstitutes";
			this.laZahlungskurs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// KursDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 );
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size( 301, 136 );
			this.Controls.Add( this.gbKurs );
			this.Controls.Add( this.buAbbrechen );
			this.Controls.Add( this.buOK );
			this.MaximumSize = new System.Drawing.Size( 307, 164 );
			this.MinimumSize = new System.Drawing.Size( 230, 146 );
			this.Name = "KursDialog";
			this.Text = "Zahlungskurs";
			this.gbKurs.ResumeLayout( false );
			this.gbKurs.PerformLayout();
			this.ResumeLayout( false );
		}
		#endregion

		/**
		<summary>
		Nummern auf korrekten Wert pr&uuml;fen
		</summary>
		*/
		protected override void OnClosing( CancelEventArgs e )
		{
			try
			{
				// Only an OK close is checked; any other close skips this and leaves kurs at its
				// last validated value.
				if( DialogResult == DialogResult.OK )
				{
					this.kurs = tbZahlungskurs.Value;
					// The value is copied before this check, so a rejected close has already
					// overwritten kurs.
					if( this.tbZahlungskurs.Text == "" )
					{
						throw new System.ApplicationException( Sprachtools.Translate( "Geben Sie bitte einen Zahlungskurs an." ) );
					}
				}
			}
			catch( ApplicationException fehler )
			{
				FenvitoEvents.Notification( fehler, Sprachtools.Translate( "Eingabefehler" ) );
				// Cancelling the close keeps the dialog open so the entry can be corrected.
				e.Cancel = true;
			}
		}

		/**
		<summary>
		Cancel
		</summary>
		*/
		void buAbbrechen_Click( object sender, System.EventArgs e )
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/**
		<summary>
		OK
		</summary>
		*/
		void buOK_Click( object sender, System.EventArgs e )
		{
			// On a modal form, setting DialogResult starts closing, which runs OnClosing.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		#region Properties
		/**
		 <summary>der eingegebene Zahlungskurs</summary>
		*/
		public decimal Kurs
		{
			get
			{
				return kurs;
			}
		}

		#endregion
		#region Events

		void tbZahlungskurs_Validated( object sender, System.EventArgs e )
		{
			// Keeps kurs in step with the box each time it validates.
			kurs = this.tbZahlungskurs.Value;
		}

		#endregion
	}
}
