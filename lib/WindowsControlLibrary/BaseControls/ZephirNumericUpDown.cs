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

		/// <summary>
		/// Mono's UpDownBase sets ChangingText before it writes the formatted value and clears it only in the text's
		/// TextChanged: where the text stays the same (the value set again, as a mask loading its record does), the flag
		/// stays and swallows the user's next input (UserEdit stays false, Value keeps the old number). .NET clears it
		/// after writing, as here.
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				this.ChangingText = false;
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
