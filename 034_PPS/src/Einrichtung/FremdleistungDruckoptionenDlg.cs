/*
 * Shows a dialog for editing a rich-text note held in a PPSEinrichtung object's FLnotiz and two
 * per-user print options, "Notiz drucken" and "Kurztext drucken". The constructor loads the note
 * and reads both checkbox states from the current user's settings. While the dialog is open, each
 * placeholder button inserts a bracketed token into the note. OnClosing writes the note and both
 * flags back only when the dialog ends with OK and a PPSEinrichtung was passed in, so any other
 * close discards the edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlClient;

using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;


namespace PPS.Einrichtung
{
	public class FremdleistungDruckoptionenDlg : WindowsControlLibrary.Base.ZephirDialog
	{
		
		/// <summary>
		/// Settings object whose FLnotiz is read in the constructor and replaced in OnClosing; when
		/// it is null the note starts empty and nothing is saved.
		/// </summary>
		private PPS.Einrichtung.PPSEinrichtung einrichtung;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox;
		private WindowsControlLibrary.BaseControls.ZephirButton buAGBez;
		private WindowsControlLibrary.BaseControls.ZephirButton buAGNr;
		private WindowsControlLibrary.BaseControls.ZephirButton buZNr;
		private WindowsControlLibrary.BaseControls.ZephirButton buTechBez;
		private WindowsControlLibrary.BaseControls.ZephirButton buTechNr;
		private WindowsControlLibrary.BaseControls.ZephirButton buFAP;
		private WindowsControlLibrary.BaseControls.ZephirButton buFA;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbNotiz;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNotiz;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKT;

			
		
		public FremdleistungDruckoptionenDlg(PPSEinrichtung einrichtung)
		{
			// Must run before the try block, because rtbNotiz, cbNotiz and cbKT are only created
			// inside InitializeComponent.
			InitializeComponent();
			try
			{
				// An empty FLnotiz is skipped, and any exception from assigning Rtf is swallowed,
				// so the box keeps its designer value of empty text.
				if(einrichtung!=null && einrichtung.FLnotiz!="")
					rtbNotiz.Rtf=einrichtung.FLnotiz;			
			}
			catch
			{}
			this.HandBuchTyp=WindowsControlLibrary.Base.Helper.HandBuchTyp.FertigungsAuftrag;
			this.einrichtung=einrichtung;
			if(WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
			{
				// The checkbox keys are stored under the FremdfertigungsDialog type rather than
				// this dialog's type, and OnClosing uses the same type and key pairs, so all four
				// calls must change together.
				cbNotiz.Checked=WindowsControlLibrary.Benutzerverwaltung.User.Current.GetBoolValue(typeof(PPS.Fertigungsaufträge.Fremdleistung.FremdfertigungsDialog),"pps/fa/fl/cbNotiz",true);
				cbKT.Checked=WindowsControlLibrary.Benutzerverwaltung.User.Current.GetBoolValue(typeof(PPS.Fertigungsaufträge.Fremdleistung.FremdfertigungsDialog),"pps/fa/fl/cbKurzText",true);
			}
		}
		protected override void OnClosing(CancelEventArgs e)
		{
			// Closing with the window's close box or Abbrechen leaves DialogResult other than OK,
			// so the block below is skipped.
			base.OnClosing (e);

			if(this.DialogResult==DialogResult.OK && einrichtung!=null)
			{
				// Saved as RTF rather than plain text so that the formatting survives the reload
				// in the constructor.
				einrichtung.FLnotiz=rtbNotiz.Rtf;				
				if(WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
				{
					WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(typeof(PPS.Fertigungsaufträge.Fremdleistung.FremdfertigungsDialog),"pps/fa/fl/cbNotiz",cbNotiz.Checked);
					WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(typeof(PPS.Fertigungsaufträge.Fremdleistung.FremdfertigungsDialog),"pps/fa/fl/cbKurzText",cbKT.Checked);
				}
				
			}
		}
		/// <summary>
		/// Each of the seven placeholder handlers inserts one fixed token into rtbNotiz; the tokens
		/// match the tooltips set in InitializeComponent, except that buAGBez carries its token in
		/// Tag.
		/// </summary>
		private void buFA_Click(object sender, System.EventArgs e)
		{
			rtbNotiz.InsertUnformatedText("[FANr]");
		}

		private void buFAP_Click(object sender, System.EventArgs e)
		{
			rtbNotiz.InsertUnformatedText("[FAP]");
		}

		private void buZNr_Click(object sender, System.EventArgs e)
		{
			rtbNotiz.InsertUnformatedText("[ZNr]");
		}

		private void buTechNr_Click(object sender, System.EventArgs e)
		{
			rtbNotiz.InsertUnformatedText("[TNr]");
		}

		private void buTechBez_Click(object sender, System.EventArgs e)
		{
			rtbNotiz.InsertUnformatedText("[TBez]");
		}

		private void buAGNr_Click(object sender, System.EventArgs e)
		{
			rtbNotiz.InsertUnformatedText("[AGNr]");
		}

		private void buAGBez_Click(object sender, System.EventArgs e)
		{
			rtbNotiz.InsertUnformatedText("[AGBez]");
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components is disposed only on an explicit Dispose call, not when disposing is
				// false.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// buOK, buAbbrechen, buttonPanel and toolTip are used here but not declared in this class,
		/// so they come from the ZephirDialog base.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.buAGBez = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buAGNr = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buZNr = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buTechBez = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buTechNr = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buFAP = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buFA = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.rtbNotiz = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbKT = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbNotiz = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.buttonPanel.SuspendLayout();
			this.groupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(477, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(389, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 270);
			this.buttonPanel.Size = new System.Drawing.Size(563, 40);
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox.Controls.Add(this.buAGBez);
			this.groupBox.Controls.Add(this.buAGNr);
			this.groupBox.Controls.Add(this.buZNr);
			this.groupBox.Controls.Add(this.buTechBez);
			this.groupBox.Controls.Add(this.buTechNr);
			this.groupBox.Controls.Add(this.buFAP);
			this.groupBox.Controls.Add(this.buFA);
			this.groupBox.Controls.Add(this.rtbNotiz);
			this.groupBox.Controls.Add(this.label2);
			this.groupBox.Controls.Add(this.label1);
			this.groupBox.Controls.Add(this.groupBox1);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(560, 268);
			this.groupBox.TabIndex = 1001;
			this.groupBox.TabStop = false;
			// 
			// buAGBez
			// 
			this.buAGBez.Location = new System.Drawing.Point(312, 176);
			this.buAGBez.Name = "buAGBez";
			this.buAGBez.Size = new System.Drawing.Size(240, 24);
			this.buAGBez.TabIndex = 1012;
			this.buAGBez.Tag = "[AGBez]";
			this.buAGBez.Text = "Arbeitsgangbezeichnung";
			this.buAGBez.UseVisualStyleBackColor = true;
			this.buAGBez.Click += new System.EventHandler(this.buAGBez_Click);
			// 
			// buAGNr
			// 
			this.buAGNr.Location = new System.Drawing.Point(312, 152);
			this.buAGNr.Name = "buAGNr";
			this.buAGNr.Size = new System.Drawing.Size(240, 24);
			this.buAGNr.TabIndex = 1011;
			this.buAGNr.Text = "Arbeitsgangnummer";
			this.toolTip.SetToolTip(this.buAGNr, "[AGNr]");
			this.buAGNr.UseVisualStyleBackColor = true;
			this.buAGNr.Click += new System.EventHandler(this.buAGNr_Click);
			// 
			// buZNr
			// 
			this.buZNr.Location = new System.Drawing.Point(312, 80);
			this.buZNr.Name = "buZNr";
			this.buZNr.Size = new System.Drawing.Size(240, 24);
			this.buZNr.TabIndex = 1008;
			this.buZNr.Text = "Zeichnungsnummer";
			this.toolTip.SetToolTip(this.buZNr, "[ZNr]");
			this.buZNr.UseVisualStyleBackColor = true;
			this.buZNr.Click += new System.EventHandler(this.buZNr_Click);
			// 
			// buTechBez
			// 
			this.buTechBez.Location = new System.Drawing.Point(312, 128);
			this.buTechBez.Name = "buTechBez";
			this.buTechBez.Size = new System.Drawing.Size(240, 24);
			this.buTechBez.TabIndex = 1010;
			this.buTechBez.Text = "Technologiebezeichnung";
			this.toolTip.SetToolTip(this.buTechBez, "[TBez]");
			this.buTechBez.UseVisualStyleBackColor = true;
			this.buTechBez.Click += new System.EventHandler(this.buTechBez_Click);
			// 
			// buTechNr
			// 
			this.buTechNr.Location = new System.Drawing.Point(312, 104);
			this.buTechNr.Name = "buTechNr";
			this.buTechNr.Size = new System.Drawing.Size(240, 24);
			this.buTechNr.TabIndex = 1009;
			this.buTechNr.Text = "Technologienummer";
			this.toolTip.SetToolTip(this.buTechNr, "[TNr]");
			this.buTechNr.UseVisualStyleBackColor = true;
			this.buTechNr.Click += new System.EventHandler(this.buTechNr_Click);
			// 
			// buFAP
			// 
			this.buFAP.Location = new System.Drawing.Point(312, 56);
			this.buFAP.Name = "buFAP";
			this.buFAP.Size = new System.Drawing.Size(240, 24);
			this.buFAP.TabIndex = 1007;
			this.buFAP.Text = "Fertigungsauftragsposition";
			this.toolTip.SetToolTip(this.buFAP, "[FAP]");
			this.buFAP.UseVisualStyleBackColor = true;
			this.buFAP.Click += new System.EventHandler(this.buFAP_Click);
			// 
			// buFA
			// 
			this.buFA.Location = new System.Drawing.Point(312, 32);
			this.buFA.Name = "buFA";
			this.buFA.Size = new System.Drawing.Size(240, 24);
			this.buFA.TabIndex = 1006;
			this.buFA.Text = "Fertigungsauftrag";
			this.toolTip.SetToolTip(this.buFA, "[FANr]");
			this.buFA.UseVisualStyleBackColor = true;
			this.buFA.Click += new System.EventHandler(this.buFA_Click);
			// 
			// rtbNotiz
			// 
			this.rtbNotiz.AcceptsTab = true;
			this.rtbNotiz.BilderNichtMöglich = true;
			this.rtbNotiz.HideSelection = false;
			this.rtbNotiz.Location = new System.Drawing.Point(8, 32);
			this.rtbNotiz.Name = "rtbNotiz";
			this.rtbNotiz.Palette = null;
			this.rtbNotiz.Protected = false;
			this.rtbNotiz.Size = new System.Drawing.Size(298, 168);
			this.rtbNotiz.TabIndex = 1005;
			this.rtbNotiz.TabStop = false;
			this.rtbNotiz.Text = "";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(376, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 15);
			this.label2.TabIndex = 1004;
			this.label2.Text = "Platzhalter";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(34, 15);
			this.label1.TabIndex = 1003;
			this.label1.Text = "Notiz";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbKT);
			this.groupBox1.Controls.Add(this.cbNotiz);
			this.groupBox1.Location = new System.Drawing.Point(8, 204);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(544, 56);
			this.groupBox1.TabIndex = 1020;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Benutzerspezifische Einstellungen";
			// 
			// cbKT
			// 
			this.cbKT.AutoSize = true;
			this.cbKT.Location = new System.Drawing.Point(192, 24);
			this.cbKT.Name = "cbKT";
			this.cbKT.Size = new System.Drawing.Size(115, 19);
			this.cbKT.TabIndex = 1022;
			this.cbKT.Text = "Kurztext drucken";
			this.toolTip.SetToolTip(this.cbKT, "legt fest, ob der Kurztext der Technologieposition im Bestellbeleg zu drucken ist" +
                "");
			this.cbKT.UseVisualStyleBackColor = true;
			// 
			// cbNotiz
			// 
			this.cbNotiz.AutoSize = true;
			this.cbNotiz.Location = new System.Drawing.Point(12, 24);
			this.cbNotiz.Name = "cbNotiz";
			this.cbNotiz.Size = new System.Drawing.Size(100, 19);
			this.cbNotiz.TabIndex = 1021;
			this.cbNotiz.Text = "Notiz drucken";
			this.toolTip.SetToolTip(this.cbNotiz, "legt fest, ob die Notiz im Bestellbeleg gedruckt wird");
			this.cbNotiz.UseVisualStyleBackColor = true;
			// 
			// FremdleistungDruckoptionenDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(563, 310);
			this.Controls.Add(this.groupBox);
			this.Name = "FremdleistungDruckoptionenDlg";
			this.Text = "Druckoptionen Fremdleistung";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
