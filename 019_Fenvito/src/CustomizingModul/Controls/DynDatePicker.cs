using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
 using CustomizingModul.Controls;

namespace CustomizingModul.Controls {
    /// <summary>
	/// Summary description for DynDatePicker.
	/// </summary>
	public class DynDatePicker : ZephirDatePicker {
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Adds no behaviour beyond the Text override. Appearance and date handling come from
		/// ZephirDatePicker.
		/// </summary>
		public DynDatePicker() {
			InitializeComponent();
		}

		/// <summary>
		/// Returns the inner text box's text directly and has no setter. The value is the displayed
		/// text and is not checked for being a valid date.
		/// </summary>
		public override string Text { get { return this.textBox.Text; } }

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// DynDatePicker
			// 
			this.Name = "DynDatePicker";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
