/*
 * Shows a dialog that asks how changed contact data should be carried over, and keeps the answers
 * in private flags that callers read through get-only properties. Each CheckedChanged handler
 * copies its checkbox state into a flag. The handlers for cbHinzufügen and cbErsetzen also keep
 * the two options mutually exclusive and switch the two dependent checkboxes on or off. The
 * constructor that takes a bool can reduce the dialog to just the two dependent options, placed
 * side by side on one row.
 */
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// Dialog zum Einstellen von Optionen beim Schließen der Anspdaten.
	/// </summary>
	public class AnspÄnderungsDlg : ZephirDialog
	{
		/// <summary>
		/// These flags mirror the checkboxes and are written only by the CheckedChanged handlers,
		/// so callers read the user's choices from the properties rather than from the controls.
		/// </summary>
		private bool hinzufügen;
		private bool ersetzen;
		private bool alsStandard;
		private bool positionenUmschreiben;
		private bool nichtsTun;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbHinzufügen;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbErsetzen;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPositionenUmschreiben;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAlsStandard;

		public AnspÄnderungsDlg()
		{
			InitializeComponent();
		}

		public AnspÄnderungsDlg(bool bereitsVorhanden)
		{
			InitializeComponent();
			if(bereitsVorhanden)
			{
				this.Text = "Kontaktdaten geändert";
				label1.Text = "Sollen die geänderten Kontaktdaten als Standard und auf alle bestehenden Positionen übernommen werden?";
				cbHinzufügen.Visible = false;
				cbErsetzen.Visible = false;
				// cbPositionenUmschreiben moves to (284,29) and cbAlsStandard to (12,29), so both
				// share the top row. That leaves the bottom row at y=54 empty, which is why the
				// height shrinks by 21, from 188 to 167.
				cbPositionenUmschreiben.Location = cbAlsStandard.Location;
				cbAlsStandard.Location = cbHinzufügen.Location;				
				ClientSize = new Size(ClientSize.Width, ClientSize.Height - 21);
				// The leading "und" is dropped because these texts no longer follow the hidden
				// options.
				cbAlsStandard.Text = "Als Standard festlegen";
				cbPositionenUmschreiben.Text = "Positionen auf neue Lieferadresse umschreiben";				
			}
		}

		public bool Hinzufügen
		{
			get
			{
				return hinzufügen;
			}
		}

		public bool Ersetzen
		{
			get
			{
				return ersetzen;
			}
		}

		public bool AlsStandard
		{
			get
			{
				return alsStandard;
			}
		}

		public bool PositionUmschreiben
		{
			get
			{
				return positionenUmschreiben;
			}
		}

		public bool NichtsTun
		{
			get
			{
				return nichtsTun;
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
		}

		private void cbHinzufügen_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbHinzufügen.Checked)
			{
				hinzufügen = true;
				// Unchecking cbErsetzen runs its handler, but cbHinzufügen is already checked, so
				// the dependent boxes are not cleared. Switching from Ersetzen to Hinzufügen
				// therefore leaves both dependent boxes checked but makes them editable again.
				cbErsetzen.Checked = false;
				cbAlsStandard.Enabled = true;
				cbPositionenUmschreiben.Enabled = true;
			}
			else
			{
				hinzufügen = false;
				if(!cbErsetzen.Checked)
				{
					// Neither main option is chosen, so the dependent options are cleared and
					// locked. Setting Checked to false fires their handlers, which reset
					// alsStandard and positionenUmschreiben.
					cbAlsStandard.Checked = false;
					cbPositionenUmschreiben.Checked = false;
					cbAlsStandard.Enabled = false;
					cbPositionenUmschreiben.Enabled = false;
				}

			}
		}

		private void cbErsetzen_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbErsetzen.Checked) 
			{
				ersetzen = true;
				// Clearing cbHinzufügen fires its handler, and cbErsetzen is already checked at
				// that point, so the handler does not undo the next two lines.
				cbHinzufügen.Checked = false;
				cbAlsStandard.Checked = true;
				cbPositionenUmschreiben.Checked = true;
				// Replacing always implies both dependent options, so they are checked by code and
				// then locked against being unchecked.
				cbAlsStandard.Enabled = false;
				cbPositionenUmschreiben.Enabled = false;
			}
			else
			{
				ersetzen = false;
				if(!cbHinzufügen.Checked)
				{
					cbAlsStandard.Checked = false;
					cbPositionenUmschreiben.Checked = false;
					cbAlsStandard.Enabled = false;
					cbPositionenUmschreiben.Enabled = false;
				}
			}
		}

		private void cbAlsStandard_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbAlsStandard.Checked)
			{
				alsStandard = true;
			}
			else
			{
				alsStandard = false;
			}
		}

		private void cbPositionenUmschreiben_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbPositionenUmschreiben.Checked)
			{
				positionenUmschreiben = true;
			}
			else
			{
				positionenUmschreiben = false;
			}
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Bereinigen, alle verwendeten Ressourcen freigeben.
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
		/// Erforderliche Methode f?r die Designerunterst?tzung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge?ndert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbPositionenUmschreiben = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbAlsStandard = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbErsetzen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbHinzufügen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(5, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(601, 56);
			this.label1.TabIndex = 1003;
			this.label1.Text = "Sollen die neuen Kontaktdaten auch in die Lieferadresse und die Positionen überno" +
				"mmen werden?";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.cbPositionenUmschreiben);
			this.groupBox1.Controls.Add(this.cbAlsStandard);
			this.groupBox1.Controls.Add(this.cbErsetzen);
			this.groupBox1.Controls.Add(this.cbHinzufügen);
			this.groupBox1.Location = new System.Drawing.Point(0, 57);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(613, 87);
			this.groupBox1.TabIndex = 1004;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Optionen";
			// 
			// cbPositionenUmschreiben
			// 
			this.cbPositionenUmschreiben.AutoSize = true;
			this.cbPositionenUmschreiben.Location = new System.Drawing.Point(284, 54);
			this.cbPositionenUmschreiben.Name = "cbPositionenUmschreiben";
			this.cbPositionenUmschreiben.Size = new System.Drawing.Size(316, 19);
			this.cbPositionenUmschreiben.TabIndex = 3;
			this.cbPositionenUmschreiben.Text = "und Positionen auf neue Lieferadresse umschreiben";
			this.cbPositionenUmschreiben.UseVisualStyleBackColor = true;
			this.cbPositionenUmschreiben.CheckedChanged += new System.EventHandler(this.cbPositionenUmschreiben_CheckedChanged);
			// 
			// cbAlsStandard
			// 
			this.cbAlsStandard.AutoSize = true;
			this.cbAlsStandard.Location = new System.Drawing.Point(284, 29);
			this.cbAlsStandard.Name = "cbAlsStandard";
			this.cbAlsStandard.Size = new System.Drawing.Size(174, 19);
			this.cbAlsStandard.TabIndex = 2;
			this.cbAlsStandard.Text = "und als Standard festlegen";
			this.cbAlsStandard.UseVisualStyleBackColor = true;
			this.cbAlsStandard.CheckedChanged += new System.EventHandler(this.cbAlsStandard_CheckedChanged);
			// 
			// cbErsetzen
			// 
			this.cbErsetzen.AutoSize = true;
			this.cbErsetzen.Location = new System.Drawing.Point(12, 54);
			this.cbErsetzen.Name = "cbErsetzen";
			this.cbErsetzen.Size = new System.Drawing.Size(229, 19);
			this.cbErsetzen.TabIndex = 1;
			this.cbErsetzen.Text = "bestehende Lieferadressen ersetzen";
			this.cbErsetzen.UseVisualStyleBackColor = true;
			this.cbErsetzen.CheckedChanged += new System.EventHandler(this.cbErsetzen_CheckedChanged);
			// 
			// cbHinzufügen
			// 
			this.cbHinzufügen.AutoSize = true;
			this.cbHinzufügen.Location = new System.Drawing.Point(12, 29);
			this.cbHinzufügen.Name = "cbHinzufügen";
			this.cbHinzufügen.Size = new System.Drawing.Size(264, 19);
			this.cbHinzufügen.TabIndex = 0;
			this.cbHinzufügen.Text = "zu bestehenden Lieferadressen hinzufügen";
			this.cbHinzufügen.UseVisualStyleBackColor = true;
			this.cbHinzufügen.CheckedChanged += new System.EventHandler(this.cbHinzufügen_CheckedChanged);
			// 
			// AnspÄnderungsDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(613, 188);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Name = "AnspÄnderungsDlg";
			this.Text = "Kontaktdaten geändert";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
