/*
 * A dialog edits a unit-conversion object between a purchase (EK) unit and a sales (VK) unit. The
 * constructor loads the object's values into the controls, but only when a current user exists.
 * The direction button flips a flag on the object itself. OK validates all controls before writing
 * the fields back. Any other close puts back the flag value saved at load. A label showing the
 * resulting equation is rebuilt whenever a unit or the factor changes, and after each flip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul.Suche;
using WindowsControlLibrary.SpecialControls;

namespace ArtikelModul
{
	public class EinheitenUmrechnungDlg : FenvitoDialog
	{
		private Einheitenumrechnung umrechnung;
		private bool bFaktorVkZuEkAlt;
		private System.ComponentModel.IContainer components;
		private FenvitoLabel label1;
		private FenvitoLabel label2;
		private FenvitoLabel label3;
		private FenvitoLabel label4;
		private FenvitoLabel label5;
		private EditableComboBox cobEinheitEK;
		private EditableComboBox cobEinheitVK;
		private DecimalTextBox tbEKPreisPro;
		private DecimalTextBox tbVKPreisPro;
		private DecimalTextBox tbUmrechnungsFaktor;
		private System.Windows.Forms.GroupBox groupBox1;
		private FenvitoLabel label6;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoLabel laFaktorgleichung;
		private FenvitoButton buFaktorEkVkBezugÄndern;
	
		public EinheitenUmrechnungDlg(Einheitenumrechnung umrechnung)
		{
			InitializeComponent();
			// Without a user the combos get no database content and the conversion object is not
			// kept, so every later handler finds it null.
			if(null == User.Current)
				return;
			TextBoxenFormatieren();
			cobEinheitEK.SetContent("einheitEK", User.Current.Datenbankverbindung, "einheit", "EinheitID", "aBez");
			cobEinheitVK.SetContent("einheitVK", User.Current.Datenbankverbindung, "einheit", "EinheitID", "aBez");
			this.umrechnung = umrechnung;
			// Saved because the toggle button writes the flag onto the object immediately, long
			// before the user confirms.
			bFaktorVkZuEkAlt = umrechnung.bFaktorVkZuEk;
			tbBezeichnung.Text = umrechnung.Bez;
			tbUmrechnungsFaktor.Value  = umrechnung.FaktorEkZuVKZurAnzeige;
			tbEKPreisPro.Value = umrechnung.MengeEK;
			tbVKPreisPro.Value = umrechnung.MengeVK;
			cobEinheitEK.Text = umrechnung.EinheitEK;
			cobEinheitVK.Text = umrechnung.EinheitVK;
			ActiveControl = tbBezeichnung;
		}

		/// <summary>
		/// Runs before any values are loaded, so the two quantities and the factor are required and
		/// nonzero from the start.
		/// </summary>
		void TextBoxenFormatieren() {
			tbEKPreisPro.AllowEmpty = false;
			tbEKPreisPro.AllowZero = false;
			tbVKPreisPro.AllowEmpty = false;
			tbVKPreisPro.AllowZero = false;
			tbUmrechnungsFaktor.AllowEmpty = false;
			tbUmrechnungsFaktor.AllowZero = false;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Validation runs only for OK. Setting e.Cancel keeps the dialog open on the invalid
			// input, and Cancel closes without checking.
			if(DialogResult == System.Windows.Forms.DialogResult.OK && !ValidateAllControls(this)) {
				e.Cancel = true;
				return;
			}
			base.OnClosing (e);
		}
		
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);
			// Cancel leaves the object untouched; a direction swap made with the button is
			// reverted then.
			if(System.Windows.Forms.DialogResult.OK == DialogResult) { 
				umrechnung.Bez = tbBezeichnung.Text;
				umrechnung.FaktorEkZuVK = tbUmrechnungsFaktor.Value;
				umrechnung.MengeEK = tbEKPreisPro.Value;
				umrechnung.MengeVK = tbVKPreisPro.Value;
				umrechnung.EinheitEK = cobEinheitEK.Text;
				umrechnung.EinheitVK = cobEinheitVK.Text;
			}
			else if(null != umrechnung) {
				umrechnung.bFaktorVkZuEk = bFaktorVkZuEkAlt;
			}
		}

		private void faktorgleichung_ContentChanged(object sender, EventArgs e)
		{
			// The designer wires this handler to ContentChanged, so it can fire before the object
			// is assigned, or when the constructor returned early.
			if(null == umrechnung)
				return;
			// With EK unit "Karton", VK unit "Stück" and the flag false, this gives "1 Karton
			// entspricht <factor> Stück". With the flag true the two units swap places.
			laFaktorgleichung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("1 {0} entspricht {1} {2}", umrechnung.bFaktorVkZuEk ? cobEinheitVK.Text : cobEinheitEK.Text, tbUmrechnungsFaktor.Text, umrechnung.bFaktorVkZuEk ? cobEinheitEK.Text : cobEinheitVK.Text);
			// Blue marks the reversed direction, so a flip stays visible even though the factor
			// value itself is unchanged.
			laFaktorgleichung.ForeColor = umrechnung.bFaktorVkZuEk ? Color.Blue : Color.Black;
		}

		private void buFaktorEkVkBezugÄndern_Click(object sender, EventArgs e)
		{
			// Clicks are ignored while the button is disabled or protected, or without an object,
			// so the flag is never flipped in those states.
			if(!buFaktorEkVkBezugÄndern.Enabled || buFaktorEkVkBezugÄndern.Protected || umrechnung == null)
				return;
			umrechnung.bFaktorVkZuEk = !umrechnung.bFaktorVkZuEk;
			faktorgleichung_ContentChanged(this, EventArgs.Empty);/* Label muss neu beschriftet werden.*/
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.cobEinheitEK = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.cobEinheitVK = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbEKPreisPro = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbVKPreisPro = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbUmrechnungsFaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buFaktorEkVkBezugÄndern = new WindowsControlLibrary.FenvitoButton();
			this.laFaktorgleichung = new WindowsControlLibrary.FenvitoLabel();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cobEinheitEK
			// 
			this.cobEinheitEK.IsReadOnly = false;
			this.cobEinheitEK.Location = new System.Drawing.Point(120, 64);
			this.cobEinheitEK.Name = "cobEinheitEK";
			this.cobEinheitEK.Size = new System.Drawing.Size(112, 23);
			this.cobEinheitEK.Sorted = true;
			this.cobEinheitEK.TabIndex = 4;
			this.cobEinheitEK.ContentChanged += new System.EventHandler(this.faktorgleichung_ContentChanged);
			// 
			// cobEinheitVK
			// 
			this.cobEinheitVK.IsReadOnly = false;
			this.cobEinheitVK.Location = new System.Drawing.Point(120, 128);
			this.cobEinheitVK.Name = "cobEinheitVK";
			this.cobEinheitVK.Size = new System.Drawing.Size(112, 23);
			this.cobEinheitVK.Sorted = true;
			this.cobEinheitVK.TabIndex = 8;
			this.cobEinheitVK.ContentChanged += new System.EventHandler(this.faktorgleichung_ContentChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Einheit EK";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "EK-Preis pro";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEKPreisPro
			// 
			this.tbEKPreisPro.BackColor = System.Drawing.SystemColors.Window;
			this.tbEKPreisPro.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEKPreisPro.Format = "n4";
			this.tbEKPreisPro.Location = new System.Drawing.Point(120, 96);
			this.tbEKPreisPro.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.tbEKPreisPro.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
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
			this.tbVKPreisPro.Location = new System.Drawing.Point(120, 160);
			this.tbVKPreisPro.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.tbVKPreisPro.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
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
			this.tbUmrechnungsFaktor.Location = new System.Drawing.Point(120, 192);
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
			this.label3.Location = new System.Drawing.Point(16, 160);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 23);
			this.label3.TabIndex = 9;
			this.label3.Text = "VK-Preis pro";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 23);
			this.label4.TabIndex = 7;
			this.label4.Text = "Einheit VK";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 192);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 23);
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
			this.groupBox1.Controls.Add(this.cobEinheitVK);
			this.groupBox1.Controls.Add(this.cobEinheitEK);
			this.groupBox1.Controls.Add(this.tbUmrechnungsFaktor);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.tbVKPreisPro);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(434, 263);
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
			this.laFaktorgleichung.Location = new System.Drawing.Point(120, 224);
			this.laFaktorgleichung.Name = "laFaktorgleichung";
			this.laFaktorgleichung.Size = new System.Drawing.Size(304, 23);
			this.laFaktorgleichung.TabIndex = 12;
			this.laFaktorgleichung.Text = "<faktorgleichung>";
			this.laFaktorgleichung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			// EinheitenUmrechnungDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(434, 303);
			this.Controls.Add(this.groupBox1);
			this.Name = "EinheitenUmrechnungDlg";
			this.Text = "Einheitenumrechnung";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
