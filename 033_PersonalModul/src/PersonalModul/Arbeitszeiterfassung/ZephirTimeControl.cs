using WindowsControlLibrary;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Summary description for ZephirTimeControl.
	/// </summary>
	public class ZephirTimeControl : WindowsControlLibrary.BaseControls.WinFormsDateTimePicker, IProtectableControl,IValidatableControl
	{
		private bool isProtected=false;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Created in InitializeComponent; Protected forwards its protection state to it.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirTextBox txtBox;


		/// <summary>
		/// A date-time picker that shows and edits only a time, with spin buttons instead of a
		/// calendar. Setting Protected switches the inner text box's protection, the tab stop, the
		/// colours and whether the control can be selected. ValidateAndAcceptChanges runs the
		/// control's Validating handlers on demand and reports whether any of them cancelled.
		/// </summary>
		public ZephirTimeControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			this.Format=DateTimePickerFormat.Custom;
			// The translated word is in single quotes so the picker shows it as literal text. With
			// the untranslated word, 14:05 is shown as "14:05 Uhr".
			this.CustomFormat=string.Format("HH:mm '{0}'",Sprachtools.Translate ("Uhr"));
			
			// Replaces the calendar drop-down with up/down buttons.
			this.ShowUpDown=true;
			this.Size=new System.Drawing.Size(80, 21);
		}

		#region IProtectableControl Members

		public bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				isProtected=value;
				if(value==true)
				{
					this.txtBox.Protected=true;

					this.TabStop=false;
					this.BackColor=ZephirColors.ProtectedBackColor;
					this.ForeColor=ZephirColors.ProtectedFontColor;
					
					// Clearing Selectable, together with TabStop off, keeps the control from
					// taking focus while it is protected.
					this.SetStyle(ControlStyles.Selectable, false);
				}
				else
				{
					this.txtBox.Protected=false;
					this.TabStop=true;
					this.BackColor=ZephirColors.DefaultBackColor;
					this.ForeColor=ZephirColors.DefaultFontColor;
					
					this.SetStyle(ControlStyles.Selectable, true);
				}
			}
		}
		#endregion
		#region IValidatableControl Member
		public bool ValidateAndAcceptChanges()
		{
			// A fresh CancelEventArgs starts uncancelled, so the method returns true unless a
			// Validating handler sets Cancel.
			System.ComponentModel.CancelEventArgs ev = new System.ComponentModel.CancelEventArgs();
			this.OnValidating(ev);
			return (!ev.Cancel);
		}
		#endregion
		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.txtBox = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.SuspendLayout();
            // 
            // txtBox
            // 
            this.txtBox.BackColor = System.Drawing.SystemColors.Window;
            this.txtBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtBox.Location = new System.Drawing.Point(17, 17);
            this.txtBox.Name = "txtBox";
            this.txtBox.Size = new System.Drawing.Size(100, 20);
            this.txtBox.TabIndex = 0;
            // 
            // ZephirTimeControl
            // 
            this.ResumeLayout(false);

		}
		#endregion
	}
}
