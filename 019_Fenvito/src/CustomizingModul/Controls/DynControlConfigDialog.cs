/*
 * Lets the user set the tab order and one type-specific limit for a single dynamic control, then
 * stores both on the control and in the DynSynapse table. The constructor reads the control's
 * current settings into the inputs and shows the panel that fits its type. The OK handler checks
 * the inputs, writes the new values back to the control, builds a parameter list and updates the
 * row whose dynSynapseID comes from the control's DynControlTag. Escape and the cancel button
 * close the dialog without writing anything.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using System.Text.RegularExpressions;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;

namespace CustomizingModul.Controls
{
	/// <summary>
	/// Dialog for configuring a dynamic control
	/// </summary>
	public class DynControlConfigDialog : ZephirBaseDialog
	{
		/// <summary>
		/// Control being configured; each handler casts it to the type found by its own chain of is
		/// tests.
		/// </summary>
		private Control control = null;
		private System.ComponentModel.Container components;
		private	WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox1;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirButton zephirButtonOK;
		private WindowsControlLibrary.BaseControls.ZephirButton zephirButtonCancel;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabelTabIndex;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBoxTabIndex;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Panel panelComboBox;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox zephirCheckBoxComboBoxType;

#region Konstruktor
		/// <summary>
		/// The control's Tag must be a DynControlTag, otherwise the cast in the title line throws
		/// InvalidCastException. The first matching is test wins, so the order of the branches
		/// decides which settings a control gets.
		/// </summary>
		public DynControlConfigDialog(Control control)
		{
			InitializeComponent();

			this.control = control;
			
			this.integerTextBoxTabIndex.Text = this.control.TabIndex.ToString();
			if(control is System.Windows.Forms.ComboBox)
			{
				Text = Sprachtools.Translate("ComboBox");

				// The checkbox starts checked in the designer and is cleared only for
				// DropDownList, so checked means the text is editable.
				if(((System.Windows.Forms.ComboBox)control).DropDownStyle == ComboBoxStyle.DropDownList)
					this.zephirCheckBoxComboBoxType.Checked = false;

				this.panelComboBox.Visible = true;
			}
			else if(control is WindowsControlLibrary.SpecialControls.IntegerTextBox)
			{
				this.panel.Visible = true;
				Text = Sprachtools.Translate("IntegerTextBox");

				this.zephirLabel1.Text = Sprachtools.Translate("Anzahl Stellen");
				integerTextBox1.Text = ((WindowsControlLibrary.SpecialControls.IntegerTextBox)this.control).MaxLength.ToString();
				this.zephirLabel2.Visible = false;
				this.integerTextBox2.Visible = false;
			}
			else if(control is WindowsControlLibrary.SpecialControls.DecimalTextBox)
			{
				this.panel.Visible = true;
				// The format string is a letter followed by the number of decimals, as the OK
				// handler writes it ("n" + digits), so "n2" gives 2.
				Int32 nachkomma = Convert.ToInt32(((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).Format.Substring(1));
				Text = Sprachtools.Translate("DecimalTextBox");
				
				this.zephirLabel1.Text = Sprachtools.Translate("Gesamtstellen");
				// Total digits are the characters before the comma in MaxValue plus the decimals.
				// Example: MaxValue 9999,99 with Format "n2" gives IndexOf 4, so "9999" has length
				// 4, and 4 + 2 = 6.
				Int32 gesamtstellen = Convert.ToInt32(((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MaxValue.ToString().Substring(0, ((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MaxValue.ToString().IndexOf(",")).Length) + nachkomma;
				integerTextBox1.Text = gesamtstellen.ToString();

				this.zephirLabel2.Text = Sprachtools.Translate("Nachkommastellen");
				integerTextBox2.Text = nachkomma.ToString();
			}
			else if(control is WindowsControlLibrary.BaseControls.ZephirTextBox)
			{
				this.panel.Visible = true;
				Text = Sprachtools.Translate("TextBox");

				this.zephirLabel1.Text = Sprachtools.Translate("Zeichenanzahl");
				integerTextBox1.Text = ((ZephirTextBox)this.control).MaxLength.ToString();
				this.zephirLabel2.Visible = false;
				this.integerTextBox2.Visible = false;
			}
			else
			{
				// Any other control gets its type name as title with a leading "Zephir" removed in
				// any case, so ZephirCheckBox becomes "CheckBox".
				this.Text = Regex.Replace(this.control.GetType().Name, "^[Zz][Ee][Pp][Hh][Ii][Rr]", "");
			}

			// Appends the DynSynapseID to whichever title the branches above chose.
			this.Text += Sprachtools.Translate(" (ID: {0})", Sprachtools.TranslateVar(((DynControlTag)control.Tag).DynSynapseID.ToString()));
		}
#endregion

		private void zephirButtonOK_Click(object sender, EventArgs e)
		{
			// The ID becomes the key of the database row updated at the end.
			int DynSynapseID = ((DynControlTag)control.Tag).DynSynapseID;
			string sqlStmtConfig = "";

			// The tab index is required for every control type and is checked before any
			// type-specific input.
			if(integerTextBoxTabIndex.Text.Length == 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("TabIndex darf nicht leer sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if(control is WindowsControlLibrary.SpecialControls.IntegerTextBox)
			{
				if(integerTextBox1.Text.Length == 0)
				{
					MessageBox.Show(this, Sprachtools.Translate("Die Stellenanzahl darf nicht leer sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return; 
				}
				
				// Accepts 1 to 11 digits; the entered text is stored as the config value.
				if(this.integerTextBox1.Value > 11 || this.integerTextBox1.Value <= 0)
				{
					MessageBox.Show(this, Sprachtools.Translate("Die Anzahl muss zwischen 1 und 11 liegen"), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				sqlStmtConfig = integerTextBox1.Text;
				
				((WindowsControlLibrary.SpecialControls.IntegerTextBox)this.control).MaxLength = this.integerTextBox1.Value;
			}
			else if(control is WindowsControlLibrary.SpecialControls.DecimalTextBox)
			{
				// The decimal checks run in order and each failure stops the handler, so the first
				// rule broken is the only message shown.
				if(integerTextBox1.Text.Length == 0 || integerTextBox2.Text.Length == 0)
				{
					MessageBox.Show(this, Sprachtools.Translate("Gesamt- und Nachkommastellen dürfen nicht leer sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return; 
				}

				if(this.integerTextBox1.Value <= 0 || this.integerTextBox2.Value <= 0)
				{
					MessageBox.Show(this, Sprachtools.Translate("Gesamt- und Nachkommastellen müssen größer als 0 sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				if(this.integerTextBox1.Value > 18)
				{
					MessageBox.Show(this, Sprachtools.Translate("Es dürfen nicht mehr als 18 Gesamtstellen sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				if(this.integerTextBox2.Value >= this.integerTextBox1.Value)
				{
					MessageBox.Show(this, Sprachtools.Translate("Es müssen mehr Gesamtstellen als Nachkommastellen sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if(this.integerTextBox2.Value > 17)
				{
					MessageBox.Show(this, Sprachtools.Translate("Es dürfen nicht mehr als 17 Nachkommastellen sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Builds the largest value from nines. Example: 6 total and 2 decimals give "9999"
				// and "99", so MaxValue is 9999.99, MinValue is -9999.99 and Format is "n2". The
				// current culture's separator is used so that Convert.ToDecimal parses the string
				// in that same culture.
				string vorkomma = "";
				for(int i = this.integerTextBox1.Value - this.integerTextBox2.Value; i > 0; i--)
					vorkomma += "9";

				string nachkomma = "";
				for(int i = this.integerTextBox2.Value; i > 0; i--)
					nachkomma += "9";

				((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MaxValue = Convert.ToDecimal(vorkomma + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + nachkomma);
				((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MinValue = ((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MaxValue * -1;
				((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).Format = "n" + integerTextBox2.Text;
		
				// For decimals the stored config value is the new MaxValue as text, which the
				// constructor later splits at the comma.
				sqlStmtConfig = ((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MaxValue.ToString();
			}
			else if(control is ZephirTextBox)
			{
				if(integerTextBox1.Text.Length == 0)
				{
					MessageBox.Show(this, Sprachtools.Translate("Die Zeichenanzahl darf nicht leer sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return; 
				}

				// Text boxes accept 1 to 255 characters.
				if(this.integerTextBox1.Value > 255 || this.integerTextBox1.Value <= 0)
				{
					MessageBox.Show(this, Sprachtools.Translate("Die Anzahl der Zeichen muss zwischen 1 und 255 liegen."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				sqlStmtConfig = integerTextBox1.Text;

				((ZephirTextBox)this.control).MaxLength = this.integerTextBox1.Value;
			}
			else if(this.control is DynEditableComboBox)
			{
				// Editable (checked) stores "0" with DropDown; non-editable stores "1" with
				// DropDownList.
				if(this.zephirCheckBoxComboBoxType.Checked == true)
				{
					sqlStmtConfig = "0";
					((DynEditableComboBox)this.control).DropDownStyle = ComboBoxStyle.DropDown;
				}
				else
				{
					sqlStmtConfig = "1";
					((DynEditableComboBox)this.control).DropDownStyle = ComboBoxStyle.DropDownList;
				}
			}

			Parameter[] para;

			// The config column is written only when the constructor showed a type panel; for
			// other controls only TabIndex is updated.
			if(panel.Visible || panelComboBox.Visible)
			{
				para = new Parameter[] {
										   new Parameter("TabIndex", this.integerTextBoxTabIndex.Value),
											   new Parameter("aDynControlConfig", sqlStmtConfig)
				};
			}
			else
			{
				para = new Parameter[] {
										   new Parameter("TabIndex", this.integerTextBoxTabIndex.Value)
				};	
			}

			// Setting TabIndex and the database update share one try, so an exception from either
			// goes to ZephirEvents.Notification and the dialog still closes.
			try
			{
				this.control.TabIndex = integerTextBoxTabIndex.Value;
				// Updates the DynSynapse row matching the integer ID with the parameters built
				// above.
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("DynSynapse", "dynSynapseID=" + DynSynapseID, para);
			}
			catch(Exception ex)
			{
				ZephirEvents.Notification(ex);
			}

			this.Close();
		}

		private void zephirButtonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// KeyPreview is enabled in the designer, so the form sees Escape before the focused input
		/// does, and Escape acts like the cancel button.
		/// </summary>
		private void DynControlConfigDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Escape)
				this.zephirButtonCancel.PerformClick();
		}

#region Vom Designer generiert
		/// <summary>
		/// Clean up any resources being used.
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
		/// Both panels sit at the same location and start hidden; the constructor makes at most one
		/// of them visible.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynControlConfigDialog));
			this.integerTextBox1 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox2 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirButtonOK = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.zephirButtonCancel = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.zephirLabelTabIndex = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBoxTabIndex = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.panel = new System.Windows.Forms.Panel();
			this.panelComboBox = new System.Windows.Forms.Panel();
			this.zephirCheckBoxComboBoxType = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.panel.SuspendLayout();
			this.panelComboBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// integerTextBox1
			// 
			this.integerTextBox1.Location = new System.Drawing.Point(152, 8);
			this.integerTextBox1.MaxLength = 3;
			this.integerTextBox1.MaxValue = 255;
			this.integerTextBox1.MinValue = 1;
			this.integerTextBox1.Name = "integerTextBox1";
			this.integerTextBox1.Size = new System.Drawing.Size(40, 21);
			this.integerTextBox1.TabIndex = 0;
			this.integerTextBox1.Value = 1;
			// 
			// integerTextBox2
			// 
			this.integerTextBox2.Location = new System.Drawing.Point(152, 32);
			this.integerTextBox2.MaxLength = 2;
			this.integerTextBox2.MaxValue = 17;
			this.integerTextBox2.MinValue = 1;
			this.integerTextBox2.Name = "integerTextBox2";
			this.integerTextBox2.Size = new System.Drawing.Size(40, 21);
			this.integerTextBox2.TabIndex = 1;
			this.integerTextBox2.Value = 1;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(8, 8);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(136, 23);
			this.zephirLabel1.TabIndex = 2;
			this.zephirLabel1.Text = "[...]";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(8, 32);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(136, 23);
			this.zephirLabel2.TabIndex = 3;
			this.zephirLabel2.Text = "[...]";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirButtonOK
			// 
			this.zephirButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("zephirButtonOK.Image")));
			this.zephirButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.zephirButtonOK.Location = new System.Drawing.Point(24, 112);
			this.zephirButtonOK.Name = "zephirButtonOK";
			this.zephirButtonOK.Size = new System.Drawing.Size(75, 23);
			this.zephirButtonOK.TabIndex = 3;
			this.zephirButtonOK.Text = "OK";
			this.zephirButtonOK.Click += new System.EventHandler(this.zephirButtonOK_Click);
			// 
			// zephirButtonCancel
			// 
			this.zephirButtonCancel.Location = new System.Drawing.Point(128, 112);
			this.zephirButtonCancel.Name = "zephirButtonCancel";
			this.zephirButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.zephirButtonCancel.TabIndex = 4;
			this.zephirButtonCancel.Text = "Abbrechen";
			this.zephirButtonCancel.Click += new System.EventHandler(this.zephirButtonCancel_Click);
			// 
			// zephirLabelTabIndex
			// 
			this.zephirLabelTabIndex.Location = new System.Drawing.Point(16, 16);
			this.zephirLabelTabIndex.Name = "zephirLabelTabIndex";
			this.zephirLabelTabIndex.Size = new System.Drawing.Size(100, 23);
			this.zephirLabelTabIndex.TabIndex = 7;
			this.zephirLabelTabIndex.Text = "TabIndex";
			this.zephirLabelTabIndex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// integerTextBoxTabIndex
			// 
			this.integerTextBoxTabIndex.Location = new System.Drawing.Point(160, 16);
			this.integerTextBoxTabIndex.MaxLength = 3;
			this.integerTextBoxTabIndex.MaxValue = 999;
			this.integerTextBoxTabIndex.MinValue = 0;
			this.integerTextBoxTabIndex.Name = "integerTextBoxTabIndex";
			this.integerTextBoxTabIndex.Size = new System.Drawing.Size(40, 21);
			this.integerTextBoxTabIndex.TabIndex = 0;
			// 
			// panel
			// 
			this.panel.Controls.Add(this.zephirLabel1);
			this.panel.Controls.Add(this.zephirLabel2);
			this.panel.Controls.Add(this.integerTextBox1);
			this.panel.Controls.Add(this.integerTextBox2);
			this.panel.Location = new System.Drawing.Point(8, 40);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(224, 64);
			this.panel.TabIndex = 2;
			this.panel.Visible = false;
			// 
			// panelComboBox
			// 
			this.panelComboBox.Controls.Add(this.zephirCheckBoxComboBoxType);
			this.panelComboBox.Location = new System.Drawing.Point(8, 40);
			this.panelComboBox.Name = "panelComboBox";
			this.panelComboBox.Size = new System.Drawing.Size(224, 40);
			this.panelComboBox.TabIndex = 1;
			this.panelComboBox.Visible = false;
			// 
			// zephirCheckBoxComboBoxType
			// 
			this.zephirCheckBoxComboBoxType.Checked = true;
			this.zephirCheckBoxComboBoxType.CheckState = System.Windows.Forms.CheckState.Checked;
			this.zephirCheckBoxComboBoxType.Location = new System.Drawing.Point(8, 8);
			this.zephirCheckBoxComboBoxType.Name = "zephirCheckBoxComboBoxType";
			this.zephirCheckBoxComboBoxType.Size = new System.Drawing.Size(136, 24);
			this.zephirCheckBoxComboBoxType.TabIndex = 0;
			this.zephirCheckBoxComboBoxType.Text = "Inhalt ist editierbar";
			// 
			// DynControlConfigDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(226, 143);
			this.Controls.Add(this.panelComboBox);
			this.Controls.Add(this.panel);
			this.Controls.Add(this.integerTextBoxTabIndex);
			this.Controls.Add(this.zephirLabelTabIndex);
			this.Controls.Add(this.zephirButtonCancel);
			this.Controls.Add(this.zephirButtonOK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "DynControlConfigDialog";
			this.Text = "Steuerelement konfigurieren";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DynControlConfigDialog_KeyPress);
			this.panel.ResumeLayout(false);
			this.panel.PerformLayout();
			this.panelComboBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
#endregion
	}
}
