/*
 * Lets the user edit a Gebindedefinition and writes the values back only when the dialog closes
 * with OK. The constructor copies the definition into the controls, and cbArtikel decides whether
 * the definition is bound to the given Artikel. On an OK close, OnClosing first runs the control
 * validation and then Validierung, and cancels the close if either fails. OnClosed therefore
 * copies values back only after both checks have passed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Gebindeverwaltung
{
	/// <summary>
	/// Dialog zum Bearbeiten einer Gebindedefinition.
	/// </summary>
	public class GebindedefinitionenEditDialog : ZephirDialog
	{
		/// <summary>
		/// OnClosed writes the edited values into this object; nothing is written while the dialog
		/// is open.
		/// </summary>
		private Gebindedefinition gebindedefinition;
		/// <summary>
		/// Supplies the ID stored as VariantenID, the VKeinheit shown as Lagereinheit, and the
		/// BasisArtikel whose EKEinheit Validierung compares against.
		/// </summary>
		private WaWi.Artikel.Artikelstamm.Artikel artikel;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobEinheitGebinde;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEKPreisPro;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbVKPreisPro;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;

		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbArtikel;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbÜbermenge;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKapazität;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private GebindeträgerPicker ucGebindeträgerPicker;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobLagereinheit;

		public GebindedefinitionenEditDialog(Gebindedefinition Gebindedefinition, WaWi.Artikel.Artikelstamm.Artikel Artikel)
		{
			InitializeComponent();

			// Without a current user the constructor returns before loading anything, leaving
			// gebindedefinition and artikel unset.
			if (User.Current == null) return;

			TextBoxenFormatieren();

			// Auswahlboxen init
			cobEinheitGebinde.SetContent("einheitGebinde", User.Current.Datenbankverbindung, "einheit", "EinheitID", "aBez");

			this.gebindedefinition = Gebindedefinition;
			this.artikel = Artikel;
			ucGebindeträgerPicker.Stammartikel = Artikel;

			tbBezeichnung.Text = gebindedefinition.Bez;
			tbEKPreisPro.Value = gebindedefinition.MengeEK;
			tbVKPreisPro.Value = gebindedefinition.MengeVK;
			cobEinheitGebinde.Text = gebindedefinition.EinheitGebindeStück;
			tbKapazität.Value = gebindedefinition.Kapazität;
			cbÜbermenge.Checked = gebindedefinition.Übermenge;
			// A VariantenID above 0 marks an Artikel-bound definition; turning Checked to true
			// here fires cbArtikel_CheckedChanged, which fills cobLagereinheit.
			cbArtikel.Checked = gebindedefinition.VariantenID > 0;
			ucGebindeträgerPicker.Gebindeträger = gebindedefinition.Gebindeträger;

			// Its text is set only by cbArtikel_CheckedChanged and is never written back to the
			// definition.
			cobLagereinheit.Protected = true;

			ActiveControl = tbBezeichnung;
		}

		#region TextBoxFormatierung
		private void TextBoxenFormatieren()
		{
			// These flags are set in code, while tbKapazität gets the same two flags in
			// InitializeComponent.
			tbEKPreisPro.AllowEmpty = false;
			tbEKPreisPro.AllowZero = false;

			tbVKPreisPro.AllowEmpty = false;
			tbVKPreisPro.AllowZero = false;
		}
		#endregion

		#region Validierung
		/// <summary>Führt frei programmierbare Validierungen auf Formularebene aus.</summary>
		/// <returns>True wenn die Validierung erfolgreich ist, sonst false.</returns>
		private bool Validierung()
		{
			// A Gebindeträger is only allowed on an Artikel-bound definition; if cbArtikel is
			// unchecked and a carrier is picked, a warning is shown and the dialog stays open.
			if (cbArtikel.Checked == false && ucGebindeträgerPicker.Gebindeträger != null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Gebindeträger darf keiner allgemeingültigen Gebindedefinition zugewiesen werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return false;
			}

			// Einheit des Gebindes darf nicht mit der Einkaufseinheit des Basisartikels übereinstimmen
			if (cbArtikel.Checked == true && cobEinheitGebinde.Text == artikel.BasisArtikel.EKEinheit)
			{
				// Example: if BasisArtikel.EKEinheit is "Stk" and cobEinheitGebinde also shows
				// "Stk", the close is refused; the comparison is exact string equality.
				MessageBox.Show(this, Sprachtools.Translate("Die Einkaufseinheit darf nicht mit der Einkaufseinheit des Basisartikels ({0}) übereinstimmen.", artikel.BasisArtikel.EKEinheit), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Trägt die Vertriebseinheit des Artikel in die Lagereinheit ein bzw. löscht diese.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbArtikel_CheckedChanged(object sender, EventArgs e)
		{
			// Uses the VKeinheit.Bezeichnung of the dialog's artikel; unchecking clears the text.
			if (cbArtikel.Checked == true) cobLagereinheit.Text = this.artikel.VKeinheit.Bezeichnung;
			else cobLagereinheit.Text = "";
		}

		#region OnClosing/OnClosed
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			// Cancel or any other result leaves gebindedefinition unchanged.
			if (this.DialogResult == DialogResult.OK)
			{
				gebindedefinition.Bez = tbBezeichnung.Text;
				gebindedefinition.MengeEK = tbEKPreisPro.Value;
				gebindedefinition.MengeVK = tbVKPreisPro.Value;
				gebindedefinition.EinheitGebindeStück = cobEinheitGebinde.Text;
				gebindedefinition.Kapazität = tbKapazität.Value;
				gebindedefinition.Übermenge = cbÜbermenge.Checked;

				if (cbArtikel.Checked == true)
				{
					// Binding stores the Artikel's ID and the picked carrier; the else branch
					// resets both, so an unbound definition never keeps a Gebindeträger.
					gebindedefinition.VariantenID = this.artikel.ID;
					gebindedefinition.Gebindeträger = ucGebindeträgerPicker.Gebindeträger;
				}
				else
				{
					gebindedefinition.VariantenID = 0;
					gebindedefinition.Gebindeträger = null;
				}
			}
		}

		/// <summary>
		/// Runs before OnClosed; setting e.Cancel keeps the form open and skips base.OnClosing, so
		/// Closing handlers are not raised.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				// FormularValidierung mit VCL
				if (this.ValidateAllControls(this) == false || Validierung() == false)
				{
					e.Cancel = true;
					return;
				}
			}
			base.OnClosing(e);
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components are released only on an explicit Dispose, not from the
			// finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer angelegter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cobEinheitGebinde = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEKPreisPro = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbVKPreisPro = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobLagereinheit = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.ucGebindeträgerPicker = new WaWi.Artikel.Gebindeverwaltung.GebindeträgerPicker();
			this.cbArtikel = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbÜbermenge = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbKapazität = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buttonPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(326, 6);
			this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(238, 6);
			this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 286);
			this.buttonPanel.Size = new System.Drawing.Size(412, 38);
			// 
			// cobEinheitGebinde
			// 
			this.cobEinheitGebinde.Location = new System.Drawing.Point(120, 64);
			this.cobEinheitGebinde.Name = "cobEinheitGebinde";
			this.cobEinheitGebinde.SelectedID = 0;
			this.cobEinheitGebinde.Size = new System.Drawing.Size(112, 23);
			this.cobEinheitGebinde.Sorted = true;
			this.cobEinheitGebinde.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Einheit Gebinde";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "EK-Preis pro";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEKPreisPro
			// 
			this.tbEKPreisPro.BackColor = System.Drawing.SystemColors.Window;
			this.tbEKPreisPro.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbEKPreisPro.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEKPreisPro.Format = "n4";
			this.tbEKPreisPro.Location = new System.Drawing.Point(120, 128);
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
			this.tbVKPreisPro.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbVKPreisPro.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVKPreisPro.Format = "n4";
			this.tbVKPreisPro.Location = new System.Drawing.Point(120, 160);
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
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 160);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 23);
			this.label3.TabIndex = 9;
			this.label3.Text = "VK-Preis pro";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.zephirLabel3);
			this.groupBox1.Controls.Add(this.cobLagereinheit);
			this.groupBox1.Controls.Add(this.ucGebindeträgerPicker);
			this.groupBox1.Controls.Add(this.cbArtikel);
			this.groupBox1.Controls.Add(this.cbÜbermenge);
			this.groupBox1.Controls.Add(this.tbKapazität);
			this.groupBox1.Controls.Add(this.zephirLabel2);
			this.groupBox1.Controls.Add(this.zephirLabel1);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.tbEKPreisPro);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobEinheitGebinde);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.tbVKPreisPro);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(412, 286);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.Location = new System.Drawing.Point(16, 96);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(86, 23);
			this.zephirLabel3.TabIndex = 20;
			this.zephirLabel3.Text = "Lagereinheit";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobLagereinheit
			// 
			this.cobLagereinheit.Location = new System.Drawing.Point(120, 96);
			this.cobLagereinheit.Name = "cobLagereinheit";
			this.cobLagereinheit.SelectedID = 0;
			this.cobLagereinheit.Size = new System.Drawing.Size(112, 23);
			this.cobLagereinheit.Sorted = true;
			this.cobLagereinheit.TabIndex = 21;
			// 
			// ucGebindeträgerPicker
			// 
			this.ucGebindeträgerPicker.Artikelnummer = null;
			this.ucGebindeträgerPicker.Gebindeträger = null;
			this.ucGebindeträgerPicker.GebindeträgerID = 0;
			this.ucGebindeträgerPicker.Location = new System.Drawing.Point(120, 192);
			this.ucGebindeträgerPicker.Name = "ucGebindeträgerPicker";
			this.ucGebindeträgerPicker.Size = new System.Drawing.Size(288, 21);
			this.ucGebindeträgerPicker.Stammartikel = null;
			this.ucGebindeträgerPicker.TabIndex = 19;
			// 
			// cbArtikel
			// 
			this.cbArtikel.Location = new System.Drawing.Point(157, 256);
			this.cbArtikel.Name = "cbArtikel";
			this.cbArtikel.Size = new System.Drawing.Size(113, 19);
			this.cbArtikel.TabIndex = 18;
			this.cbArtikel.Text = "Artikel";
			this.cbArtikel.UseVisualStyleBackColor = true;
			this.cbArtikel.CheckedChanged += new System.EventHandler(this.cbArtikel_CheckedChanged);
			// 
			// cbÜbermenge
			// 
			this.cbÜbermenge.Location = new System.Drawing.Point(16, 256);
			this.cbÜbermenge.Name = "cbÜbermenge";
			this.cbÜbermenge.Size = new System.Drawing.Size(92, 19);
			this.cbÜbermenge.TabIndex = 17;
			this.cbÜbermenge.Text = "Übermenge";
			this.cbÜbermenge.UseVisualStyleBackColor = true;
			// 
			// tbKapazität
			// 
			this.tbKapazität.AllowEmpty = false;
			this.tbKapazität.AllowZero = false;
			this.tbKapazität.BackColor = System.Drawing.SystemColors.Window;
			this.tbKapazität.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbKapazität.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKapazität.Format = "n4";
			this.tbKapazität.Location = new System.Drawing.Point(120, 224);
			this.tbKapazität.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
			this.tbKapazität.MinValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  -2147418112});
			this.tbKapazität.Name = "tbKapazität";
			this.tbKapazität.Size = new System.Drawing.Size(112, 21);
			this.tbKapazität.TabIndex = 16;
			this.tbKapazität.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   262144});
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.AutoSize = true;
			this.zephirLabel2.Location = new System.Drawing.Point(16, 224);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(57, 15);
			this.zephirLabel2.TabIndex = 15;
			this.zephirLabel2.Text = "Kapazität";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(16, 192);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(86, 15);
			this.zephirLabel1.TabIndex = 14;
			this.zephirLabel1.Text = "Gebindeträger";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(120, 32);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(288, 21);
			this.tbBezeichnung.TabIndex = 2;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 32);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 23);
			this.label6.TabIndex = 1;
			this.label6.Text = "Bezeichnung";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// GebindedefinitionenEditDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(412, 324);
			this.Controls.Add(this.groupBox1);
			this.Name = "GebindedefinitionenEditDialog";
			this.Text = "Gebindedefinition";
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
