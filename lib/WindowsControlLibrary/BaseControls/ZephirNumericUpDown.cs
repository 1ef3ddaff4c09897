using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The number field with arrows of the program's masks: read-only while Protected, user changes reported
	/// through ContentChanged.
	/// </summary>
	public class ZephirNumericUpDown : NumericUpDown, IProtectableControl, IContentchangeableControl
	{
		private bool isProtected = false;

		public event EventHandler ContentChanged;

		public ZephirNumericUpDown()
		{
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set
			{
				this.isProtected = value;
				this.ReadOnly = value;
				this.InterceptArrowKeys = !value;
			}
		}

		public override void UpButton()
		{
			if (!this.isProtected)
				base.UpButton();
		}

		public override void DownButton()
		{
			if (!this.isProtected)
				base.DownButton();
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			if (this.ContainsFocus && this.ContentChanged != null)
				this.ContentChanged(this, EventArgs.Empty);
		}
	}
}
