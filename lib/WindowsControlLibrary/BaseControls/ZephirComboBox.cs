using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The combo box of the program's masks. A protected box takes no input (it is disabled; the Enabled state
	/// the caller set comes back when the protection ends); the user's choices and typing are reported
	/// through ContentChanged.
	/// </summary>
	public class ZephirComboBox : ComboBox, IProtectableControl, IContentchangeableControl, IEmptyableControl, IZephirControl
	{
		private bool isProtected = false;
		private bool protectedSperre = false;
		private bool enabledUnprotected = true;
		private string protectedHelperMessage = null;
		private bool fireDirtyOn = true;

		public event EventHandler ContentChanged;

		public ZephirComboBox()
		{
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected || this.protectedSperre; }
			set
			{
				bool before = this.Protected;
				this.isProtected = value;
				this.UpdateProtection(before);
			}
		}

		[DefaultValue(false)]
		public bool ProtectedSperre
		{
			get { return this.protectedSperre; }
			set
			{
				bool before = this.Protected;
				this.protectedSperre = value;
				this.UpdateProtection(before);
			}
		}

		[DefaultValue(null)]
		public string ProtectedHelperMessage
		{
			get { return this.protectedHelperMessage; }
			set { this.protectedHelperMessage = value; }
		}

		[DefaultValue(true)]
		public bool FireDirtyOn
		{
			get { return this.fireDirtyOn; }
			set { this.fireDirtyOn = value; }
		}

		public new bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				if (this.Protected)
					this.enabledUnprotected = value;
				else
					base.Enabled = value;
			}
		}

		public void Empty()
		{
			this.SelectedIndex = -1;
			if (this.DropDownStyle != ComboBoxStyle.DropDownList)
				this.Text = "";
		}

		private void UpdateProtection(bool before)
		{
			bool now = this.Protected;
			if (now == before)
				return;
			if (now)
			{
				this.enabledUnprotected = base.Enabled;
				base.Enabled = false;
			}
			else
				base.Enabled = this.enabledUnprotected;
		}

		protected void OnContentChanged()
		{
			this.OnContentChanged(EventArgs.Empty);
		}

		protected virtual void OnContentChanged(EventArgs e)
		{
			if (this.fireDirtyOn && this.ContentChanged != null)
				this.ContentChanged(this, e);
		}

		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted(e);
			this.OnContentChanged(EventArgs.Empty);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (this.DropDownStyle != ComboBoxStyle.DropDownList && this.Focused && !this.DroppedDown)
				this.OnContentChanged(EventArgs.Empty);
		}
	}
}
