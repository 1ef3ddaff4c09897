/*
 * Edits the contact flags and categories of an Ansprechpartner object passed to the dialog. The
 * constructor builds the controls first and then fills them from that object. On closing,
 * Speichern copies the five checkbox states back onto the same object. Clicks on any checkbox only
 * raise the Geändert flag, which the caller can read once the dialog has closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// Edits a contact person's categories and contact flags, writing the flags back to the object
	/// whenever the dialog closes.
	/// </summary>
	public class AnsprechpartnerMarketingDialog : WindowsControlLibrary.FenvitoDialog
	{
		private System.ComponentModel.IContainer components;
		private FenvitoCheckBox cbAnspPerFax;
		private FenvitoCheckBox cbAnspPostSperre;
		private FenvitoCheckBox cbAnspPerEmail;
		private FenvitoCheckBox cbAnspMailSperre;
		private FenvitoCheckBox cbAnspFaxSperre;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.KategorienControls.KategorienListenAnzeige ucKategorien;
		private Ansprechpartner ansp;
		/// <summary>
		/// Starts false; only the five click handlers change it.
		/// </summary>
		private bool geändert = false;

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

		#region Von Windows Form-Designer generierter Code

		private void InitializeComponent()
		{
			this.cbAnspPerFax = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbAnspPostSperre = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbAnspPerEmail = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbAnspMailSperre = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbAnspFaxSperre = new WindowsControlLibrary.FenvitoCheckBox();
			this.ucKategorien = new WindowsControlLibrary.KategorienControls.KategorienListenAnzeige();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbAnspPerFax
			// 
			this.cbAnspPerFax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbAnspPerFax.Location = new System.Drawing.Point(16, 24);
			this.cbAnspPerFax.Name = "cbAnspPerFax";
			this.cbAnspPerFax.Size = new System.Drawing.Size(80, 21);
			this.cbAnspPerFax.TabIndex = 24;
			this.cbAnspPerFax.Text = "per Fax";
			this.cbAnspPerFax.Click += new System.EventHandler(this.cbAnspPerFax_Click);
			// 
			// cbAnspPostSperre
			// 
			this.cbAnspPostSperre.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbAnspPostSperre.Location = new System.Drawing.Point(104, 72);
			this.cbAnspPostSperre.Name = "cbAnspPostSperre";
			this.cbAnspPostSperre.Size = new System.Drawing.Size(104, 21);
			this.cbAnspPostSperre.TabIndex = 25;
			this.cbAnspPostSperre.Text = "Post Sperre";
			this.cbAnspPostSperre.Click += new System.EventHandler(this.cbAnspPostSperre_Click);
			// 
			// cbAnspPerEmail
			// 
			this.cbAnspPerEmail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbAnspPerEmail.Location = new System.Drawing.Point(16, 48);
			this.cbAnspPerEmail.Name = "cbAnspPerEmail";
			this.cbAnspPerEmail.Size = new System.Drawing.Size(80, 21);
			this.cbAnspPerEmail.TabIndex = 22;
			this.cbAnspPerEmail.Text = "per Email";
			this.cbAnspPerEmail.Click += new System.EventHandler(this.cbAnspPerEmail_Click);
			// 
			// cbAnspMailSperre
			// 
			this.cbAnspMailSperre.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbAnspMailSperre.Location = new System.Drawing.Point(104, 48);
			this.cbAnspMailSperre.Name = "cbAnspMailSperre";
			this.cbAnspMailSperre.Size = new System.Drawing.Size(104, 21);
			this.cbAnspMailSperre.TabIndex = 23;
			this.cbAnspMailSperre.Text = "E-Mail Sperre";
			this.cbAnspMailSperre.Click += new System.EventHandler(this.cbAnspMailSperre_Click);
			// 
			// cbAnspFaxSperre
			// 
			this.cbAnspFaxSperre.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbAnspFaxSperre.Location = new System.Drawing.Point(104, 24);
			this.cbAnspFaxSperre.Name = "cbAnspFaxSperre";
			this.cbAnspFaxSperre.Size = new System.Drawing.Size(104, 21);
			this.cbAnspFaxSperre.TabIndex = 21;
			this.cbAnspFaxSperre.Text = "Fax Sperre";
			this.cbAnspFaxSperre.Click += new System.EventHandler(this.cbAnspFaxSperre_Click);
			// 
			// ucKategorien
			// 
			this.ucKategorien.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKategorien.KategorienListe = null;
			this.ucKategorien.Location = new System.Drawing.Point(3, 17);
			this.ucKategorien.Name = "ucKategorien";
			this.ucKategorien.Protected = false;
			this.ucKategorien.Size = new System.Drawing.Size(308, 152);
			this.ucKategorien.TabIndex = 26;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucKategorien);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(314, 172);
			this.groupBox1.TabIndex = 27;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Kategorien";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.cbAnspPerFax);
			this.groupBox2.Controls.Add(this.cbAnspMailSperre);
			this.groupBox2.Controls.Add(this.cbAnspPostSperre);
			this.groupBox2.Controls.Add(this.cbAnspFaxSperre);
			this.groupBox2.Controls.Add(this.cbAnspPerEmail);
			this.groupBox2.Location = new System.Drawing.Point(0, 176);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(312, 104);
			this.groupBox2.TabIndex = 27;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Aktionen";
			// 
			// AnsprechpartnerMarketingDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(314, 319);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Name = "AnsprechpartnerMarketingDialog";
			this.Text = "Ansprechpartner - Marketing";
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public AnsprechpartnerMarketingDialog(Ansprechpartner ansp)
		{
			InitializeComponent();
			// The object must be stored before MaskenLaden runs, because MaskenLaden reads every
			// value from it; a null ansp would throw there.
			this.ansp = ansp;
			MaskenLaden();
			// Cancel is hidden and OK takes its place as "Schließen", because closing always
			// saves.
			AbbrechenButton.Visible = false;
			// The OK button takes the slot of the hidden cancel button, so the layout keeps a
			// single button in that position.
			OkButton.Location  = AbbrechenButton.Location;
			OkButton.Text = Sprachtools.Translate("Schließen");
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Speichern does not check e.Cancel, so the flags are written even when a Closing
			// handler keeps the dialog open.
			base.OnClosing (e);
			// Saving happens here, since the dialog result is always cancel.
			Speichern(); //beim Schliessen auch speichern, da DialogResult immer Abbrechen ist
		}

		private void Speichern()
		{
			// All five flags are written every time, whether or not Geändert is set, so unchanged
			// boxes simply rewrite the values they were loaded with.
			ansp.FaxSperre = cbAnspFaxSperre.Checked;
			ansp.MailSperre = cbAnspMailSperre.Checked;
			ansp.PostSperre = cbAnspPostSperre.Checked;
			ansp.PerEmail = cbAnspPerEmail.Checked;
			ansp.PerFax = cbAnspPerFax.Checked;
		}

		private void MaskenLaden()
		{
			// The category control gets the contact person's list itself, so category edits are
			// not covered by the Geändert flag.
			ucKategorien.KategorienListe = ansp.KategorienListe;
			cbAnspFaxSperre.Checked = ansp.FaxSperre;
			cbAnspMailSperre.Checked = ansp.MailSperre;
			cbAnspPostSperre.Checked = ansp.PostSperre;
			cbAnspPerEmail.Checked = ansp.PerEmail;
			cbAnspPerFax.Checked = ansp.PerFax;
		}

		/// <summary>
		/// Set by any click on a checkbox, even one that puts a box back to its first state; it is
		/// never reset.
		/// </summary>
		public bool Geändert
		{
			get {return geändert;}
		}

		/// <summary>
		/// The five click handlers do the same thing.
		/// </summary>
		private void cbAnspPerFax_Click(object sender, System.EventArgs e)
		{
			geändert = true;
		}

		private void cbAnspPerEmail_Click(object sender, System.EventArgs e)
		{
			geändert = true;
		}

		private void cbAnspFaxSperre_Click(object sender, System.EventArgs e)
		{
			geändert = true;
		}

		private void cbAnspMailSperre_Click(object sender, System.EventArgs e)
		{
			geändert = true;
		}

		private void cbAnspPostSperre_Click(object sender, System.EventArgs e)
		{
			geändert = true;
		}

	}
}
