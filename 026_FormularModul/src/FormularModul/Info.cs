/*
 * Shows a fixed-size info dialog whose public labels and read-only tbNummer box the caller fills
 * with module, mask, submask, variant, number, date and parameter values; the designer leaves
 * placeholders such as "-" or "0". The parameterless constructor resizes the window, while the
 * Option constructor keeps the designer size and shows the form-code line. The single OK button is
 * both accept and cancel button, so Enter and Escape both close the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.BaseControls;

namespace FormularModul
{
	/// <summary>
	/// Zusammenfassung für Info.
	/// </summary>
	public class Info : System.Windows.Forms.Form
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		public WindowsControlLibrary.BaseControls.ZephirLabel lbModul;
		public WindowsControlLibrary.BaseControls.ZephirLabel lbMaske;
		public WindowsControlLibrary.BaseControls.ZephirLabel lbSubmaske;
		public WindowsControlLibrary.BaseControls.ZephirLabel lbVariante;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		public WindowsControlLibrary.BaseControls.ZephirLabel lbDatum;
		public WindowsControlLibrary.BaseControls.ZephirLabel lbParameter;
		public WindowsControlLibrary.BaseControls.ZephirLabel lbParam;
		public WindowsControlLibrary.BaseControls.ZephirLabel lbOption;
		/// <summary>
		/// This is a read-only, borderless text box rather than a label, so the number looks like
		/// label text but can still be selected and copied.
		/// </summary>
		public TextBox tbNummer;

		public Info()
		{
			InitializeComponent();

			// Sets the outer window size after layout, and the bottom-anchored group box and OK
			// button follow the changed height.
			Size = new Size(486, 185);
			// For example, label5 sits at Y 48, so tbNummer moves from the designer's 49 to 51,
			// which lines its borderless text up with the label text.
			tbNummer.Location = new Point(tbNummer.Location.X, label5.Location.Y+3);
		}
		public Info(string Option)
		{
			InitializeComponent();
			// For example, "A|B" is shown as "FormCodes: A | B"; a null Option throws a
			// NullReferenceException at Replace.
			lbOption.Text = "FormCodes: "+Option.Replace("|", " | ");
			lbOption.Visible = true;
			tbNummer.Location = new Point(tbNummer.Location.X, label5.Location.Y+3);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		#region Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Info));
			label1 = new ZephirLabel();
			label2 = new ZephirLabel();
			label3 = new ZephirLabel();
			label4 = new ZephirLabel();
			lbModul = new ZephirLabel();
			lbMaske = new ZephirLabel();
			lbSubmaske = new ZephirLabel();
			lbVariante = new ZephirLabel();
			button1 = new System.Windows.Forms.Button();
			groupBox1 = new System.Windows.Forms.GroupBox();
			tbNummer = new System.Windows.Forms.TextBox();
			lbOption = new ZephirLabel();
			lbParameter = new ZephirLabel();
			lbParam = new ZephirLabel();
			lbDatum = new ZephirLabel();
			label6 = new ZephirLabel();
			label5 = new ZephirLabel();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(8, 20);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(48, 16);
			label1.TabIndex = 0;
			label1.Text = "Modul:";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			label2.Location = new System.Drawing.Point(8, 48);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(48, 16);
			label2.TabIndex = 1;
			label2.Text = "Maske:";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			label3.Location = new System.Drawing.Point(96, 48);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(72, 16);
			label3.TabIndex = 2;
			label3.Text = "Submaske:";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			label4.Location = new System.Drawing.Point(208, 48);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(56, 16);
			label4.TabIndex = 3;
			label4.Text = "Variante:";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbModul
			// 
			lbModul.Location = new System.Drawing.Point(56, 20);
			lbModul.Name = "lbModul";
			lbModul.Size = new System.Drawing.Size(400, 17);
			lbModul.TabIndex = 4;
			lbModul.Text = "-";
			lbModul.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbMaske
			// 
			lbMaske.Location = new System.Drawing.Point(56, 48);
			lbMaske.Name = "lbMaske";
			lbMaske.Size = new System.Drawing.Size(32, 16);
			lbMaske.TabIndex = 5;
			lbMaske.Text = "0";
			lbMaske.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbSubmaske
			// 
			lbSubmaske.Location = new System.Drawing.Point(168, 48);
			lbSubmaske.Name = "lbSubmaske";
			lbSubmaske.Size = new System.Drawing.Size(32, 16);
			lbSubmaske.TabIndex = 6;
			lbSubmaske.Text = "0";
			lbSubmaske.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbVariante
			// 
			lbVariante.Location = new System.Drawing.Point(266, 48);
			lbVariante.Name = "lbVariante";
			lbVariante.Size = new System.Drawing.Size(40, 16);
			lbVariante.TabIndex = 7;
			lbVariante.Text = "0";
			lbVariante.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// button1
			// 
			button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			button1.Location = new System.Drawing.Point(203, 150);
			button1.Name = "button1";
			button1.Size = new System.Drawing.Size(75, 24);
			button1.TabIndex = 8;
			button1.Text = "OK";
			// 
			// groupBox1
			// 
			groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			groupBox1.Controls.Add(tbNummer);
			groupBox1.Controls.Add(lbOption);
			groupBox1.Controls.Add(lbParameter);
			groupBox1.Controls.Add(lbParam);
			groupBox1.Controls.Add(lbDatum);
			groupBox1.Controls.Add(label6);
			groupBox1.Controls.Add(label5);
			groupBox1.Controls.Add(label4);
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(lbMaske);
			groupBox1.Controls.Add(lbSubmaske);
			groupBox1.Controls.Add(lbVariante);
			groupBox1.Controls.Add(lbModul);
			groupBox1.Location = new System.Drawing.Point(8, 0);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(464, 138);
			groupBox1.TabIndex = 9;
			groupBox1.TabStop = false;
			// 
			// tbNummer
			// 
			tbNummer.BackColor = System.Drawing.SystemColors.Control;
			tbNummer.BorderStyle = System.Windows.Forms.BorderStyle.None;
			tbNummer.Location = new System.Drawing.Point(376, 49);
			tbNummer.Name = "tbNummer";
			tbNummer.ReadOnly = true;
			tbNummer.Size = new System.Drawing.Size(82, 14);
			tbNummer.TabIndex = 15;
			tbNummer.Text = "0";
			tbNummer.WordWrap = false;
			// 
			// lbOption
			// 
			lbOption.Location = new System.Drawing.Point(8, 104);
			lbOption.Name = "lbOption";
			lbOption.Size = new System.Drawing.Size(448, 17);
			lbOption.TabIndex = 14;
			lbOption.Text = "<Formcode>";
			lbOption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbOption.Visible = false;
			// 
			// lbParameter
			// 
			lbParameter.Location = new System.Drawing.Point(280, 76);
			lbParameter.Name = "lbParameter";
			lbParameter.Size = new System.Drawing.Size(176, 16);
			lbParameter.TabIndex = 13;
			lbParameter.Text = "0";
			lbParameter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbParameter.Visible = false;
			// 
			// lbParam
			// 
			lbParam.Location = new System.Drawing.Point(208, 76);
			lbParam.Name = "lbParam";
			lbParam.Size = new System.Drawing.Size(72, 16);
			lbParam.TabIndex = 12;
			lbParam.Text = "Parameter:";
			lbParam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbParam.Visible = false;
			// 
			// lbDatum
			// 
			lbDatum.Location = new System.Drawing.Point(56, 76);
			lbDatum.Name = "lbDatum";
			lbDatum.Size = new System.Drawing.Size(152, 16);
			lbDatum.TabIndex = 11;
			lbDatum.Text = "0";
			lbDatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			label6.Location = new System.Drawing.Point(8, 76);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(48, 16);
			label6.TabIndex = 10;
			label6.Text = "Datum:";
			label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			label5.Location = new System.Drawing.Point(312, 48);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(60, 16);
			label5.TabIndex = 8;
			label5.Text = "Nummer:";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Info
			// 
			AcceptButton = button1;
			AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			CancelButton = button1;
			ClientSize = new System.Drawing.Size(480, 186);
			Controls.Add(groupBox1);
			Controls.Add(button1);
			Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "Info";
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Formularinformation";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);

		}
		#endregion
	}
}
