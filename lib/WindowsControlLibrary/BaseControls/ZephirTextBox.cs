using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The text box of the program's masks: read-only while Protected (or held so by ProtectedSperre),
	/// reports user edits through ContentChanged, and with TabForwardHandling the Enter key moves on to
	/// the next control like Tab does (single-line boxes only).
	/// </summary>
	public class ZephirTextBox : TextBox, IProtectableControl, IContentchangeableControl, IEmptyableControl, IZephirControl
	{
		private bool isProtected = false;
		private bool protectedSperre = false;
		private bool tabForwardHandling = true;

		public event EventHandler ContentChanged;

		public ZephirTextBox()
		{
		}

		/// <summary>
		/// Read-only state of the box. While ProtectedSperre is set the box stays read-only whatever is set here.
		/// </summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected || this.protectedSperre; }
			set
			{
				this.isProtected = value;
				this.UpdateProtection();
			}
		}

		/// <summary>
		/// Holds the box read-only (e.g. a field the user has no right to change), regardless of Protected.
		/// </summary>
		[DefaultValue(false)]
		public bool ProtectedSperre
		{
			get { return this.protectedSperre; }
			set
			{
				this.protectedSperre = value;
				this.UpdateProtection();
			}
		}

		/// <summary>
		/// When set, Enter in a single-line box moves the focus to the next control.
		/// </summary>
		[DefaultValue(true)]
		public bool TabForwardHandling
		{
			get { return this.tabForwardHandling; }
			set { this.tabForwardHandling = value; }
		}

		public bool IsEmpty
		{
			get { return this.Text.Trim().Length == 0; }
		}

		public void Empty()
		{
			this.Text = "";
		}

		private void UpdateProtection()
		{
			this.ReadOnly = this.Protected;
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

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (this.Focused && !this.ReadOnly)
				this.OnContentChanged(EventArgs.Empty);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (this.tabForwardHandling && e.KeyCode == Keys.Enter && !e.Control && !e.Alt
				&& !(this.Multiline && this.AcceptsReturn))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				Form form = this.FindForm();
				Control start = this;
				if (form != null)
					form.SelectNextControl(start, !e.Shift, true, true, true);
				return;
			}
			base.OnKeyDown(e);
		}
	}
}
