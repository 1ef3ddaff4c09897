/*
 * Shows a print dialog that takes a page selection, a copy count and a collate flag from the
 * caller, lets the user adjust them, and writes the chosen values back into public fields. The
 * constructor normalizes the incoming values and fills the controls. btOK_Click reads the controls
 * back, clamps the values and closes with DialogResult.OK. An optional fax number group stays
 * hidden and takes no height until ShowFaxnummer is called after construction. Escape cancels the
 * dialog, Return moves focus, and a configured finish key takes the OK path.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FormularModul.CRXI_R2;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace FormularModul
{
	#region Druckdialog
	public class FormularDruck : System.Windows.Forms.Form
	{
		/// <summary>
		/// These result fields start from the constructor arguments, are overwritten by btOK_Click,
		/// and are meant to be read after the dialog returns OK.
		/// </summary>
		public bool allPages, collate;
		public int currPage, firstPageSel, lastPageSel;
		public short copies;

		#region Control-Objekte

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.RadioButton rbAlles;
		private System.Windows.Forms.RadioButton rbCurrPage;
		private System.Windows.Forms.RadioButton rbVonBis;
		private System.Windows.Forms.Label lbDruckerName;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbLastPage;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbFirstPage;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox ckbSortieren;
		internal System.Windows.Forms.NumericUpDown nudExemplare;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox gbFax;
		private WindowsControlLibrary.BaseControls.ZephirLabel laFaxnummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbFaxnummer;

		#endregion

		public FormularDruck(int FirstPage, int LastPage, int CurrPage, int Pages, string PrinterName, bool Collate, short Copies)
		{
			InitializeComponent();

			// Without a current user the constructor stops here, so the fields keep their defaults
			// and the controls keep their designer values.
			if(User.Current == null) { return; }
			Sprachtools.ControlÜbersetzen(this, User.Current.Sprache);

			// Removes the height of the hidden fax group; ShowFaxnummer adds it back.
			Size = new Size(Size.Width, this.Size.Height - gbFax.Size.Height);
			this.MaximumSize = new Size(Size.Width * 2, Size.Height);

			this.firstPageSel = FirstPage;
			this.lastPageSel = LastPage;
			this.currPage = CurrPage;
			this.collate = Collate;

			this.copies = FMath.Clamp(Copies, (short)1, KernelBase.MaxCopies);

			// Only a single page at or below 1 counts as all pages: FirstPage 0 and LastPage 0
			// gives true, while 1 to 5 gives false.
			this.allPages = (FirstPage <= 1 && FirstPage == LastPage);

			this.dtbFirstPage.MaxValue = Pages;
			this.dtbLastPage.MaxValue = Pages;

			if(firstPageSel < 1) { firstPageSel = 1; }
			this.dtbFirstPage.Value = firstPageSel;
			// An out-of-range end page falls back to the last page, so 0 or 9 with Pages 5 becomes
			// 5.
			if(lastPageSel < 1 || lastPageSel > Pages) { lastPageSel = Pages; }
			this.dtbLastPage.Value = lastPageSel;

			// The current page is clamped into 1..Pages, so a current page of 7 with 5 pages shows
			// as "(5)".
			if(currPage < 1) { currPage = 1; }
			else if(currPage > Pages) { currPage = Pages; }
			this.rbCurrPage.Text = Sprachtools.Translate("Aktuelle Seite ({0})", currPage);

			if(Pages <= 1)
			{
				this.rbVonBis.Enabled = false;
				this.rbCurrPage.Enabled = false;

				this.dtbFirstPage.Protected = true;
				this.dtbLastPage.Protected = true;
			}

			this.rbAlles.Checked = true;
			this.rbAlles.Text = Pages <= 1 ? Sprachtools.Translate("Alle Seiten") : Sprachtools.Translate("Alle Seiten (1 - {0})", Pages);
			this.lbDruckerName.Text = PrinterName;
			this.ckbSortieren.Checked = this.collate;
			this.nudExemplare.Value = this.copies;

			btOK.Select();
			this.ActiveControl = this.btOK;

			// The handlers are attached only after the initial values are set, so those
			// assignments cannot switch the selection to the range option.
			this.dtbFirstPage.TextChanged += new EventHandler(dtbFirstPage_TextChanged);
			this.dtbLastPage.TextChanged += new EventHandler(dtbLastPage_TextChanged);
		}
		#region Fax
		public string Faxnummer
		{
			get { return tbFaxnummer.Text; }
			set { tbFaxnummer.Text = value; }
		}

		public void ShowFaxnummer()
		{
			gbFax.Visible = true;

			// Each call adds the fax group height again and fixes the minimum and maximum heights
			// to the new size.
			int hinzufügen = Size.Height + gbFax.Size.Height;
			Size = new Size(Size.Width, hinzufügen);
			MinimumSize = new Size(Size.Width, hinzufügen);
			this.MaximumSize = new Size(Size.Width * 2, hinzufügen);
		}
		#endregion

		private void btOK_Click(object sender, EventArgs e)
		{
			// A last page of "0" disables OK and leaves the dialog open without storing anything.
			if(dtbLastPage.Text == "0")
			{
				btOK.Enabled = false;
				return;
			}
			if(rbCurrPage.Checked)
			{
				firstPageSel = currPage;
				lastPageSel = currPage;
			}
			else
			{
				firstPageSel = Convert.ToInt32(dtbFirstPage.Value);
				lastPageSel = Convert.ToInt32(dtbLastPage.Value);

				// A reversed range collapses to the end page, so 8 to 3 becomes 3 to 3.
				if(firstPageSel > lastPageSel) { firstPageSel = lastPageSel; }
				// Collate is taken from the checkbox only when a range or all pages is printed;
				// printing the current page keeps the incoming value.
				this.collate = this.ckbSortieren.Checked;
			}

			copies = Convert.ToInt16(nudExemplare.Value);
			if(copies < 1) { copies = 1; }
			else if(copies > 100) { copies = 100; }

			allPages = rbAlles.Checked;

			DialogResult = DialogResult.OK;
			Close();
		}

		private void dtbFirstPage_TextChanged(object sender, EventArgs e)
		{
			this.rbVonBis.Checked = true;
		}

		private void dtbLastPage_TextChanged(object sender, EventArgs e)
		{
			this.rbVonBis.Checked = true;
		}

		private void FormularDruck_KeyDown(object sender, KeyEventArgs e)
		{
			#region Escape
			// Setting DialogResult on a modal form closes it.
			if(e.KeyData == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
			}
			#endregion
			#region Return
			else if(e.KeyData == Keys.Return && !this.dtbFirstPage.Focused && !this.dtbLastPage.Focused)
			{
				this.SelectNextControl(this.ActiveControl, true, true, true, true);
			}
			#endregion
			#region Ende
			// This check is separate from the Escape/Return chain, so the configured finish key
			// runs the same path as clicking OK.
			if(e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Eingabe_GutBeenden))
			{
				btOK_Click(this, new EventArgs());
			}
			#endregion
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularDruck));
			this.label1 = new System.Windows.Forms.Label();
			this.nudExemplare = new System.Windows.Forms.NumericUpDown();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dtbFirstPage = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbLastPage = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.rbCurrPage = new System.Windows.Forms.RadioButton();
			this.rbAlles = new System.Windows.Forms.RadioButton();
			this.rbVonBis = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.lbDruckerName = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ckbSortieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.gbFax = new System.Windows.Forms.GroupBox();
			this.laFaxnummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbFaxnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			((System.ComponentModel.ISupportInitialize)(this.nudExemplare)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.gbFax.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(13, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 21);
			this.label1.TabIndex = 1;
			this.label1.Text = "Anzahl";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudExemplare
			// 
			this.nudExemplare.Location = new System.Drawing.Point(94, 21);
			this.nudExemplare.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudExemplare.Name = "nudExemplare";
			this.nudExemplare.Size = new System.Drawing.Size(54, 21);
			this.nudExemplare.TabIndex = 0;
			this.nudExemplare.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.nudExemplare.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// btOK
			// 
			this.btOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btOK.Location = new System.Drawing.Point(61, 235);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(75, 24);
			this.btOK.TabIndex = 3;
			this.btOK.Text = "Drucken";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(149, 235);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 24);
			this.btCancel.TabIndex = 4;
			this.btCancel.Text = "Abbrechen";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.dtbFirstPage);
			this.groupBox1.Controls.Add(this.dtbLastPage);
			this.groupBox1.Controls.Add(this.rbCurrPage);
			this.groupBox1.Controls.Add(this.rbAlles);
			this.groupBox1.Controls.Add(this.rbVonBis);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(8, 90);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(268, 82);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Druckbereich";
			// 
			// dtbFirstPage
			// 
			this.dtbFirstPage.BackColor = System.Drawing.SystemColors.Window;
			this.dtbFirstPage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbFirstPage.Format = "F0";
			this.dtbFirstPage.Location = new System.Drawing.Point(118, 54);
			this.dtbFirstPage.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.dtbFirstPage.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.dtbFirstPage.Name = "dtbFirstPage";
			this.dtbFirstPage.Size = new System.Drawing.Size(40, 21);
			this.dtbFirstPage.TabIndex = 2;
			this.dtbFirstPage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// dtbLastPage
			// 
			this.dtbLastPage.BackColor = System.Drawing.SystemColors.Window;
			this.dtbLastPage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbLastPage.Format = "F0";
			this.dtbLastPage.Location = new System.Drawing.Point(199, 54);
			this.dtbLastPage.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.dtbLastPage.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.dtbLastPage.Name = "dtbLastPage";
			this.dtbLastPage.Size = new System.Drawing.Size(40, 21);
			this.dtbLastPage.TabIndex = 3;
			this.dtbLastPage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// rbCurrPage
			// 
			this.rbCurrPage.AutoSize = true;
			this.rbCurrPage.Location = new System.Drawing.Point(16, 35);
			this.rbCurrPage.Name = "rbCurrPage";
			this.rbCurrPage.Size = new System.Drawing.Size(99, 19);
			this.rbCurrPage.TabIndex = 4;
			this.rbCurrPage.Text = "Aktuelle Seite";
			// 
			// rbAlles
			// 
			this.rbAlles.AutoSize = true;
			this.rbAlles.Checked = true;
			this.rbAlles.Location = new System.Drawing.Point(16, 15);
			this.rbAlles.Name = "rbAlles";
			this.rbAlles.Size = new System.Drawing.Size(83, 19);
			this.rbAlles.TabIndex = 0;
			this.rbAlles.TabStop = true;
			this.rbAlles.Text = "Alle Seiten";
			// 
			// rbVonBis
			// 
			this.rbVonBis.AutoSize = true;
			this.rbVonBis.Location = new System.Drawing.Point(16, 55);
			this.rbVonBis.Name = "rbVonBis";
			this.rbVonBis.Size = new System.Drawing.Size(82, 19);
			this.rbVonBis.TabIndex = 1;
			this.rbVonBis.Text = "Seiten von";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(159, 57);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(39, 18);
			this.label2.TabIndex = 3;
			this.label2.Text = "bis";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbDruckerName
			// 
			this.lbDruckerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbDruckerName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbDruckerName.Location = new System.Drawing.Point(8, 8);
			this.lbDruckerName.Name = "lbDruckerName";
			this.lbDruckerName.Size = new System.Drawing.Size(268, 25);
			this.lbDruckerName.TabIndex = 0;
			this.lbDruckerName.Text = "Druckername";
			this.lbDruckerName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.nudExemplare);
			this.groupBox2.Controls.Add(this.ckbSortieren);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(8, 36);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(268, 52);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Exemplare";
			// 
			// ckbSortieren
			// 
			this.ckbSortieren.Checked = true;
			this.ckbSortieren.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbSortieren.Location = new System.Drawing.Point(163, 21);
			this.ckbSortieren.Name = "ckbSortieren";
			this.ckbSortieren.Size = new System.Drawing.Size(100, 21);
			this.ckbSortieren.TabIndex = 1;
			this.ckbSortieren.Text = "Sortieren";
			// 
			// gbFax
			// 
			this.gbFax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbFax.Controls.Add(this.laFaxnummer);
			this.gbFax.Controls.Add(this.tbFaxnummer);
			this.gbFax.Location = new System.Drawing.Point(8, 174);
			this.gbFax.Name = "gbFax";
			this.gbFax.Size = new System.Drawing.Size(268, 51);
			this.gbFax.TabIndex = 6;
			this.gbFax.TabStop = false;
			this.gbFax.Visible = false;
			// 
			// laFaxnummer
			// 
			this.laFaxnummer.AutoSize = true;
			this.laFaxnummer.Location = new System.Drawing.Point(7, 23);
			this.laFaxnummer.Name = "laFaxnummer";
			this.laFaxnummer.Size = new System.Drawing.Size(73, 15);
			this.laFaxnummer.TabIndex = 1;
			this.laFaxnummer.Text = "Faxnummer";
			this.laFaxnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbFaxnummer
			// 
			this.tbFaxnummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFaxnummer.Location = new System.Drawing.Point(86, 20);
			this.tbFaxnummer.Name = "tbFaxnummer";
			this.tbFaxnummer.Size = new System.Drawing.Size(174, 21);
			this.tbFaxnummer.TabIndex = 0;
			// 
			// FormularDruck
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(284, 266);
			this.Controls.Add(this.gbFax);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.lbDruckerName);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOK);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(520, 300);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 250);
			this.Name = "FormularDruck";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Drucken";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormularDruck_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.nudExemplare)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.gbFax.ResumeLayout(false);
			this.gbFax.PerformLayout();
			this.ResumeLayout(false);

		}
	}
	#endregion
}
