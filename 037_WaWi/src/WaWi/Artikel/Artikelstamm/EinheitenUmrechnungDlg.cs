/*
 * Edits an Einheitenumrechnung object in a modal dialog. The constructor copies the object's
 * description, quantities, units and factor into the controls. Changes to either unit picker or
 * the factor box refresh a label that states the conversion as a sentence. The direction button
 * flips the object's bFaktorLagerZuEk flag at once. On close, OK first has to pass validation in
 * OnClosing, then OnClosed writes the control values back; any other result only restores the flag
 * saved at construction.
 */
namespace WaWi.Artikel.Artikelstamm
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using DatabaseLibrary;
	using WindowsControlLibrary.BaseControls;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.SpecialControls.Einheiten;
	using WindowsControlLibrary.SpecialControls;
	using WindowsControlLibrary.Globalization;

	public class EinheitenUmrechnungDlg : ZephirDialog
	{
		/// <summary>
		/// The object being edited; it stays null when the constructor returns early for lack of a
		/// current user, which is why the handlers test it.
		/// </summary>
		private Einheitenumrechnung umrechnung;
		/// <summary>
		/// Flag value at opening; the toggle button writes straight into umrechnung, so OnClosed
		/// needs this copy to undo the toggle on cancel.
		/// </summary>
		private bool bFaktorLagerZuEkAlt;
		private System.ComponentModel.IContainer components;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private ZephirLabel label3;
		private ZephirLabel label4;
		private ZephirLabel label5;

		private EinheitenPicker2 ucEinheitEK;
		private EinheitenPicker2 ucEinheitVK;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEKPreisPro;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbVKPreisPro;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbUmrechnungsFaktor;
		private System.Windows.Forms.GroupBox groupBox1;
		private ZephirLabel label6;
		private ZephirTextBox tbBezeichnung;
		private ZephirLabel laFaktorgleichung;
		private ZephirButton buFaktorEkVkBezugÄndern;


		public EinheitenUmrechnungDlg(Einheitenumrechnung Umrechnung)
			: base()
		{
			InitializeComponent();

            // Without a logged-in user the dialog keeps its designer defaults and umrechnung is
            // never assigned.
            if (User.Current == null) return;
            TextBoxenFormatieren();

			umrechnung = Umrechnung;
			bFaktorLagerZuEkAlt = umrechnung.bFaktorLagerZuEk;
            tbBezeichnung.Text = umrechnung.Bez;
			tbEKPreisPro.Value = umrechnung.MengeEK;
			tbVKPreisPro.Value = umrechnung.MengeVK;
            ucEinheitEK.SetzeEinheit(umrechnung.EinheitEK);
			ucEinheitVK.SetzeEinheit(umrechnung.EinheitVK);
			// The box is loaded from the display value of the factor, and OnClosed stores the box
			// value into FaktorEkZuLager.
			tbUmrechnungsFaktor.Value = umrechnung.FaktorEkZuLagerZurAnzeige;
            ActiveControl = tbBezeichnung;
		}


        /// <summary>
        /// Rejects empty and zero input in the two quantity boxes and in the factor box.
        /// </summary>
        private void TextBoxenFormatieren()
        {
            tbEKPreisPro.AllowEmpty = false;
            tbEKPreisPro.AllowZero = false;
            tbVKPreisPro.AllowEmpty = false;
            tbVKPreisPro.AllowZero = false;
            tbUmrechnungsFaktor.AllowEmpty = false;
            tbUmrechnungsFaktor.AllowZero = false;
        }

        private void buFaktorEkVkBezugÄndern_Click(object sender, System.EventArgs e)
		{
			// Clicks are ignored while the button is disabled or protected, or when no object was
			// loaded.
			if (!buFaktorEkVkBezugÄndern.Enabled || buFaktorEkVkBezugÄndern.Protected || umrechnung == null) return;
			umrechnung.bFaktorLagerZuEk = !umrechnung.bFaktorLagerZuEk;
            // Toggling raises no ContentChanged, so the label is refreshed by calling the handler
            // directly.
            faktorgleichung_ContentChanged(this, EventArgs.Empty);
        }

		private void faktorgleichung_ContentChanged(object sender, EventArgs e)
		{
            if (umrechnung == null) return;
			// With the flag set, the two units swap places in the sentence: EK unit Karton, VK
			// unit Stück and factor 12 give "1 Karton entspricht 12 Stück", or "1 Stück entspricht
			// 12 Karton" when reversed.
			EinheitenPicker2 einheitEk = umrechnung.bFaktorLagerZuEk ? ucEinheitVK : ucEinheitEK;
			EinheitenPicker2 einheitVk = umrechnung.bFaktorLagerZuEk ? ucEinheitEK : ucEinheitVK;
            laFaktorgleichung.Text = Sprachtools.Translate(
				"1 {0} entspricht {1} {2}",
				einheitEk.WaWiEinheit.Bezeichnung, tbUmrechnungsFaktor.Text, einheitVk.WaWiEinheit.Bezeichnung);
			// Blue text marks the reversed direction.
			laFaktorgleichung.ForeColor = umrechnung.bFaktorLagerZuEk ? Color.Blue : Color.Black;
		}


		/// <summary>
		/// Writes back after the base close, and only on OK; cancelling leaves the object untouched
		/// and resets a direction flag already toggled by the button.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			if (DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				umrechnung.Bez = tbBezeichnung.Text;
				umrechnung.MengeEK = tbEKPreisPro.Value;
				umrechnung.MengeVK = tbVKPreisPro.Value;
				umrechnung.EinheitEK = ucEinheitEK.WaWiEinheit;
				umrechnung.EinheitVK = ucEinheitVK.WaWiEinheit;
				umrechnung.FaktorEkZuLager = tbUmrechnungsFaktor.Value;
			}
			else if (umrechnung != null)
				umrechnung.bFaktorLagerZuEk = bFaktorLagerZuEkAlt;
		}


		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// A failed validation on OK cancels the close, so the dialog stays open and
			// base.OnClosing is skipped.
			if (DialogResult == System.Windows.Forms.DialogResult.OK && !ValidateAllControls(this))
			{
                e.Cancel = true;
				return;
			}
			base.OnClosing(e);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ucEinheitEK = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2();
			this.ucEinheitVK = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEKPreisPro = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbVKPreisPro = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbUmrechnungsFaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buFaktorEkVkBezugÄndern = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.laFaktorgleichung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(348, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(260, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 260);
            this.buttonPanel.Size = new System.Drawing.Size(434, 40);
            // 
            // ucEinheitEK
            // 
            this.ucEinheitEK.Location = new System.Drawing.Point(120, 54);
            this.ucEinheitEK.Name = "ucEinheitEK";
            this.ucEinheitEK.Size = new System.Drawing.Size(112, 21);
            this.ucEinheitEK.TabIndex = 4;
            this.ucEinheitEK.ContentChanged += new System.EventHandler(this.faktorgleichung_ContentChanged);
            // 
            // ucEinheitVK
            // 
            this.ucEinheitVK.Location = new System.Drawing.Point(120, 118);
            this.ucEinheitVK.Name = "ucEinheitVK";
            this.ucEinheitVK.Size = new System.Drawing.Size(112, 21);
            this.ucEinheitVK.TabIndex = 8;
            this.ucEinheitVK.ContentChanged += new System.EventHandler(this.faktorgleichung_ContentChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "Einheit EK";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 21);
            this.label2.TabIndex = 5;
            this.label2.Text = "EK-Preis pro";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEKPreisPro
            // 
            this.tbEKPreisPro.BackColor = System.Drawing.SystemColors.Window;
            this.tbEKPreisPro.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEKPreisPro.Format = "n4";
            this.tbEKPreisPro.Location = new System.Drawing.Point(120, 86);
            this.tbEKPreisPro.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbEKPreisPro.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbEKPreisPro.Name = "tbEKPreisPro";
            this.tbEKPreisPro.Size = new System.Drawing.Size(112, 21);
            this.tbEKPreisPro.TabIndex = 6;
            this.tbEKPreisPro.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // tbVKPreisPro
            // 
            this.tbVKPreisPro.BackColor = System.Drawing.SystemColors.Window;
            this.tbVKPreisPro.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVKPreisPro.Format = "n4";
            this.tbVKPreisPro.Location = new System.Drawing.Point(120, 150);
            this.tbVKPreisPro.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbVKPreisPro.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbVKPreisPro.Name = "tbVKPreisPro";
            this.tbVKPreisPro.Size = new System.Drawing.Size(112, 21);
            this.tbVKPreisPro.TabIndex = 10;
            this.tbVKPreisPro.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // tbUmrechnungsFaktor
            // 
            this.tbUmrechnungsFaktor.BackColor = System.Drawing.SystemColors.Window;
            this.tbUmrechnungsFaktor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbUmrechnungsFaktor.Format = "n4";
            this.tbUmrechnungsFaktor.Location = new System.Drawing.Point(120, 182);
            this.tbUmrechnungsFaktor.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbUmrechnungsFaktor.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbUmrechnungsFaktor.Name = "tbUmrechnungsFaktor";
            this.tbUmrechnungsFaktor.Size = new System.Drawing.Size(112, 21);
            this.tbUmrechnungsFaktor.TabIndex = 0;
            this.tbUmrechnungsFaktor.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbUmrechnungsFaktor.ContentChanged += new System.EventHandler(this.faktorgleichung_ContentChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 150);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 21);
            this.label3.TabIndex = 9;
            this.label3.Text = "VK-Preis pro";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 118);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 21);
            this.label4.TabIndex = 7;
            this.label4.Text = "Einheit VK";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 182);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 21);
            this.label5.TabIndex = 11;
            this.label5.Text = "Faktor";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buFaktorEkVkBezugÄndern);
            this.groupBox1.Controls.Add(this.laFaktorgleichung);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.tbEKPreisPro);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ucEinheitVK);
            this.groupBox1.Controls.Add(this.ucEinheitEK);
            this.groupBox1.Controls.Add(this.tbUmrechnungsFaktor);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbVKPreisPro);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(434, 260);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // buFaktorEkVkBezugÄndern
            // 
            this.buFaktorEkVkBezugÄndern.Location = new System.Drawing.Point(19, 224);
            this.buFaktorEkVkBezugÄndern.Name = "buFaktorEkVkBezugÄndern";
            this.buFaktorEkVkBezugÄndern.Size = new System.Drawing.Size(75, 23);
            this.buFaktorEkVkBezugÄndern.TabIndex = 13;
            this.buFaktorEkVkBezugÄndern.Text = "< >";
            this.toolTip.SetToolTip(this.buFaktorEkVkBezugÄndern, "Ändert den Bezug bei der Einheitenumrechnung für Einkauf und Verkauf");
            this.buFaktorEkVkBezugÄndern.UseVisualStyleBackColor = true;
            this.buFaktorEkVkBezugÄndern.Click += new System.EventHandler(this.buFaktorEkVkBezugÄndern_Click);
            // 
            // laFaktorgleichung
            // 
            this.laFaktorgleichung.Location = new System.Drawing.Point(120, 214);
            this.laFaktorgleichung.Name = "laFaktorgleichung";
            this.laFaktorgleichung.Size = new System.Drawing.Size(304, 42);
            this.laFaktorgleichung.TabIndex = 12;
            this.laFaktorgleichung.Text = "<faktorgleichung>";
            this.laFaktorgleichung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(120, 22);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(288, 21);
            this.tbBezeichnung.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 21);
            this.label6.TabIndex = 1;
            this.label6.Text = "Bezeichnung";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EinheitenUmrechnungDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(434, 300);
            this.Controls.Add(this.groupBox1);
            this.Name = "EinheitenUmrechnungDlg";
            this.Text = "Einheitenumrechnung";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
