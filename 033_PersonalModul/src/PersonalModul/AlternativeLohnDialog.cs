/*
 * Shows and edits one row of an employee's alternative wage rates: wage cost, factor, billed
 * price, a remark, and a type chosen from two translated entries in a combo box. Two constructors
 * take a Personal and bind the dialog to its AlternativeLohnkostenTabelle; the one that also takes
 * an ID first fills the controls from the row with that aLohnkostenID. The caller then calls
 * DatenZuweisen to add a new row or DatenUpdate to write back into the matching row, and each of
 * them ends with the table's Update. If no user is logged in, the constructors stop right after
 * building the controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul
{
	/// <summary>
	/// Zusammenfassung für AlternativeLohnDialog.
	/// </summary>    
	public class AlternativeLohnDialog : ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLohnkosten;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbVerechnung;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbFaktor;
		private GroupBox groupBox1;
		private ZephirDataTable zdt;
		private Personal aktPersonal;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkung;
		/// <summary>
		/// Translated once per dialog instance; their order in the combo box sets the numbers
		/// stored as eTyp.
		/// </summary>
		string Mehrarbeit = Sprachtools.Translate("Mehrarbeit");
		string Unterbelastung = Sprachtools.Translate("Unterauslastung");
		/// <summary>
		/// Stays 0 unless the ID constructor finds a matching row, and DatenUpdate writes only to
		/// rows whose aLohnkostenID equals this value.
		/// </summary>
		int aLKID = 0;

		public AlternativeLohnDialog()
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();			
			// Without a current user, the combo box stays empty and no other setup runs.
			if(WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// Adding order fixes the stored type: index 0 is the overtime entry and index 1 the
			// underload entry, because eTyp is saved as SelectedIndex.
			this.cobTyp.Items.Add(Mehrarbeit);
			this.cobTyp.Items.Add(Unterbelastung);
		    this.cobTyp.SelectedIndex = 0;
			this.tbLohnkosten.Focus();
			this.OkButton.Text = Sprachtools.Translate("Hinzufügen");
			// Widening by 20 and moving left by 20 keeps the button's right edge in place, so the
			// longer "add" caption fits.
			this.OkButton.Width +=20;
			this.OkButton.Left-=20;
		}
		public AlternativeLohnDialog(Personal Personal,int ID)
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			if(WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			aktPersonal = Personal;
			this.cobTyp.Items.Add(Mehrarbeit);
			this.cobTyp.Items.Add(Unterbelastung);
			this.cobTyp.SelectedIndex = 0;
			zdt = aktPersonal.AlternativeLohnkostenTabelle;
			// The loop has no break, so if several rows match, the last one fills the controls; if
			// none match, the fields keep their defaults and aLKID stays 0.
			foreach (ZephirDataRow zdr in zdt)
			{
				if (zdr.GetInt32("aLohnkostenID") == ID)
				{
					aLKID = ID;
                    // The stored type number is used directly as the combo index, so it must be 0
                    // or 1.
                    cobTyp.SelectedIndex = zdr.GetInt32("etyp");
                    tbLohnkosten.Text    = zdr.GetDecimal("fpLohnkosten").ToString();
                    tbFaktor.Text = zdr.GetDecimal("fpVKFaktor").ToString();
                    tbVerechnung.Text    = zdr.GetDecimal("fpVKPreis").ToString();
                    tbBemerkung.Text     = zdr.GetString ("aBezeichnung").ToString();
				}
			}
			this.tbLohnkosten.Focus();
		}
		public AlternativeLohnDialog(Personal Personal)
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			if(WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			aktPersonal = Personal;
			this.cobTyp.Items.Add(Mehrarbeit);
			this.cobTyp.Items.Add(Unterbelastung);
			this.cobTyp.SelectedIndex = 0;
			zdt = aktPersonal.AlternativeLohnkostenTabelle;
			this.tbLohnkosten.Focus();
			this.OkButton.Text = Sprachtools.Translate("Hinzufügen");
			this.OkButton.Width +=20;
			this.OkButton.Left-=20;
			
		}
		/// <summary>
		/// Copies the control values into the row loaded by the ID constructor, again setting
		/// PersID to the current employee.
		/// </summary>
		public void DatenUpdate()
		{
			foreach(ZephirDataRow zdr in zdt)
			{
				if(zdr.GetInt32("aLohnkostenID") == aLKID)
				{
					zdr["PersID"] = aktPersonal.ID;
					zdr["fpVKFaktor"] = this.tbFaktor.Value;
					zdr["fpVKPreis"] = this.tbVerechnung.Value;
					zdr["fpLohnkosten"] = this.tbLohnkosten.Value;
					zdr["aBezeichnung"]= this.tbBemerkung.Text;
					zdr["eTyp"]=this.cobTyp.SelectedIndex;
				}
			}
			// Update runs even when no row matched aLKID, and in that case it writes nothing from
			// this dialog.
			zdt.Update();
		}

		public void DatenZuweisen()
		{
			// Adds a fresh row to the bound table; this needs a constructor that took a Personal,
			// because only those set zdt and aktPersonal.
			ZephirDataRow zdr = zdt.AddDataRow();
			zdr["PersID"] = aktPersonal.ID;
			zdr["fpVKFaktor"] = this.tbFaktor.Value;
			zdr["fpVKPreis"] = this.tbVerechnung.Value;
			zdr["fpLohnkosten"] = this.tbLohnkosten.Value;
			zdr["aBezeichnung"]= this.tbBemerkung.Text;
			zdr["eTyp"]=this.cobTyp.SelectedIndex;
			zdt.Update();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components is only disposed when the designer created it.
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
			this.tbLohnkosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbVerechnung = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbFaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			
			this.cobTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBemerkung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbLohnkosten
			// 
			this.tbLohnkosten.BackColor = System.Drawing.SystemColors.Window;
			this.tbLohnkosten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLohnkosten.Location = new System.Drawing.Point(115, 17);
			this.tbLohnkosten.MaxValue = 9999999999999M;
			this.tbLohnkosten.MinValue = -9999999999999M;
			this.tbLohnkosten.Name = "tbLohnkosten";
			this.tbLohnkosten.Size = new System.Drawing.Size(135, 21);
			this.tbLohnkosten.TabIndex = 0;
			this.tbLohnkosten.Value = new decimal(new int[] {
																0,
																0,
																0,
																131072});
			// 
			// tbVerechnung
			// 
			this.tbVerechnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbVerechnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVerechnung.Location = new System.Drawing.Point(115, 86);
			this.tbVerechnung.MaxValue = 9999999999999M;
			this.tbVerechnung.MinValue = -9999999999999M;
			this.tbVerechnung.Name = "tbVerechnung";
			this.tbVerechnung.Size = new System.Drawing.Size(135, 21);
			this.tbVerechnung.TabIndex = 2;
			this.tbVerechnung.Value = new decimal(new int[] {
																0,
																0,
																0,
																131072});
			// 
			// tbFaktor
			// 
			this.tbFaktor.BackColor = System.Drawing.SystemColors.Window;
			this.tbFaktor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFaktor.Location = new System.Drawing.Point(115, 52);
			this.tbFaktor.MaxValue = 9999999999999M;
			this.tbFaktor.MinValue = -9999999999999M;
			this.tbFaktor.Name = "tbFaktor";
			this.tbFaktor.Size = new System.Drawing.Size(135, 21);
			this.tbFaktor.TabIndex = 1;
			this.tbFaktor.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   131072});
			// 
			// cobTyp
			// 
			this.cobTyp.Location = new System.Drawing.Point(355, 17);
			this.cobTyp.Name = "cobTyp";
			this.cobTyp.Size = new System.Drawing.Size(355, 23);
			this.cobTyp.TabIndex = 3;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbBemerkung);
			this.groupBox1.Controls.Add(this.tbLohnkosten);
			this.groupBox1.Controls.Add(this.tbVerechnung);
			this.groupBox1.Controls.Add(this.tbFaktor);
			this.groupBox1.Controls.Add(this.cobTyp);
			this.groupBox1.Location = new System.Drawing.Point(4, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(715, 121);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(269, 52);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(81, 21);
			this.label5.TabIndex = 9;
			this.label5.Text = "Bemerkung";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(269, 17);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(38, 21);
			this.label4.TabIndex = 8;
			this.label4.Text = "Typ";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(10, 86);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(86, 21);
			this.label3.TabIndex = 7;
			this.label3.Text = "Verrechnung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 21);
			this.label2.TabIndex = 6;
			this.label2.Text = "Faktor";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 21);
			this.label1.TabIndex = 5;
			this.label1.Text = "Lohnkosten";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBemerkung
			// 
			this.tbBemerkung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkung.Location = new System.Drawing.Point(355, 52);
			this.tbBemerkung.Name = "tbBemerkung";
			this.tbBemerkung.Size = new System.Drawing.Size(355, 21);
			this.tbBemerkung.TabIndex = 4;
			// 
			// AlternativeLohnDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = null;
			this.ClientSize = new System.Drawing.Size(722, 163);
			this.Controls.Add(this.groupBox1);
			this.Name = "AlternativeLohnDialog";
			this.Text = "Alternativer Lohnsatz";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
