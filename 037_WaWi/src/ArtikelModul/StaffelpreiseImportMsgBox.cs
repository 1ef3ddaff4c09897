/*
 * A modal Yes/No dialog that asks whether an existing definition for the given quantity should be
 * overwritten, with a checkbox to stop asking. The caller constructs it with the quantity and
 * shows it. Afterwards it reads DialogResult, which is Yes from buYes or Enter and No from buNo or
 * Escape, and reads NichtMehrFragen.
 */
using System;
using System.ComponentModel;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul
{
	/// <summary>
	/// Summary description for StaffelpreiseImportMsgBox.
	/// </summary>
	public class StaffelpreiseImportMsgBox : FenvitoBaseDialog
	{
		private FenvitoLabel lbText;
		private System.Windows.Forms.Button buNo;
		private System.Windows.Forms.Button buYes;
		private FenvitoCheckBox cbNichtMehrFragen;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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
			this.buNo = new System.Windows.Forms.Button();
			this.buYes = new System.Windows.Forms.Button();
			this.cbNichtMehrFragen = new WindowsControlLibrary.FenvitoCheckBox();
			this.lbText = new WindowsControlLibrary.FenvitoLabel();
			this.SuspendLayout();
			// 
			// buNo
			// 
			this.buNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buNo.Location = new System.Drawing.Point(160, 48);
			this.buNo.Name = "buNo";
			this.buNo.Size = new System.Drawing.Size(80, 24);
			this.buNo.TabIndex = 0;
			this.buNo.Text = "Nein";
			// 
			// buYes
			// 
			this.buYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buYes.Location = new System.Drawing.Point(64, 48);
			this.buYes.Name = "buYes";
			this.buYes.Size = new System.Drawing.Size(80, 24);
			this.buYes.TabIndex = 0;
			this.buYes.Text = "Ja";
			// 
			// cbNichtMehrFragen
			// 
			this.cbNichtMehrFragen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cbNichtMehrFragen.Location = new System.Drawing.Point(64, 80);
			this.cbNichtMehrFragen.Name = "cbNichtMehrFragen";
			this.cbNichtMehrFragen.Size = new System.Drawing.Size(152, 24);
			this.cbNichtMehrFragen.TabIndex = 1;
			this.cbNichtMehrFragen.Text = "Nicht mehr fragen";
			// 
			// lbText
			// 
			this.lbText.Location = new System.Drawing.Point(8, 8);
			this.lbText.Name = "lbText";
			this.lbText.Size = new System.Drawing.Size(280, 40);
			this.lbText.TabIndex = 2;
			this.lbText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbText.Click += new System.EventHandler(this.lbText_Click);
			// 
			// StaffelpreiseImportMsgBox
			// 
			this.AcceptButton = this.buYes;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buNo;
			this.ClientSize = new System.Drawing.Size(298, 103);
			this.Controls.Add(this.lbText);
			this.Controls.Add(this.cbNichtMehrFragen);
			this.Controls.Add(this.buNo);
			this.Controls.Add(this.buYes);
			this.Name = "StaffelpreiseImportMsgBox";
			this.Text = "Staffeldefinitionen Importieren";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reads the checkbox live, so it is meant to be read after the dialog closes, and it holds
		/// whether Yes or No was clicked.
		/// </summary>
		public bool NichtMehrFragen
		{
			get
			{
				return this.cbNichtMehrFragen.Checked;
			}
		}

		public StaffelpreiseImportMsgBox(decimal menge)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The quantity fills the {0} placeholder of the translated message, and this has to
			// come after InitializeComponent, which creates lbText.
			lbText.Text = Sprachtools.Translate("Es existiert bereits eine Staffeldefinition der Menge {0}. Soll der Eintrag überschrieben werden?\r\nKlicken Sie auf \"Nicht mehr fragen\"" +
									" wenn Sie nicht nocheinmal gefragt werden wollen.",menge);
		}

		private void lbText_Click(object sender, System.EventArgs e)
		{
		}
	}
}
