using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The radio button of the program's masks: while Protected a click does not change it; user changes
	/// are reported through ContentChanged.
	/// </summary>
	public class ZephirRadioButton : RadioButton, IProtectableControl, IContentchangeableControl, IZephirControl
	{
		private bool isProtected = false;
		private bool protectedSperre = false;

		public event EventHandler ContentChanged;

		public ZephirRadioButton()
		{
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected || this.protectedSperre; }
			set
			{
				this.isProtected = value;
				this.AutoCheck = !this.Protected;
			}
		}

		[DefaultValue(false)]
		public bool ProtectedSperre
		{
			get { return this.protectedSperre; }
			set
			{
				this.protectedSperre = value;
				this.AutoCheck = !this.Protected;
			}
		}

		protected void OnContentChanged()
		{
			this.OnContentChanged(EventArgs.Empty);
		}

		protected virtual void OnContentChanged(EventArgs e)
		{
			if (this.ContentChanged != null)
				this.ContentChanged(this, e);
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			// Without AutoCheck (Protected) the base leaves the group's other buttons checked when code checks this one.
			if (this.Checked && !this.AutoCheck && this.Parent != null)
				foreach (Control c in this.Parent.Controls)
					if (c != this && c is RadioButton)
						((RadioButton)c).Checked = false;
			if (this.Checked && (this.Focused || this.Capture))
				this.OnContentChanged(EventArgs.Empty);
		}
	}
}
