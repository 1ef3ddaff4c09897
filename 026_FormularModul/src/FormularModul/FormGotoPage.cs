/*
 * Modal dialog that asks for a page number between 1 and the page count passed to the constructor.
 * The constructor stores the count and shows it in the translated "von {0}" label. OK validates
 * the entry: invalid input shows a warning and keeps the dialog open, and valid input closes it
 * with DialogResult.OK. The typed page can then be read from tbPage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace FormularModul
{
	public class FormGotoPage : System.Windows.Forms.Form
	{
		/// <summary>
		/// Inclusive upper bound for the page number and the count shown in label2.
		/// </summary>
		private int maxpage;
		private WindowsControlLibrary.FenvitoLabel label1;
		protected internal WindowsControlLibrary.FenvitoLabel label2;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOK;
		protected internal WindowsControlLibrary.FenvitoTextBox tbPage;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormGotoPage(int maxPage)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			this.maxpage = maxPage;
			this.label2.Text = global::WindowsControlLibrary.Globalization.Sprachtools.Translate("von {0}", maxpage.ToString());
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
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
			this.tbPage = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOK = new System.Windows.Forms.Button();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.tbPage.BackColor = System.Drawing.SystemColors.Window;
			this.tbPage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPage.Location = new System.Drawing.Point(54, 24);
			this.tbPage.MaxLength = 4;
			this.tbPage.Name = "tbPage";
			this.tbPage.Size = new System.Drawing.Size(48, 21);
			this.tbPage.TabIndex = 0;
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(37, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Seite";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(99, 70);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(76, 24);
			this.btCancel.TabIndex = 2;
			this.btCancel.Text = "Abbrechen";
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(17, 70);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(76, 24);
			this.btOK.TabIndex = 1;
			this.btOK.Text = "OK";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			this.label2.Location = new System.Drawing.Point(110, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 20);
			this.label2.TabIndex = 4;
			this.label2.Text = "von 1";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbPage);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(4, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(184, 60);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.AcceptButton = this.btOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(192, 103);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btOK);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormGotoPage";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Gehe zu Seite";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private void btOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Non-numeric or empty text makes int.Parse throw, and the catch treats that like
				// an out-of-range value. With maxpage 12, "13", "0" and "abc" all get the same
				// warning.
				int i= int.Parse(this.tbPage.Text);
				if(i<1||i>maxpage)
					throw new ArgumentOutOfRangeException();
			}
			catch
			{
				string s = "Es sind nur Werte zwischen 1 und "+maxpage.ToString()+" zulässig!";
				System.Windows.Forms.MessageBox.Show(s,global::WindowsControlLibrary.Globalization.Sprachtools.Translate(" Fehler"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// btOK's own DialogResult is OK and would close the form after the click; setting
				// None here keeps the dialog open so the user can correct the entry.
				DialogResult = DialogResult.None;
				return;
			}
			
			DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
