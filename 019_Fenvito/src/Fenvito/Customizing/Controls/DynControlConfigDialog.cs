/*
 * Edits one control placed at runtime: its tab index, plus a type-specific limit for combo boxes,
 * integer, decimal and plain text boxes. The constructor copies the control's current settings
 * into the inputs and shows at most one of two overlapping panels. The OK handler validates the
 * inputs, writes them back to the control and updates the DynSynapse row keyed by the DynSynapseID
 * in the control's Tag. The panel that the constructor made visible tells the OK handler whether a
 * type-specific config value is saved.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using DatabaseLibrary;
#endregion
namespace Fenvito.Customizing.Controls
{
	public class DynControlConfigDialog : FenvitoBaseDialog
	{
		#region Members

		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox1;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox2;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
		private WindowsControlLibrary.FenvitoButton fenvitoButtonOK;
		private WindowsControlLibrary.FenvitoButton fenvitoButtonCancel;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabelTabIndex;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBoxTabIndex;
		/// <summary>
		/// Holds the number inputs for the text-box types. It shares its location with
		/// panelComboBox, and its Visible flag records that a text-box branch was taken.
		/// </summary>
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Panel panelComboBox;
		private WindowsControlLibrary.FenvitoCheckBox fenvitoCheckBoxComboBoxType;
		/// <summary>
		/// The control being configured. The constructor sets it, and the OK handler writes the
		/// accepted values back to it.
		/// </summary>
		private System.Windows.Forms.Control control;
		#endregion

		#region Dispose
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
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DynControlConfigDialog ) );
			this.integerTextBox1 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox2 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoButtonOK = new WindowsControlLibrary.FenvitoButton();
			this.fenvitoButtonCancel = new WindowsControlLibrary.FenvitoButton();
			this.fenvitoLabelTabIndex = new WindowsControlLibrary.FenvitoLabel();
			this.integerTextBoxTabIndex = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.panel = new System.Windows.Forms.Panel();
			this.panelComboBox = new System.Windows.Forms.Panel();
			this.fenvitoCheckBoxComboBoxType = new WindowsControlLibrary.FenvitoCheckBox();
			this.panel.SuspendLayout();
			this.panelComboBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// integerTextBox1
			// 
			this.integerTextBox1.Location = new System.Drawing.Point( 152, 8 );
			this.integerTextBox1.MaxLength = 3;
			this.integerTextBox1.MaxValue = 255;
			this.integerTextBox1.MinValue = 1;
			this.integerTextBox1.Name = "integerTextBox1";
			this.integerTextBox1.Size = new System.Drawing.Size( 40, 21 );
			this.integerTextBox1.TabIndex = 0;
			this.integerTextBox1.Value = 1;
			// 
			// integerTextBox2
			// 
			this.integerTextBox2.Location = new System.Drawing.Point( 152, 32 );
			this.integerTextBox2.MaxLength = 2;
			this.integerTextBox2.MaxValue = 17;
			this.integerTextBox2.MinValue = 1;
			this.integerTextBox2.Name = "integerTextBox2";
			this.integerTextBox2.Size = new System.Drawing.Size( 40, 21 );
			this.integerTextBox2.TabIndex = 1;
			this.integerTextBox2.Value = 1;
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.Location = new System.Drawing.Point( 8, 8 );
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size( 136, 23 );
			this.fenvitoLabel1.TabIndex = 2;
			this.fenvitoLabel1.Text = "[...]";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.Location = new System.Drawing.Point( 8, 32 );
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size( 136, 23 );
			this.fenvitoLabel2.TabIndex = 3;
			this.fenvitoLabel2.Text = "[...]";
			this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoButtonOK
			// 
			this.fenvitoButtonOK.Image = ((System.Drawing.Image)(resources.GetObject( "fenvitoButtonOK.Image" )));
			this.fenvitoButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.fenvitoButtonOK.Location = new System.Drawing.Point( 24, 112 );
			this.fenvitoButtonOK.Name = "fenvitoButtonOK";
			this.fenvitoButtonOK.Size = new System.Drawing.Size( 75, 23 );
			this.fenvitoButtonOK.TabIndex = 3;
			this.fenvitoButtonOK.Text = "OK";
			this.fenvitoButtonOK.Click += new System.EventHandler( this.fenvitoButtonOK_Click );
			// 
			// fenvitoButtonCancel
			// 
			this.fenvitoButtonCancel.Location = new System.Drawing.Point( 128, 112 );
			this.fenvitoButtonCancel.Name = "fenvitoButtonCancel";
			this.fenvitoButtonCancel.Size = new System.Drawing.Size( 75, 23 );
			this.fenvitoButtonCancel.TabIndex = 4;
			this.fenvitoButtonCancel.Text = "Abbrechen";
			this.fenvitoButtonCancel.Click += new System.EventHandler( this.fenvitoButtonCancel_Click );
			// 
			// fenvitoLabelTabIndex
			// 
			this.fenvitoLabelTabIndex.Location = new System.Drawing.Point( 16, 16 );
			this.fenvitoLabelTabIndex.Name = "fenvitoLabelTabIndex";
			this.fenvitoLabelTabIndex.Size = new System.Drawing.Size( 100, 23 );
			this.fenvitoLabelTabIndex.TabIndex = 7;
			this.fenvitoLabelTabIndex.Text = "TabIndex";
			this.fenvitoLabelTabIndex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// integerTextBoxTabIndex
			// 
			this.integerTextBoxTabIndex.Location = new System.Drawing.Point( 160, 16 );
			this.integerTextBoxTabIndex.MaxLength = 3;
			this.integerTextBoxTabIndex.MaxValue = 999;
			this.integerTextBoxTabIndex.MinValue = 0;
			this.integerTextBoxTabIndex.Name = "integerTextBoxTabIndex";
			this.integerTextBoxTabIndex.Size = new System.Drawing.Size( 40, 21 );
			this.integerTextBoxTabIndex.TabIndex = 0;
			// 
			// panel
			// 
			this.panel.Controls.Add( this.fenvitoLabel1 );
			this.panel.Controls.Add( this.fenvitoLabel2 );
			this.panel.Controls.Add( this.integerTextBox1 );
			this.panel.Controls.Add( this.integerTextBox2 );
			this.panel.Location = new System.Drawing.Point( 8, 40 );
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size( 224, 64 );
			this.panel.TabIndex = 2;
			this.panel.Visible = false;
			// 
			// panelComboBox
			// 
			this.panelComboBox.Controls.Add( this.fenvitoCheckBoxComboBoxType );
			this.panelComboBox.Location = new System.Drawing.Point( 8, 40 );
			this.panelComboBox.Name = "panelComboBox";
			this.panelComboBox.Size = new System.Drawing.Size( 224, 40 );
			this.panelComboBox.TabIndex = 1;
			this.panelComboBox.Visible = false;
			// 
			// fenvitoCheckBoxComboBoxType
			// 
			this.fenvitoCheckBoxComboBoxType.Checked = true;
			this.fenvitoCheckBoxComboBoxType.CheckState = System.Windows.Forms.CheckState.Checked;
			this.fenvitoCheckBoxComboBoxType.Location = new System.Drawing.Point( 8, 8 );
			this.fenvitoCheckBoxComboBoxType.Name = "fenvitoCheckBoxComboBoxType";
			this.fenvitoCheckBoxComboBoxType.Size = new System.Drawing.Size( 136, 24 );
			this.fenvitoCheckBoxComboBoxType.TabIndex = 0;
			this.fenvitoCheckBoxComboBoxType.Text = "Inhalt ist editierbar";
			// 
			// DynControlConfigDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 );
			this.ClientSize = new System.Drawing.Size( 226, 143 );
			this.Controls.Add( this.panelComboBox );
			this.Controls.Add( this.panel );
			this.Controls.Add( this.integerTextBoxTabIndex );
			this.Controls.Add( this.fenvitoLabelTabIndex );
			this.Controls.Add( this.fenvitoButtonCancel );
			this.Controls.Add( this.fenvitoButtonOK );
			this.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon" )));
			this.KeyPreview = true;
			this.Name = "DynControlConfigDialog";
			this.Text = "Steuerelement konfigurieren";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.DynControlConfigDialog_KeyPress );
			this.panel.ResumeLayout( false );
			this.panel.PerformLayout();
			this.panelComboBox.ResumeLayout( false );
			this.ResumeLayout( false );
			this.PerformLayout();
		}
		#endregion

		#region Construction and Destruction
		public DynControlConfigDialog( System.Windows.Forms.Control control )
		{
			// Windows-Formular-Designer erfordert diesen Aufruf.
			InitializeComponent();

			this.control = control;
			// The TabIndex box starts with the control's current tab index, so pressing OK without
			// an edit keeps it unchanged.
			this.integerTextBoxTabIndex.Text = this.control.TabIndex.ToString();
			if( control is ComboBox )
			{
				this.Text = Sprachtools.Translate("ComboBox");
				// The checkbox starts checked by the designer, so only a DropDownList combo box
				// shows it unchecked.
				if( ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDownList )
				{
					this.fenvitoCheckBoxComboBoxType.Checked = false;
				}
				this.panelComboBox.Visible = true;
			}
			else if( control is WindowsControlLibrary.SpecialControls.IntegerTextBox )
			{
				this.panel.Visible = true;
				this.Text = Sprachtools.Translate("IntegerTextBox");
				this.fenvitoLabel1.Text = Sprachtools.Translate("Anzahl Stellen");
				this.integerTextBox1.Text = ((WindowsControlLibrary.SpecialControls.IntegerTextBox)this.control).MaxLength.ToString();
				this.fenvitoLabel2.Visible = false;
				this.integerTextBox2.Visible = false;
			}
			else if( control is WindowsControlLibrary.SpecialControls.DecimalTextBox )
			{
				this.panel.Visible = true;
				// Reads the digits after the first format character as the count of decimal
				// places, e.g. "n2" gives 2.
				int iAfterComma = System.Convert.ToInt32( ((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).Format.Substring( 1 ) );
				this.Text = Sprachtools.Translate("DecimalTextBox");
				this.fenvitoLabel1.Text = Sprachtools.Translate("Gesamtstellen");
				// Counts the characters before the first "," in MaxValue's text and adds the
				// decimal places. For example, MaxValue 999,99 gives "999", length 3, plus 2, so
				// the total shown is 5.
				int iTotal = System.Convert.ToInt32( ((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MaxValue.ToString().Substring( 0, ((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MaxValue.ToString().IndexOf( "," ) ).Length ) + iAfterComma;
				this.integerTextBox1.Text = iTotal.ToString();
				this.fenvitoLabel2.Text = Sprachtools.Translate("Nachkommastellen");
				this.integerTextBox2.Text = iAfterComma.ToString();
			}
			else if( control is WindowsControlLibrary.FenvitoTextBox )
			{
				this.panel.Visible = true;
				this.Text = Sprachtools.Translate("TextBox");
				this.fenvitoLabel1.Text = Sprachtools.Translate("Zeichenanzahl");
				this.integerTextBox1.Text = ((WindowsControlLibrary.FenvitoTextBox)this.control).MaxLength.ToString();
				this.fenvitoLabel2.Visible = false;
				this.integerTextBox2.Visible = false;
			}
			else
			{
				// For other controls, the title is the type name with a leading prefix removed;
				// the pattern matches that prefix in any letter case.
				this.Text = System.Text.RegularExpressions.Regex.Replace( this.control.GetType().Name, @"^[Zz][Ee][Pp][Hh][Ii][Rr]", "" );
			}
			// Casts the Tag to DynControlTag, so the control must carry that tag type or the cast
			// throws.
			this.Text += Sprachtools.Translate(" (ID: " + ((DynControlTag)control.Tag).DynSynapseID.ToString() + ")");
		}
		#endregion

		#region Components Event Handler
		private void fenvitoButtonOK_Click( object sender, System.EventArgs e )
		{
			// The ID is read before any validation; the database update later uses it as the row
			// key.
			int iDynSynapseID = ((DynControlTag)this.control.Tag).DynSynapseID;
			string aDynControlConfig = "";
			// An empty TabIndex aborts before the control or the database is touched.
			if( this.integerTextBoxTabIndex.Text.Length == 0 )
			{
				MessageBox.Show( Sprachtools.Translate("TabIndex darf nicht leer sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
				return;
			}
			if( control is WindowsControlLibrary.SpecialControls.IntegerTextBox )
			{
				if( this.integerTextBox1.Text.Length == 0 )
				{
					MessageBox.Show( Sprachtools.Translate("Die Stellenanzahl darf nicht leer sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					return;
				}
				// Allows 1 to 11 digits, a tighter range than the 1 to 255 that the input box
				// itself accepts.
				if( this.integerTextBox1.Value > 11 || this.integerTextBox1.Value <= 0 )
				{
					MessageBox.Show( Sprachtools.Translate("Die Anzahl muss zwischen 1 und 11 liegen"), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					return;
				}
				aDynControlConfig = this.integerTextBox1.Text;
				((WindowsControlLibrary.SpecialControls.IntegerTextBox)this.control).MaxLength = this.integerTextBox1.Value;
			}
			else if( control is WindowsControlLibrary.SpecialControls.DecimalTextBox )
			{
				if( this.integerTextBox1.Text.Length == 0 || this.integerTextBox2.Text.Length == 0 )
				{
					MessageBox.Show( Sprachtools.Translate("Gesamt- und Nachkommastellen dürfen nicht leer sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					return;
				}
				if( this.integerTextBox1.Value <= 0 || this.integerTextBox2.Value <= 0 )
				{
					MessageBox.Show( Sprachtools.Translate("Gesamt- und Nachkommastellen müssen größer als 0 sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					return;
				}
				if( this.integerTextBox1.Value > 18 )
				{
					MessageBox.Show( Sprachtools.Translate("Es dürfen nicht mehr als 18 Gesamtstellen sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					return;
				}
				// Requiring fewer decimal places than total digits leaves at least one digit
				// before the separator.
				if( integerTextBox2.Value >= integerTextBox1.Value )
				{
					MessageBox.Show( Sprachtools.Translate("Es müssen mehr Gesamtstellen als Nachkommastellen sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					return;
				}
				if( this.integerTextBox2.Value > 17 )
				{
					MessageBox.Show( Sprachtools.Translate("Es dürfen nicht mehr als 17 Nachkommastellen sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					return;
				}
				string before = "";
				// Builds the largest value that fits as a string of nines. For example, total 5
				// and decimals 2 give "999" and "99", which become 999.99 after the current
				// culture's separator is inserted.
				for( int i = integerTextBox1.Value - integerTextBox2.Value ; i > 0 ; i-- )
				{
					before += "9";
				}
				string after = "";
				for( int i = integerTextBox2.Value ; i > 0 ; i-- )
				{
					after += "9";
				}
				((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MaxValue = System.Convert.ToDecimal( before + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + after );
				((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MinValue = ((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MaxValue * -1;
				((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).Format = "n" + this.integerTextBox2.Text;
				// The limit stored in the config is MaxValue's text in the current culture, not
				// the digit counts.
				aDynControlConfig = ((WindowsControlLibrary.SpecialControls.DecimalTextBox)this.control).MaxValue.ToString();
			}
			else if( control is WindowsControlLibrary.FenvitoTextBox )
			{
				if( this.integerTextBox1.Text.Length == 0 )
				{
					MessageBox.Show( Sprachtools.Translate("Die Zeichenanzahl darf nicht leer sein."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					return;
				}
				if( this.integerTextBox1.Value > 255 || this.integerTextBox1.Value <= 0 )
				{
					MessageBox.Show( Sprachtools.Translate("Die Anzahl der Zeichen muss zwischen 1 und 255 liegen."), Sprachtools.Translate("Falsche Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					return;
				}
				aDynControlConfig = this.integerTextBox1.Text;
				((WindowsControlLibrary.FenvitoTextBox)this.control).MaxLength = this.integerTextBox1.Value;
			}
			else if( control is DynEditableComboBox )
			{
				if( this.fenvitoCheckBoxComboBoxType.Checked )
				{
					// Stores "0" when the content is editable (DropDown) and "1" for a fixed list
					// (DropDownList).
					aDynControlConfig = "0";
					((DynEditableComboBox)this.control).DropDownStyle = ComboBoxStyle.DropDown;
				}
				else
				{
					aDynControlConfig = "1";
					((DynEditableComboBox)this.control).DropDownStyle = ComboBoxStyle.DropDownList;
				}
			}
			Parameter[] parameters;
			// A visible type panel means a type-specific value exists, so aDynControlConfig is
			// written as well; otherwise only TabIndex is updated.
			if( this.panel.Visible || this.panelComboBox.Visible )
			{
				parameters = new Parameter[]{new Parameter( "TabIndex", this.integerTextBoxTabIndex.Value ),
												new Parameter( "aDynControlConfig", aDynControlConfig )};
			}
			else
			{
				parameters = new Parameter[]{new Parameter( "TabIndex", this.integerTextBoxTabIndex.Value )};
			}
			try
			{
				// The control's TabIndex changes before the database call, so if the update
				// throws, the control keeps the new index while the row does not.
				this.control.TabIndex = this.integerTextBoxTabIndex.Value;
				User.Current.Datenbankverbindung.UpdateValues( "DynSynapse", "dynSynapseID=" + iDynSynapseID, parameters );
			}
			catch( System.Exception ex )
			{
				// Database or assignment errors are passed on for notification instead of being
				// thrown, and the dialog still closes afterwards.
				FenvitoEvents.Notification( ex );
			}
			// The dialog stays open only when a validation check fails; every other path closes
			// it.
			this.Close();
		}

		private void fenvitoButtonCancel_Click( object sender, System.EventArgs e )
		{
			this.Close();
		}

		private void DynControlConfigDialog_KeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
			// KeyPreview is enabled, so the form receives Escape (character code 27) even when a
			// child control has focus, and treats it like Cancel.
			if( e.KeyChar == 27 )	// Escape
			{
				this.fenvitoButtonCancel.PerformClick();
			}
		}
		#endregion
	}
}
