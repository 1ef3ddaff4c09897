/*
 * Modal dialog that asks for a new number for a bill of materials being copied, prefilled with a
 * suggested number. OK or Enter checks the entry. A number that differs from the suggestion must
 * not yet exist in the stuecklisten table. Only then does the dialog close with DialogResult.OK.
 * The caller then reads the accepted number through get_oknummer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace StücklistenModul
{
	/// <summary>
	/// Beschreibung für StklstNummernwahl.
	/// </summary>
	public class StklstNummernwahl : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		/// <summary>
		/// Starts as the suggestion, is restored into the text box on a duplicate, and becomes the
		/// accepted number on success.
		/// </summary>
		private string vorschlag;
		private DB_Connection dbConn;
	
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StklstNummernwahl));
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.textBox1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.button2);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(394, 125);
			this.panel1.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(376, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Geben Sie für die zu kopierende Stückliste eine neue Nummer ein.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(202, 88);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 24);
			this.button2.TabIndex = 3;
			this.button2.Text = "Abbrechen";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(114, 88);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 24);
			this.button1.TabIndex = 2;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.SystemColors.Window;
			this.textBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.textBox1.Location = new System.Drawing.Point(176, 48);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(175, 21);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "R4000";
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(40, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 21);
			this.label3.TabIndex = 0;
			this.label3.Text = "Stücklistennummer:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// StklstNummernwahl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 );
			this.ClientSize = new System.Drawing.Size( 394, 125 );
			this.Controls.Add( this.panel1 );
			this.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)( 0 )) );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StklstNummernwahl";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Neue Stücklistennummer";
			this.panel1.ResumeLayout( false );
			this.panel1.PerformLayout();
			this.ResumeLayout( false );
		}
		#endregion

		public StklstNummernwahl( string vorschlag, DB_Connection dbConn)
		{
			this.InitializeComponent();

			
			this.textBox1.Text = vorschlag;
			this.vorschlag = vorschlag;
			this.dbConn = dbConn;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if( this.prüfeNummer() )
			{
				vorschlag = textBox1.Text;
				// Setting DialogResult records the outcome for the caller. Cancel gets its result
				// from the designer setting on the other button.
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private bool prüfeNummer()
		{
			// An empty entry is rejected silently, and the dialog stays open.
			if( this.textBox1.Text == "" )
				return false;

			// The unchanged suggestion is accepted without a database lookup.
			if( this.vorschlag != textBox1.Text )
			{
				// Single quotes are doubled to keep the SQL literal intact. A null result is
				// treated as meaning no bill of materials has this number.
				string result = dbConn.gettext( "SELECT aNummer FROM stuecklisten WHERE aNummer='"+textBox1.Text.Replace( "'", "''" )+"'" );
				if( result == null )
				{
					return true;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate( "Diese Stücklistennummer existiert schon." ), Sprachtools.Translate( " Fehler" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					this.textBox1.Text = vorschlag;
					this.textBox1.Focus();
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// If OK never succeeded, this returns the original suggestion.
		/// </summary>
		public string get_oknummer()
		{
			return vorschlag;
		}

		private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter runs the same check and close path as the OK button.
			if( e.KeyChar == '\r' )
				this.button1_Click( sender, e );
		}
	}
}
