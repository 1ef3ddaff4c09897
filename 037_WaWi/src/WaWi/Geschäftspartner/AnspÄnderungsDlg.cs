/*
 * Asks how new or changed contact data of a business partner should be applied: added to the
 * existing delivery addresses or replacing them, set as standard, and written onto existing
 * positions. The checkbox handlers keep four private flags in step with the boxes. They also make
 * "add" and "replace" exclude each other, enable the standard and rewrite boxes under "add", and
 * force both on and lock them under "replace". The constructor chain builds the controls first,
 * then runs a count query that shows a hint when the partner already has delivery-address
 * contacts, and can then relabel the dialog for an existing contact. The results are exposed
 * through read-only properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;


namespace WaWi.Geschäftspartner
{
	public class AnspÄnderungsDlg : ZephirDialog
	{
		/// <summary>
		/// Result flags, written only by the CheckedChanged handlers, so they keep the last box
		/// state after the dialog is closed.
		/// </summary>
		private bool hinzufügen;
		private bool ersetzen;
		private bool alsStandard;
		private bool positionenUmschreiben;
		private bool nichtsTun;

		private System.ComponentModel.IContainer components;
		private ZephirLabel label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private ZephirCheckBox cbHinzufügen;
		private ZephirCheckBox cbErsetzen;
		private ZephirCheckBox cbPositionenUmschreiben;
		private ZephirCheckBox cbAlsStandard;
		private ZephirLabel lbStandardLieferadresse;
		private ZephirLabel lbHinweis;

		/// <summary>
		/// Private, so every public constructor runs through it and the controls exist before the
		/// chained constructors touch them.
		/// </summary>
		private AnspÄnderungsDlg ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Konstruktor für NEUE Ansprechpartner
		/// </summary>
		public AnspÄnderungsDlg (int GeschäftspartnerID) : this ()
		{
			//
			//  prüfen, ob der GP bereits Lieferadressen hat, nur dann den Hinweis anzeigen
			//
			object obj = User.Current.Datenbankverbindung.getScalar ("SELECT COUNT(*) FROM ansprechpartner WHERE bLieferschein<>0 AND KundenID=" + GeschäftspartnerID.ToString ());
			// A null result leaves the hint hidden; a count of 2, for example, shows both labels,
			// while 0 keeps them hidden.
			if (obj != null && Convert.ToInt32 (obj) != 0)
			{
				lbHinweis.Visible = true;
				lbStandardLieferadresse.Visible = true;
			}
		}

		/// <summary>
		/// Chains to the ID constructor, so the delivery-address hint check also runs for existing
		/// contacts.
		/// </summary>
		public AnspÄnderungsDlg (bool bereitsVorhanden, int GeschäftspartnerID) : this (GeschäftspartnerID)
		{
			if (bereitsVorhanden)
			{
				Text = Sprachtools.Translate ("Kontaktdaten geändert");
				label1.Text = Sprachtools.Translate ("Sollen die geänderten Kontaktdaten als Standard und auf alle bestehenden Positionen übernommen werden?");
				cbErsetzen.Visible = false;
				cbHinzufügen.Visible = false;
				// The add and replace boxes are hidden, so the remaining two move into their
				// slots, (12,29) and (12,54), closing the gap on the left.
				cbAlsStandard.Location = cbHinzufügen.Location;
				cbPositionenUmschreiben.Location = cbErsetzen.Location;
				// Drops the height by one checkbox row: 613x215 becomes 613x194.
				ClientSize = new Size (ClientSize.Width, ClientSize.Height - 21);
				// Both boxes start disabled and are otherwise enabled only by the now-hidden
				// add/replace boxes, so without this they could never be checked.
				cbAlsStandard.Enabled = true;
				cbPositionenUmschreiben.Enabled = true;
				// Retexted without the leading "und", because they no longer continue an
				// add/replace choice.
				cbAlsStandard.Text = Sprachtools.Translate ("Als Standard festlegen");
				cbPositionenUmschreiben.Text = Sprachtools.Translate ("Positionen auf neue Lieferadresse umschreiben");
			}
		}

		public bool Hinzufügen
		{
			get
			{
				return this.hinzufügen;
			}
		}

		public bool Ersetzen
		{
			get
			{
				return this.ersetzen;
			}
		}

		public bool AlsStandard
		{
			get
			{
				return this.alsStandard;
			}
		}

		public bool PositionUmschreiben
		{
			get
			{
				return this.positionenUmschreiben;
			}
		}

		public bool NichtsTun
		{
			get
			{
				return this.nichtsTun;
			}
		}

		/// <summary>
		/// Adds nothing to the base behaviour; the flags are already current from the handlers.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
		}

		/// <summary>
		/// A programmatic change of Checked also raises CheckedChanged, so clearing cbErsetzen runs
		/// its handler. Because cbHinzufügen is checked by then, that handler leaves the dependent
		/// boxes as they are.
		/// </summary>
		private void cbHinzufügen_CheckedChanged (object sender, EventArgs e)
		{
			if (cbHinzufügen.Checked)
			{
				this.hinzufügen = true;
				cbErsetzen.Checked = false;
				cbAlsStandard.Enabled = true;
				cbPositionenUmschreiben.Enabled = true;
			}
			else
			{
				this.hinzufügen = false;
				// Only when neither mode is chosen are the dependent boxes cleared and locked;
				// clearing them also resets their flags through their own handlers.
				if (!cbErsetzen.Checked)
				{
					cbAlsStandard.Checked = false;
					cbAlsStandard.Enabled = false;
					cbPositionenUmschreiben.Checked = false;
					cbPositionenUmschreiben.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Replace implies both standard and rewrite, so they are forced on and disabled. Example:
		/// add is checked with standard set, then replace is checked; add is cleared, standard
		/// stays checked and is locked, and rewrite is turned on.
		/// </summary>
		private void cbErsetzen_CheckedChanged (object sender, EventArgs e)
		{
			if (cbErsetzen.Checked)
			{
				this.ersetzen = true;
				// Runs before the dependent boxes are set, and the add handler sees cbErsetzen
				// already checked, so it does not clear them.
				cbHinzufügen.Checked = false;
				cbAlsStandard.Checked = true;
				cbAlsStandard.Enabled = false;
				cbPositionenUmschreiben.Checked = true;
				cbPositionenUmschreiben.Enabled = false;
			}
			else
			{
				this.ersetzen = false;
				// Unchecking replace while add is off clears the forced boxes as well, leaving no
				// option selected.
				if (!cbHinzufügen.Checked)
				{
					cbAlsStandard.Checked = false;
					cbAlsStandard.Enabled = false;
					cbPositionenUmschreiben.Checked = false;
					cbPositionenUmschreiben.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Also fires for the programmatic changes made by the two mode handlers, which keeps the
		/// flag correct in every path.
		/// </summary>
		private void cbAlsStandard_CheckedChanged(object sender, EventArgs e)
		{
			this.alsStandard = cbAlsStandard.Checked;
		}

		private void cbPositionenUmschreiben_CheckedChanged (object sender, EventArgs e)
		{
			this.positionenUmschreiben = cbPositionenUmschreiben.Checked;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The container is disposed only on an explicit Dispose, not during finalization.
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		#region Von Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent ()
		{
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbPositionenUmschreiben = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbAlsStandard = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbErsetzen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbHinzufügen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.lbHinweis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbStandardLieferadresse = new WindowsControlLibrary.BaseControls.ZephirLabel();
			// Layout is suspended while properties are set and resumed at the end, so the controls
			// are arranged once.
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 175);
			// At y 175 with height 40, the button panel fills the bottom of the 215-pixel-high
			// client area.
			this.buttonPanel.Size = new System.Drawing.Size(613, 40);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(5, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(601, 56);
			this.label1.TabIndex = 1003;
			this.label1.Text = "Sollen die neuen Kontaktdaten auch in die Lieferadresse und die Positionen übernom" +
				"men werden?";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.lbStandardLieferadresse);
			this.groupBox1.Controls.Add(this.lbHinweis);
			this.groupBox1.Controls.Add(this.cbPositionenUmschreiben);
			this.groupBox1.Controls.Add(this.cbAlsStandard);
			this.groupBox1.Controls.Add(this.cbErsetzen);
			this.groupBox1.Controls.Add(this.cbHinzufügen);
			this.groupBox1.Location = new System.Drawing.Point(0, 57);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(613, 120);
			this.groupBox1.TabIndex = 1004;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Optionen";
			// 
			// cbPositionenUmschreiben
			// 
			this.cbPositionenUmschreiben.AutoSize = true;
			// Starts disabled; only the add/replace handlers or the existing-contact constructor
			// enable it.
			this.cbPositionenUmschreiben.Enabled = false;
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
			// Starts disabled for the same reason as cbPositionenUmschreiben.
			this.cbAlsStandard.Enabled = false;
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
			// lbHinweis
			// 
			this.lbHinweis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lbHinweis.AutoSize = true;
			// GraphicsUnit.Pixel makes the 13 a pixel size, not points.
			this.lbHinweis.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lbHinweis.Location = new System.Drawing.Point(8, 94);
			this.lbHinweis.Name = "lbHinweis";
			this.lbHinweis.Size = new System.Drawing.Size(68, 16);
			this.lbHinweis.TabIndex = 1005;
			this.lbHinweis.Text = "HINWEIS:";
			this.lbHinweis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// Hidden until the constructor's count query finds contacts with bLieferschein set.
			this.lbHinweis.Visible = false;
			// 
			// lbStandardLieferadresse
			// 
			this.lbStandardLieferadresse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lbStandardLieferadresse.AutoSize = true;
			this.lbStandardLieferadresse.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lbStandardLieferadresse.ForeColor = System.Drawing.Color.Blue;
			// x 76 is lbHinweis's x 8 plus its width 68, so the two labels read as one line.
			this.lbStandardLieferadresse.Location = new System.Drawing.Point(76, 94);
			this.lbStandardLieferadresse.Name = "lbStandardLieferadresse";
			this.lbStandardLieferadresse.Size = new System.Drawing.Size(363, 16);
			this.lbStandardLieferadresse.TabIndex = 1006;
			this.lbStandardLieferadresse.Text = "Dieser Geschäftspartner hat eine Standardlieferadresse.";
			this.lbStandardLieferadresse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbStandardLieferadresse.Visible = false;
			// 
			// AnspÄnderungsDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(613, 215);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Name = "AnspÄnderungsDlg";
			this.Text = "Kontaktdaten geändert";
			// Each SetChildIndex(…, 0) moves a control to the front. The final order, front first,
			// is groupBox1, label1, buttonPanel, so the group box is drawn over the 3-pixel
			// overlap with label1.
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
