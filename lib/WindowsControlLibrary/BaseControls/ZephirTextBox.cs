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
		/// The text colour. Some designers give these controls their background colour as text colour too (AliceBlue on
		/// AliceBlue: Zahlungsverkehr, Import, Lizenzverwaltung); such text is drawn in the default text colour, readable.
		/// </summary>
		public override System.Drawing.Color ForeColor
		{
			get { return ZephirTextBox.Schriftfarbe(base.ForeColor, BackColor); }
			set { base.ForeColor = value; }
		}

		/// <summary>The text colour Schrift on the background Grund, or the default text colour where both are the same.</summary>
		internal static System.Drawing.Color Schriftfarbe(System.Drawing.Color Schrift, System.Drawing.Color Grund)
		{
			return Schrift.ToArgb() == Grund.ToArgb() ? DefaultForeColor : Schrift;
		}

		/// <summary>
		/// Edits of the box are reported through ContentChanged (they make the mask dirty); false: they are not.
		/// </summary>
		[DefaultValue(true)]
		public bool FireDirtyOn { get; set; } = true;

		/// <summary>
		/// NIT mode (tax ID of the type NIT): the box takes only digits and the hyphen before the check digit.
		/// </summary>
		[DefaultValue(false)]
		public bool Nitmodus { get; set; }

		/// <summary>
		/// The context menu of the box offers the ZusatzMenuItems below cut, copy and paste.
		/// </summary>
		[DefaultValue(false)]
		public bool ContextMenuErweitern
		{
			get { return this.ContextMenu != null; }
			set
			{
				if (value == (this.ContextMenu != null))
					return;
				this.ContextMenu = value ? new ContextMenu() : null;
				if (value)
					this.ContextMenu.Popup += (s, e) =>
					{
						this.ContextMenu.MenuItems.Clear();
						this.ContextMenu.MenuItems.Add("Ausschneiden", (o, a) => this.Cut()).Enabled = !this.ReadOnly && this.SelectionLength > 0;
						this.ContextMenu.MenuItems.Add("Kopieren", (o, a) => this.Copy()).Enabled = this.SelectionLength > 0;
						this.ContextMenu.MenuItems.Add("Einfügen", (o, a) => this.Paste()).Enabled = !this.ReadOnly;
						this.ContextMenu.MenuItems.Add("-");
						this.ContextMenu.MenuItems.AddRange(this.ZusatzMenuItems.ToArray());
					};
			}
		}

		/// <summary>
		/// Entries the extended context menu adds (see ContextMenuErweitern).
		/// </summary>
		[Browsable(false)]
		public System.Collections.Generic.List<MenuItem> ZusatzMenuItems { get; } = new System.Collections.Generic.List<MenuItem>();

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (this.Nitmodus && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-')
				e.Handled = true;
			base.OnKeyPress(e);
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
			if (this.Focused && !this.ReadOnly && this.FireDirtyOn)
				this.OnContentChanged(EventArgs.Empty);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// the form's own KeyDown handler comes first: an Enter it handles (e.g. a search) does not move the focus
			base.OnKeyDown(e);
			if (!e.Handled && this.tabForwardHandling && e.KeyCode == Keys.Enter && !e.Control && !e.Alt
				&& !(this.Multiline && this.AcceptsReturn))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				Form form = this.FindForm();
				Control start = this;
				if (form != null)
					form.SelectNextControl(start, !e.Shift, true, true, true);
			}
		}
	}
}
